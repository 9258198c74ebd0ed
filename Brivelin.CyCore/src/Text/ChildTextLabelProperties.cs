/*
 * Holds the settings of a child text label: which parts show (item text, description, separator),
 * the label type, and nested line and fill settings. Item text and description can be drawn live
 * from the object above the label's parent, and their setters ignore writes while that auto mode
 * is on. Values move along three routes that share one field-by-field copy: cloning and the copy
 * constructor, binary serialization under fixed key names, and reading or writing configuration
 * defaults. It also adds a dialog page bound to this instance and raises an event when the
 * free-text flag really changes.
 */
using System; 
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Text
{
	[Serializable]
	public class ChildTextLabelProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Starts with item text and description in auto mode and shown, the separator shown as ",
		/// ", and FreeItemText off.
		/// </summary>
		public ChildTextLabelProperties() 
			: base(typeof(BChildTextLabel), 0)
		{
			this.flags = ChildTextLabelFlags.ShowItemText | ChildTextLabelFlags.AutoItemText |
				ChildTextLabelFlags.ShowItemDescription | ChildTextLabelFlags.AutoItemDescription |
				ChildTextLabelFlags.ShowSeparator;
			this.itemText = string.Empty;
			this.separator = ", ";
			this.itemDescription = string.Empty;
			this.labelType = ChildTextLabelType.BaseLine;
			this.lineProps = new LineProperties();
			this.fillProps = new FillProperties();
		}

		/// <summary>
		/// Any null check on source runs only after base(source) has been called. At this point
		/// lineProps and fillProps are still null, so CopyTo builds new nested instances instead of
		/// sharing those of source.
		/// </summary>
		public ChildTextLabelProperties(ChildTextLabelProperties source) 
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'ChildTextLabelProperties' object using a null reference.");

			source.CopyTo(this);
		}

		/// <summary>
		/// Key names must match GetObjectData exactly, including their mixed casing ("flags" but
		/// "LabelType"). Renaming a key makes earlier serialized data unreadable.
		/// </summary>
		protected ChildTextLabelProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.flags = (ChildTextLabelFlags)info.GetValue("flags", typeof(ChildTextLabelFlags));
			this.itemText = info.GetString("itemText");
			this.separator = info.GetString("separator");
			this.itemDescription = info.GetString("itemDescription");
			this.labelType = (ChildTextLabelType)info.GetValue("LabelType", typeof(ChildTextLabelType));
			this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			this.fillProps = (FillProperties)info.GetValue("FillProps", typeof(FillProperties));
		}

		/// <summary>
		/// Walks two levels up: this object's parent must be a BChildTextLabel, and that label's
		/// parent is returned. Otherwise it returns null.
		/// </summary>
		private BaseObject BaseObj
		{
			get
			{
				BChildTextLabel pBaseChildTextLabel = base.Parent as BChildTextLabel;
				if (pBaseChildTextLabel != null)
					return pBaseChildTextLabel.Parent;

				return null;
			}
		}
		/// <summary>
		/// Null when there is no base object or it does not implement IItemTextProvider.
		/// </summary>
		private IItemTextProvider ItemTextProvider
		{
			get { return this.BaseObj as IItemTextProvider; }
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelItemText", AssignablePropertyType.BaseTypesAndBaseValues)]
		public string ItemText
		{
			get
			{
				// Auto mode only takes effect when a provider exists. With auto on but no
				// provider, the stored itemText is returned as a fallback.
				if (this.AutoItemText)
				{
					IItemTextProvider pItemTextProvider = this.ItemTextProvider;
					if (pItemTextProvider != null)
						return pItemTextProvider.ItemText;
				}
				return this.itemText;
			}
			set
			{
				// Writes are silently dropped in auto mode. To store text, first clear
				// AutoItemText, for example by setting FreeItemText to true.
				if (this.AutoItemText)
					return;
				this.itemText = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelShowItemText", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool ShowItemText
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.ShowItemText); }
			set
			{
				// FlagSet works on an int by reference, so the enum is cast out and back. Only the
				// ShowItemText bit changes; for example, clearing it leaves AutoItemText and
				// ShowSeparator as they were.
				int ivalue = (int)this.flags;
				if (value)
					FlagSet.SetFlag(ref ivalue, (int)ChildTextLabelFlags.ShowItemText);
				else
					FlagSet.RemoveFlag(ref ivalue, (int)ChildTextLabelFlags.ShowItemText);
				this.flags = (ChildTextLabelFlags)ivalue;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelAutoItemText", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool AutoItemText
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.AutoItemText); }
			set
			{
				int ivalue = (int)this.flags;
				if (value)
					FlagSet.SetFlag(ref ivalue, (int)ChildTextLabelFlags.AutoItemText);
				else
					FlagSet.RemoveFlag(ref ivalue, (int)ChildTextLabelFlags.AutoItemText);
				this.flags = (ChildTextLabelFlags)ivalue;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelItemDescription", AssignablePropertyType.BaseTypesAndBaseValues)]
		public string ItemDescription
		{
			get
			{
				// Unlike ItemText, the description needs no interface and reads ItemDescription
				// straight from the base object.
				if (this.AutoItemDescription)
				{
					BaseObject pBaseObj = this.BaseObj;
					if (pBaseObj != null)
						return pBaseObj.ItemDescription;
				}
				return this.itemDescription;
			}
			set
			{
				// As with ItemText, stored values only change while auto mode is off.
				if (this.AutoItemDescription)
					return;
				this.itemDescription = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelShowItemDescription", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool ShowItemDescription
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.ShowItemDescription); }
			set
			{
				int ivalue = (int)this.flags;
				if (value)
					FlagSet.SetFlag(ref ivalue, (int)ChildTextLabelFlags.ShowItemDescription);
				else
					FlagSet.RemoveFlag(ref ivalue, (int)ChildTextLabelFlags.ShowItemDescription);
				this.flags = (ChildTextLabelFlags)ivalue;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelAutoItemDescription", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool AutoItemDescription
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.AutoItemDescription); }
			set
			{
				int ivalue = (int)this.flags;
				if (value)
					FlagSet.SetFlag(ref ivalue, (int)ChildTextLabelFlags.AutoItemDescription);
				else
					FlagSet.RemoveFlag(ref ivalue, (int)ChildTextLabelFlags.AutoItemDescription);
				this.flags = (ChildTextLabelFlags)ivalue;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelSeparator", AssignablePropertyType.BaseTypesAndBaseValues)]
		public string Separator
		{
			// The value is stored as given, with no null or empty check.
			get { return this.separator; }
			set { this.separator = value; }
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelShowSeparator", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool ShowSeparator
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.ShowSeparator); }
			set
			{
				int ivalue = (int)this.flags;
				if (value)
					FlagSet.SetFlag(ref ivalue, (int)ChildTextLabelFlags.ShowSeparator);
				else
					FlagSet.RemoveFlag(ref ivalue, (int)ChildTextLabelFlags.ShowSeparator);
				this.flags = (ChildTextLabelFlags)ivalue;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelFreeItemText", AssignablePropertyType.BaseTypesAndBaseValues)]
		public bool FreeItemText
		{
			get { return FlagSet.AllFlagsSet(this.flags, ChildTextLabelFlags.FreeItemText); }
			// This setter does not touch FreeItemText. Turning auto on here can therefore leave
			// both FreeItemText and AutoItemText set.
			set
			{
				// fl0 keeps the original bits so that a change can be detected. Setting true when
				// FreeItemText is already on and AutoItemText is already off leaves fl1 equal to
				// fl0, so no event is raised.
				int fl0 = (int)this.flags;
				int fl1 = fl0;
				if (value)
				{
					FlagSet.SetFlag(ref fl1, (int)ChildTextLabelFlags.FreeItemText);
					// Free text and auto text are switched together. Setting false always turns
					// AutoItemText on, even if it was off before.
					FlagSet.RemoveFlag(ref fl1, (int)ChildTextLabelFlags.AutoItemText); // Without "auto" item text is always free! Use 'FreeItemText'...
				}
				else
				{
					FlagSet.RemoveFlag(ref fl1, (int)ChildTextLabelFlags.FreeItemText);
					FlagSet.SetFlag(ref fl1, (int)ChildTextLabelFlags.AutoItemText);
				}
				// Flags are stored before the event fires, so handlers see the new state.
				this.flags = (ChildTextLabelFlags)fl1;
				if (fl1 != fl0)
					this.OnFreeItemTextChanged(); 
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strLabelType", AssignablePropertyType.BaseTypesAndBaseValues)]
		public ChildTextLabelType LabelType
		{
			get { return this.labelType; }
			set { this.labelType = value; }
		}

		[AssignableProperty(typeof(ResourceHelper), "strLineProperties", AssignablePropertyType.Resource)]
		public LineProperties LineProps
		{
			// There is no setter. Callers change the returned instance in place, and only the
			// constructors or CopyTo assign it.
			get { return this.lineProps; }
		}

		[AssignableProperty(typeof(ResourceHelper), "strFillProperties", AssignablePropertyType.Resource)]
		public FillProperties FillProps
		{
			get { return this.fillProps; }
		}

		/// <summary>
		/// Backing delegate for FreeItemTextChanged; it is raised only through
		/// OnFreeItemTextChanged.
		/// </summary>
		private event EventHandler freeItemTextChanged;
		public event EventHandler FreeItemTextChanged
		{
			add { this.freeItemTextChanged += value; }
			remove { this.freeItemTextChanged -= value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			// Copying onto the same instance is a no-op. A destination of any other type throws
			// instead of being partly filled.
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (object.ReferenceEquals(destination, this))
				return;
			ChildTextLabelProperties pChildTextLabelProps = destination as ChildTextLabelProperties;
			if (pChildTextLabelProps == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'ChildTextLabelProperties'!");

			this.CopyTo(pChildTextLabelProps);
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// Returns false without adding a page when args is null.
			if (args == null)
				return false;
			ChildTextLabelPropertiesPage page = new ChildTextLabelPropertiesPage();
			page.ListImage = ResourceHelper.LoadBitmap("imgChildTextLabel32");
			page.TreeImage = ResourceHelper.LoadBitmap("imgChildTextLabel16");
			// The page is bound to this instance, so its edits apply to this object and not to a
			// copy.
			page.SetDataReference(this);
			// The page is nested under the given parent node when one exists; otherwise it goes at
			// the top level of the container.
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);
			return true;
		}
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory defaults = eventArgs.ConfigCategory;
			if (defaults == null)
				return false;
			// Default settings for 'ChildTextLabelProperties'...
			CyConfigOption confOption = defaults.Options["Flags"];
			if (confOption != null && confOption.Value != null)
				this.flags = (ChildTextLabelFlags)confOption.Value;
			confOption = defaults.Options["ItemText"];
			if (confOption != null && confOption.Value != null)
				this.itemText = (string)confOption.Value;
			confOption = defaults.Options["Separator"];
			if (confOption != null && confOption.Value != null)
				this.separator = (string)confOption.Value;
			confOption = defaults.Options["ItemDescription"];
			if (confOption != null && confOption.Value != null)
				this.itemDescription = (string)confOption.Value;
			confOption = defaults.Options["LabelType"];
			if (confOption != null && confOption.Value != null)
				this.labelType = (ChildTextLabelType)confOption.Value;

			// The nested settings read from the same event args and so from the same category.
			this.lineProps.ReadDefaults(eventArgs);
			this.fillProps.ReadDefaults(eventArgs);

			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory defaults = eventArgs.ConfigCategory;
			if (defaults == null)
				return false;
			// Default settings for 'ChildTextLabelProperties'...
			CyConfigOption confOption = defaults.Options["Flags", true];
			if (confOption != null)
				confOption.Value = (int)this.flags;
			confOption = defaults.Options["ItemText", true];
			if (confOption != null)
				confOption.Value = this.itemText;
			confOption = defaults.Options["Separator", true];
			if (confOption != null)
				confOption.Value = this.separator;
			confOption = defaults.Options["ItemDescription", true];
			if (confOption != null)
				confOption.Value = this.itemDescription;
			confOption = defaults.Options["LabelType", true];
			if (confOption != null)
				confOption.Value = (int)this.labelType;

			this.lineProps.WriteDefaults(eventArgs);
			this.fillProps.WriteDefaults(eventArgs);

			// Called after the nested writes, so the result reflects this whole save. The method's
			// return value is whatever PersistChanges reports.
			return defaults.Configuration.PersistChanges();
		}

		public override object Clone()
		{
			// Goes through the copy constructor, so the clone gets its own line and fill
			// instances.
			return new ChildTextLabelProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Keys here must stay in step with the deserialization constructor.
			info.AddValue("flags", this.flags);
			info.AddValue("itemText", this.itemText);
			info.AddValue("separator", this.separator);
			info.AddValue("itemDescription", this.itemDescription);
			info.AddValue("LabelType", this.labelType);
			info.AddValue("LineProps", this.lineProps);
			info.AddValue("FillProps", this.fillProps);
		}

		private void CopyTo(ChildTextLabelProperties destination)
		{
			destination.flags = flags;
			destination.itemText = itemText;
			destination.separator = separator;
			destination.itemDescription = itemDescription;
			destination.labelType = labelType;
			// An existing nested instance is filled in place, so any references to it stay valid.
			// A new copy is created only when none exists yet.
			if (destination.lineProps == null)
				destination.lineProps = new LineProperties(lineProps);
			else
				lineProps.CopyValuesTo(destination.lineProps);
			if (destination.fillProps == null)
				destination.fillProps = new FillProperties(fillProps);
			else
				fillProps.CopyValuesTo(destination.fillProps);
		}
		private void OnFreeItemTextChanged()
		{
			if (this.freeItemTextChanged != null)
				this.freeItemTextChanged(this, EventArgs.Empty);
		}

		private const string strItemDescDelim = ", ";
		/// <summary>
		/// One bit field backs every bool property in this class.
		/// </summary>
		private ChildTextLabelFlags flags;
		private string itemText;
		private string separator;
		private string itemDescription;
		private ChildTextLabelType labelType;
		private LineProperties lineProps;
		private FillProperties fillProps;
	}
}
