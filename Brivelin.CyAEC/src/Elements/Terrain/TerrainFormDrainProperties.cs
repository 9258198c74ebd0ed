/*
 * Holds a drain's plan line and surface width and handles their serialization and copying.
 * TerrainFormDrain halves Width to get its reach and measures distances to Line. The defaults are
 * a 10-unit line along the x axis from the origin and a width of 1, which gives a reach of 0.5 on
 * each side.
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
	/// A drain: a channel of its depth (Height) and width along a line.
	/// </summary>
	[Serializable]
	public class TerrainFormDrainProperties : BaseTerrainElementProperties
	{
		private Line2 line = new Line2(0.0, 0.0, 10.0, 0.0);
		private double width = 1.0;

		public TerrainFormDrainProperties()
			: base(typeof(TerrainFormDrain), 0.5)
		{
		}

		public TerrainFormDrainProperties(TerrainFormDrainProperties source)
			: base(source)
		{
		}

		protected TerrainFormDrainProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the same keys GetObjectData writes. A renamed key on either side breaks
			// loading.
			line = (Line2) info.GetValue("Line", typeof(Line2));
			width = info.GetDouble("Width");
		}

		/// <summary>Plan axis of the form.</summary>
		public Line2 Line
		{
			get { return line; }
			set { line = value; }
		}

		/// <summary>Width of the drain at the terrain surface.</summary>
		public double Width
		{
			get { return width; }
			// Not checked here. A zero or negative width gives the drain a weight of 0 at every
			// point.
			set { width = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormDrainProperties props = (TerrainFormDrainProperties) destination;
			// Cloned so the copy and the source never share one Line2. A null line stays null.
			props.line = line == null ? null : (Line2) line.Clone();
			props.width = width;
		}

		public override object Clone()
		{
			return new TerrainFormDrainProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Line", line);
			info.AddValue("Width", width);
		}
	}
}
