/*
 * Holds a bank's plan line and flank angle and handles their serialization and copying.
 * TerrainFormBank reads Line and Slope to work out the flank run and the weights. The default line
 * runs 10 units along the x axis from the origin. The default slope is π/4, so the flanks rise one
 * unit per unit of run.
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
	/// A bank: a crest of its height along a line with flanks at its slope.
	/// </summary>
	[Serializable]
	public class TerrainFormBankProperties : BaseTerrainElementProperties
	{
		private Line2 line = new Line2(0.0, 0.0, 10.0, 0.0);
		private double slope = Math.PI / 4.0;

		public TerrainFormBankProperties()
			: base(typeof(TerrainFormBank), 1.0)
		{
		}

		public TerrainFormBankProperties(TerrainFormBankProperties source)
			: base(source)
		{
		}

		protected TerrainFormBankProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the same keys GetObjectData writes. Renaming a key on either side breaks
			// loading of saved data.
			line = (Line2) info.GetValue("Line", typeof(Line2));
			slope = info.GetDouble("Slope");
		}

		/// <summary>Plan axis of the form.</summary>
		public Line2 Line
		{
			get { return line; }
			set { line = value; }
		}

		/// <summary>Angle of the flanks against the horizontal, in radians.</summary>
		public double Slope
		{
			get { return slope; }
			// Not range-checked here. TerrainFormBank treats values at or below 0, or near π/2, as
			// having no flanks.
			set { slope = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormBankProperties props = (TerrainFormBankProperties) destination;
			// The line is cloned so the copy and the source never share one Line2. A null line
			// stays null.
			props.line = line == null ? null : (Line2) line.Clone();
			props.slope = slope;
		}

		public override object Clone()
		{
			return new TerrainFormBankProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Line", line);
			info.AddValue("Slope", slope);
		}
	}
}
