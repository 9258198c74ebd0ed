using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size of a door, the object file it is shown with, its hinge side and its frame.
	/// </summary>
	[Serializable]
	public class BaseDoorProperties : OpeningObjectProperties
	{
		private DoorFrameType frameType = DoorFrameType.Block;
		private Transform3D frameTexTransform = new Transform3D();
		private string objectFile = string.Empty;
		private bool leftHinge = true;
		private double doorOverlap = 0.01;
		private double doorRebate = 0.015;
		private double frameWidth = 0.06;
		private double frameDepth = 0.06;
		private double revealDepth;

		public BaseDoorProperties()
			: base(typeof(BaseDoor), (int)OpeningType.Door, 0.885, 2.01, 0.0)
		{
		}

		public BaseDoorProperties(BaseDoorProperties source)
			: base(source)
		{
			objectFile = source.objectFile;
			leftHinge = source.leftHinge;
			doorOverlap = source.doorOverlap;
			doorRebate = source.doorRebate;
			frameWidth = source.frameWidth;
			frameDepth = source.frameDepth;
			revealDepth = source.revealDepth;
		}

		protected BaseDoorProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			frameType = (DoorFrameType)info.GetInt32("FrameType");
			frameTexTransform = (Transform3D)info.GetValue("FrameTexTransform", typeof(Transform3D));
			objectFile = info.GetString("ObjectFile");
			leftHinge = info.GetBoolean("LeftHinge");
			doorOverlap = info.GetDouble("DoorOverlap");
			doorRebate = info.GetDouble("DoorRebate");
			frameWidth = info.GetDouble("FrameWidth");
			frameDepth = info.GetDouble("FrameDepth");
			revealDepth = info.GetDouble("RevealDepth");
		}

		public string ObjectFile
		{
			get { return objectFile; }
			set { objectFile = value ?? string.Empty; }
		}

		public bool LeftHinge
		{
			get { return leftHinge; }
			set { leftHinge = value; }
		}

		/// <summary>
		/// How far the leaf overlaps the frame.
		/// </summary>
		public double DoorOverlap
		{
			get { return doorOverlap; }
			set { doorOverlap = value; }
		}

		/// <summary>
		/// Depth of the leaf's rebate.
		/// </summary>
		public double DoorRebate
		{
			get { return doorRebate; }
			set { doorRebate = value; }
		}

		public double FrameWidth
		{
			get { return frameWidth; }
			set
			{
				if (value < 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A frame cannot be narrower than zero.");
				frameWidth = value;
			}
		}

		public double FrameDepth
		{
			get { return frameDepth; }
			set
			{
				if (value < 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A frame cannot be shallower than zero.");
				frameDepth = value;
			}
		}

		/// <summary>
		/// Distance of the frame from the wall's face.
		/// </summary>
		public double RevealDepth
		{
			get { return revealDepth; }
			set { revealDepth = value; }
		}

		/// <summary>
		/// The door leaf's size: the opening's width and height less the frame on both sides and
		/// on top, and the height of the leaf's foot above the raw floor (the offset given on the
		/// object page, or none when it sits on the floor automatically).
		/// </summary>
		public void GetFinalObjectDimensions(out double width, out double height, out double sillHeight)
		{
			sillHeight = AutoElementFloorOffset ? 0.0 : ElementFloorOffset;
			width = Width - 2.0 * frameWidth;
			height = Height - frameWidth - sillHeight;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseDoorProperties props = (BaseDoorProperties)destination;
			props.frameType = frameType;
			props.frameTexTransform = new Transform3D(frameTexTransform);
			props.objectFile = objectFile;
			props.leftHinge = leftHinge;
			props.doorOverlap = doorOverlap;
			props.doorRebate = doorRebate;
			props.frameWidth = frameWidth;
			props.frameDepth = frameDepth;
			props.revealDepth = revealDepth;
		}

		public override object Clone()
		{
			return new BaseDoorProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FrameType", (int)frameType);
			info.AddValue("FrameTexTransform", frameTexTransform);
			info.AddValue("ObjectFile", objectFile);
			info.AddValue("LeftHinge", leftHinge);
			info.AddValue("DoorOverlap", doorOverlap);
			info.AddValue("DoorRebate", doorRebate);
			info.AddValue("FrameWidth", frameWidth);
			info.AddValue("FrameDepth", frameDepth);
			info.AddValue("RevealDepth", revealDepth);
		}

		/// <summary>
		/// The kind of the door's frame.
		/// </summary>
		public DoorFrameType FrameType
		{
			get { return frameType; }
			set { frameType = value; }
		}

		/// <summary>
		/// The placement of the texture on the door's frame.
		/// </summary>
		public Transform3D FrameTexTransform
		{
			get { return frameTexTransform; }
		}
	}
}
