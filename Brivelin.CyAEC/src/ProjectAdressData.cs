using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// An address block of the project (owner, site or planner): title, name, two street lines,
	/// postal code and town. The blocks are kept in the document's data objects; the start
	/// wizard fills them and the reports read them.
	/// </summary>
	[Serializable]
	public abstract class ProjectAdressData : CyDialogData
	{
		private string title;
		private string name;
		private string street1;
		private string street2;
		private string postalCode;
		private string town;

		protected ProjectAdressData()
		{
		}

		protected ProjectAdressData(ProjectAdressData source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected ProjectAdressData(SerializationInfo info, StreamingContext context)
		{
			title = info.GetString("Title");
			name = info.GetString("Name");
			street1 = info.GetString("Street1");
			street2 = info.GetString("Street2");
			postalCode = info.GetString("PostalCode");
			town = info.GetString("Town");
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Street1
		{
			get { return street1; }
			set { street1 = value; }
		}

		public string Street2
		{
			get { return street2; }
			set { street2 = value; }
		}

		public string PostalCode
		{
			get { return postalCode; }
			set { postalCode = value; }
		}

		public string Town
		{
			get { return town; }
			set { town = value; }
		}

		/// <summary>
		/// Copies the address into a block of the same kind; any other destination throws.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			ProjectAdressData target = destination as ProjectAdressData;
			if (target == null || target.GetType() != GetType())
				throw new BaseArgumentException("Parameter has not type '" + GetType().Name + "'.", "destination");
			target.title = title;
			target.name = name;
			target.street1 = street1;
			target.street2 = street2;
			target.postalCode = postalCode;
			target.town = town;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Title", title);
			info.AddValue("Name", name);
			info.AddValue("Street1", street1);
			info.AddValue("Street2", street2);
			info.AddValue("PostalCode", postalCode);
			info.AddValue("Town", town);
		}
	}
}
