using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Where the north arrow (<see cref="BNorthArrow"/>) stands in plan and where it points:
	/// its rotation about Z, in radians, gives north for the sun position too.
	/// </summary>
	[Serializable]
	public class NorthArrowProperties : BaseProperties
	{
		private readonly Vector3 position;
		private double rotation;

		public NorthArrowProperties()
			: base(typeof(BNorthArrow), 0)
		{
			position = new Vector3();
		}

		public NorthArrowProperties(NorthArrowProperties source)
			: base(source)
		{
			if (source == null) throw new BaseArgumentNullException("source");
			position = new Vector3(source.position);
			rotation = source.rotation;
		}

		protected NorthArrowProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			position = (Vector3)info.GetValue("Position", typeof(Vector3));
			rotation = info.GetDouble("Rotation");
		}

		/// <summary>Plan position (x, y) of the arrow.</summary>
		public Vector3 Position { get { return position; } }

		/// <summary>Rotation about Z in radians; 0 points north along +Y.</summary>
		public double Rotation { get { return rotation; } set { rotation = value; } }

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (object.ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
			NorthArrowProperties d = destination as NorthArrowProperties;
			if (d == null || object.ReferenceEquals(d, this)) return;
			d.position.CopyValuesFrom(position);
			d.rotation = rotation;
		}

		public override object Clone()
		{
			return new NorthArrowProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Position", position);
			info.AddValue("Rotation", rotation);
		}
	}
}
