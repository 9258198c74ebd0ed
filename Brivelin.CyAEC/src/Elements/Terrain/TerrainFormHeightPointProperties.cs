/*
 * Holds a height point's position and height, plus the text settings for its label, and handles
 * their serialization and copying. TerrainFormHeightPoint moves Point in place when translated and
 * reads its x and y for the extent and the outline. It also uses TextProps for its automatic text
 * and for the label it creates when pasted. The constructor and CopyElementValuesTo each give the
 * object its own Vector3 and TextProperties, so moving one point does not move the point it was
 * copied from.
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
using Brivelin.CyCore.Text;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A height point: the terrain surface passes through its point; its label shows its height.
	/// </summary>
	[Serializable]
	public class TerrainFormHeightPointProperties : BaseTerrainElementProperties
	{
		private Vector3 point;
		/// <summary>
		/// The default label settings name BHeightPointText as their type.
		/// </summary>
		private TextProperties textProps = new TextProperties(typeof(BHeightPointText), 0);

		public TerrainFormHeightPointProperties(Vector3 point)
			: base(typeof(TerrainFormHeightPoint), 0.0)
		{
			// A null point is rejected, so a newly built height point always has a position.
			if (point == null)
				throw new BaseArgumentNullException("point");
			// Copied because TerrainFormHeightPoint.Translate changes Point's fields in place,
			// which would otherwise move the caller's Vector3.
			this.point = new Vector3(point);
		}

		public TerrainFormHeightPointProperties(TerrainFormHeightPointProperties source)
			: base(source)
		{
		}

		protected TerrainFormHeightPointProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			point = (Vector3) info.GetValue("Point", typeof(Vector3));
			// Reads the same keys that GetObjectData writes.
			textProps = (TextProperties) info.GetValue("TextProps", typeof(TextProperties));
		}

		/// <summary>Position and height of the point.</summary>
		public Vector3 Point
		{
			get { return point; }
			// Stores the given Vector3 without copying, so later translation also moves the
			// caller's vector.
			set { point = value; }
		}

		/// <summary>Text of the point's height label.</summary>
		public TextProperties TextProps
		{
			get { return textProps; }
			set { textProps = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormHeightPointProperties props = (TerrainFormHeightPointProperties) destination;
			// Both values are cloned, so a copied point and its label settings change
			// independently of the source. Null values stay null.
			props.point = point == null ? null : (Vector3) point.Clone();
			props.textProps = textProps == null ? null : (TextProperties) textProps.Clone();
		}

		public override object Clone()
		{
			return new TerrainFormHeightPointProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Point", point);
			info.AddValue("TextProps", textProps);
		}
	}
}
