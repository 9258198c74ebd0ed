using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath.Geo3D;

using System.Xml;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Class that represents a 3 by 1 vector. 
	/// </summary>
	[Serializable]
	public class Vector3 : IGeo3D, ITransformable, ICloneable, IComparable, IComparer, ISerializable, ICyConfigValueProvider
	{
		#region Static Members

		/// <summary>
		/// The zero vector (0.0, 0.0, 0.0)
		/// </summary>
		public static readonly Vector3 zeroVector				= new Vector3( 0, 0, 0 );
		/// <summary>
		/// The unit x vector (1.0, 0.0, 0.0)
		/// </summary>
		public static readonly Vector3 unitX					= new Vector3( 1, 0, 0 );
		/// <summary>
		/// The unit y vector (0.0, 1.0, 0.0)
		/// </summary>
		public static readonly Vector3 unitY					= new Vector3( 0, 1, 0 );
		/// <summary>
		/// The unit z vector (0.0, 0.0, 1.0)
		/// </summary>
		public static readonly Vector3 unitZ					= new Vector3( 0, 0, 1 );
		/// <summary>
		/// The negative unit x vector (-1.0, 0.0, 0.0)
		/// </summary>
		public static readonly Vector3 negativeUnitX			= new Vector3( -1,  0,  0 );
		/// <summary>
		/// The negative unit y vector (0.0, -1.0, 0.0)
		/// </summary>
		public static readonly Vector3 negativeUnitY			= new Vector3(  0, -1,  0 );
		/// <summary>
		/// The negative unit z vector (0.0, 0.0, -1.0)
		/// </summary>
		public static readonly Vector3 negativeUnitZ			= new Vector3(  0,  0, -1 );
		/// <summary>
		/// The vector (1.0, 1.0, 1.0).
		/// </summary>
		public static readonly Vector3 unitVector				= new Vector3( 1, 1, 1);

		#endregion

		#region Serializable Members ( Value Objects )

		/// <summary>
		/// n-th coordinate (component) of a 3D-vector.
		/// </summary>
		public double x, y, z;

		#pragma warning disable 0169
		private object tag;
		#pragma warning restore 0169

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Vector3"/> class.
		/// </summary>
		public Vector3()
		{
			x = 0;
			y = 0;
			z = 0;
			tag = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Vector3"/> class.
		/// </summary>
		/// <param name="x">The n-th coordinate of the 3D-vector.</param>
		/// <param name="y">The n-th coordinate of the 3D-vector.</param>
		/// <param name="z">The n-th coordinate of the 3D-vector.</param>
		public Vector3( double x, double y, double z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			tag = null;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Vector3"/> class.
		/// </summary>
		/// <param name="x">The n-th coordinate of the 3D-vector.</param>
		/// <param name="y">The n-th coordinate of the 3D-vector.</param>
		/// <param name="z">The n-th coordinate of the 3D-vector.</param>
		/// <param name="tag">The tag of the vector.</param>
		public Vector3( double x, double y, double z, object tag ) : this(x, y, z)
		{
			this.tag = tag;
		}

		/// <summary>
		/// Creates a 3D vector from the 2D vector.
		/// </summary>
		/// <param name="vSrc">The source 2D vector.</param>
		public Vector3( Vector2 vSrc )
			: this( vSrc, 0.0 )
		{}

		/// <summary>
		/// Creates a 3D vector from the 2D vector.
		/// </summary>
		/// <param name="vSrc">The source 2D vector.</param>
		/// <param name="defaultZ">The default for the z coordinate.</param>
		public Vector3( Vector2 vSrc, double defaultZ )
		{
			if( vSrc == null )
			{
				throw new BaseArgumentNullException( "vSrc", "Trying to initialize a 'Vector3' object with null." );
			}

			x = vSrc.x;
			y = vSrc.y;
			z = defaultZ;
			// The tag reference is shared with the source, not copied.
			tag = vSrc.Tag;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Vector3"/> class.
		/// </summary>
		/// <param name="vSrc">Sourc vector</param>
		public Vector3( Vector3 vSrc )
		{
			if( vSrc == null )
			{
				throw new BaseArgumentNullException( "vSrc", "Trying to initialize a 'Vector3' object with null." );
			}

			x = vSrc.x;
			y = vSrc.y;
			z = vSrc.z;
			// Copy construction shares the tag object, so Clone is deep only for the coordinates.
			tag = vSrc.tag;
		}

		#endregion Constructors

		#region Serialization

		/// <summary>
		/// Special constructor needed for Serialization
		/// </summary>
		/// <param name="a">Serialization Information</param>
		/// <param name="b">Streaming Context</param>
		protected Vector3( SerializationInfo a, StreamingContext b )
		{
			// Only x, y and z are read back, so the tag is null on a deserialised vector.
			x = (double) a.GetValue( "x", typeof ( double ) );
			y = (double) a.GetValue( "y", typeof ( double ) );
			z = (double) a.GetValue( "z", typeof ( double ) );
		}

		#endregion Serialization

		#region Cloning

		/// <summary>
		/// Create a deep copy of the vector
		/// </summary>
		/// <returns>Vector3 containing copy of the internals</returns>
		public virtual object Clone()
		{
			return new Vector3( this );
		}

		#endregion

		#region IComparable

		/// <summary>
		///  Compares two Vector3 objects. The result specifies whether the values
		///	of the 'x', 'y' and 'z' properties of the two
		///	Vector3 objects are equal.
		/// </summary>
		/// <param name="obj">A Vector3 object</param>
		/// <returns>An int in the sense -1 = less than, 0 = equal, 1 = greater than</returns>
		public int CompareTo( object obj )
		{
			if( obj is Vector3 )
			{
				Vector3 v3 = (Vector3) obj;

				// The ordering is lexicographic: x decides, then y, then z. Any comparison with
				// NaN is false, so NaN components compare as equal.
				if( x < v3.x )
				{ return -1; }
				else if( x > v3.x )
				{ return 1; }

				if( y < v3.y )
				{ return -1; }
				else if( y > v3.y )
				{ return 1; }

				if( z < v3.z )
				{ return -1; }
				else if( z > v3.z )
				{ return 1; }

				return 0;
			}

			// Null and any non-Vector3 argument both end up here, because the is-check fails for
			// null.
			throw new BaseArgumentException( "obj is not a Vector3!" );
		}

		#endregion

		#region	IComparer Implementierung

		/// <summary>
		/// Compares two Vector3 objects. The result specifies whether the values
		///	of the 'x', 'y' and 'z' properties of the two
		///	Vector3 objects are equal.
		/// </summary>
		/// <param name="a">first Vector3</param>
		/// <param name="b">second Vector3</param>
		/// <returns>0 if equal, 1 if a greater or -1 if b greater</returns>
		public int Compare( object a, object b )
		{
			Vector3 va = a as Vector3;

			if( va == null )
			{
				throw new BaseArgumentException( "a is not a Vector3!" );
			}

			// Vectors that are near-equal within 1e-05 compare as 0 even if the exact comparison
			// would order them. Because of this, the ordering is not transitive for chains of
			// nearly equal vectors. The cast of b throws InvalidCastException if b is not a
			// Vector3.
			if( va.NearEqual( (Vector3) b ) )
			{
				return 0;
			}

			return ((Vector3) a).CompareTo( b );
		}

		#endregion

		#region ISerializable Implementierung

		/// <summary>
		/// Backup Method for serialzation
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">STreaming Context</param>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The tag is not written, so only the coordinates survive serialisation.
			info.AddValue( "x", x );
			info.AddValue( "y", y );
			info.AddValue( "z", z );
		}

		#endregion 



		/// <summary>
		/// Initializes the vector with the values of a comma separated string.
		/// </summary>
		/// <param name="valueString"></param>
		public void InitializeWithString( string valueString )
		{
			// Each part is parsed with XmlConvert, which expects invariant XML number syntax such
			// as "1.5" and throws on anything else. A string that does not have exactly three
			// parts leaves the vector unchanged.
			String[] stringArr = valueString.Split( ',' );

			double[] values = new double[ stringArr.Length ];

			for( int i = 0; i < stringArr.Length; i++ )
			{
				values[ i ] = XmlConvert.ToDouble( stringArr[ i ] );
			}

			if( values.Length == 3 )
			{
				x = values[ 0 ];
				y = values[ 1 ];
				z = values[ 2 ];
			}
		}
	

		/// <summary>
		/// Returns the values of the vector with a seperator sign.
		/// </summary>
		/// <returns></returns>
		public string ValuesToString()
		{
			// Formats with invariant XML number syntax, matching what InitializeWithString parses.
			return string.Format( "{0}{1}{2}{1}{3}", XmlConvert.ToString( x ), ",", XmlConvert.ToString( y ), XmlConvert.ToString( z ) );
		}

		#region IGeoObject Members

		/// <summary>
		/// Create a BoundingBox out of the actual instance
		/// </summary>
		/// <returns>BBox3</returns>
		public BBox3 GetBBox()
		{
			return new BBox3( x, y, z, x, y, z );
		}

		/// <summary>
		/// Translates the actual instance with the translation vector
		/// </summary>
		/// <param name="translation">Translation Vector</param>
		public void Translate( Vector3 translation )
		{
			x += translation.x;
			y += translation.y;
			z += translation.z;
		}

		/// <summary>
		/// Rotates the actual instance around the axis with the given angle
		/// </summary>
		/// <param name="center">Center of Rotation</param>
		/// <param name="axis">Rotation Axis</param>
		/// <param name="angle">Angle to rotate</param>
		public void Rotate( Vector3 center, Vector3 axis, double angle )
		{
			// Rotation is delegated to a matrix built around center, so this goes through
			// Transform, including its divide by w.
			Matrix4 m = Matrix4.Rotation( center, axis, angle );
			Transform( m );
		}


		/// <summary>
		/// Copies the values of this instance ('x', 'y', 'z' and the tag) to the given other
		/// object of type 'IGeo3D'. The destination object has to be of the type 'Vector3' else a
		/// 'BaseArgumentNullException' will be thrown.
		/// </summary>
		/// <param name="destination">The destination geo-based object.</param>
		public void CopyValuesTo( IGeo3D destination )
		{
			// Copying onto the same instance is a no-op.
			if( object.ReferenceEquals( destination, null ) )
			{
				throw new BaseArgumentNullException( "destination" );
			}

			if( object.ReferenceEquals( destination, this ) )
			{
				return;
			}

			Vector3 destV = destination as Vector3;

			if( destV == null )
			{
				// A non-Vector3 destination also throws BaseArgumentNullException, not a type
				// error.
				throw new BaseArgumentNullException( "destination", "Parameter has not the type 'Vector3'." );
			}

			destV.x = this.x;
			destV.y = this.y;
			destV.z = this.z;
			destV.tag = this.tag;
		}
		/// <summary>
		/// Copies the contents of the given source into this instance
		/// by calling the source's 'CopyValuesTo'.
		/// </summary>
		/// <param name="source">Geo-based object</param>
		public void CopyValuesFrom( IGeo3D source )
		{
			if( object.ReferenceEquals( source, null ) )
			{
				throw new BaseArgumentNullException( "source" );
			}

			if( object.ReferenceEquals( source, this ) )
			{
				return;
			}

			// The copy is delegated to the source, so the source's own type decides how values
			// reach this instance.
			source.CopyValuesTo( this );
		}

		#endregion IGeoObject Members

		#region Utility methods

		/// <summary>
		/// Calculates the sum of two vectors
		/// </summary>
		/// <param name="vl">Left Vector</param>
		/// <param name="vr">Right Vector</param>
		/// <returns>Sum (<b>copy</b>) of the two vectors</returns>
		public static Vector3 Add( Vector3 vl, Vector3 vr )
		{
			return new Vector3( vl.x + vr.x, vl.y + vr.y, vl.z + vr.z );
		}

		/// <summary>
		/// Adds a scalar (value) to the given vector component wise.
		/// </summary>
		/// <param name="vl">left vector</param>
		/// <param name="s">right scalar</param>
		/// <returns>new vector with added values</returns>
		public static Vector3 Add( Vector3 vl, double s )
		{
			return new Vector3( vl.x + s, vl.y + s, vl.z + s );
		}

		/// <summary>
		/// Adds two vectors (component wise) and
		/// sets the result vector with the computed values.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <param name="res">result vector</param>
		public static void Add( Vector3 vl, Vector3 vr, Vector3 res )
		{
			res.x = vl.x + vr.x;
			res.y = vl.y + vr.y;
			res.z = vl.z + vr.z;
		}

		/// <summary>
		/// Adds the vector with a scalar value (component wise)
		/// </summary>
		/// <param name="vl">left vector</param>
		/// <param name="s">right scalar</param>
		/// <param name="res">result vector with added values</param>
		public static void Add( Vector3 vl, double s, Vector3 res )
		{
			res.x = vl.x + s;
			res.y = vl.y + s;
			res.z = vl.z + s;
		}


		/// <summary>
		/// Calculates the difference of two vectors (Copy)
		/// </summary>
		/// <param name="vl">Left Vector</param>
		/// <param name="vr">Right Vector</param>
		/// <returns>Difference (<b>copy</b>) of the two vectors</returns>
		public static Vector3 Subtract( Vector3 vl, Vector3 vr )
		{
			return new Vector3( vl.x - vr.x, vl.y - vr.y, vl.z - vr.z );
		}

		/// <summary>
		/// Calculates the difference of a vector and a scalar.
		/// </summary>
		/// <param name="vl">vector</param>
		/// <param name="s">scalar</param>
		/// <returns>subtracted vector</returns>
		public static Vector3 Subtract( Vector3 vl, double s )
		{
			return new Vector3( vl.x - s, vl.y - s, vl.z - s );
		}

		/// <summary>
		/// Calculates the difference of a vector and a scalar.
		/// </summary>
		/// <param name="s">scalar</param>
		/// <param name="vr">vector</param>
		/// <returns>subtracted vector</returns>
		public static Vector3 Subtract( double s, Vector3 vr )
		{
			return new Vector3( s - vr.x, s - vr.y, s - vr.z );
		}


		/// <summary>
		/// Calculates the difference of two vectors (Copy)
		/// </summary>
		/// <param name="vl">Left Vector</param>
		/// <param name="vr">Right Vector</param>
		/// <param name="res">vector to store result</param>
		public static void Subtract( Vector3 vl, Vector3 vr, Vector3 res )
		{
			res.x = vl.x - vr.x;
			res.y = vl.y - vr.y;
			res.z = vl.z - vr.z;
		}

		/// <summary>
		/// Subtracts a scalar (value) component wise from the given vector
		/// </summary>
		/// <param name="vl">left vector</param>
		/// <param name="s">right scalar</param>
		/// <param name="res">result vector with subtracted values</param>
		public static void Subtract( Vector3 vl, double s, Vector3 res )
		{
			res.x = vl.x - s;
			res.y = vl.y - s;
			res.z = vl.z - s;
		}

		/// <summary>
		/// Subtracts the vector from the given scalar (component wise)
		/// </summary>
		/// <param name="s">leftscalar</param>
		/// <param name="vr">right vector</param>
		/// <param name="res">result vector with subtracted values</param>
		public static void Subtract( double s, Vector3 vr, Vector3 res )
		{
			res.x = s - vr.x;
			res.y = s - vr.y;
			res.z = s - vr.z;
		}


		/// <summary>
		/// Calculates a new vector that represents the product (Copy) of
		/// a 3D-Vector and a scalar.
		/// </summary>
		/// <param name="vl">3D-vector</param>
		/// <param name="s">scalar-value</param>
		/// <returns>Product (<b>copy</b>) of the vector and the scalar.</returns>
		public static Vector3 Multiply( Vector3 vl, double s )
		{
			return new Vector3( vl.x * s, vl.y * s, vl.z * s );
		}

		/// <summary>
		/// Calculates (product of a 3D-Vector and a scalar) for the given vector and scalar value.
		/// </summary>
		/// <param name="vl">3D-vector</param>
		/// <param name="s">scalar-value</param>
		/// <param name="res">vector to store the result</param>
		public static void Multiply( Vector3 vl, double s, Vector3 res )
		{
			res.x = vl.x * s;
			res.y = vl.y * s;
			res.z = vl.z * s;
		}



		/// <summary>
		/// Calculates the division of two vectors (Copy)
		/// </summary>
		/// <param name="vl">Left Vector</param>
		/// <param name="vr">Right Vector</param>
		/// <returns>Division (<b>copy</b>) of the two vectors</returns>
		public static Vector3 Divide( Vector3 vl, Vector3 vr )
		{
			return new Vector3( vl.x / vr.x, vl.y / vr.y, vl.z / vr.z );
		}

		/// <summary>
		/// Divides the elements of a 3D-vector by a scalar.
		/// </summary>
		/// <param name="vl">3D-vector</param>
		/// <param name="s">scalar-value</param>
		/// <returns>Division (<b>copy</b>) of the two vectors</returns>
		public static Vector3 Divide( Vector3 vl, double s )
		{
			return new Vector3( vl.x / s, vl.y / s, vl.z / s );
		}

		/// <summary>
		/// Divides a scalar by the adequate elements of a 3D-vector
		/// (std['s / vr.x', 's / vr.y', 's / vr.z'])
		/// </summary>
		/// <param name="s">scalar-value</param>
		/// <param name="vr">3D-vector</param>
		/// <returns>Division (<b>copy</b>) of the two vectors</returns>
		public static Vector3 Divide( double s, Vector3 vr )
		{
			return new Vector3( s / vr.x, s / vr.y, s / vr.z );
		}

		/// <summary>
		/// Divides the elements of a 3D-vector by the elements of another 3D-vector.
		/// Computed-result will be store in a following 3D-vector.
		/// </summary>
		/// <param name="vl">3D-vector</param>
		/// <param name="vr">3D-vector</param>
		/// <param name="res">vector to store the result</param>
		public static void Divide( Vector3 vl, Vector3 vr, Vector3 res )
		{
			res.x = vl.x / vr.x;
			res.y = vl.y / vr.y;
			res.z = vl.z / vr.z;
		}

		/// <summary>
		/// Divides the elements of a 3D-vector by a scalar.
		/// Computed-result will be store in a following 3D-vector.
		/// </summary>
		/// <param name="vl">3D-vector</param>
		/// <param name="s">s</param>
		/// <param name="res">Result</param>
		public static void Divide( Vector3 vl, double s, Vector3 res )
		{
			res.x = vl.x / s;
			res.y = vl.y / s;
			res.z = vl.z / s;
		}

		/// <summary>
		/// Divides a scalar by the elements of a 3D-vector.
		/// Computed-result will be store in a following 3D-vector.
		/// </summary>
		/// <param name="s">scalar-value</param>
		/// <param name="vr">3D-vector</param>
		/// <param name="res">vector to store the result</param>
		public static void Divide( double s, Vector3 vr, Vector3 res )
		{
			res.x = s / vr.x;
			res.y = s / vr.y;
			res.z = s / vr.z;
		}


		/// <summary>
		/// Calculates the Dot - (Punkt-) product of the left and the right vector.
		/// </summary>
		/// <param name="vl">Left Vector</param>
		/// <param name="vr">Right Vector</param>
		/// <returns>Returns the value of the calculed dot product</returns>
		public static double DotProduct( Vector3 vl, Vector3 vr )
		{
			double val = 0.0;

			val += vl.x * vr.x;
			val += vl.y * vr.y;
			val += vl.z * vr.z;

			return val;
		}

		/// <summary>
		/// Calculates the cross-product of two 3D-vectors.
		/// </summary>
		/// <param name="vl">vl</param>
		/// <param name="vr">vr</param>
		/// <returns>Vec3</returns>
		public static Vector3 CrossProduct(Vector3 vl, Vector3 vr)
		{
			Vector3 v = new Vector3();

			v.x = vl.y * vr.z - vl.z * vr.y;
			v.y = vl.z * vr.x - vl.x * vr.z;
			v.z = vl.x * vr.y - vl.y * vr.x;

			return v;
		}

		/// <summary>
		/// Calculates the scalar triple product for the three given vectors.
		/// Which is std['a' . ('b' x 'c')]
		/// </summary>
		/// <param name="a">ref Vec3</param>
		/// <param name="b">ref Vec3</param>
		/// <param name="c">ref Vec3</param>
		/// <returns>scalar product</returns>
		public static double ScalarTripleProduct( Vector3 a, Vector3 b, Vector3 c )
		{
			return DotProduct( a, CrossProduct( b, c ) );
		}

		/// <summary>
		/// Calculates the negative vector of the incoming one.
		/// </summary>
		/// <param name="v">copy of negative vector</param>
		/// <returns>New negative vector</returns>
		public static Vector3 Negate(Vector3 v)
		{
			return new Vector3(-v.x, -v.y, -v.z);
		}

		/// <summary>
		/// Tests if the three given Vectors are 'colinear'
		/// </summary>
		/// <param name="p1">First point</param>
		/// <param name="p2">Second point</param>
		/// <param name="p3">Third point</param>
		/// <returns>true, if colinear</returns>
		public static bool Collinear( Vector3 p1, Vector3 p2, Vector3 p3 )
		{
			// The squared length of the cross product is the squared area of the parallelogram
			// spanned by the two edges from p1. It is compared against the Util tolerance. This is
			// an absolute area test, so widely spaced points tolerate more deviation from a
			// straight line.
			Vector3 n = CrossProduct( p2 - p1, p3 - p1);
			return Util.NearEqual(n.x * n.x + n.y * n.y + n.z * n.z, 0.0);
		}

		/// <summary>
		/// Test, weather p1 and p2 are on the same side of the line through a and b
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool OnSameSide( Vector3 p1, Vector3 p2, Vector3 a, Vector3 b )
		{
			Vector3 cp1 = new Vector3( b - a );
			cp1 = cp1.CrossProduct( p1 - a );
			Vector3 cp2 = new Vector3( b - a );
			cp2 = cp2.CrossProduct( p2 - a );
			// The two cross products point the same way when p1 and p2 lie on the same side of
			// line ab. A point exactly on the line gives a zero product, which counts as the same
			// side.
			if( cp1.DotProduct( cp2 ) >= 0.0 )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks, weather p is on the line-segment
		/// </summary>
		/// <param name="p">p</param>
		/// <param name="a">a</param>
		/// <param name="b">b</param>
		/// <returns>bool</returns>
		public static bool OnLineSegment( Vector3 p, Vector3 a, Vector3 b )
		{
			if( Vector3.Collinear( p, a, b ) )
			{
				// After the collinearity test, the point only has to fall inside the segment's
				// box, widened by 1e-05 on each axis.
				if ( p.x < Util.Min( a.x - 1e-05, b.x - 1e-05) )
				{ 
					return false; 
				}

				if ( p.x > Util.Max( a.x + 1e-05, b.x + 1e-05) )
				{ 
					return false; 
				}
				if ( p.y < Util.Min( a.y - 1e-05, b.y - 1e-05) )
				{ 
					return false; 
				}
				if ( p.y > Util.Max( a.y + 1e-05, b.y + 1e-05) )
				{ 
					return false; 
				}
				if ( p.z < Util.Min( a.z - 1e-05, b.z - 1e-05) )
				{ 
					return false; 
				}
				if ( p.z > Util.Max( a.z + 1e-05, b.z + 1e-05) ) 
				{ 
					return false; 
				}

				return true;
			}

			return false;
		}


		/// <summary>
		/// Checks if the obj is of the type 'Vector3' and if so, checks on equality.
		/// </summary>
		/// <param name="obj">other vector</param>
		/// <returns>Equals</returns>
		public override bool Equals( object obj )
		{
			if( obj is Vector3 )
			{
				Vector3 vec3 = (Vector3) obj;
				// Exact floating-point equality is used, with no tolerance. Use NearEqual for
				// computed values.
				return x == vec3.x && y == vec3.y && z == vec3.z;
			}

			return false;
		}

		/// <summary>
		/// Provide comparable hash.
		/// Can be used as additional checkup until the real equality check took place (e.g. Vectors)
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// The XOR hash is consistent with Equals, but permuted components hash the same. For
			// example, (1,2,3) and (3,2,1) collide.
			return  x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}

		/// <summary>
		/// Provides a string description of this object.
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			return string.Format( "Vector3({0}, {1}, {2})", x, y, z );
		}

		#endregion Utility methods

		#region Operators

		/// <summary>
		/// Determines whether two Vector3 objects have the same value.
		/// The result specifies whether the values of the 'x', 'y' and 'z' properties of the two
		/// Vector3 objects are equal
		/// </summary>
		/// <param name="vl">First Vector3</param>
		/// <param name="vr">Second Vector3</param>
		/// <returns>Result</returns>
		public static bool operator==(Vector3 vl, Vector3 vr)
		{
			// Identical references, including two nulls, are equal without any components being
			// read.
			if (object.ReferenceEquals(vl, vr))
			{
				return true;
			}

			//  If one is null, but not both, return false.
			if( object.ReferenceEquals( vl, null ) || object.ReferenceEquals( vr, null ) )
			{
				return false;
			}

			return vl.Equals(vr);
		}

		/// <summary>
		/// Determines whether two Vector3 objects have a different value.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static bool operator !=(Vector3 vl, Vector3 vr)
		{
			return !( vl == vr );
		}

		/// <summary>
		/// Greater then.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static bool operator >(Vector3 vl, Vector3 vr)
		{
			// The relational operators require every component to satisfy the relation. As a
			// result, two vectors can be neither < nor >=, for example (1,5,0) and (2,0,0).
			return vl.x > vr.x && vl.y > vr.y && vl.z > vr.z;
		}

		/// <summary>
		/// Less then.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static bool operator <(Vector3 vl, Vector3 vr)
		{
			return vl.x < vr.x && vl.y < vr.y && vl.z < vr.z;
		}

		/// <summary>
		/// Greater then or equal.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static bool operator >=(Vector3 vl, Vector3 vr)
		{
			return vl.x >= vr.x && vl.y >= vr.y && vl.z >= vr.z;
		}

		/// <summary>
		/// Less then or equal
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static bool operator <=(Vector3 vl, Vector3 vr)
		{
			return vl.x <= vr.x && vl.y <= vr.y && vl.z <= vr.z;
		}

		/// <summary>
		/// Cast Vector3 to Vector4
		/// </summary>
		/// <param name="vec3">vector</param>
		/// <returns>4d vector</returns>
		public static explicit operator Vector4(Vector3 vec3)
		{
			// A w of 1 marks the result as a point rather than a direction.
			return new Vector4(vec3.x, vec3.y, vec3.z, 1);
		}

		/// <summary>
		/// unary operator. Negates a vector
		/// </summary>
		/// <param name="v">vector</param>
		/// <returns>result</returns>
		public static Vector3 operator-(Vector3 v)
		{
			return Vector3.Negate(v);
		}

		/// <summary>
		/// Calculates the sum of two vectors.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static Vector3 operator+(Vector3 vl, Vector3 vr)
		{
			return Vector3.Add(vl, vr);
		}

		/// <summary>
		/// Sums up the vector with a scalar (component wise)
		/// </summary>
		/// <param name="vl">left vector</param>
		/// <param name="s">right scalar</param>
		/// <returns>Result</returns>
		public static Vector3 operator+(Vector3 vl, double s)
		{
			return Vector3.Add(vl, s);
		}

		/// <summary>
		/// Sums up a scalar with a vector (component wise)
		/// </summary>
		/// <param name="s">left scalar</param>
		/// <param name="vr">right vector</param>
		/// <returns>Result</returns>
		public static Vector3 operator+(double s, Vector3 vr)
		{
			return Vector3.Add(vr, s);
		}

		/// <summary>
		/// Calculates the difference of two vectors.
		/// </summary>
		/// <param name="vl">first vector</param>
		/// <param name="vr">second vector</param>
		/// <returns>Result</returns>
		public static Vector3 operator-(Vector3 vl, Vector3 vr)
		{
			return Vector3.Subtract(vl, vr);
		}

		/// <summary>
		/// Calculates the difference of a vector and a scalar.
		/// </summary>
		/// <param name="vl">vector</param>
		/// <param name="s">scalar</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator-(Vector3 vl, double s)
		{
			return Vector3.Subtract(vl, s);
		}

		/// <summary>
		/// Calculates the difference of a scalar and a vector.
		/// </summary>
		/// <param name="s">scalar</param>
		/// <param name="vr">vector</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator-(double s, Vector3 vr)
		{
			return Vector3.Subtract(s, vr);
		}

		/// <summary>
		/// Calculates the cross-product of two vectors 
		/// (uses 'Vector3.CrossProduct(vl, vr)' )
		/// </summary>
		/// <param name="vl">left vector</param>
		/// <param name="vr">right vector</param>
		/// <returns>'Vector3.CrossProduct(vl, vr)'</returns>
		public static Vector3 operator*(Vector3 vl, Vector3 vr)
		{
			// Here * is the cross product, not a component-wise or dot product. The order of the
			// operands flips the sign.
			return Vector3.CrossProduct(vl, vr);
		}

		/// <summary>
		/// Multiplies the 3D-vector and a scalar.
		/// </summary>
		/// <param name="vl">vector</param>
		/// <param name="scalar">scalar</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator*(Vector3 vl, double scalar)
		{
			return Vector3.Multiply( vl, scalar );
		}

		/// <summary>
		/// Multiplies a scalar and a vector.
		/// </summary>
		/// <param name="scalar">scalar</param>
		/// <param name="vr">vector</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator*(double scalar, Vector3 vr)
		{
			return Vector3.Multiply( vr, scalar );
		}


		/// <summary>
		/// Divides the components of a vector by a scalar.
		/// </summary>
		/// <param name="vl">first 3D-vector</param>
		/// <param name="s">value of scalar</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator/(Vector3 vl, double s)
		{
			return Vector3.Divide(vl, s);
		}

		/// <summary>
		/// Divides a scalar by the components of a vector.
		/// </summary>
		/// <param name="s">value of scalar</param>
		/// <param name="vr">second vector</param>
		/// <returns>Vector3</returns>
		public static Vector3 operator/(double s, Vector3 vr)
		{
			return Vector3.Divide(s, vr);
		}

		/// <summary>
		/// Indexer of the 3D vector. Indexes: x=0, y=1, z=2.
		/// </summary>
		public double this[ int index ]
		{
			get
			{
				switch( index )
				{ 
					case 0: return this.x; 

					case 1: return this.y; 

					case 2: return this.z; 

					default:
						// Any index other than 0, 1 or 2 throws.
						throw new BaseArgumentOutOfRangeException( "index", index, "Argument has to be 0, 1 or 2." );
				}
			}

			set
			{
				switch( index )
				{ 
					case 0: x = value; 
						break; 

					case 1: y = value;
						break; 

					case 2: z = value;
						break; 

					default:
						throw new BaseArgumentOutOfRangeException( "index", index, "Argument has to be 0, 1 or 2." );
				}
			}
		}

		#endregion

		#region ZeroVector3 members

		/// <summary>
		/// Sets the 'x', 'y' and 'z' values to the given arguments.
		/// </summary>
		/// <param name="xVal">'x' value</param>
		/// <param name="yVal">'y' value</param>
		/// <param name="zVal">'z' value</param>
		public void SetValues( double xVal, double yVal, double zVal )
		{
			x = xVal;
			y = yVal;
			z = zVal;
		}

		/// <summary>
		/// Calculates the Dot - (Punkt-) product of the vector with the passed vector
		/// </summary>
		/// <param name="vector">Other Vector</param>
		/// <returns>Returns the value of the calculed dot product</returns>
		public double DotProduct( Vector3 vector )
		{
			return DotProduct( this, vector );
		}

		/// <summary>
		/// Calculates the cross-product of two 3D-vectors ('t' instance).
		/// </summary>
		/// <param name="vector">vector</param>
		/// <returns>Vector3</returns>
		public Vector3 CrossProduct( Vector3 vector )
		{
			return Vector3.CrossProduct( this, vector );
		}

		/// <summary>
		/// Creates a new vector perpendicular to this.
		/// </summary>
		/// <returns>perpendicular vector</returns>
		public Vector3 Perpendicular()
		{
			// Crossing with unit X gives a vector perpendicular to this one unless this vector
			// lies along X. In that case the product has zero length and unit Y is used instead. A
			// zero vector yields a zero result.
			Vector3 p = this.CrossProduct( unitX );
			// double.Epsilon is the smallest positive double, so only an exact zero triggers the
			// fallback.
			if( p.LengthSquared < double.Epsilon )
			{
				p = this.CrossProduct( unitY );
			}
			return p;
		}//Perpendicular

		/// <summary>
		/// Creates a new vector with a random direction.
		/// Uses this vector as axis and the given vector as up direction.
		/// So angle is the angle between this vector and the up direction.
		/// </summary>
		/// <param name="angle">new random angle</param>
		/// <param name="up">second axis</param>
		/// <returns>result</returns>
		public Vector3 RandomDeviant( double angle, Vector3 up )
		{
			Vector3 d;
			// With no up vector given, a perpendicular is used, so the deviation is always tilted
			// away from this axis.
			if( up == zeroVector )
			{          
				d = Perpendicular();
			}
			else
			{          
				d = up;
			}

			// First the tilt axis is spun around this vector by a random angle in [0, 2π). Then
			// this vector is tilted by the given angle about that spun axis, so the result lies on
			// a cone around this vector.
			Quaternion q =  Quaternion.FromAngleAxis( Util.UnitRandom() * ( 2 * Math.PI ), this );
			d = q * d;
			q = Quaternion.FromAngleAxis( angle, d );
			return q * this;
		}// RandomDeviant

		/// <summary>
		/// Calculates the mid-point of the other vector.
		/// </summary>
		/// <param name="vector">other vector</param>
		/// <returns>other vector</returns>
		public Vector3 MidPoint( Vector3 vector )
		{
			// The float literal 0.5f is exactly representable, so the midpoint is computed at full
			// double precision.
			return new Vector3( ( x + vector.x ) * 0.5f, ( y + vector.y ) * 0.5f, ( z + vector.z ) * 0.5f );
		}

		/// <summary>
		/// Calculates the ceil of the current vector and the compare vector.
		/// </summary>
		/// <param name="compare">compare vector</param>
		public void Ceil( Vector3 compare )
		{
			if( compare.x > x )
			{ x = compare.x; }

			if( compare.y> y )
			{ y = compare.y; }

			if( compare.z > z )
			{ z = compare.z; }
		}//Ceil

		/// <summary>
		/// Calculates the floor of the current vector and the compare vector. 
		/// </summary>
		/// <param name="compare">compare vector</param>
		public void Floor( Vector3 compare )
		{
			if( compare.x < x )
			{ x = compare.x; }
			
			if( compare.y < y )
			{ y = compare.y; }

			if( compare.z < z )
			{ z = compare.z; }
		}//Floor

	/// <summary>
	/// Clamps x, y, z using the given interval.
	/// </summary>
	/// <param name="minVal">minimum val</param>
	/// <param name="maxVal">maximum val</param>
	public void Clamp( double minVal, double maxVal )
	{
			// A component above maxVal is set to maxVal, and otherwise one below minVal is set to
			// minVal. If minVal is greater than maxVal, the maximum wins for large values.
			if( x > maxVal )
			{ x = maxVal; }
			else
			{
				if( x < minVal )
				{ x = minVal; }
			}
	

			if( y > maxVal )
			{ y = maxVal; }
			else
			{
				if( y < minVal )
				{ y = minVal; }
			}

			// The early return matches the else-branch used for x and y.
			if( z > maxVal )
			{
				z = maxVal;
				return;
			}

			if( z < minVal )
			{ z = minVal; }
		}//Clamp

		/// <summary>
		/// Returns a copy of the current vector clamped by the given interval.
		/// </summary>
		/// <param name="minVal">minimum val</param>
		/// <param name="maxVal">maximum val</param>
		/// <returns>a vector clamped</returns>
		public Vector3 Clamped( double minVal, double maxVal )
		{
			Vector3 clamped = new Vector3(this);
			clamped.Clamp( minVal, maxVal );
			return clamped;
		}//Clamped

		/// <summary>
		/// Wraps x, y, z betwen interval
		/// </summary>
		/// <param name="minVal">minimum val</param>
		/// <param name="maxVal">maximum val</param>
		public void Wrap( double minVal, double maxVal )
		{
			// Shifts each component by whole interval widths until it lies in [minVal, maxVal].
			// For example, with [0, 360], the value 725 becomes 5. A value far outside the
			// interval needs many loop passes.
			double valSize = Util.Abs( maxVal - minVal );

			while( x < minVal )
			{ x += valSize; }

			while( x > maxVal )
			{ x -= valSize; }

			while( y < minVal )
			{ y += valSize; }

			while( y > maxVal )
			{ y -= valSize; }

			while( z < minVal )
			{ z += valSize; }

			while( z > maxVal )
			{ z -= valSize; }

		}//Wrap

		/// <summary>
		/// Returns copy wrapped between the interval
		/// </summary>
		/// <param name="minVal">minimum val</param>
		/// <param name="maxVal">maximum val</param>
		/// <returns>a vector wrapped</returns>
		public Vector3 Wrapped( double minVal, double maxVal )
		{
			Vector3 wrapped = new Vector3(this);
			wrapped.Wrap( minVal, maxVal );
			return wrapped;
		}//Wrapped

		/// <summary>
		/// Shuffles the vector as the 3 floats changed: x, y, z -> y, z, x
		/// </summary>
		public void ShuffleLeft()
		{
			double t_x = x;
			x = y;
			y = z;
			z = t_x;            
		}

		/// <summary>
		/// Returns a copy of the current shuffled vector with the 3 floats changed: 
		/// x, y, z -> y, z, x
		/// </summary>
		/// <returns>a shuffled vector</returns>
		public Vector3 ShuffledLeft()
		{
			return new Vector3( y, z, x );
		}//ShuffledLeft

		/// <summary>
		/// Shuffles the vector as the 3 floats changed:
		/// x, y, z -> z, x, y
		/// </summary>
		public void ShuffleRight()
		{
			double t_z = z;
			z = y;
			y = x;
			x = t_z;            
		}// ShuffleRight

		/// <summary>
		/// Returns a shuffled vector with the 3 floats changed:
		/// x, y, z -> z, x, y
		/// </summary>
		/// <returns>a shuffled vector</returns>
		public Vector3 ShuffledRight()
		{
			return new Vector3( z, x, y );
		}//ShuffledRight		

		/// <summary>
		/// Returns the smallest of the three float values.
		/// </summary>
		/// <returns>min val</returns>
		public double MinVal()
		{
			// Strict comparisons mean ties fall through to a later component. For example, x = y =
			// 1 with z = 2 returns y's value.
			if( x < y && x < z )
			{ return x; }

			if( y < z )
			{ return y; }

			return z;
		}

		/// <summary>
		/// Returns the biggest of the three float values
		/// </summary>
		/// <returns>max val</returns>
		public double MaxVal()
		{
			if( x > y && x > z )
			{ return x; }

			if( y > z )
			{ return y; }

			return z;
		}

		/// <summary>
		/// Calculates the minimum component values from the give vector.
		/// </summary>
		/// <param name="v1">first vector</param>
		/// <param name="v2">second vector</param>
		public void Minimize( Vector3 v1, Vector3 v2 )
		{
			// On a tie, v2's component is taken.
			if( v1.x < v2.x )
			{ x = v1.x; }
			else
			{ x = v2.x; }

			if( v1.y < v2.y ) 
			{ y = v1.y; }
			else
			{ y = v2.y; }

			if( v1.z < v2.z )
			{
				z = v1.z;
				return;
			}

			z = v2.z;
		}//Minimize

		/// <summary>
		/// Returns a copy of the current vector minimized with the given vector.
		/// </summary>
		/// <param name="v">current vector</param>
		/// <returns>a minimized vector</returns>
		public Vector3 Minimized( Vector3 v )
		{
			Vector3 minimized = new Vector3();
			// This instance is passed as the second argument, so on ties its components are used.
			minimized.Minimize( v, this );
			return minimized;
		}
		
		/// <summary>
		/// Calculates the maximum of each component.
		/// </summary>
		/// <param name="v1">first vector</param>
		/// <param name="v2">second vector</param>
		public void Maximize( Vector3 v1, Vector3 v2 )
		{
			if( v1.x > v2.x )
			{ x = v1.x; }
			else
			{ x = v2.x; }
			
			if( v1.y > v2.y )
			{ y = v1.y; }
			else
			{ y = v2.y; }

			if( v1.z > v2.z )
			{
				z = v1.z;
				return;
			}

			z = v2.z;
		}

		/// <summary>
		/// Returns a vector with the maximum components of the current and the
		/// other one.
		/// </summary>
		/// <param name="v">parameter vector</param>
		/// <returns>maximium vector</returns>
		public Vector3 Maximized( Vector3 v )
		{
			Vector3 maximized = new Vector3();
			maximized.Maximize( v, this );
			return maximized;
		}

		/// <summary>
		/// Calculates the distance between the actual vector and the other.
		/// </summary>
		/// <param name="v">other vector</param>
		/// <returns>distance</returns>
		public double GetDistanceTo( Vector3 v )
		{
			double dx = x - v.x;
			double dy = y - v.y;
			double dz = z - v.z;
			return Util.Sqrt( dx * dx + dy * dy + dz * dz );
		}//GetDistanceTo

		/// <summary>
		/// Calculates the angle between the current vector and the other one.
		/// </summary>
		/// <param name="v">other vector</param>
		/// <returns>angle</returns>
		/// <exception cref="System.DivideByZeroException">Thrown if either vector has zero length.</exception>
		public double GetAngleTo( Vector3 v )
		{
			Vector3 u1 = this.Normalized();
			Vector3 u2 = v.Normalized();
			
			// Normalized leaves a zero vector at zero, so a zero squared length here means the
			// input vector itself had zero length.
			if( u1.LengthSquared == 0 || u2.LengthSquared == 0 )
			{
				throw new DivideByZeroException( "Vector3.GetAngleTo(Vector3)" );
			}
			
			double cos = u1.DotProduct( u2 );

			// Clamp to range [-1..1] due to floating point inaccuracies
			if( cos >= 1 )
			{ return 0; }

			if( cos <= -1 )
			{ return Math.PI; }
			
			return Util.ACos( cos );
		}

		/// <summary>
		/// Calculates the rotation quaternion that rotates the current vector's
		/// direction onto the direction of the destination vector.
		/// </summary>
		/// <param name="destination">another vector</param>
		/// <returns>the quaternion resulted from the rotation of the current vector to 
		/// reach the destination's direction
		/// </returns>
		public Quaternion GetRotationTo(Vector3 destination)
		{
			Quaternion q = new Quaternion();
			Vector3 v0 = new Vector3( this );
			Vector3 v1 = new Vector3( destination );
			// Both directions are normalised so that the cross and dot products give sin and cos
			// of the angle directly.
			v0.Normalize();
			v1.Normalize();

			Vector3 c = v0.CrossProduct(v1);

			double d = v0.DotProduct(v1);
			// Parallel directions need no rotation, and this check also stops 1 + d from rounding
			// slightly above the exact value. Directions exactly opposite, d = -1, are turned by
			// 180 degrees about a perpendicular axis.
			if( d >= 1 )
			{
				return Quaternion.identityQuat;
			}

			if( d <= -1 )
			{
				Vector3 axis = v0.Perpendicular();
				axis.Normalize();
				q.x = axis.x;
				q.y = axis.y;
				q.z = axis.z;
				q.w = 0;
				return q;
			}

			// This uses the half-angle form. s = sqrt(2(1+d)) = 2cos(θ/2), and because |c| = sin
			// θ, dividing c by s gives sin(θ/2) along the axis, while w = s/2 = cos(θ/2). For
			// example, a 90° rotation has d = 0, s ≈ 1.414 and w ≈ 0.707.
			double s = Util.Sqrt( ( 1 + d ) * 2 );
			double invs = 1 / s;

			q.x = c.x * invs;
			q.y = c.y * invs;
			q.z = c.z * invs;
			q.w = s * 0.5f;
			return q;
		}

		/// <summary>
		/// Normalizes the current vector.
		/// </summary>
		/// <returns>the previous length of the vector.</returns>
		public double Normalize()
		{
			double length = Length;
			// Vectors of length at or below double.Epsilon are left unchanged, which avoids
			// dividing by zero. The return value is the length before normalising, so 0 signals
			// that nothing changed.
			if( length > double.Epsilon )
			{
				double invLength = 1 / length;
				x *= invLength;
				y *= invLength;
				z *= invLength;
			}

			return length;
		}//Normalize

		/// <summary>
		/// Returns a normalized version of the current vector.
		/// </summary>
		/// <returns>vector normalized</returns>
		public Vector3 Normalized()
		{
			Vector3 normalized =  new Vector3(this);
			normalized.Normalize();
			return normalized;
		}//Normalized


		/// <summary>
		/// Calculates the Reflect vector of the current one against the given normal.
		/// R = V - 2 * V.dot(normal) * normal
		/// </summary>
		/// <param name="normal">reflect normal</param>
		/// <returns>Vector3</returns>
		public Vector3 Reflect( Vector3 normal )
		{
			return this - ( 2 * this.DotProduct( normal ) * normal );
		}

		/// <summary>
		/// Rotate vector in cartesian coordinate
		/// </summary>
		/// <param name="center">The central point of the rotation</param>
		/// <param name="axis">axis</param>
		/// <param name="sinAngle">sin</param>
		/// <param name="cosAngle">cos</param>
		public void Rotate( Vector3 center, Vector3 axis, double sinAngle, double cosAngle )
		{
			Matrix4 m = Matrix4.Rotation( center, axis, sinAngle, cosAngle );
			Transform( m );
		}

		/// <summary>
		/// Rotates around the origin (0,0) by the given angle.
		/// </summary>
		/// <param name="angle">angle to rotate</param>
		public void RotateZ( double angle )
		{ 
			double cs = Util.Cos( angle ); 
			double sn = Util.Sin( angle );
			// The old values are kept because x is overwritten before y is computed from it. z
			// never changes.
			double xx = x;
			double yy = y;
			
			x = xx * cs - yy * sn;
			y = xx * sn + yy * cs;
		}//Rotate

		/// <summary>
		/// Returns a copy of the current vector rotated around the origin (0,0) by the given angle.
		/// </summary>
		/// <param name="angle">angle to rotate</param>
		/// <returns>a new vector has be rotated by the given angle</returns>
		public Vector3 RotatedZ( double angle )
		{
			Vector3 rot = new Vector3(this);
			rot.RotateZ( angle );
			return rot;
		}//Rotated

		/// <summary>
		/// Rotates around the given point by the given angle.
		/// </summary>
		/// <param name="center">center of rotation</param>
		/// <param name="angle">angle to rotate</param>
		public void RotateZ( Vector3 center, double angle )
		{
			double xx = x;
			double yy = y;
			double cs = Util.Cos( angle ); 
			double sn = Util.Sin( angle );
			// This rotates about (center.x, center.y): the point is translated to the origin,
			// rotated, and translated back. center.z is ignored.
			x = ( xx - center.x ) * cs - ( yy - center.y ) * sn + center.x;
			y = ( xx - center.x ) * sn + ( yy - center.y ) * cs + center.y;
		}

		/// <summary>
		/// Returns a copy of the current vector rotated around the given point by the given angle.
		/// </summary>
		/// <param name="center">center of rotation</param>
		/// <param name="angle">angle to rotate</param>
		/// <returns>a new vector has be rotated by the given angle</returns>
		public Vector3 RotatedZ( Vector3 center, double angle )
		{
			Vector3 rotated = new Vector3(this);
			rotated.RotateZ( center, angle );
			return rotated;
		}

		/// <summary>
		/// Rotates around the given point by the given angle.
		/// </summary>
		/// <param name="cx">Center x</param>
		/// <param name="cy">Center y</param>
		/// <param name="angle">Angle to rotate</param>
		public void RotateZ( double cx, double cy, double angle )
		{
			double xx = x;
			double yy = y;
			double cs = Util.Cos( angle ); 
			double sn = Util.Sin( angle );
			x = ( xx - cx ) * cs - ( yy - cy ) * sn + cx;
			y = ( xx- cx ) * sn + ( yy - cy ) * cs + cy;
		}

		/// <summary>
		/// Returns a copy of the current vector rotated around the given point by the given angle.
		/// </summary>
		/// <param name="cx">Center x</param>
		/// <param name="cy">Center y</param>
		/// <param name="angle">Angle to rotate</param>
		/// <returns>A new vector that has be rotated by the given angle</returns>
		public Vector3 RotatedZ( double cx, double cy, double angle )
		{
			Vector3 rotated = new Vector3(this);
			rotated.RotateZ( cx, cy, angle );
			return rotated;
		}

		/// <summary>
		/// Gets the translatedvector
		/// </summary>
		/// <param name="v">translate vector</param>
		/// <returns>result</returns>
		public Vector3 Translated( Vector3 v )
		{
			return new Vector3( x + v.x, y + v.y, z + v.z );
		}

		/// <summary>
		/// Translates the current vector.
		/// </summary>
		/// <param name="tx">translate x-axis</param>
		/// <param name="ty">translate y. </param>
		/// <param name="tz">translate z</param>
		public void Translate( double tx, double ty, double tz )
		{
			x += tx;
			y += ty;
			z += tz;
		}

		/// <summary>
		/// Gets a result translated version of the current vector.
		/// </summary>
		/// <param name="tx">translate x</param>
		/// <param name="ty">translate y</param>
		/// <param name="tz">translate z</param>
		/// <returns>translated vector</returns>
		public Vector3 Translated( double tx, double ty, double tz )
		{
			return new Vector3( x + tx, y + ty, z + tz );
		}

		/// <summary>
		/// Scales the actual vector with the components of the given one 
		/// ( x *= sx, y *= sy, z *= sz )
		/// </summary>
		/// <param name="v">scale vector</param>
		public void Scale( Vector3 v )
		{
			x *= v.x;
			y *= v.y;
			z *= v.z;
		}

		/// <summary>
		/// Scales the actual vector with the components of the given one 
		/// ( x *= sx, y *= sy, z *= sz )
		/// </summary>
		/// <param name="v">scale vector</param>
		/// <returns>result</returns>
		public Vector3 Scaled( Vector3 v )
		{
			return new Vector3( x * v.x, y * v.y, z * v.z );
		}

		/// <summary>
		/// Scales the current vector with the specified vector.
		/// </summary>
		/// <param name="sx">scale x</param>
		/// <param name="sy">scale y</param>
		/// <param name="sz">scale z</param>
		public void Scale( double sx, double sy, double sz )
		{
			x *= sx;
			y *= sy;
			z *= sz;
		}

		/// <summary>
		/// Returns a scaled version of the current vector.
		/// </summary>
		/// <param name="sx">scale x</param>
		/// <param name="sy">scale y</param>
		/// <param name="sz">scale z</param>
		/// <returns>scaled vector</returns>
		public Vector3 Scaled( double sx, double sy, double sz )
		{
			return new Vector3( x * sx, y * sy, z * sz );
		}

		/// <summary>
		/// Transforms the vector by the given matrix
		/// </summary>
		/// <param name="mat">Matrix with which to transform</param>
		public void Transform( Matrix4 mat )
		{
			if( object.ReferenceEquals( mat, null ) )
			{
				throw new BaseArgumentNullException("Vector3.Transform(Matrix4)");
			}

			// Treats the vector as a row vector (x, y, z, 1) multiplied by the matrix, so the
			// translation is read from row 3 and column 3 gives the homogeneous w. For example, an
			// identity matrix with mat[3,0] = 5 maps (1, 2, 3) to (6, 2, 3) with w1 = 1.
			double x1 = this.x * mat[ 0,  0] + this.y * mat[ 1,  0] + this.z * mat[ 2,  0] + mat[ 3,  0];
			double y1 = this.x * mat[ 0,  1] + this.y * mat[ 1,  1] + this.z * mat[ 2,  1] + mat[ 3,  1];
			double z1 = this.x * mat[ 0,  2] + this.y * mat[ 1,  2] + this.z * mat[ 2,  2] + mat[ 3,  2];
			double w1 = this.x * mat[ 0,  3] + this.y * mat[ 1,  3] + this.z * mat[ 2,  3] + mat[ 3,  3];

			// Dividing by w1 applies the perspective divide. For affine matrices w1 is 1 and the
			// division leaves the values unchanged. A w1 of zero gives infinite or NaN components.
			this.x = x1 / w1;
			this.y = y1 / w1;
			this.z = z1 / w1;
		}

		/// <summary>
		/// Transform as direction.
		/// </summary>
		/// <param name="mat">The Transformation Matrix</param>
		public void TransformDirection( Matrix4 mat )
		{
			if( object.ReferenceEquals( mat, null ) )
			{
				throw new BaseArgumentNullException("Vector3.Transform(Matrix4)");
			}

			// A direction has no position, so the translation row 3 and the w column are left out.
			// Only the upper 3x3 block is applied.
			double x1 = this.x * mat[ 0,  0] + this.y * mat[ 1,  0] + this.z * mat[ 2,  0];
			double y1 = this.x * mat[ 0,  1] + this.y * mat[ 1,  1] + this.z * mat[ 2,  1];
			double z1 = this.x * mat[ 0,  2] + this.y * mat[ 1,  2] + this.z * mat[ 2,  2];

			this.x = x1;
			this.y = y1;
			this.z = z1;
		}

		/// <summary>
		/// Transform as normal.
		/// </summary>
		/// <param name="mat">The Transformation Matrix</param>
		public void TransformNormal( Matrix4 mat )
		{
			if( object.ReferenceEquals( mat, null ) )
			{
				throw new BaseArgumentNullException("Vector3.Transform(Matrix4)");
			}

			// The indices are transposed compared with TransformDirection, so this multiplies by
			// the transpose of the 3x3 block. That matches the inverse-transpose rule for normals
			// only when the caller passes a matrix already inverted for that purpose.
			double x1 = this.x * mat[ 0,  0] + this.y * mat[ 0,  1] + this.z * mat[ 0,  2];
			double y1 = this.x * mat[ 1,  0] + this.y * mat[ 1,  1] + this.z * mat[ 1,  2];
			double z1 = this.x * mat[ 2,  0] + this.y * mat[ 2,  1] + this.z * mat[ 2,  2];

			this.x = x1;
			this.y = y1;
			this.z = z1;
			// Scaling in the matrix would otherwise change the length of the normal. A zero result
			// stays zero because Normalize skips lengths at or below double.Epsilon.
			this.Normalize();
		}

		/// <summary>
		/// Transforms the vector by the given matrix and returns a new vector.
		/// </summary>
		/// <param name="mat">Matrix with which to transform</param>
		/// <returns>A new vector holding the transformed values.</returns>
		public Vector3 Transformed( Matrix4 mat )
		{
			Vector3 transformed = new Vector3(this);
			transformed.Transform( mat );
			return transformed;
		}

		/// <summary>
		/// Linear interpolation of two vectors. v = v1 * ( 1.0-f) + v2 * f
		/// </summary>
		/// <param name="v1">First Vector</param>
		/// <param name="v2">Second Vector</param>
		/// <param name="f">Quantity</param>
		public void Lerp( Vector3 v1, Vector3 v2, double f )
		{
			x = v1.x + ( v2.x - v1.x ) * f;
			y = v1.y + ( v2.y - v1.y ) * f;
			z = v1.z + ( v2.z - v1.z ) * f;
		}

		/// <summary>
		/// Returns a linear interpolated version of the current vector and the given one.
		/// </summary>
		/// <param name="v">parameter vector</param>
		/// <param name="f">factor</param>
		/// <returns>lerp interpolated vector</returns>
		public Vector3 Lerped( Vector3 v, double f )
		{
			Vector3 lerped = new Vector3(this);
			// The copy is overwritten completely by Lerp, so copying only carries the tag over. f
			// = 0 gives this vector and f = 1 gives v, and other values extrapolate.
			lerped.Lerp( this, v, f );
			return lerped;
		}

		/// <summary>
		/// Invert the vector
		/// </summary>
		public void Invert()
		{
			x = -x;
			y = -y;
			z = -z;
		}

		/// <summary>
		/// Returns a inverted version of the current vector.
		/// </summary>
		/// <returns>inverted vector</returns>
		public Vector3 Inverted()
		{
			return Vector3.Negate( this );
		}

		/// <summary>
		/// Swaps the components of the two vectors.
		/// </summary>
		/// <param name="v">other vector</param>
		public void Swap( Vector3 v )
		{
			// This exchanges the components in place on both objects. Tags are not exchanged.
			double swap  = x;
			x = v.x; 
			v.x = swap;
			swap = y;
			y = v.y; 
			v.y = swap;
			swap = z;
			z = v.z;
			v.z = swap;
		}

		/// <summary>
		/// Returns the smallest component of the current vector.
		/// </summary>
		/// <returns>index of smallest component</returns>
		public int SmallestComponent()
		{
			// Components are compared by absolute value, and the index 0, 1 or 2 is returned, not
			// the value. Ties resolve to the later index.
			if( Util.Abs( x ) < Util.Abs( y ) && Util.Abs( x ) < Util.Abs( z ) )
			{ 
				return 0; 
			}
			
			if( Util.Abs( y ) < Util.Abs( z ) )
			{ 
				return 1; 
			}

			return 2;
		}

		/// <summary>
		/// Returns the largest component of the current vector.
		/// </summary>
		/// <returns>index of largest component</returns>
		public int LargestComponent()
		{
			// Ties resolve to the later index. For example, (3, -3, 1) gives 1.
			if( Util.Abs( x ) > Util.Abs( y ) && Util.Abs( x ) > Util.Abs( z ) )
			{ 
				return 0; 
			}

			if( Util.Abs( y ) > Util.Abs( z ) )
			{ 
				return 1; 
			}

			return 2;
		}

		/// <summary>
		/// Near equal test with util tolerance
		/// </summary>
		/// <param name="vector">parameter vector</param>
		/// <returns>true if the vectors are near equal</returns>
		public bool NearEqual( Vector3 vector )
		{
			return this.NearEqual( vector, 1e-05 );
		}

		/// <summary>
		/// Near equal test with tolerance.
		/// </summary>
		/// <param name="vector">other vector</param>
		/// <param name="tolerance">tolerance</param>
		/// <returns>true if the vectors are near equal</returns>
		public bool NearEqual( Vector3 vector, double tolerance )
		{
			return Util.NearEqual( x, vector.x, tolerance ) && 
				Util.NearEqual( y, vector.y, tolerance ) && 
				Util.NearEqual( z, vector.z, tolerance );
		}

		/// <summary>
		/// Returns the ID of the axis in the xyz-coord system to which the given vector is closest to.
		/// </summary>
		/// <returns>The axis ID</returns>
		public Util.AxisType GetNormalAxis()
		{
			// The axis comparison is tolerance-based, so when |x| and |y| are nearly equal, X wins
			// over Y and Y wins over Z.
			double maxComponent = Util.Max( Util.Max( Util.Abs( x ), Util.Abs( y ) ), Util.Abs( z ) );

			if( Util.NearEqual( maxComponent, Util.Abs( x ) ) )
			{
				return Util.AxisType.XAxis;
			}

			if( Util.NearEqual( maxComponent, Util.Abs( y ) ) )
			{
				return Util.AxisType.YAxis;
			}

			return Util.AxisType.ZAxis;
		}

		/// <summary>
		/// Tests if the three given Vectors are 'colinear'
		/// </summary>
		/// <param name="p1">First point</param>
		/// <param name="p2">Second point</param>
		/// <returns>true, if colinear</returns>
		public bool Collinear( Vector3 p1, Vector3 p2 )
		{
			Vector3 n = CrossProduct( p1 - this, p2 - this );
			// This instance version uses Util.NearZero while the static overload uses
			// Util.NearEqual against 0.0, so the two overloads rely on separate Util helpers.
			return Util.NearZero(n.x * n.x + n.y * n.y + n.z * n.z);
		}

		/// <summary>
		/// Checks, weather p is on the line-segment
		/// </summary>
		/// <param name="a">a</param>
		/// <param name="b">b</param>
		/// <returns>bool</returns>
		public bool OnLineSegment( Vector3 a, Vector3 b )
		{
			if( this.Collinear( a, b ) )
			{
				// The same box test as the static version, with a fixed 1e-05 margin.
				if ( x < Util.Min( a.x - 1e-05, b.x - 1e-05) )
				{ 
					return false; 
				}

				if ( x > Util.Max( a.x + 1e-05, b.x + 1e-05) )
				{ 
					return false; 
				}
				if ( y < Util.Min( a.y - 1e-05, b.y - 1e-05) )
				{ 
					return false; 
				}
				if ( y > Util.Max( a.y + 1e-05, b.y + 1e-05) )
				{ 
					return false; 
				}
				if ( z < Util.Min( a.z - 1e-05, b.z - 1e-05) )
				{ 
					return false; 
				}
				if ( z > Util.Max( a.z + 1e-05, b.z + 1e-05) ) 
				{ 
					return false; 
				}

				return true;
			}

			return false;
		}
		#endregion

		#region ZeroVector3 Properties

		/// <summary>
		/// Tagging-Property for circuit-scematics
		/// </summary>
		public object Tag
		{
			get
			{
				return tag;
			}

			set
			{
				tag = value;
			}
		}

		/// <summary>
		/// Checks the length of the vector and return the result.
		/// Set a new value to the length of the vector.
		/// </summary>
		public double Length
		{
			get
			{
				// Length is an unguarded square root of the sum of squares, so very large
				// components can overflow to infinity.
				return Util.Sqrt( x * x + y * y + z * z );
			}

			set
			{
				// Works on the squared length so no square root is needed for the early-out check.
				double len = LengthSquared;
				// If the length already equals the requested value within a tolerance of about
				// 1e-10 on the squared values, nothing changes. This avoids rescaling the vector
				// by a factor that is almost exactly 1.
				if( value >= 0 && Util.Abs(len - value*value) < 1.0000000000000002e-10){ return; }
				// A zero-length vector has no direction that could be scaled up to the requested
				// length, so the setter throws instead.
				if( len <= 1.0000000000000002e-10 ){throw new InvalidOperationException("Vectorlength is zero!" );}
				// The scale factor is value / current length. For example, (3, 4, 0) with Length
				// set to 10 gives a factor of 10 / 5 = 2, so the vector becomes (6, 8, 0). A
				// negative value also flips the direction.
				double invLen = value;
				invLen /= Util.Sqrt( len );
				x *= invLen;
				y *= invLen;
				z *= invLen;
			}
		}

		/// <summary>
		/// Checks the length of the vector and return the result squared-
		/// </summary>
		public double LengthSquared
		{
			get
			{
				return ( x * x + y * y + z * z );
			}
		}

		/// <summary>
		/// Propertys the angle of the vector in a 2d cyrtesian space.
		/// </summary>
		public double Angle
		{
			get
			{
				// Only the x and y components feed the 2D angle. z is ignored.
				Vector2 v = new Vector2(this);
				return v.Angle;
			}
		}
		#endregion

		#region FUNCTIONS


		/// <summary>
		/// Calculate the shortest distance from from an intersection point of the 
		/// plumb line to the point P.
		/// </summary>
		/// <param name="p">given point</param>
		/// <param name="p1">First vertex point of the line</param>
		/// <param name="p2">Second vertex point of the lien</param>
		/// <param name="lambda">Used to deine point of intersection to outside the given line.</param>
		/// <returns>Intersection Point</returns>
		public static Vector3 PlumbPoint(Vector3 p, Vector3 p1, Vector3 p2, ref double lambda)
		{
			lambda = 0.0;
			// N is the line direction p1 - p2. lambda = N·(p - p1) / |N|² is the parameter of the
			// foot of the perpendicular, measured from p1 along N. For example, p1 = (0,0,0), p2 =
			// (2,0,0) and p = (1,5,0) give N = (-2,0,0), lambda = -0.5 and the point (1,0,0).
			Vector3 N   = new Vector3( p1 - p2 );
			double Quer   = N.x*(p.x-p1.x)+N.y*(p.y-p1.y)+N.z*(p.z-p1.z);
			double Laenge = N.x*N.x+N.y*N.y+N.z*N.z; 

			// When p1 and p2 coincide there is no direction to project onto. lambda stays 0 and p1
			// itself is returned.
			if( Laenge > 0.00000000000001 ) // Toleranz wegen zu großer Zahlen
			{
				lambda = Quer / Laenge;
				return new Vector3( p1.x + lambda * N.x , p1.y + lambda * N.y , p1.z + lambda * N.z );
			}
			else
			{
				return new Vector3( p1 ) ;// EP1 und EP2 sind ein und der selbe Punkt!
			}
		}
		/// <summary>
		/// Calculate a Point of Intersection of a line and a plane.
		/// </summary>
		/// <param name="LP1">First vertex point of the line</param>
		/// <param name="LP2">Second vertex point of the line</param>
		/// <param name="P0">Point of the plane</param>
		/// <param name="N">Normal Vector of the plane</param>
		/// <returns>Intersection Point</returns>
		static public Vector3 IntersectionLinePlane(Vector3 LP1 , Vector3 LP2 , Vector3 P0 , Vector3 N)
		{
			Vector3 U = LP2 - LP1;
			Vector3 W = P0 - LP1;
			// B is the component of the line direction along the plane normal. When it is near
			// zero the line runs parallel to the plane, so there is either no intersection or the
			// line lies in the plane, and the caller gets null.
			double B = DotProduct(N,U);
			if(Math.Abs(B)<0.00000001)
				return null; // Die Punkte der Geraden liegen auf einer Ebene (Bsp.: Oberseite Rechteck)

			// t is measured in units of LP2 - LP1 from LP1, so t is outside [0, 1] when the hit
			// lies beyond the segment.
			double t = DotProduct(N,W)/B;
			return new Vector3(LP1.x + t * U.x, LP1.y + t * U.y , LP1.z + t * U.z);

		}
		/// <summary>
		/// Calculate a Point of Intersection of a line and a plane.
		/// </summary>
		/// <param name="LP1">First vertex point of the line</param>
		/// <param name="LP2">Second vertex point of the line</param>
		/// <param name="P0">Point of the plane</param>
		/// <param name="N">Normal Vector of the plane</param>
		/// <param name="interP">Intersection Point</param>
		/// <returns>bool</returns>
		static public bool IntersectionLinePlane(Vector3 LP1 , Vector3 LP2 , Vector3 P0 , Vector3 N, ref Vector3 interP)
		{
			Vector3 U = LP2 - LP1;
			Vector3 W = P0 - LP1;
			double B = DotProduct(N,U);
			// In the parallel case interP is left untouched and false is returned.
			if(Math.Abs(B)<0.00000001)
				return false; // Die Punkte der Geraden liegen auf einer Ebene (Bsp.: Oberseite Rechteck)

			double t = DotProduct(N,W)/B;
			interP = new Vector3(LP1.x + t * U.x, LP1.y + t * U.y , LP1.z + t * U.z);
			return true;
			
		}

		/// <summary>
		/// Normalize a vector so that |V| = 1. If the vector is ~0 it is returned unscaled.
		/// </summary>
		/// <param name="V">Vector</param>
		/// <returns>Vector normalized to |V| = 1</returns>
		static public Vector3 Normalize(Vector3 V)
		{
			double Quer = V.Length;
			// Lengths below 1e-10 are divided by 1 instead, so a near-zero vector comes back
			// unchanged rather than as NaN or infinity.
			if(Quer<0.0000000001)
				Quer = 1.0;

			return new Vector3(V.x/Quer,V.y/Quer,V.z/Quer);
		}
				
		/// <summary>
		/// Checks, weather P is on the line [P1,P2].
		/// (with tolerance)
		/// </summary>
		/// <param name="P">Point of view</param>
		/// <param name="P1">First vertex point of the line</param>
		/// <param name="P2">Second vertex point of the line</param>
		/// <param name="dTol">Tolerance</param>
		/// <returns></returns>
		static public bool OnLineSegment(Vector3 P, Vector3 P1, Vector3 P2, double dTol)
		{
			// This is a cheap bounding-box rejection with the tolerance added, done before the
			// perpendicular distance is computed.
			if (P.x < Math.Min(P1.x, P2.x) - dTol)
			{
				return false;
			}
			if (P.y < Math.Min(P1.y, P2.y) - dTol)
			{
				return false;
			}
			if (P.z < Math.Min(P1.z, P2.z) - dTol)
			{
				return false;
			}
			if (P.x > Math.Max(P1.x, P2.x) + dTol)
			{
				return false;
			}
			if (P.y > Math.Max(P1.y, P2.y) + dTol)
			{
				return false;
			}
			if (P.z > Math.Max(P1.z, P2.z) + dTol)
			{
				return false;
			}

			double w = 0;
			// The point passes only if it also lies within |dTol| of its perpendicular foot on the
			// infinite line through P1 and P2.
			Vector3 P0     = PlumbPoint(P,P1,P2,ref w);
			if(P.GetDistanceTo(P0)<Math.Abs(dTol))
				return true;
			
			return false;
		}

		/// <summary>
		/// Calculate a point of intersection of a line and the vertical plane spanned from
		/// the right vertex point of the line with the 1,1 at the X and Y axes.
		/// </summary>
		/// <param name="VertOrig">Right vertex point of the line</param>
		/// <param name="EP">Second vertex point of the line</param>
		/// <param name="N">Normal Vector of the plane</param>
		/// <returns></returns>
		static public Vector3 PiercingVertialWidthPlane(Vector3 VertOrig, Vector3 EP, Vector3 N)
		{
			Vector3 U = EP - VertOrig;
			// The vertical line through VertOrig meets a plane only if the plane's normal has a z
			// component. When N.z is near zero the plane is vertical and null is returned.
			if(Math.Abs(N.z)<0.00000001)
				return null; // Die Punkte der Geraden liegen auf einer Ebene (Bsp.: Oberseite Rechteck)

			// Only z is offset. The result stays on the vertical through VertOrig, and the offset
			// is t = N·(EP - VertOrig) / N.z.
			double t = DotProduct(N,U)/N.z;
			return new Vector3(VertOrig.x, VertOrig.y, VertOrig.z + t);
		}
		/// <summary>
		/// In vector space, for a line of vertex EP1 and EP2, to know the 
		/// position of a point P, followed GetLambdaPlumb is a method of valuation.
		/// </summary>
		/// <param name="EP1">First vertex point of the line</param>
		/// <param name="EP2">Second vertex point of the line</param>
		/// <param name="P">Point of view</param>
		/// <returns>value of Lambda</returns>
		static public double GetLambdaPlumb(Vector3 EP1, Vector3 EP2, Vector3 P)
		{
			// The direction is normalised first, so the returned lambda is a distance along the
			// line from EP1, not a fraction of the segment. For example, EP1 = (0,0,0), EP2 =
			// (4,0,0) and P = (2,3,0) give 2.
			Vector3 V = Normalize(EP2 - EP1);
			double  A = DotProduct(V, V);
			// A dot product near zero means EP1 and EP2 coincide, because the static Normalize
			// then returns the near-zero difference unscaled. The large sentinel 1e30 is returned
			// in that case.
			if(A < 0.00000001)
				return 1e30;

			return DotProduct(V, P - EP1);
		}
		#endregion
	}
}
