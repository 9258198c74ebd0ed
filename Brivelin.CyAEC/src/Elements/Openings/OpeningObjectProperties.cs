using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The size of an opening shown by a model (a window or a door) and the model's height above
	/// the floor: the model sits on the finished floor unless an offset is given.
	/// </summary>
	[Serializable]
	public abstract class OpeningObjectProperties : OpeningDimensionProperties
	{
		private double elementFloorOffset;
		private bool autoElementFloorOffset = true;

		protected OpeningObjectProperties(Type baseObjectType, int subType, double width, double height, double parapetHeight)
			: base(baseObjectType, subType, width, height, parapetHeight)
		{
		}

		protected OpeningObjectProperties(OpeningObjectProperties source)
			: base(source)
		{
			elementFloorOffset = source.elementFloorOffset;
			autoElementFloorOffset = source.autoElementFloorOffset;
		}

		protected OpeningObjectProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			elementFloorOffset = info.GetDouble("ElementFloorOffset");
			autoElementFloorOffset = info.GetBoolean("AutoElementFloorOffset");
		}

		/// <summary>
		/// Height of the model's foot above the raw floor, used when not set automatically.
		/// </summary>
		public double ElementFloorOffset
		{
			get { return elementFloorOffset; }
			set { elementFloorOffset = value; }
		}

		/// <summary>
		/// True to set the model's foot on the finished floor.
		/// </summary>
		public bool AutoElementFloorOffset
		{
			get { return autoElementFloorOffset; }
			set { autoElementFloorOffset = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			OpeningObjectProperties props = (OpeningObjectProperties)destination;
			props.elementFloorOffset = elementFloorOffset;
			props.autoElementFloorOffset = autoElementFloorOffset;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ElementFloorOffset", elementFloorOffset);
			info.AddValue("AutoElementFloorOffset", autoElementFloorOffset);
		}
	}
}
