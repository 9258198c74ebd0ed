using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// One sill of a window (inside or outside): its kind, thickness, slope and how far it
	/// reaches beyond the reveal.
	/// </summary>
	[Serializable]
	public class SillData : ICloneable
	{
		private SillType type;
		private double thickness = 0.03;
		private double angle;
		private double extendDepth = 0.03;
		private double extendLeft;
		private double extendRight;
		private bool frontOrthogonalToTop;
		private bool bottomUsesAngle;
		private Transform3D textureTransform = new Transform3D();

		public SillData(SillType type)
		{
			this.type = type;
		}

		public SillData(SillData source)
		{
			type = source.type;
			thickness = source.thickness;
			angle = source.angle;
			extendDepth = source.extendDepth;
			extendLeft = source.extendLeft;
			extendRight = source.extendRight;
			frontOrthogonalToTop = source.frontOrthogonalToTop;
			bottomUsesAngle = source.bottomUsesAngle;
			textureTransform = new Transform3D(source.textureTransform);
		}

		public SillType Type
		{
			get { return type; }
			set { type = value; }
		}

		public double Thickness
		{
			get { return thickness; }
			set { thickness = value; }
		}

		/// <summary>
		/// Slope of the sill's top (radians), falling away from the window.
		/// </summary>
		public double Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		/// <summary>
		/// How far the sill reaches beyond the wall's face.
		/// </summary>
		public double ExtendDepth
		{
			get { return extendDepth; }
			set { extendDepth = value; }
		}

		public double ExtendLeft
		{
			get { return extendLeft; }
			set { extendLeft = value; }
		}

		public double ExtendRight
		{
			get { return extendRight; }
			set { extendRight = value; }
		}

		/// <summary>
		/// True when the sill's front stands square to its sloped top instead of upright.
		/// </summary>
		public bool FrontOrthogonalToTop
		{
			get { return frontOrthogonalToTop; }
			set { frontOrthogonalToTop = value; }
		}

		/// <summary>
		/// True when the sill's bottom slopes like its top (an even thickness).
		/// </summary>
		public bool BottomUsesAngle
		{
			get { return bottomUsesAngle; }
			set { bottomUsesAngle = value; }
		}

		public Transform3D TextureTransform
		{
			get { return textureTransform; }
		}

		/// <summary>
		/// The sill's cross-section in the x-y plane: x runs from the window (0) over the reveal
		/// of the given depth and the sill's overhang, y up from the sill's lowest point.
		/// </summary>
		/// <param name="revealDepth">Depth of the reveal between window and wall face.</param>
		public Poly3 CreateProfile(double revealDepth)
		{
			double depth = revealDepth + extendDepth;
			double fall = depth * Math.Tan(angle);
			double frontBottom = depth;
			if (frontOrthogonalToTop)
				frontBottom -= thickness * Math.Sin(angle);
			double bottomFall = bottomUsesAngle ? frontBottom * Math.Tan(angle) : 0.0;
			Vector3List points = new Vector3List();
			points.Add(new Vector3(0.0, bottomUsesAngle ? fall : 0.0, 0.0));
			points.Add(new Vector3(0.0, (bottomUsesAngle ? fall : 0.0) + thickness, 0.0));
			points.Add(new Vector3(depth, (bottomUsesAngle ? fall : 0.0) + thickness - fall, 0.0));
			points.Add(new Vector3(frontBottom, (bottomUsesAngle ? fall - bottomFall : 0.0), 0.0));
			return new Poly3(points, true);
		}

		public object Clone()
		{
			return new SillData(this);
		}
	}
}
