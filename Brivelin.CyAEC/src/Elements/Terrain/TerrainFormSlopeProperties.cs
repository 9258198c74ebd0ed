using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A slope over a rectangle: the terrain rises by its height towards the side its direction points away from.
	/// </summary>
	[Serializable]
	public class TerrainFormSlopeProperties : BaseTerrainElementProperties
	{
		private Rect2 rect = new Rect2(0.0, 0.0, 10.0, 10.0);
		private Vector2 direction = new Vector2(1.0, 0.0);

		public TerrainFormSlopeProperties()
			: base(typeof(TerrainFormSlope), 1.0)
		{
		}

		public TerrainFormSlopeProperties(TerrainFormSlopeProperties source)
			: base(source)
		{
		}

		protected TerrainFormSlopeProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			rect = (Rect2) info.GetValue("Rect", typeof(Rect2));
			direction = (Vector2) info.GetValue("Direction", typeof(Vector2));
		}

		/// <summary>Plan rectangle of the form.</summary>
		public Rect2 Rect
		{
			get { return rect; }
			set { rect = value; }
		}

		/// <summary>Direction of the fall, from the high side towards the low side.</summary>
		public Vector2 Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormSlopeProperties props = (TerrainFormSlopeProperties) destination;
			props.rect = rect == null ? null : (Rect2) rect.Clone();
			props.direction = direction == null ? null : (Vector2) direction.Clone();
		}

		public override object Clone()
		{
			return new TerrainFormSlopeProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Rect", rect);
			info.AddValue("Direction", direction);
		}
	}
}
