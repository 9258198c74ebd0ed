/*
 * Holds a document's name, last editor and last edit date as dialog data that can be cloned,
 * serialized, shown on a dialog page and stored as defaults. Cloning goes through the copy
 * constructor, which uses the private field copy. Serialization writes all three fields under
 * fixed keys and stamps DataVersion 1, and the deserializing constructor reads the editor and date
 * only for version 1 or later. AddDialogPages binds a new DocumentDataPage to this instance, so
 * the page edits this object directly. ReadDefaults and WriteDefaults move only the name and
 * editor through a configuration category, and the date is not kept there.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
	[Serializable]
	[ClassVersion(1)]
	public class DocumentData : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		private string name;
		private string lastEditUser;
		private DateTime lastEditDate;

		/// <summary>
		/// New data starts with empty strings and the current local time as the edit date.
		/// </summary>
		public DocumentData()
		: base()
		{
			base.DataVersion = 1;

			this.name = string.Empty;
			this.lastEditUser = string.Empty;
			this.lastEditDate = DateTime.Now;
		}

		public DocumentData(DocumentData source)
		: base(source)
		{
			// Resolves to the private DocumentData overload, which copies the three fields from
			// source.
			source.CopyValuesTo(this);
		}

		protected DocumentData(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
			this.name = (string)info.GetValue("DocName", typeof(string));

			// Streams written before version 1 lack the editor and date keys, so those fields get
			// an empty string and the current time instead.
			if (base.DataVersion >= 1)
			{
				this.lastEditUser = (string)info.GetValue("LastEditUser", typeof(string));
				this.lastEditDate = (DateTime)info.GetValue("LastEditDate", typeof(DateTime));
			}
			else
			{
				this.lastEditUser = string.Empty;
				this.lastEditDate = DateTime.Now;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string LastEditUser
		{
			get
			{
				return this.lastEditUser;
			}
			set
			{
				this.lastEditUser = value;
			}
		}

		public DateTime LastEditDate
		{
			get
			{
				return this.lastEditDate;
			}
			set
			{
				this.lastEditDate = value;
			}
		}

		/// <summary>
		/// Copies only into another DocumentData; a destination of another type, or this same
		/// object, returns unchanged.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			if (ReferenceEquals(destination, this))
			{
				return;
			}

			DocumentData doc = destination as DocumentData;
			if (doc == null)
			{
				return;
			}

			CopyValuesTo(doc);
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}

			DocumentDataPage documentDataPage = new DocumentDataPage();
			documentDataPage.SetDataReference(this);

			documentDataPage.ListImage = ResourceHelper.LoadBitmap("imgDocument32");
			documentDataPage.TreeImage = ResourceHelper.LoadBitmap("imgDocument16");

			// The page goes under the given parent node when there is one, otherwise at the
			// container's top level.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(documentDataPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(documentDataPage);
			}

			return true;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
			{
				return false;
			}

			CyConfigOption option = category.Options["Name"];
			if ((option != null) && (option.Value != null))
			{
				this.name = (string)option.Value;
			}
			else
			{
				this.name = string.Empty;
			}

			// Unlike the name, a missing editor option leaves the current value in place.
			option = category.Options["LastEditUser"];
			if ((option != null) && (option.Value != null))
			{
				this.lastEditUser = (string)option.Value;
			}

			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
			{
				return false;
			}

			CyConfigOption option;

			option = category.Options["Name", true];
			if (option != null)
			{
				option.Value = this.name;
			}

			option = category.Options["LastEditUser", true];
			if (option != null)
			{
				option.Value = this.lastEditUser;
			}

			// The result reports whether the configuration saved its changes.
			return category.Configuration.PersistChanges();
		}

		public override Object Clone()
		{
			return new DocumentData(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Set before the base call so the stored version matches the keys written below.
			DataVersion = 1;
			base.GetObjectData(info, context);

			info.AddValue("DocName", this.name);
			info.AddValue("LastEditUser", this.lastEditUser);
			info.AddValue("LastEditDate", this.lastEditDate);
		}

		private void CopyValuesTo(DocumentData destination)
		{
			destination.name = this.name;
			destination.lastEditUser = this.lastEditUser;
			destination.lastEditDate = this.lastEditDate;
		}
	}
}
