/*
 * Adds a plateau's plan rectangle and flank slope to the base terrain properties. It carries both
 * through copying and serialization under the keys "Rect" and "Slope".
 */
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
	/// A plateau: a flat top over a rectangle at its height with flanks at its slope.
	/// </summary>
	[Serializable]
	public class TerrainFormPlateauProperties : BaseTerrainElementProperties
	{
		private Rect2 rect = new Rect2(0.0, 0.0, 10.0, 10.0);
		/// <summary>
		/// The default of π/4 radians is a 45° flank, so a flank rises as far as it runs.
		/// </summary>
		private double slope = Math.PI / 4.0;

		public TerrainFormPlateauProperties()
			: base(typeof(TerrainFormPlateau), 1.0)
		{
		}

		public TerrainFormPlateauProperties(TerrainFormPlateauProperties source)
			: base(source)
		{
		}

		protected TerrainFormPlateauProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			rect = (Rect2) info.GetValue("Rect", typeof(Rect2));
			// Both keys must match those GetObjectData writes, and a stream lacking either one
			// throws.
			slope = info.GetDouble("Slope");
		}

		/// <summary>Plan rectangle of the form.</summary>
		public Rect2 Rect
		{
			get { return rect; }
			set { rect = value; }
		}

		/// <summary>Angle of the flanks against the horizontal, in radians.</summary>
		public double Slope
		{
			get { return slope; }
			// The slope is not range-checked, so any double is stored.
			set { slope = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormPlateauProperties props = (TerrainFormPlateauProperties) destination;
			// The rectangle is cloned, while the slope is a double and copies by value, so the
			// copy shares nothing with the source.
			props.rect = rect == null ? null : (Rect2) rect.Clone();
			props.slope = slope;
		}

		public override object Clone()
		{
			return new TerrainFormPlateauProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Rect", rect);
			info.AddValue("Slope", slope);
		}
	}
}
