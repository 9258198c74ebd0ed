/*
 * An apartment: a named set of rooms held in a properties object, with a link to its building. The
 * link is not written to file, so after loading the building sets it again.
 * OnReconstructReferences then turns the room guids in the properties into room objects, points
 * each room back at this apartment and clears the guids.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// An apartment of a building: a named set of rooms. It is stored with its building.
	/// </summary>
	[Serializable]
	public class BApartment : AECModelNode
	{
		[NonSerialized]
		private BaseObject parent;

		public BApartment(Document doc, BBuilding building, ApartmentProperties props)
			: base(doc)
		{
			parent = building;
			// A clone of props is stored and given the building as parent, so the caller's
			// properties object is not changed by the next line.
			ApartmentProperties apartmentProps = (ApartmentProperties) props.Clone();
			apartmentProps.Parent = building;
			objectProps.Add(apartmentProps);
		}

		public BApartment(BApartment source)
			: base(source)
		{
			parent = source.parent;
		}

		protected BApartment(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ApartmentProperties Props
		{
			get { return objectProps.GetTypedObject(typeof(ApartmentProperties)) as ApartmentProperties; }
		}

		/// <summary>
		/// The building holding the apartment.
		/// </summary>
		public BaseObject Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override bool IsMutableBy(Modifications modification)
		{
			return false;
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		public override object CloneUndo()
		{
			return new BApartment(this);
		}

		public override object Clone()
		{
			BApartment clonedObject = new BApartment(this);
			// CloneUndo keeps the source's guid, while Clone gives the copy a new one so it is a
			// separate object in the document.
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		/// <summary>
		/// Finds the rooms again after loading and points them at this apartment.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			ApartmentProperties props = Props;
			if (props == null || props.roomGuids == null)
				return;
			foreach (Guid guid in props.roomGuids)
			{
				BRoom room = objectDocument.FindBaseObjectByGuid(guid) as BRoom;
				// The Contains check means a guid listed twice, or a room already present, adds
				// the room only once.
				if (room != null && !props.Rooms.Contains(room))
				{
					props.Rooms.Add(room);
					room.Props.Apartment = this;
				}
			}
			// With the guids cleared, a later call returns at the null check without searching the
			// document again.
			props.roomGuids = null;
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strApartmentPlural");
				default:
					return ResourceHelper.GetString("strApartmentSingular");
			}
		}

		public override string ToString()
		{
			return Props != null ? Props.ObjectName : base.ToString();
		}
	}
}
