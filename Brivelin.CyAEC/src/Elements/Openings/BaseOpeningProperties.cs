/*
 * Holds an opening's rabbet (its type, four side offsets and depth) together with its mitre and
 * lock flags, and moves them between instances, the serialized stream and the dialog's stored
 * defaults. The copy constructor fills a new object by calling the source's CopyValuesTo, so a
 * subclass override that copies its own fields also runs there. GetObjectData and the
 * serialization constructor write and read the same keys. ReadDefaults and WriteDefaults carry
 * only the rabbet type and depth through a configuration category.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The rabbet of an opening in a wall: the rebate of the reveal that the frame sits in. An
	/// opening's size is held apart, in its window, door, hole or cut-out properties.
	/// </summary>
	[Serializable]
	public class BaseOpeningProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private bool mitreLeftAllowed;
		private bool mitreRightAllowed;
		private bool mitreDisabled;
		private bool rabbetDisabled;
		/// <summary>
		/// A new object has no rabbet, and all four offsets and the depth are zero until they are
		/// set, read from defaults or deserialized.
		/// </summary>
		private RabbetType rabbetType = RabbetType.None;
		private double rabbetLeft;
		private double rabbetRight;
		private double rabbetTop;
		private double rabbetBottom;
		private double rabbetDepth;

		public BaseOpeningProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		public BaseOpeningProperties(BaseOpeningProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			// CopyValuesTo is virtual, so the source's most derived override runs here. For a
			// door, this call is where the frame type and frame texture transform reach the copy,
			// because its copy constructor does not assign them.
			source.CopyValuesTo(this);
		}

		protected BaseOpeningProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Each key must match one written in GetObjectData. The rabbet type comes back as an
			// int and is cast without a range check.
			mitreLeftAllowed = info.GetBoolean("MitreLeftAllowed");
			mitreRightAllowed = info.GetBoolean("MitreRightAllowed");
			mitreDisabled = info.GetBoolean("MitreDisabled");
			rabbetDisabled = info.GetBoolean("RabbetDisabled");
			rabbetType = (RabbetType)info.GetInt32("RabbetType");
			rabbetLeft = info.GetDouble("RabbetLeft");
			rabbetRight = info.GetDouble("RabbetRight");
			rabbetTop = info.GetDouble("RabbetTop");
			rabbetBottom = info.GetDouble("RabbetBottom");
			rabbetDepth = info.GetDouble("RabbetDepth");
		}

		public RabbetType RabbetType
		{
			get { return rabbetType; }
			set { rabbetType = value; }
		}

		public double RabbetLeft
		{
			get { return rabbetLeft; }
			set { rabbetLeft = value; }
		}

		public double RabbetRight
		{
			get { return rabbetRight; }
			set { rabbetRight = value; }
		}

		public double RabbetTop
		{
			get { return rabbetTop; }
			set { rabbetTop = value; }
		}

		public double RabbetBottom
		{
			get { return rabbetBottom; }
			set { rabbetBottom = value; }
		}

		public double RabbetDepth
		{
			get { return rabbetDepth; }
			set { rabbetDepth = value; }
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			// With no category, the method returns false and leaves every field unchanged.
			if (cat == null)
				return false;
			// A key missing from the category falls back to the current value, so a fresh object
			// keeps RabbetType.None and a depth of 0. The side offsets and mitre flags are never
			// taken from defaults.
			rabbetType = (RabbetType)cat.GetValue<int>("RabbetType", (int)rabbetType);
			rabbetDepth = cat.GetValue<double>("RabbetDepth", rabbetDepth);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			// Only the type and depth are saved, which matches what ReadDefaults reads back.
			cat.SetValue("RabbetType", (int)rabbetType);
			cat.SetValue("RabbetDepth", rabbetDepth);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			// Copying onto itself does nothing. A null destination or one that is not an opening
			// throws before any field is copied.
			if (ReferenceEquals(destination, this))
				return;
			BaseOpeningProperties props = destination as BaseOpeningProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseOpeningProperties'.");
			props.mitreLeftAllowed = mitreLeftAllowed;
			props.mitreRightAllowed = mitreRightAllowed;
			props.mitreDisabled = mitreDisabled;
			props.rabbetDisabled = rabbetDisabled;
			// objectName belongs to the base class and is copied here directly.
			props.objectName = objectName;
			props.rabbetType = rabbetType;
			props.rabbetLeft = rabbetLeft;
			props.rabbetRight = rabbetRight;
			props.rabbetTop = rabbetTop;
			props.rabbetBottom = rabbetBottom;
			props.rabbetDepth = rabbetDepth;
		}

		public override object Clone()
		{
			return new BaseOpeningProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("MitreLeftAllowed", mitreLeftAllowed);
			info.AddValue("MitreRightAllowed", mitreRightAllowed);
			info.AddValue("MitreDisabled", mitreDisabled);
			info.AddValue("RabbetDisabled", rabbetDisabled);
			// The rabbet type is stored as its int value, so reordering the RabbetType members
			// would change what stored data reads back as.
			info.AddValue("RabbetType", (int)rabbetType);
			info.AddValue("RabbetLeft", rabbetLeft);
			info.AddValue("RabbetRight", rabbetRight);
			info.AddValue("RabbetTop", rabbetTop);
			info.AddValue("RabbetBottom", rabbetBottom);
			info.AddValue("RabbetDepth", rabbetDepth);
		}

		/// <summary>
		/// True when the opening's left reveal may be mitred with a wall corner.
		/// </summary>
		public bool MitreLeftAllowed
		{
			get { return mitreLeftAllowed; }
			set { mitreLeftAllowed = value; }
		}

		/// <summary>
		/// True when the opening's right reveal may be mitred with a wall corner.
		/// </summary>
		public bool MitreRightAllowed
		{
			get { return mitreRightAllowed; }
			set { mitreRightAllowed = value; }
		}

		/// <summary>
		/// True when the opening's kind allows no mitred reveals (the page locks both choices).
		/// </summary>
		public bool MitreDisabled
		{
			get { return mitreDisabled; }
			set { mitreDisabled = value; }
		}

		/// <summary>
		/// True when the opening's kind has no rabbet (the page locks its type).
		/// </summary>
		public bool RabbetDisabled
		{
			get { return rabbetDisabled; }
			set { rabbetDisabled = value; }
		}
	}
}
