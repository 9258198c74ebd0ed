/*
 * Holds the points a height line passes through and handles their serialization and copying.
 * TerrainFormHeightLine reads Points to list height points, draw the line and compute its extent.
 * The constructor and CopyElementValuesTo each clone the list they receive, while the Points
 * setter stores the list it is given.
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
	/// A height line: the terrain surface passes through its points; each segment is divided into Segments parts.
	/// </summary>
	[Serializable]
	public class TerrainFormHeightLineProperties : BaseTerrainElementProperties
	{
		private Vector3List points;

		public TerrainFormHeightLineProperties(Vector3List points)
			: base(typeof(TerrainFormHeightLine), 0.0)
		{
			// A null list is rejected at once, so a new height line always starts with a list,
			// which may be empty.
			if (points == null)
				throw new BaseArgumentNullException("points");
			// Cloned so later changes to the caller's list do not move the line.
			this.points = (Vector3List) points.Clone();
		}

		public TerrainFormHeightLineProperties(TerrainFormHeightLineProperties source)
			: base(source)
		{
		}

		protected TerrainFormHeightLineProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the key that GetObjectData writes. Both sides must use the same name.
			points = (Vector3List) info.GetValue("Points", typeof(Vector3List));
		}

		/// <summary>Points of the line with their heights.</summary>
		public Vector3List Points
		{
			get { return points; }
			// Stores the given list without copying, so the caller and the element share it
			// afterwards.
			set { points = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormHeightLineProperties props = (TerrainFormHeightLineProperties) destination;
			// The copy gets its own list, so editing one line's points leaves the other unchanged.
			props.points = points == null ? null : (Vector3List) points.Clone();
		}

		public override object Clone()
		{
			return new TerrainFormHeightLineProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Points", points);
		}
	}
}
