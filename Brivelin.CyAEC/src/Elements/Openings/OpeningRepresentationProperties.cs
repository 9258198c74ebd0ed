/*
 * Keeps the settings that decide how an opening's plan and section symbol is drawn: which symbol,
 * how its width and depth are scaled, its offset, the spacing of its double lines, and the line
 * and fill styles of its top view, edges and section. The object-valued settings are exposed
 * read-only and changed in place. CopyValuesTo gives the destination fresh copies of them, so
 * instances copied this way share none. Copy construction runs through the source's CopyValuesTo,
 * and serialization writes enums as integers under the same keys the serialization constructor
 * reads.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How an opening is shown in the plan and in sections: its symbol, its scaling and offset,
	/// and the lines and filling of its outline.
	/// </summary>
	[Serializable]
	public abstract class OpeningRepresentationProperties : AECProperties
	{
		/// <summary>
		/// Width of the plan symbol: the opening's width, the wall's opening or a given value.
		/// </summary>
		public enum ScaleWidthType
		{
			/// <summary>
			/// Serialized by integer value, so the order of these members decides how stored data
			/// loads back.
			/// </summary>
			Opening,
			Rabbet,
			Value
		}

		/// <summary>
		/// Depth of the plan symbol: the wall's thickness, the frame's depth or a given value.
		/// </summary>
		public enum ScaleDepthType
		{
			Wall,
			Frame,
			Value
		}

		/// <summary>
		/// These initial values are what a newly built instance draws with; the copy constructor
		/// replaces each of them.
		/// </summary>
		private OpeningRepresentationType representationType;
		private ScaleWidthType scaleWidth;
		private double scaleWidthValue = 1.0;
		private ScaleDepthType scaleDepth;
		private double scaleDepthValue = 1.0;
		private Vector2 offset = new Vector2();
		private double lineDistance = 0.02;
		private LineProperties topViewLineProps = new LineProperties(1.0f, Color.Black);
		private FillProperties topViewFillProps = new FillProperties(FillStyle.Solid, Color.White);
		private LineProperties innerEdgeLineProps = new LineProperties(1.0f, Color.Black);
		private LineProperties outerEdgeLineProps = new LineProperties(1.0f, Color.Black);
		/// <summary>
		/// The section line starts twice as wide as the other lines.
		/// </summary>
		private LineProperties sectionLineProps = new LineProperties(2.0f, Color.Black);

		protected OpeningRepresentationProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		protected OpeningRepresentationProperties(OpeningRepresentationProperties source)
			: base(source)
		{
			// A virtual call on the source, so a derived source such as
			// WindowRepresentationProperties copies its own fields here too; that is why its copy
			// constructor has an empty body. The derived casts expect this object to be of the
			// source's type, and Clone builds it that way.
			source.CopyValuesTo(this);
		}

		protected OpeningRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Enum values come back from their stored integers, under the keys GetObjectData
			// writes.
			representationType = (OpeningRepresentationType)info.GetInt32("RepresentationType");
			scaleWidth = (ScaleWidthType)info.GetInt32("ScaleWidth");
			scaleWidthValue = info.GetDouble("ScaleWidthValue");
			scaleDepth = (ScaleDepthType)info.GetInt32("ScaleDepth");
			scaleDepthValue = info.GetDouble("ScaleDepthValue");
			offset = (Vector2)info.GetValue("Offset", typeof(Vector2));
			lineDistance = info.GetDouble("LineDistance");
			topViewLineProps = (LineProperties)info.GetValue("TopViewLineProps", typeof(LineProperties));
			topViewFillProps = (FillProperties)info.GetValue("TopViewFillProps", typeof(FillProperties));
			innerEdgeLineProps = (LineProperties)info.GetValue("InnerEdgeLineProps", typeof(LineProperties));
			outerEdgeLineProps = (LineProperties)info.GetValue("OuterEdgeLineProps", typeof(LineProperties));
			sectionLineProps = (LineProperties)info.GetValue("SectionLineProps", typeof(LineProperties));
		}

		public OpeningRepresentationType RepresentationType
		{
			get { return representationType; }
			set { representationType = value; }
		}

		public ScaleWidthType ScaleWidth
		{
			get { return scaleWidth; }
			set { scaleWidth = value; }
		}

		public double ScaleWidthValue
		{
			get { return scaleWidthValue; }
			set { scaleWidthValue = value; }
		}

		public ScaleDepthType ScaleDepth
		{
			get { return scaleDepth; }
			set { scaleDepth = value; }
		}

		public double ScaleDepthValue
		{
			get { return scaleDepthValue; }
			set { scaleDepthValue = value; }
		}

		/// <summary>
		/// Shift of the plan symbol (x along the wall, y across it).
		/// </summary>
		public Vector2 Offset
		{
			// There is no setter: callers change the vector in place, and each instance keeps its
			// own vector.
			get { return offset; }
		}

		/// <summary>
		/// Distance of the double lines of the symbol (the glass, the leaf).
		/// </summary>
		public double LineDistance
		{
			get { return lineDistance; }
			set { lineDistance = value; }
		}

		public LineProperties TopViewLineProps
		{
			// Like Offset, the style objects are edited in place through these getters rather than
			// replaced.
			get { return topViewLineProps; }
		}

		public FillProperties TopViewFillProps
		{
			get { return topViewFillProps; }
		}

		public LineProperties InnerEdgeLineProps
		{
			get { return innerEdgeLineProps; }
		}

		public LineProperties OuterEdgeLineProps
		{
			get { return outerEdgeLineProps; }
		}

		public LineProperties SectionLineProps
		{
			get { return sectionLineProps; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			OpeningRepresentationProperties props = (OpeningRepresentationProperties)destination;
			props.representationType = representationType;
			props.scaleWidth = scaleWidth;
			props.scaleWidthValue = scaleWidthValue;
			props.scaleDepth = scaleDepth;
			props.scaleDepthValue = scaleDepthValue;
			// A new vector and new style objects, so later edits on either instance do not reach
			// the other.
			props.offset = new Vector2(offset);
			props.lineDistance = lineDistance;
			props.topViewLineProps = new LineProperties(topViewLineProps);
			props.topViewFillProps = new FillProperties(topViewFillProps);
			props.innerEdgeLineProps = new LineProperties(innerEdgeLineProps);
			props.outerEdgeLineProps = new LineProperties(outerEdgeLineProps);
			props.sectionLineProps = new LineProperties(sectionLineProps);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Enums go in as integers, matching the casts in the serialization constructor.
			info.AddValue("RepresentationType", (int)representationType);
			info.AddValue("ScaleWidth", (int)scaleWidth);
			info.AddValue("ScaleWidthValue", scaleWidthValue);
			info.AddValue("ScaleDepth", (int)scaleDepth);
			info.AddValue("ScaleDepthValue", scaleDepthValue);
			info.AddValue("Offset", offset);
			info.AddValue("LineDistance", lineDistance);
			info.AddValue("TopViewLineProps", topViewLineProps);
			info.AddValue("TopViewFillProps", topViewFillProps);
			info.AddValue("InnerEdgeLineProps", innerEdgeLineProps);
			info.AddValue("OuterEdgeLineProps", outerEdgeLineProps);
			info.AddValue("SectionLineProps", sectionLineProps);
		}
	}
}
