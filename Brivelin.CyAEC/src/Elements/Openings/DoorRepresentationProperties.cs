/*
 * Holds a door's plan symbol settings and the settings for drawing its side parts, and carries
 * them through copying, cloning and serialization. CopyValuesTo lets the base class copy its part
 * first and then copies the eight door fields. Clone goes through the copy constructor.
 * GetObjectData and the serialization constructor write and read the same keys, with each enum
 * stored as its int value.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How a door is shown in the plan: its leaf and swing, a predefined symbol, and its side
	/// parts (drawn like windows).
	/// </summary>
	[Serializable]
	public class DoorRepresentationProperties : OpeningRepresentationProperties
	{
		/// <summary>
		/// The default plan symbols of a door.
		/// </summary>
		public enum DoorRepresentationType
		{
			/// <summary>
			/// These values are stored as ints (Leaf 0, LeafAndSwing 1, Opening 2), so adding or
			/// reordering members changes how saved data reads back.
			/// </summary>
			Leaf,
			LeafAndSwing,
			Opening
		}

		/// <summary>
		/// A new door shows leaf and swing. Its side parts are drawn as double lines, with a jamb
		/// width of 0.05 and a line distance of 0.02.
		/// </summary>
		private DoorRepresentationType defaultRepresentationType = DoorRepresentationType.LeafAndSwing;
		private bool doubleLineDoor;
		private bool hideDoorSideParts;
		/// <summary>
		/// This stays at the enum's zero value until it is set.
		/// </summary>
		private PredefinedRepresentationType predefinedRepresentation;
		private double sidePartJambWidth = 0.05;
		private double sidePartLineDistance = 0.02;
		/// <summary>
		/// Side parts use the window plan symbols, so this field takes
		/// WindowRepresentationProperties' enum, not DoorRepresentationType.
		/// </summary>
		private WindowRepresentationProperties.WindowRepresentationType sidePartRepresentationType = WindowRepresentationProperties.WindowRepresentationType.DoubleLine;
		private bool sidePartUseRabbetDepth;

		public DoorRepresentationProperties()
			: base(typeof(BaseDoor), (int)OpeningType.Door)
		{
		}

		public DoorRepresentationProperties(DoorRepresentationProperties source)
			: base(source)
		{
		}

		protected DoorRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Casting the stored ints does not check their range, so an unknown number becomes an
			// enum value with no named member.
			defaultRepresentationType = (DoorRepresentationType)info.GetInt32("DefaultRepresentationType");
			doubleLineDoor = info.GetBoolean("DoubleLineDoor");
			hideDoorSideParts = info.GetBoolean("HideDoorSideParts");
			predefinedRepresentation = (PredefinedRepresentationType)info.GetInt32("PredefinedRepresentation");
			sidePartJambWidth = info.GetDouble("SidePartJambWidth");
			sidePartLineDistance = info.GetDouble("SidePartLineDistance");
			sidePartRepresentationType = (WindowRepresentationProperties.WindowRepresentationType)info.GetInt32("SidePartRepresentationType");
			sidePartUseRabbetDepth = info.GetBoolean("SidePartUseRabbetDepth");
		}

		public DoorRepresentationType DefaultRepresentationType
		{
			get { return defaultRepresentationType; }
			set { defaultRepresentationType = value; }
		}

		public bool DoubleLineDoor
		{
			get { return doubleLineDoor; }
			set { doubleLineDoor = value; }
		}

		public bool HideDoorSideParts
		{
			get { return hideDoorSideParts; }
			set { hideDoorSideParts = value; }
		}

		public PredefinedRepresentationType PredefinedRepresentation
		{
			get { return predefinedRepresentation; }
			set { predefinedRepresentation = value; }
		}

		public double SidePartJambWidth
		{
			get { return sidePartJambWidth; }
			set { sidePartJambWidth = value; }
		}

		public double SidePartLineDistance
		{
			get { return sidePartLineDistance; }
			set { sidePartLineDistance = value; }
		}

		public WindowRepresentationProperties.WindowRepresentationType SidePartRepresentationType
		{
			get { return sidePartRepresentationType; }
			set { sidePartRepresentationType = value; }
		}

		public bool SidePartUseRabbetDepth
		{
			get { return sidePartUseRabbetDepth; }
			set { sidePartUseRabbetDepth = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			// This is a hard cast, so a destination of another type throws InvalidCastException
			// after base.CopyValuesTo has already copied the shared part.
			DoorRepresentationProperties props = (DoorRepresentationProperties)destination;
			props.defaultRepresentationType = defaultRepresentationType;
			props.doubleLineDoor = doubleLineDoor;
			props.hideDoorSideParts = hideDoorSideParts;
			props.predefinedRepresentation = predefinedRepresentation;
			props.sidePartJambWidth = sidePartJambWidth;
			props.sidePartLineDistance = sidePartLineDistance;
			props.sidePartRepresentationType = sidePartRepresentationType;
			props.sidePartUseRabbetDepth = sidePartUseRabbetDepth;
		}

		public override object Clone()
		{
			return new DoorRepresentationProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Keys must stay equal to those read in the serialization constructor. If a key is
			// renamed, GetInt32, GetDouble or GetBoolean throws a SerializationException on a
			// stream that lacks it.
			info.AddValue("DefaultRepresentationType", (int)defaultRepresentationType);
			info.AddValue("DoubleLineDoor", doubleLineDoor);
			info.AddValue("HideDoorSideParts", hideDoorSideParts);
			info.AddValue("PredefinedRepresentation", (int)predefinedRepresentation);
			info.AddValue("SidePartJambWidth", sidePartJambWidth);
			info.AddValue("SidePartLineDistance", sidePartLineDistance);
			info.AddValue("SidePartRepresentationType", (int)sidePartRepresentationType);
			info.AddValue("SidePartUseRabbetDepth", sidePartUseRabbetDepth);
		}
	}
}
