/*
 * Holds the settings for approximating a smooth curve by a polygon: a segment count, a start
 * angle, a sweep angle and two closing flags. Constructors that don't take these values use 32
 * segments over a full turn from 0 to 2π with both flags true. The copy constructor and Clone copy
 * all five fields. Equality compares the count and the flags exactly and the angles with
 * Util.NearEqual, and == reaches Equals only after its null checks.
 */
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Class DiscretizationParams represents a set of discretization params
	/// for smooth curve approximation.
	/// </summary>
	public class DiscretizationParams : ICloneable
	{

		#region Constructors

		public DiscretizationParams()
		{
			m_numberOfSegments = DefaultDiscretizationSegments;
			m_StartAngle       = 0.0;
			m_SweepAngle       = 2.0 * Math.PI;
			m_SetPolygonClosed = true;
			m_ExplicitlyClosePolygon = true;
		}

		public DiscretizationParams(bool explicitlyClosePolygon)
		{
			m_numberOfSegments = DefaultDiscretizationSegments;
			m_StartAngle       = 0.0;
			m_SweepAngle       = 2.0 * Math.PI;
			m_SetPolygonClosed = true;
			m_ExplicitlyClosePolygon = explicitlyClosePolygon;
		}

		/// <summary>
		/// The count is stored as given, with no range check, so zero or negative values are kept.
		/// </summary>
		public DiscretizationParams(int numberOfSegments)
		{
			m_numberOfSegments = numberOfSegments;
			m_StartAngle       = 0.0;
			m_SweepAngle       = 2.0 * Math.PI;
			m_SetPolygonClosed = true;
			m_ExplicitlyClosePolygon = true;
		}

		/// <summary>
		/// The angles are stored without normalizing and use the same units as the default 2π
		/// sweep.
		/// </summary>
		public DiscretizationParams(int numberOfSegments, double startAngle, double sweepAngle)
		{
			m_numberOfSegments = numberOfSegments;
			m_StartAngle       = startAngle;
			m_SweepAngle       = sweepAngle;
			m_SetPolygonClosed = true;
			m_ExplicitlyClosePolygon = true;
		}

		/// <summary>
		/// A null source throws NullReferenceException on the first field read.
		/// </summary>
		public DiscretizationParams(
			DiscretizationParams source) 
		{
			m_numberOfSegments = source.m_numberOfSegments;
			m_StartAngle       = source.m_StartAngle;
			m_SweepAngle       = source.m_SweepAngle;
			m_SetPolygonClosed = source.m_SetPolygonClosed;
			m_ExplicitlyClosePolygon = source.m_ExplicitlyClosePolygon;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The number of segments to use when polygonizing the arc. 
		/// </summary>
		public int NumberOfSegments 
		{
			get { return m_numberOfSegments; }
			set { m_numberOfSegments = value; }
		}
    
		/// <summary>
		/// The start of the angle to sweep. 
		/// </summary>
		public double StartAngle 
		{
			get { return m_StartAngle; }
			set { m_StartAngle = value; }
		}
		
		/// <summary>
		/// The angle of the arc to sweep.
		/// </summary>
		public double SweepAngle 
		{
			get { return m_SweepAngle; }
			set { m_SweepAngle = value; }
		}
		
		/// <summary>
		/// If true, the polygon will be set as closed.
		/// </summary>
		public bool SetPolygonClosed 
		{
			get { return m_SetPolygonClosed; }
			set { m_SetPolygonClosed = value; }
		}
		
		/// <summary>
		/// If true, the polygon will be closed explicitly.
		/// </summary>
		public bool ExplicitlyClosePolygon 
		{
			get { return m_ExplicitlyClosePolygon; }
			set { m_ExplicitlyClosePolygon = value; }
		}
		#endregion

		#region Equals and GetHashCode implementation
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			DiscretizationParams M = obj as DiscretizationParams;
			if (M == null)
				return false;
			// The angles use Util.NearEqual rather than ==, so tiny floating-point differences
			// still count as equal.
			return m_numberOfSegments == M.m_numberOfSegments
				&& Util.NearEqual(m_StartAngle, M.m_StartAngle)
				&& Util.NearEqual(m_SweepAngle, M.m_SweepAngle)
				&& m_SetPolygonClosed == M.m_SetPolygonClosed
				&& m_ExplicitlyClosePolygon == M.m_ExplicitlyClosePolygon;
		}

		public override int GetHashCode()
		{
			return m_numberOfSegments.GetHashCode()
				^ m_StartAngle.GetHashCode()
				^ m_SweepAngle.GetHashCode()
				^ m_SetPolygonClosed.GetHashCode()
				^ m_ExplicitlyClosePolygon.GetHashCode();
		}
		public override string ToString()
		{
			// The value after "to" is the sweep angle, not an end angle. The defaults print as "32
			// segments from 0 to 6.283…", followed by both flags.
			return string.Format("{0} segments from {1} to {2} ({3}, {4})", m_numberOfSegments, m_StartAngle, m_SweepAngle, m_SetPolygonClosed, m_ExplicitlyClosePolygon);
		}

		public static bool operator ==(DiscretizationParams left, DiscretizationParams right)
		{
			// This covers the same instance and the case where both sides are null. The next check
			// keeps Equals from being called on a null left side.
			if (ReferenceEquals(left, right))
				return true;

			if (ReferenceEquals(left, null)
				|| ReferenceEquals(right, null))
				return false;

			return left.Equals(right);
		}
		public static bool operator !=(DiscretizationParams left, DiscretizationParams right)
		{
			return !(left == right);
		}
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			// Clone goes through the copy constructor, so a new field must be copied there too.
			return new DiscretizationParams(this);
		}
		#endregion

		/// <summary>
		/// The first two constructors use this value as their segment count.
		/// </summary>
		public const int DefaultDiscretizationSegments = 32;
		int m_numberOfSegments;
		double m_StartAngle;
		double m_SweepAngle;
		bool m_SetPolygonClosed;
		bool m_ExplicitlyClosePolygon;
	}
}
