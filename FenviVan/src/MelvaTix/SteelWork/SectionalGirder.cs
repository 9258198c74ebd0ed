/*
 * Builds 2D cross-section outlines of steel sections from XML table entries, scaling millimetre
 * attributes by 0.001 into metres. The static entry points share one instance and a static section
 * table. An entry is either found by series and size or passed in directly, and CreateSectionPoly
 * then picks a shape builder from the series string. Each builder reads dimensions with GetDouble
 * or GetDoubleArray, places vertices about the origin and returns a Poly2List holding one outline,
 * or an outer and an inner loop for tubes. The segments count sets how finely curves are sampled,
 * and exceptions inside builders are logged and turned into null.
 */
using System ; 
using System.Collections.Specialized ; // For StringCollection class

using System.Windows.Forms ;

using System.Xml ;

using Brivelin.CyMath ;
using Brivelin.CyMath.Geo2D ;
using Brivelin.CyMath.Collections ;

using Brivelin.CyCore ;
using Brivelin.CyCore.Collections ;


namespace FenviVan.MelvaTix.SteelWork
{
	#region Section-Girder

	/// <summary>
	/// The only instance state is the number format; all geometry lives in local variables, so the
	/// one static instance can serve every static call.
	/// </summary>
	public class SectionalGirder
	{
		private System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo() ;
		public SectionalGirder()
		{
			numberFormat.NumberDecimalSeparator = "." ;
		}
		#region CreateSampleIProfile
		private Poly2 CreateSampleIProfile()
		{
			double halfWidth = 0.05 ;
			double halfHeight = 0.10 ;
			double flangeThickness = 0.005 ;
			double halfWebThickness = 0.005 ;
			Poly2 poly = new Poly2 () ;
			poly.Points.Add ( new   Vector2(-halfWidth,halfHeight) ) ;
			poly.Points.Add ( new   Vector2(halfWidth,halfHeight) ) ;
			poly.Points.Add ( new   Vector2(halfWidth,(halfHeight-flangeThickness)) ) ;
			poly.Points.Add ( new   Vector2(halfWebThickness,(halfHeight-flangeThickness))) ;
			poly.Points.Add ( new   Vector2(halfWebThickness,(-halfHeight+flangeThickness))) ;
			poly.Points.Add ( new   Vector2(halfWidth,(-halfHeight+flangeThickness))) ;
			poly.Points.Add ( new   Vector2(halfWidth,-halfHeight	) ) ;
			poly.Points.Add ( new   Vector2(-halfWidth,-halfHeight	) ) ;
			poly.Points.Add ( new   Vector2(-halfWidth,(-halfHeight+flangeThickness))) ;
			poly.Points.Add ( new   Vector2(-halfWebThickness,(-halfHeight+flangeThickness))) ;
			poly.Points.Add ( new   Vector2(-halfWebThickness,(halfHeight-flangeThickness))) ;
			poly.Points.Add ( new   Vector2(-halfWidth,(halfHeight-flangeThickness)) ) ;
			return poly ;
		}
		#endregion

		#region GetDouble
		public double GetDouble ( XmlNode node , string attName )
		{
			try
			{
				XmlNode attributeNode = node.SelectSingleNode ( "@"+attName ) ;
				if ( attributeNode != null ) return ( Convert.ToDouble ( attributeNode.Value , numberFormat) );
				return ( 0.0 ) ;
			}
			catch
			{
				return ( 0.0 ) ;
			}
		}
		#endregion

		#region GetDoubleArray
		/// <summary>
		/// Splits an attribute such as "100x5" on the separator and parses each piece, giving {100,
		/// 5}. It returns null if the attribute is absent or any piece fails to parse, so "100x"
		/// fails on its empty last piece. Callers read Length straight away, so null ends in their
		/// catch and a null section.
		/// </summary>
		private double [] GetDoubleArray ( XmlNode node1, char separator , string attName )
		{
			try
			{
				XmlNode attributeNode = node1.SelectSingleNode ( "@"+attName ) ;
				if ( attributeNode != null )
				{
					string[] splitSr = attributeNode.Value.Split(separator);
					double[] splitCl = new double[splitSr.Length] ;
					for ( int index = 0 ; index < splitSr.Length ; index++)
					{
						splitCl[index] = Convert.ToDouble(splitSr[index],numberFormat) ;
					}    
					return splitCl ;
				}
				return null	;
			}
			catch
			{
				return null ;
			}
		}
		#endregion
		#region CreateIProfile
		private Poly2List CreateIProfile ( XmlNode node ,int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys  = new Brivelin.CyMath.Collections.Poly2List () ;
				double scale = 0.0010 ;
				double halfWidth ;
				double halfHeight ;
				double webHeight ;
				double webThickness ;
				double flangeThickness ;
				double rootRadius ;
				double edgeRadius ;
				double flangeDepth ;
				double dx ;
				double dy ;
				double slopeAngle ;
				double rootX ;
				double rootY ;
				double edgeX ;
				double edgeY ;
				Vector2 rootBottomLeft ;
				Vector2 rootBottomRight ;
				Vector2 rootTopRight ;
				Vector2 rootTopLeft ;
				Vector2 edgeBottomLeft ;
				Vector2 edgeBottomRight ;
				Vector2 edgeTopRight ;
				Vector2 edgeTopLeft ;
				Vector2List rootArc ;
				Vector2List edgeArc ;
				double angleStep ;
				double angle ;
				int index ;
				double cosA ;
				double sinA ;
				int reverseIndex ;
				// Table attributes are in millimetres; scale turns them into metres, so b = 100
				// becomes 0.1 before it is halved below.
				halfWidth = GetDouble(node,"b") * scale ;
				halfHeight = GetDouble(node,"h") * scale ;
				webHeight = GetDouble(node,"h1") * scale ;
				webThickness = GetDouble(node,"s") * scale ;
				flangeThickness = GetDouble(node,"t") * scale ;
				// Assigned before webThickness is halved, so the root radius equals the full web
				// thickness s, not half of it.
				rootRadius = webThickness ;
				edgeRadius = GetDouble(node,"r2") * scale ;
				// Uses halfHeight while it still holds the full height. For h = 200 and h1 = 150
				// mm this is 0.5 · (0.2 − 0.15) = 0.025 m, the distance from the outer flange face
				// to y = −h1/2.
				flangeDepth = 0.5000 * ( halfHeight - webHeight) ;
				halfWidth = halfWidth * 0.5000 ;
				halfHeight = halfHeight * 0.5000 ;
				webThickness = webThickness * 0.5000 ;
				// dx and dy span from the toe fillet to the root fillet, and the arcs below stop
				// at π/2 − slopeAngle. Example with b = 100, h = 200, h1 = 150, s = 10, r2 = 5 mm:
				// dx = 0.05 − 0.005 − 0.01 − 0.005 = 0.03 and dy = 0.1 − 0.01 − 0.075 − 0.01 =
				// 0.005, so slopeAngle ≈ 0.165 rad.
				dx = halfWidth - webThickness - rootRadius - edgeRadius ;
				dy = halfHeight - 2.0000 * edgeRadius  - 0.5000 * webHeight - rootRadius ;
				slopeAngle = Brivelin.CyMath.Util.Atan2 ( dy , dx ) ;
				// Root centres sit rootRadius beyond the web face at heights ±h1/2, so the root
				// arcs touch the web at (±s/2, ±h1/2). Toe centres sit r2 inside the flange tip
				// corners, and each set of four is mirrored in both axes.
				rootX = webThickness + rootRadius ;
				rootY = -0.5000 * webHeight ;
				edgeX = halfWidth - edgeRadius ;
				edgeY = -halfHeight + edgeRadius ;
				rootBottomLeft  = new Vector2 ( (-rootX) , rootY ) ;
				rootBottomRight = new Vector2 ( rootX , rootY ) ;
				rootTopRight  = new Vector2 ( rootX , -rootY ) ;
				rootTopLeft = new Vector2 ( -rootX , -rootY ) ;
				edgeBottomLeft  = new Vector2 ( -edgeX , edgeY ) ;
				edgeBottomRight = new Vector2 ( edgeX , edgeY ) ;
				edgeTopRight = new Vector2 ( edgeX , -edgeY ) ;
				edgeTopLeft = new Vector2 ( -edgeX , -edgeY ) ;
				rootArc = new Vector2List () ;
				edgeArc = new Vector2List () ;
				// Offsets from a centre are sampled from angle 0 to π/2 − slopeAngle inclusive, so
				// segments = 4 gives 5 points; with the example above each step is (1.5708 −
				// 0.165) / 4 ≈ 0.351 rad. Both lists share the angles and differ only in radius.
				if ( segments > 0 )
				{
					angleStep = 1.5707963267948966 ;
					angleStep = angleStep - slopeAngle ;
					angleStep = angleStep / segments ;
					angle = 0.0000 ;
					for ( index = 0 ; index <= segments ; index++ )
					{
						cosA = Brivelin.CyMath.Util.Cos ( angle ) ;
						sinA = Brivelin.CyMath.Util.Sin ( angle ) ;
						rootArc.Add ( new Vector2 ( ( rootRadius * cosA ) , ( rootRadius *sinA ) ) ) ;
						edgeArc.Add ( new Vector2 ( ( edgeRadius * cosA ) , ( edgeRadius * sinA ) ) ) ;
						angle = angle + angleStep ;
					}
				}
				// Every corner reuses the same offsets with its own signs, and reverse loops keep
				// the boundary moving in one direction. The bottom-right toe arc starts at
				// (halfWidth, −halfHeight + r2), straight above the bottom-right corner.
				if ( segments > 0 )
				{
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , (-halfHeight) ) ) ;
					poly.Points.Add ( new Vector2 ( halfWidth , (-halfHeight) ) ) ;
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeBottomRight.x + point.x ) , ( edgeBottomRight.y + point.y ) ) ) ;
					}
					// Walking from index segments down to 0 makes this root arc end at (s/2,
					// −h1/2), where the straight web face begins.
					for ( reverseIndex = segments ; reverseIndex >= 0 ; reverseIndex = reverseIndex- 1 )
					{
						poly.Points.Add ( new Vector2 ( ( rootBottomRight.x - rootArc [ reverseIndex ].x  )  , ( rootBottomRight.y - rootArc [ reverseIndex ].y ) ) ) ; 
					}
					// This mirrors the previous arc about the x axis and starts at (s/2, h1/2), so
					// the web face is the straight edge between the two arcs.
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootTopRight.x - point.x )  , ( rootTopRight.y + point.y ) ) ) ;
					}
					for ( reverseIndex = segments ; reverseIndex >= 0 ; reverseIndex = reverseIndex- 1 )
					{
						poly.Points.Add ( new Vector2 ( ( edgeTopRight.x + edgeArc [ reverseIndex ].x  )  , ( edgeTopRight.y - edgeArc [ reverseIndex ].y ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight  ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight  ) ) ;
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeTopLeft.x - point.x ) , ( edgeTopLeft.y - point.y ) ) ) ;
					}
					for ( reverseIndex = segments ; reverseIndex >= 0 ; reverseIndex = reverseIndex- 1 )
					{
						poly.Points.Add ( new Vector2 ( ( rootTopLeft.x + rootArc [ reverseIndex ].x  )  , ( rootTopLeft.y + rootArc [ reverseIndex ].y ) ) ) ; 
					}
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootBottomLeft.x + point.x ) , ( rootBottomLeft.y - point.y ) ) ) ;
					}
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeBottomLeft.x - point.y) , ( edgeBottomLeft.y + point.x ) ) ) ;
					}
				}
				else
				{
					// Zero or negative segments land here. The flange inner faces become straight
					// lines from the tip at ±(h/2 − r2) to the web at ±(h/2 − flangeDepth +
					// rootRadius); with the example numbers the lower face runs from y = −0.095 at
					// the tip to −0.085 at the web.
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , (-halfHeight) ) ) ;
					poly.Points.Add ( new Vector2 ( halfWidth , (-halfHeight) ) ) ;
					poly.Points.Add ( new Vector2 ( halfWidth ,  ( -halfHeight + edgeRadius ) ) ) ;
					poly.Points.Add ( new Vector2 ( webThickness , ( -halfHeight + flangeDepth - rootRadius ) ) ) ;
					poly.Points.Add ( new Vector2 ( webThickness , halfHeight - flangeDepth + rootRadius  ) ) ;
					poly.Points.Add ( new Vector2 (halfWidth , halfHeight - edgeRadius ) ) ;
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight  ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( halfHeight - edgeRadius )  ) ) ;
					poly.Points.Add ( new Vector2 ( ( -webThickness ) , ( halfHeight - flangeDepth + rootRadius ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -webThickness ) , ( -halfHeight + flangeDepth - rootRadius ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( -halfHeight + edgeRadius )  ) ) ;
				}
				polys.Add ( poly  ) ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				// Only the stack trace is logged; the caller receives null and has to check for
				// it.
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateParallelFlangeProfile
		private Poly2List CreateParallelFlangeProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double halfWidth = GetDouble ( node , "b" ) * 0.0010 ;
				double halfHeight = GetDouble ( node , "h" ) * 0.0010 ;
				double halfWeb = GetDouble ( node , "s" ) * 0.0010 ;
				double flangeThickness = GetDouble ( node , "t" ) * 0.0010 ;
				double radius = GetDouble ( node , "r" ) * 0.0010 ;
				int index ;
				halfWidth = halfWidth * 0.5000 ;
				halfHeight = halfHeight * 0.5000 ;
				halfWeb = halfWeb * 0.5000 ;
				index = 0 ;
				// Example with b = 100, h = 200, s = 6, t = 8, r = 12 mm: halfWeb = 0.003, so
				// centerBottomRight = (0.003 + 0.012, −0.1 + 0.008 + 0.012) = (0.015, −0.08).
				Vector2 centerBottomRight = new Vector2 ( ( halfWeb+radius ) , ( -halfHeight + flangeThickness + radius ) ) ;
				Vector2 centerTopRight =  new Vector2 ( ( halfWeb+radius ) , ( halfHeight - flangeThickness - radius )) ;
				Vector2 centerTopLeft = new Vector2 ( ( -halfWeb -radius ) , ( halfHeight - flangeThickness - radius )) ;
				Vector2 centerBottomLeft = new Vector2 ( ( -halfWeb -radius ) , ( -halfHeight + flangeThickness + radius )) ;
				Vector2List arc = new Vector2List () ;	
				// Only the interior angles, index 1 to segments − 1, are sampled because the
				// tangent points at 0 and π/2 are added explicitly. With segments = 1 the list
				// stays empty and each fillet becomes one straight chamfer.
				if ( segments > 0 )
				{
					double angleStep = 1.5707963267948966 / segments ;
					for ( index = 1 ; index < segments ; index = index + 1 )
					{
						arc.Add ( new Vector2 ( ( radius* Brivelin.CyMath.Util.Cos ( angleStep * index ) ) , ( radius * Brivelin.CyMath.Util.Sin(angleStep*index))))  ;
					}	
				}
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( -halfHeight ) ) ) ;
				poly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight ) ) ) ;
				poly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight+flangeThickness) )  ) ;
				if ( segments > 0 )
				{
					poly.Points.Add ( new Vector2 ( ( halfWeb + radius ) , ( -halfHeight+flangeThickness) )  ) ;
					// Subtracting the swapped offset, with the sine term for x and the cosine term
					// for y, walks this fillet from the flange face toward the web. The other
					// three corners choose signs so that their walks continue the same
					// counterclockwise direction.
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerBottomRight.x - point.y )  , ( centerBottomRight.y - point.x ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( halfWeb , ( -halfHeight + flangeThickness + radius)) ) ;
					poly.Points.Add ( new Vector2 ( halfWeb , (halfHeight - flangeThickness - radius ))) ;
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerTopRight.x - point.x )  , ( centerTopRight.y + point.y) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( halfWeb + radius ) , ( halfHeight - flangeThickness ) ) ) ;
				}
				else
				{
					poly.Points.Add ( new Vector2 ( ( halfWeb ) , ( -halfHeight + flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb ) , ( halfHeight - flangeThickness )) ) ;
				}
				poly.Points.Add ( new Vector2 ( halfWidth , (halfHeight - flangeThickness )) ) ;
				poly.Points.Add ( new Vector2 ( halfWidth , halfHeight )  ) ;
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight ) ) ;
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( halfHeight-flangeThickness) ) ) ; 
				if ( segments > 0 )
				{
					poly.Points.Add ( new Vector2 ( ( -halfWeb - radius ) , ( halfHeight - flangeThickness) )  ) ;
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerTopLeft.x + point.y )  , ( centerTopLeft.y + point.x ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( halfHeight - flangeThickness - radius)) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( -halfHeight + flangeThickness + radius ))) ;
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerBottomLeft.x + point.x )  , ( centerBottomLeft.y - point.y ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb - radius ) , ( -halfHeight + flangeThickness ) ) ) ;
				}
				else
				{
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( halfHeight - flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( -halfHeight + flangeThickness )) ) ;
				}
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( -halfHeight + flangeThickness ) ) ) ;
				polys.Add ( poly )  ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion
		#region CreateHalfProfile
		/// <summary>
		/// Builds a T-shaped outline in which a web of width s runs from y = −h/2 up to a flange of
		/// width b and thickness t at the top. Root fillets of radius r sit only under the flange.
		/// The outline starts at the bottom-left of the web, runs counterclockwise and samples each
		/// fillet as tangent points plus segments − 1 interior points; without arcs it has eight
		/// points.
		/// </summary>
		private Poly2List CreateHalfProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double halfWidth = GetDouble ( node , "b" ) * 0.0010 ;
				double halfHeight = GetDouble ( node , "h" ) * 0.0010 ;
				double halfWeb = GetDouble ( node , "s" ) * 0.0010 ;
				double flangeThickness = GetDouble ( node , "t" ) * 0.0010 ;
				double radius = GetDouble ( node , "r" ) * 0.0010 ;
				int index ;
				halfWidth = halfWidth * 0.5000 ;
				halfHeight = halfHeight * 0.5000 ;
				halfWeb = halfWeb * 0.5000 ;
				index = 0 ;
				// Fillet centres lie r beside the web faces and r below the flange underside, e.g.
				// (s/2 + r, h/2 − t − r) on the right.
				Vector2 centerRight = new Vector2 ( ( halfWeb + radius ) , ( halfHeight - flangeThickness - radius )) ;
				Vector2 centerLeft = new Vector2 ( ( -halfWeb - radius ) , ( halfHeight - flangeThickness - radius )) ;
				Vector2List arc = new Vector2List () ;	
				if ( segments > 0 )
				{
					double angleStep = 1.5707963267948966 / segments ;
					for ( index = 1 ; index < segments ; index = index + 1 )
					{
						arc.Add ( new Vector2 ( ( radius* Brivelin.CyMath.Util.Cos ( angleStep * index ) ) , ( radius * Brivelin.CyMath.Util.Sin(angleStep*index))))  ;
					}	
				}
				poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( -halfHeight ) ) ) ;
				poly.Points.Add ( new Vector2 ( halfWeb , ( -halfHeight ) ) ) ;
				if ( segments  > 0 ) 
				{
					poly.Points.Add ( new Vector2 ( halfWeb , ( halfHeight - flangeThickness - radius ) ) ) ;
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerRight.x - point.x )  , ( centerRight.y + point.y ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( ( halfWeb + radius ) , ( halfHeight - flangeThickness ) ) ) ;
				}
				else
				{
					poly.Points.Add ( new Vector2 ( halfWeb , ( halfHeight - flangeThickness ) ) ) ;
				}
				poly.Points.Add ( new Vector2 ( halfWidth , ( halfHeight - flangeThickness )) ) ;
				poly.Points.Add ( new Vector2 ( halfWidth , halfHeight )  ) ;
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight ) ) ;
				poly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( halfHeight-flangeThickness) ) ) ; 
				if ( segments  > 0 )
				{
					poly.Points.Add ( new Vector2 ( ( -halfWeb - radius ) , ( halfHeight - flangeThickness ) ) ) ;
					foreach ( Vector2 point in arc )
					{
						poly.Points.Add ( new Vector2 ( ( centerLeft.x + point.y )  , ( centerLeft.y + point.x ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( halfHeight - flangeThickness - radius ) ) ) ;
				}
				else
				{
					// Like the right side, this ends at the flange underside.
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( halfHeight - flangeThickness ))) ;
				}
				polys.Add ( poly )  ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateUProfile
		/// <summary>
		/// Builds a channel outline with the web on the left at x = −b/2 and both flanges pointing
		/// right, their inner faces sloped. The root radius is t and the toe radius is r2. The
		/// slope is 8 % unless b is above the 300 mm threshold, where it becomes 5 %. Arcs sweep
		/// from slopeAngle to π/2, and without arcs the outline has eight points.
		/// </summary>
		private Poly2List CreateUProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double scale = 0.0010 ;
				double halfWidth = GetDouble ( node , "b" ) * scale ;
				double halfHeight = GetDouble ( node , "h" ) * scale ;
				double webHeight = GetDouble ( node , "h1" ) * scale ;
				double webThickness = GetDouble ( node , "s" ) * scale ;
				double flangeThickness = GetDouble ( node , "t" ) * scale ;
				double rootRadius = flangeThickness;
				double edgeRadius = GetDouble ( node , "r2" ) * scale ;
				// atan(0.08) is the angle of an 8 % slope, about 0.0798 rad. The threshold is
				// compared in metres, so a width of exactly 300 mm stays on the 8 % slope and the
				// tolerance stops rounding of 300 · 0.001 from tipping it over.
				double slopeAngle = Brivelin.CyMath.Util.Atan ( 0.08 ) ;
				// Set while halfWidth still holds the full width, so slopeBase is b/2 (0.05 for b
				// = 100 mm), or (b − s)/2 on the wide branch.
				double slopeBase = 0.5000 * halfWidth ;
				if ( halfWidth >= 300.00001 * scale )
				{
					slopeAngle = Brivelin.CyMath.Util.Atan ( 0.05 ) ;
					slopeBase =  ( halfWidth - webThickness ) / 2.00 ;
				}
				halfWidth = halfWidth * 0.5000 ;
				halfHeight = halfHeight * 0.5000 ;
				double rootX = -halfWidth + webThickness + rootRadius  ;
				double rootY = -0.500 * webHeight ;
				// slopeX is where the inner face has height flangeInnerY. For b = 100 mm it is
				// 0.05 − 0.05 = 0; on the wide branch it is b/2 − (b − s)/2 = s/2.
				double slopeX = halfWidth-slopeBase;
				double flangeInnerY = -halfHeight + flangeThickness ;
				// edgeX puts the toe centre where the first arc point, at angle slopeAngle, lands
				// exactly on x = halfWidth, because edgeX + r2·cos(slopeAngle) = halfWidth. edgeY
				// places the centre r2 below the sloped face line y = flangeInnerY − (x −
				// slopeX)·tan(slopeAngle) evaluated at edgeX.
				double edgeX = halfWidth - edgeRadius * Brivelin.CyMath.Util.Cos ( slopeAngle ) ;
				double edgeY = flangeInnerY -edgeRadius - (edgeX-slopeX)*Brivelin.CyMath.Util.Tan(slopeAngle) ;
				Vector2 rootBottom = new Vector2 ( rootX , rootY ) ;
				Vector2 rootTop = new Vector2 ( rootX , -rootY ) ;
				Vector2 edgeBottom = new Vector2 ( edgeX , edgeY ) ;
				Vector2 edgeTop = new Vector2 ( edgeX , -edgeY ) ;
				int index ;
				// Both arcs sweep from slopeAngle to π/2 inclusive in segments steps. The root arc
				// uses t directly, which is the same value as rootRadius.
				if ( segments > 0 )
				{
					Vector2List rootArc = new Vector2List () ;
					Vector2List edgeArc = new Vector2List () ; 
					double angleStep = 1.5707963267948966 ;
					angleStep = angleStep - slopeAngle;
					angleStep = angleStep/segments;
					double angle = slopeAngle ;
					for ( index= 0 ; index <= segments ; index = index + 1 )
					{
						double cosA = Brivelin.CyMath.Util.Cos ( angle ) ;
						double sinA = Brivelin.CyMath.Util.Sin ( angle ) ;
						rootArc.Add ( new Vector2 ( ( flangeThickness * cosA ) , ( flangeThickness * sinA ) ) ) ;
						edgeArc.Add ( new Vector2 ( ( edgeRadius* cosA ) , ( edgeRadius * sinA ) ) ) ;
						angle = angle + angleStep ;
					}
					poly.Points.Add ( new Vector2((-halfWidth) , (-halfHeight))) ;
					poly.Points.Add ( new Vector2(halfWidth , (-halfHeight))) ;
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeBottom.x + point.x) , ( edgeBottom.y + point.y))) ;
					}
					// The reversed root arc starts at angle π/2, at (rootX, rootY − t), and ends
					// at angle slopeAngle near the web face.
					for (index = segments ; index >= 0 ; index = index - 1 )
					{
						poly.Points.Add ( new Vector2 ( ( rootBottom.x - rootArc[index].x )  , ( rootBottom.y - rootArc [ index ].y ) ) ) ; 
					}
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( (rootTop.x - point.x) , ( rootTop.y + point.y ) ) ) ;
					}
					for (index = segments ; index >= 0 ; index = index - 1 )
					{
						poly.Points.Add (  new Vector2 ( ( edgeTop.x + edgeArc[index].x)  , ( edgeTop.y - edgeArc [ index ].y)) ) ; 
					}
					// Only the two top corners are added. The outline closes from (−halfWidth,
					// halfHeight) back to the first point, so that closing edge is the back of the
					// web.
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight  ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight  ) ) ;
				}
				else
				{
					// Below the width threshold slopeBase equals halfWidth, so these points lie on
					// y = flangeInnerY − x·tan(slopeAngle). x = halfWidth gives flangeEdgeY and x
					// = −halfWidth + s gives webY, and the top face is the same pair with y
					// negated.
					double flangeEdgeX = halfWidth ;
					double flangeEdgeY = flangeInnerY - slopeBase * Brivelin.CyMath.Util.Tan ( slopeAngle ) ;
					double webX = -halfWidth + webThickness;
					double webY = flangeInnerY + ( halfWidth - webThickness ) * Brivelin.CyMath.Util.Tan ( slopeAngle ) ;
					poly.Points.Add ( new Vector2((-halfWidth) , (-halfHeight))) ;
					poly.Points.Add ( new Vector2(halfWidth , (-halfHeight))) ;
					poly.Points.Add ( new Vector2(flangeEdgeX ,flangeEdgeY)) ;
					poly.Points.Add ( new Vector2(webX , webY)) ;
					poly.Points.Add ( new Vector2(webX ,-webY)) ;
					poly.Points.Add ( new Vector2(flangeEdgeX ,(-flangeEdgeY))) ; 
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight  ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight  ) ) ;
				}
				polys.Add ( poly  ) ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region IntersectionV4
		/// <summary>
		/// Intersects the line through p1 and p2 with the line through p3 and p4 using
		/// Line2.IntersectLine, which receives ss for the point. Every result other than
		/// Intersection_NoIntersection returns true.
		/// </summary>
		public static bool IntersectionV4 (Vector2 p1 , Vector2 p2 , Vector2 p3, Vector2 p4 , out Vector2 ss)
		{
			ss = new Vector2 () ;
			Line2 L1 = new Line2 ( p1 ,p2 ) ;
			Line2 L2 = new Line2 ( p3, p4 ) ;
			return (L1.IntersectLine(L2,ss) != Line2.IntersectLineResult.Intersection_NoIntersection);
		}
		#endregion

		#region CreateTProfile

		/// <summary>
		/// Builds a T outline with the web hanging below a top flange, reading b, h, s and the
		/// radii r1 (root), r2 (flange toe) and r3 (web toe). Flange thickness is taken as s, and
		/// the web faces and flange undersides lean at 2 % slopes. Their corner points come from
		/// line intersections. With arcs the outline starts at the right web arc; without arcs it
		/// is eight points from the right web foot round to its mirror.
		/// </summary>
		private Poly2List CreateTProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double scale = 0.0010 ;
				double halfWidth = GetDouble ( node , "b" ) * scale ;
				double halfHeight = GetDouble ( node , "h" ) * scale ;
				double webHeight = GetDouble ( node , "h1" ) * scale ;
				double halfWeb = GetDouble ( node , "s" ) * scale ;
				// Copied before halving, so the flange thickness equals the full s.
				double thickness = halfWeb;
				double rootRadius = GetDouble ( node , "r1" ) * scale ;
				double flangeEdgeRadius = GetDouble ( node , "r2" ) * scale ;
				double webEdgeRadius = GetDouble ( node , "r3" ) * scale ;
				int index = 0 ;
				halfWidth = halfWidth * 0.5000 ;
				halfHeight = halfHeight * 0.5000 ;
				halfWeb = halfWeb * 0.5000 ;
				// The web face line passes through (s/2, 0) and gains 2 in x per 100 in y. The
				// flange underside passes through (b/4, h/2 − s) and drops 2 in y per 100 toward
				// the web. The far points only fix these directions.
				Vector2 webPoint = new Vector2 ( halfWeb ,0.00 ) ;
				Vector2 webDirection = new Vector2 ( webPoint.x+2.000 , webPoint.y + 100.00 ) ;
				Vector2 flangePoint = new Vector2 ( ( halfWidth / 2.00 ) , ( halfHeight - thickness ) ) ;
				Vector2 flangeDirection = new Vector2 (( flangePoint.x - 100.00)    , ( flangePoint.y - 2.00 )) ;
				Vector2 rootCorner ;
				// Returning here bypasses the catch, so a failed intersection leaves no log entry.
				if ( !(IntersectionV4(webPoint,webDirection,flangePoint,flangeDirection,out rootCorner) ))
				{
					return null ;
				}
				// flangeCorner is where the flange underside meets the vertical line x = b/2
				// through the flange tip.
				Vector2 sideTop = new Vector2 ( halfWidth , halfHeight ) ;
				Vector2 sideBottom = new Vector2 ( sideTop.x , -halfHeight ) ;
				Vector2 flangeCorner ;
				if (! (IntersectionV4(flangeDirection,flangePoint,sideTop,sideBottom,out flangeCorner)))
				{
					return null;
				}

				// webFoot is where the web line meets the bottom y = −h/2. For s = 10 and h = 100
				// mm its x is 0.005 − 0.02 · 0.05 = 0.004, so the web narrows toward its foot.
				Vector2 baseLeft = new Vector2 ( 0.00 , -halfHeight ) ;
				Vector2 baseRight = new Vector2 ( halfWidth , baseLeft.y ) ;
				Vector2 webFoot ; 
				if ( !(IntersectionV4(webPoint,webDirection,baseRight,baseLeft,out webFoot)))
				{
					return null ;
				}
				if ( segments>0 )
				{
					Vector2 direction = new Vector2 ( 100.00 , 2.00  ) ;
					direction.Normalize() ;
					// α = atan(0.02) matches the 2 % lines above, and halfAngle works out to 45° −
					// α. r · tan(45° − α) equals r / tan(45° + α), the distance from a corner to
					// the fillet tangent points when the faces open at 90° + 2α, as the web and
					// flange do here.
					double slopeAngle = Brivelin.CyMath.Util.Atan ( 0.020 ) ;
					double arcAngle = Brivelin.CyMath.Util.PI / 2.00  ;
					double halfAngle = arcAngle - 2.00 * slopeAngle ;
					halfAngle = halfAngle  / 2.00 ;
					double tangentLength = rootRadius * Brivelin.CyMath.Util.Tan ( halfAngle ) ;
					Vector2 offset = direction * tangentLength ;   
					// Swapping the offset's components moves the tangent point down the web face
					// by tangentLength from rootCorner. The root centres are then offset from it
					// by (+dx, −dy) on the right and mirrored in x on the left, with (dx, dy) =
					// tangentLength · (cos α, sin α).
					Vector2 rootTangent = new Vector2 ( rootCorner.x - offset.y , rootCorner.y - offset.x) ;
					double dy = tangentLength * Brivelin.CyMath.Util.Sin( slopeAngle ) ;
					double dx = tangentLength * Brivelin.CyMath.Util.Cos ( slopeAngle ) ;
					Vector2 rootCenterLeft = new Vector2 ( ( - rootTangent.x - dx ) , (rootTangent.y - dy)  ) ;
					Vector2 rootCenterRight = new Vector2 ( ( rootTangent.x + dx ) , (rootTangent.y - dy)    ) ;           
					tangentLength = flangeEdgeRadius * Brivelin.CyMath.Util.Tan ( halfAngle ) ;
					offset = direction * tangentLength ;   
					dy = tangentLength * Brivelin.CyMath.Util.Sin( slopeAngle ) ;
					dx = tangentLength * Brivelin.CyMath.Util.Cos ( slopeAngle ) ;
					// The flange tangent point steps back along the flange line toward the web
					// from flangeCorner, and its centre offset is (−dy, +dx) on the right. The web
					// tangent point further down moves up the web from webFoot, with centre offset
					// (−dx, +dy).
					Vector2 flangeTangent = new Vector2 ( flangeCorner.x - offset.x , flangeCorner.y - offset.y ) ;
					Vector2 flangeCenterLeft = new Vector2 ( ( -flangeTangent.x + dy ) , ( flangeTangent.y + dx )  ) ;
					Vector2 flangeCenterRight = new Vector2 ( ( flangeTangent.x - dy) , ( flangeTangent.y + dx  ) ) ;
					tangentLength = webEdgeRadius * Brivelin.CyMath.Util.Tan ( halfAngle ) ;
					offset = direction * tangentLength ;  
					dy = tangentLength * Brivelin.CyMath.Util.Sin( slopeAngle ) ;
					dx = tangentLength * Brivelin.CyMath.Util.Cos ( slopeAngle ) ;
					Vector2 webTangent = new Vector2 ( webFoot.x + offset.y , webFoot.y + offset.x ) ;
					Vector2 webCenterLeft = new Vector2 ( ( -webTangent.x + dx ) , ( webTangent.y + dy  ) ) ;
					Vector2 webCenterRight = new Vector2 ( ( webTangent.x - dx ) , ( webTangent.y + dy  ) ) ;
					// The web and flange toe arcs sweep from 0 to π/2 − α, and the root arc sweeps
					// from α to π/2 − α. With segments = 4 the steps are about 0.3877 and 0.3827
					// rad.
					arcAngle = arcAngle - slopeAngle ;
					double rootAngleStep = arcAngle - slopeAngle ;
					arcAngle= arcAngle  / segments ;
					rootAngleStep = rootAngleStep/ segments ;
					Vector2List webArc = new Vector2List () ;
					Vector2List rootArc = new Vector2List () ;
					Vector2List flangeArc= new Vector2List () ;
					index = 0 ;
					// Each arc gets segments + 1 samples, index 0 to segments inclusive, all
					// sharing one loop so the three lists stay aligned.
					while ( index <= segments )
					{
						double cosA = Brivelin.CyMath.Util.Cos ( arcAngle * index ) ;
						double sinA = Brivelin.CyMath.Util.Sin ( arcAngle * index ) ;
						webArc.Add ( new Vector2 ( (  webEdgeRadius * cosA ) , (  webEdgeRadius * sinA ) ) ) ;
						flangeArc.Add ( new Vector2 ( (  flangeEdgeRadius * cosA ) , (  flangeEdgeRadius * sinA ) ) ) ;
						rootArc.Add ( new Vector2 ( (  rootRadius * Brivelin.CyMath.Util.Cos ( ( rootAngleStep * index ) + slopeAngle ) ) ,
							(  rootRadius * Brivelin.CyMath.Util.Sin ( ( rootAngleStep * index ) + slopeAngle ) ) ) ) ;
						index = index + 1 ;
					}
					foreach ( Vector2 point in webArc )
					{
						poly.Points.Add ( new Vector2 ( ( webCenterRight.x + point.y ) , ( webCenterRight.y - point.x ) ) ) ;
					}
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootCenterRight.x - point.x ) , ( rootCenterRight.y + point.y ) ) ) ;
					}
					// The loop stops before index 0, and the next line adds index 0, so together
					// they walk the flange arc from index segments down to 0.
					for ( index = segments ; index != 0 ; index = index - 1 )
					{
						poly.Points.Add ( new Vector2 ( ( flangeCenterRight.x + flangeArc [ index ].x )  , ( flangeCenterRight.y - flangeArc [ index ].y ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( ( flangeCenterRight.x + flangeArc [ 0 ].x )  , ( flangeCenterRight.y - flangeArc [ 0 ].y ) ) ) ; 
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight ) ) ;
					poly.Points.Add ( new Vector2 ( -halfWidth , halfHeight ) ) ;
					// The left side reproduces the right side mirrored in x. Each arc's samples
					// are walked in the order that continues the outline toward the left web foot.
					foreach ( Vector2 point in flangeArc )
					{
						poly.Points.Add ( new Vector2 ( ( flangeCenterLeft.x - point.x ) , ( flangeCenterLeft.y - point.y ) ) ) ;
					}
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootCenterLeft.x + point.y ) , ( rootCenterLeft.y + point.x ) ) ) ;
					}
					for ( index = segments ; index != 0 ; index = index - 1 )
					{
						poly.Points.Add ( new Vector2 ( ( webCenterLeft.x - webArc [ index ].y )  , ( webCenterLeft.y - webArc [ index ].x ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( ( webCenterLeft.x - webArc [ 0 ].y )  , ( webCenterLeft.y - webArc [ 0 ].x ) ) ) ; 
				}
				else
				{
					poly.Points.Add ( new Vector2 ( webFoot.x , -halfHeight ) );
					poly.Points.Add ( new Vector2 ( rootCorner.x , rootCorner.y ));
					poly.Points.Add ( new Vector2 ( flangeCorner.x , flangeCorner.y ));
					poly.Points.Add ( new Vector2 ( halfWidth , halfHeight ));
					poly.Points.Add ( new Vector2 ( -halfWidth , halfHeight ));
					poly.Points.Add ( new Vector2 ( -flangeCorner.x , flangeCorner.y ));
					poly.Points.Add ( new Vector2 ( -rootCorner.x , rootCorner.y ));
					poly.Points.Add ( new Vector2 ( -webFoot.x , webFoot.y)  );
				}
				polys.Add ( poly ) ;
				return (polys);
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateZProfile

		/// <summary>
		/// Builds a Z outline with a web of width s centred on x = 0. A bottom flange of width b
		/// reaches right from the web's left face, and a top flange reaches left from its right
		/// face. Root fillets use radius t and toe fillets r2. With arcs each fillet is its
		/// explicit end points plus segments − 1 interior samples; without arcs there are eight
		/// points, each point i + 4 being point i negated.
		/// </summary>
		private Poly2List CreateZProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double flangeWidth = GetDouble ( node , "b" ) * 0.0010 ;
				double halfHeight = GetDouble ( node , "h" ) * 0.0010 ;
				double webHeight = GetDouble ( node , "h1" ) * 0.0010 ;
				double halfWeb = GetDouble ( node , "s" ) * 0.0010 ;
				double flangeThickness = GetDouble ( node , "t" ) * 0.0010 ;
				double rootRadius = flangeThickness;
				double edgeRadius = GetDouble ( node , "r2" ) * 0.0010 ;
				int index ;
				double flangeDepth ;
				double edgeOffsetX ;
				double edgeOffsetY ;
				index = 0 ;
				// Computed before halving, so this is half of the full height h minus h1.
				flangeDepth = 0.5 * ( halfHeight - webHeight ) ;
				// flangeWidth is never halved, so the toe centre lies b − r2 from the web's outer
				// face and t − r2 above the outer flange face. For b = 60, t = 8, r2 = 4 mm the
				// offsets are 0.056 and 0.004.
				edgeOffsetX = flangeWidth - edgeRadius ;
				edgeOffsetY = flangeThickness - edgeRadius ;
				halfHeight = halfHeight * 0.5 ;
				halfWeb = halfWeb * 0.5 ;
				if ( segments > 0 )
				{
					Vector2 edgeCenterBottom = new Vector2 ( ( -halfWeb + edgeOffsetX )  , ( -halfHeight + edgeOffsetY ) ) ;
					Vector2 edgeCenterTop = new Vector2 ( ( halfWeb - edgeOffsetX ) , ( halfHeight - edgeOffsetY ) ) ;
					// Root centres lie t beside the web faces at heights ±(h/2 − flangeDepth). The
					// bottom root arc ends toward (s/2, −h/2 + flangeDepth), the explicit point
					// that continues up the web.
					Vector2 rootCenterBottom = new Vector2 ( ( halfWeb + rootRadius ) , ( -halfHeight + flangeDepth ) ) ;
					Vector2 rootCenterTop = new Vector2 ( ( -halfWeb - rootRadius ) , ( halfHeight - flangeDepth ) ) ;
					double angleStep = 1.5707963267948966 / segments ;
					Vector2List rootArc = new Vector2List () ;
					Vector2List edgeArc = new Vector2List () ;
					// Only interior angles are sampled, as in CreateParallelFlangeProfile, so
					// segments = 1 turns each fillet into a straight step between its explicit end
					// points.
					for ( index = 1 ; index < segments ; index++ )
					{
						double cosA = Brivelin.CyMath.Util.Cos ( ( angleStep * index ) ) ;
						double sinA = Brivelin.CyMath.Util.Sin ( ( angleStep * index ) ) ;
						rootArc.Add ( new Vector2 ( ( rootRadius * cosA ) , ( rootRadius * sinA ) ) ) ;
						edgeArc.Add ( new Vector2 ( ( edgeRadius * cosA ) , ( edgeRadius * sinA ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( -halfHeight ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb + flangeWidth ) , ( -halfHeight ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb + flangeWidth )  , ( -halfHeight + flangeThickness - edgeRadius ) ) ) ;
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeCenterBottom.x + point.x )  , (edgeCenterBottom.y + point.y ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb + flangeWidth - edgeRadius )  , ( -halfHeight + flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb + rootRadius )  , ( -halfHeight + flangeThickness ) ) ) ;
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootCenterBottom.x - point.y )  , ( rootCenterBottom.y - point.x ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( halfWeb , ( -halfHeight + flangeDepth ) )  ) ;
					poly.Points.Add ( new Vector2 ( halfWeb , halfHeight )  ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb - flangeWidth ) , halfHeight ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb - flangeWidth ) , ( halfHeight - flangeThickness + edgeRadius ) ) ) ; 
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeCenterTop.x - point.x )  , ( edgeCenterTop.y - point.y ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( halfWeb - flangeWidth + edgeRadius )  , ( halfHeight - flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb - rootRadius )  , ( halfHeight - flangeThickness ) ) ) ;
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootCenterTop.x + point.y )  , ( rootCenterTop.y + point.x  ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWeb )  , ( halfHeight - flangeThickness - rootRadius ) )  ) ;
				}
				else
				{
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( -halfHeight ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb + flangeWidth ) , ( -halfHeight ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWeb + flangeWidth ) , ( -halfHeight + flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb ) ,  ( -halfHeight + flangeThickness ) ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb ) ,  halfHeight )  ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb - flangeWidth ) , halfHeight ) ) ;
					poly.Points.Add ( new Vector2 ( ( halfWeb - flangeWidth ) , ( halfHeight - flangeThickness ) ) ) ; 
					poly.Points.Add ( new Vector2 ( ( -halfWeb ) , ( halfHeight - flangeThickness ) ) ) ;
				}
				polys.Add ( poly ) ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateAngleProfile
		/// <summary>
		/// Builds an L outline with its heel at the bottom-left corner, a horizontal leg along the
		/// bottom and a vertical leg up the left side, both of thickness t. A root fillet r1 fills
		/// the inner corner and toe fillets round both leg ends. The size attribute holds either
		/// two values (leg length, thickness) for equal legs, with toe radius r1 / 2, or three
		/// values (height, width, thickness) with r1 and r2 read separately.
		/// </summary>
		private Poly2List CreateAngleProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 poly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;	
				double halfWidth , halfHeight , thickness , rootRadius , edgeRadius ;
				double[] sizeArray = GetDoubleArray(node,'x',"size");
				halfWidth = halfHeight = thickness= rootRadius = edgeRadius= 0.00 ;
				// Any length other than 2 takes the three-value branch, so a single value throws
				// on index 1, and a missing size throws on Length; both end in the catch with
				// null.
				if ( sizeArray.Length == 2 ) 
				{
					halfHeight = halfWidth = sizeArray[0]*0.001;
					thickness = sizeArray[1]*0.001;
					rootRadius = GetDouble ( node , "r1" ) * 0.001 ;
					edgeRadius = 0.500 * rootRadius;
				}else
				{
					halfHeight = sizeArray[0]*0.001;
					halfWidth = sizeArray[1]*0.001;
					thickness = sizeArray[2]*0.001;
					rootRadius = GetDouble ( node , "r1" ) * 0.001 ;
					edgeRadius = GetDouble ( node , "r2" ) * 0.001  ;
				}
				// Example "100x10" with r1 = 12: after halving both halves are 0.05, t = 0.01, r1
				// = 0.012 and r2 = 0.006. rootOffset is 0.022, so the root centre is (−0.028,
				// −0.028).
				double edgeOffset = thickness - edgeRadius ;
				double rootOffset = thickness + rootRadius ;
				halfWidth = halfWidth * 0.500 ;
				halfHeight = halfHeight * 0.500 ;
				// The outline runs counterclockwise from the heel along the bottom, up the toe of
				// the horizontal leg and back along its top face. It then rounds the root, climbs
				// the inner face of the vertical leg and crosses its toe. Without arcs it has six
				// points.
				if ( segments > 0 )
				{
					double angleStep = 1.5707963267948966 ;
					angleStep = angleStep / segments ;
					Vector2 edgeCenterBottom = new Vector2 ( ( halfWidth-edgeRadius), ( -halfHeight+edgeOffset)   ) ;
					Vector2 edgeCenterTop = new Vector2 ( ( -halfWidth+edgeOffset) , ( halfHeight - edgeRadius)  ) ;
					Vector2 rootCenter = new Vector2( ( -halfWidth+rootOffset),( -halfHeight+rootOffset) ) ;
					Vector2List rootArc = new Vector2List () ;
					Vector2List edgeArc = new Vector2List () ;
					int index ;
					for ( index = 1 ; index < segments ; index ++ )
					{
						double cosA = Brivelin.CyMath.Util.Cos ( ( angleStep * index ) ) ;
						double sinA = Brivelin.CyMath.Util.Sin ( ( angleStep * index ) ) ;
						rootArc.Add ( new Vector2 ( ( rootRadius  * cosA ) , ( rootRadius * sinA ) ) ) ;
						edgeArc.Add ( new Vector2 ( ( edgeRadius  * cosA ) , ( edgeRadius  * sinA ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWidth )  , ( -halfHeight )  )  ) ;
					poly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight ) )  )  ;
					poly.Points.Add ( new Vector2 ( halfWidth , (-halfHeight + edgeOffset) )   ) ;
					foreach( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeCenterBottom.x + point.x )  , (edgeCenterBottom.y + point.y ) ) ) ; 
					}
					poly.Points.Add ( new Vector2 ( ( halfWidth-edgeRadius) , ( -halfHeight+thickness)  ) ) ;
					poly.Points.Add ( new Vector2( ( -halfWidth+rootOffset),( -halfHeight+thickness)) ) ;
					foreach ( Vector2 point in rootArc )
					{
						poly.Points.Add ( new Vector2 ( ( rootCenter.x - point.y )  , ( rootCenter.y - point.x ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWidth+thickness),( -halfHeight+rootOffset) )  ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth+thickness),( halfHeight-edgeRadius) ) ) ;
					foreach ( Vector2 point in edgeArc )
					{
						poly.Points.Add ( new Vector2 ( ( edgeCenterTop.x + point.x )  , ( edgeCenterTop.y + point.y ) ) ) ;
					}
					poly.Points.Add ( new Vector2 ( ( -halfWidth+edgeOffset),halfHeight) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth),halfHeight) ) ;
				}
				else
				{
					poly.Points.Add ( new Vector2 ( ( -halfWidth )  , ( -halfHeight )  )  ) ;
					poly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight ) )  )  ;
					poly.Points.Add ( new Vector2 ( halfWidth , (-halfHeight + thickness) )   ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth+thickness),( -halfHeight+thickness)) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth+thickness),halfHeight) ) ;
					poly.Points.Add ( new Vector2 ( ( -halfWidth),halfHeight) ) ;
				}
				polys.Add ( poly ) ;

				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateRoundTubeProfile
		/// <summary>
		/// Builds two concentric circles as polygons from a size of "D x wall". Both start at angle
		/// 0 on the positive x axis and advance counterclockwise through the same angles, so
		/// matching indices share a direction.
		/// </summary>
		private Poly2List CreateRoundTubeProfile ( XmlNode node , int segments )
		{
			try
			{
				Poly2 outerPoly = new Poly2 () ;
				Poly2 innerPoly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;
				double[] sizeArray = GetDoubleArray(node,'x',"size");

				double diameter = ( sizeArray[0] * 0.001 ) ;
				double wall = ( sizeArray[1] * 0.001 ) ;
				// This subtracts the wall on both sides, so for 100 x 5 the inner diameter is 90 mm
				// and the inner radius 45 mm.
				double innerDiameter = diameter - 2.000 * wall ;
				// segments counts points per quarter circle, so segments = 8 gives 32 points and a
				// step of 2π / 32 ≈ 0.196 rad. Zero or negative values are raised to 3, a
				// triangle.
				int pointCount = segments * 4 ; // 4 = karenin bölümleri 
				if ( pointCount < 3 )
				{
					pointCount = 3 ;
				}
				double angleStep = 2.000 * Brivelin.CyMath.Util.PI / pointCount ;
				double angle = 0.0000 ;
				double outerRadius = diameter * 0.500 ;
				double innerRadius = innerDiameter * 0.500 ;
				for ( int index = 0 ; index < pointCount ; index++ )
				{
					double cosA = Brivelin.CyMath.Util.Cos ( angle ) ;
					double sinA = Brivelin.CyMath.Util.Sin ( angle ) ;
					outerPoly.Points.Add ( new Vector2 ( ( outerRadius  * cosA ) , ( outerRadius * sinA ) ) ) ;
					innerPoly.Points.Add ( new Vector2 ( ( innerRadius  * cosA ) , ( innerRadius * sinA ) ) ) ;
					angle = angle + angleStep ;
				}

				// The outer loop is added first, so index 0 is the outer circle and index 1 the
				// inner one.
				polys.Add ( outerPoly ) ;
				polys.Add ( innerPoly ) ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		#region CreateHollowProfile
		/// <summary>
		/// Builds a rectangular or square hollow section as an outer and an inner loop. The corner
		/// radii depend on the first letter of series: 'w' gives 1.5 t outside and t inside, and
		/// any other letter uses the thickness bands below. Without arcs each loop is a plain
		/// four-point rectangle, the inner one inset by t.
		/// </summary>
		private Poly2List CreateHollowProfile ( string series , XmlNode node , int segments )
		{
			try
			{
				Poly2 outerPoly = new Poly2 () ;
				Poly2 innerPoly = new Poly2 () ;
				Poly2List polys = new Poly2List () ;
				double halfWidth = 0.000 ;
				double halfHeight = 0.000 ;
				double thickness = 0.000 ;
				double outerRadius = 0.000 ;
				double innerRadius = 0.000 ;
				double [] sizeArray = GetDoubleArray(node,'x',"size");
				// Two values mean a square, e.g. "100x5"; three are read as height, width and
				// thickness. A missing size or a single value throws, and the catch returns null.
				if ( sizeArray.Length == 2 ) 
				{
					halfHeight = halfWidth = sizeArray[0]*0.001;
					thickness = sizeArray[1]*0.001;
				}
				else
				{
					halfHeight = sizeArray[0]*0.001;
					halfWidth = sizeArray[1]*0.001;
					thickness = sizeArray[2]*0.001;
				}
				// series[0] throws on an empty string, which the catch turns into null;
				// CreateSectionPoly only passes the four hollow series names here.
				if ( series[0] =='w' )
				{
					outerRadius = 1.5 * thickness ;
					innerRadius = thickness ;
				}
				else
				{
					// Thresholds are in metres with a small tolerance, so t = 6 mm falls in the
					// first band and t = 10 mm in the second. For example, t = 8 mm gives radii
					// 0.02 and 0.012.
					if ( thickness <= 6.001 * 0.001 )
					{
						outerRadius = 2.00 * thickness ;
						innerRadius = thickness ;
					}
					else if ( thickness <= 10.001 *0.001)
					{
						outerRadius = 2.5 * thickness ;
						innerRadius = 1.5 * thickness ;
					}
					else
					{
						outerRadius = 3.00 * thickness ;
						innerRadius = 2.00 * thickness ;
					}
				}
				halfWidth = halfWidth * 0.500 ;
				halfHeight = halfHeight * 0.500 ;
				if ( segments > 0)
				{
					double angleStep = 1.5707963267948966 / segments ;
					// Inner arcs reuse these outer-radius centres, so the inner straight sides lie
					// R − r inside the outer ones. In each thickness band that gap is t, e.g. 0.02
					// − 0.012 = 0.008 for t = 8 mm.
					Vector2 cornerBottomRight = new Vector2 ( ( halfWidth - outerRadius ) , ( -halfHeight + outerRadius ) ) ;
					Vector2 cornerTopRight = new Vector2 ( ( halfWidth - outerRadius ) , ( halfHeight - outerRadius ) ) ;
					Vector2 cornerTopLeft = new Vector2 ( ( -halfWidth + outerRadius ) , ( halfHeight - outerRadius ) ) ;
					Vector2 cornerBottomLeft = new Vector2 ( ( -halfWidth + outerRadius ) , ( -halfHeight + outerRadius ) ) ;
					Vector2List outerArc = new Vector2List () ;
					Vector2List innerArc = new Vector2List () ;
					for ( int index = 0 ; index <= segments ; index++ )
					{
						double cosA = Brivelin.CyMath.Util.Cos ( ( angleStep * index ) ) ;
						double sinA = Brivelin.CyMath.Util.Sin ( ( angleStep * index ) ) ;
						outerArc.Add ( new Vector2 ( ( outerRadius * cosA ) , ( outerRadius  * sinA ) ) ) ;
						innerArc.Add ( new Vector2 ( ( innerRadius * cosA ) , ( innerRadius  * sinA ) ) ) ;
					}
					// Each corner applies its own signs and component swap to the same offsets.
					// The bottom-right arc runs from the bottom edge, where angle 0 gives (cx, cy
					// − R), to the right edge, and the next three continue counterclockwise,
					// giving 4 · (segments + 1) points per loop.
					foreach ( Vector2 point in outerArc )
					{
						outerPoly.Points.Add ( new Vector2 ( ( cornerBottomRight.x + point.y )  , ( cornerBottomRight.y - point.x ) ) ) ;
					}
					foreach ( Vector2 point in outerArc )
					{
						outerPoly.Points.Add ( new Vector2 ( ( cornerTopRight.x + point.x ) , ( cornerTopRight.y + point.y ) ) ) ;
					}
					foreach ( Vector2 point in outerArc )
					{
						outerPoly.Points.Add ( new Vector2 ( ( cornerTopLeft.x - point.y )  , ( cornerTopLeft.y + point.x ) ) ) ;
					}
					foreach ( Vector2 point in outerArc )
					{
						outerPoly.Points.Add ( new Vector2 ( ( cornerBottomLeft.x - point.x )  , ( cornerBottomLeft.y - point.y ) ) ) ;
					}
					foreach ( Vector2 point in innerArc )
					{
						innerPoly.Points.Add ( new Vector2 ( ( cornerBottomRight.x + point.y )  , ( cornerBottomRight.y - point.x ) ) ) ;
					}
					foreach ( Vector2 point in innerArc )
					{
						innerPoly.Points.Add ( new Vector2 ( ( cornerTopRight.x + point.x ) , ( cornerTopRight.y + point.y ) ) ) ;
					}
					foreach ( Vector2 point in innerArc )
					{
						innerPoly.Points.Add ( new Vector2 ( ( cornerTopLeft.x - point.y )  , ( cornerTopLeft.y + point.x ) ) ) ;
					}
					foreach ( Vector2 point in innerArc )
					{
						innerPoly.Points.Add ( new Vector2 ( ( cornerBottomLeft.x - point.x )  , ( cornerBottomLeft.y - point.y ) ) ) ;
					}
				}
				else
				{
					outerPoly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( -halfHeight ) ) ) ;
					outerPoly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight ) ) ) ;
					outerPoly.Points.Add ( new Vector2 ( halfWidth , halfHeight ) ) ;
					outerPoly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight ) ) ;
					halfWidth = halfWidth - thickness ;
					halfHeight = halfHeight - thickness ;
					innerPoly.Points.Add ( new Vector2 ( ( -halfWidth ) , ( -halfHeight ) ) ) ;
					innerPoly.Points.Add ( new Vector2 ( halfWidth , ( -halfHeight ) ) ) ;
					innerPoly.Points.Add ( new Vector2 ( halfWidth , halfHeight ) ) ;
					innerPoly.Points.Add ( new Vector2 ( ( -halfWidth ) , halfHeight ) ) ;
				}
				polys.Add ( outerPoly ) ;
				polys.Add ( innerPoly ) ;
				return polys ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}

		#endregion

		#region CreateSectionPoly
		/// <summary>
		/// Maps the series string to a builder by exact, case-sensitive match, and an unlisted
		/// series returns null. segments is passed on unchanged.
		/// </summary>
		private Poly2List CreateSectionPoly ( XmlNode node ,string series, int segments)
		{
			try
			{
                Poly2List result = null;
				switch ( series )
				{
					case "I" :
						return CreateIProfile ( node , segments ) ;
					case "IPEa" :
					case "IPE" :
					case "IPEo" :
					case "IPEv" :
					case "HEAA" :
					case "HEA" :
					case "HEB" :
					case "HEM" :
						return CreateParallelFlangeProfile ( node , segments ) ;
					case "1/2 IPE" :
					case "1/2 IPEo" :
					case "1/2 HEA" :
					case "1/2 HEB" :
					case "1/2 HEM" :
						return CreateHalfProfile ( node , segments ) ;
					case "U" :
						return CreateUProfile ( node , segments) ;
					case "T" :
						return CreateTProfile( node , segments ) ;
					case "Z" :
						return CreateZProfile ( node , segments ) ;
					case "GL" :
					case "UGL" :
						return CreateAngleProfile ( node , segments ) ;
					case "HK" :
						return CreateRoundTubeProfile(node,segments);
					case "wHQ":
					case "kHQ":
					case "wHR":
					case "kHR":
						return CreateHollowProfile(series,node,segments);
					default :
                        return result;
				}
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion
		#region FindTableEntry
		private XmlNode FindTableEntry ( string series, string size)
		{
			return sectionTable.FindEntry(series,size) ;
		}
		#endregion

		#region Public access
		/// <summary>
		/// The list is created on the first call with the single entry BaseSteelGirder and returned
		/// as the same shared list afterwards, so changes one caller makes are seen by later
		/// callers.
		/// </summary>
		public static TypeList GetSteelGirderTypeList ()
		{
			if ( steelGirderTypes == null )
			{
				steelGirderTypes = new TypeList () ;
				steelGirderTypes.Add ( typeof ( FenviVan.MelvaTix.Elements.Beams.BaseSteelGirder ) ) ;
			}
			return steelGirderTypes ;
		}

		/// <summary>
		/// cntRungs becomes the builders' segments count. If the lookup yields null, GetDouble
		/// reads every dimension as 0, while the shapes read through GetDoubleArray (angles and
		/// tubes) end in null.
		/// </summary>
		public static Poly2List CreateSectionalPoly ( string series , string size , int cntRungs )
		{
			return instance.CreateSectionPoly ( FindEntry ( series , size ) , series , cntRungs ) ;
		}

		public static Poly2List CreateSectionalPoly ( XmlNode xmlNode , string series , int cntRungs )
		{
			return instance.CreateSectionPoly ( xmlNode , series , cntRungs ) ;
		}

		public static XmlNode FindEntry ( string series , string size )
		{
			return instance.FindTableEntry ( series , size ) ;
		}

		/// <summary>
		/// Exposes the document held by the shared section table, the same document both name
		/// listings below query.
		/// </summary>
		public static XmlDocument GetStructuralSteelSectionTable ()
		{
			return sectionTable.XmlTable ;
		}

		/// <summary>
		/// Both collections are created before the try, so they are never null; if the query throws
		/// they keep the entries gathered so far and the error is only logged. Tables with a
		/// missing or empty series are skipped, while a missing title is stored as an empty string,
		/// which keeps names[i] and titles[i] paired.
		/// </summary>
		public static void GetNamesOfAllStructuralSteelSection ( out StringCollection names , out StringCollection titles )
		{
			names = new StringCollection () ;
			titles = new StringCollection () ;
			try
			{
				// An absolute path, so only Table elements directly under that root element are
				// listed.
				string xpath = "/Stuctural-Steel-Sections/Table" ;
				XmlNodeList tables = sectionTable.XmlTable.SelectNodes ( xpath ) ;
				string name ;
				string title ;
				XmlNode attributeNode ;
				foreach ( XmlNode table in tables )
				{
					name = "" ;
					title = "" ;
					attributeNode = table.SelectSingleNode ( "@series" ) ;
					if ( attributeNode != null )
					{
						name = attributeNode.Value ;
					}
					attributeNode = table.SelectSingleNode ( "@title" ) ;
					if ( attributeNode != null )
					{
						title = attributeNode.Value ;
					}
					if ( name.Length > 0 )
					{
						names.Add ( name ) ;
						titles.Add ( title ) ;
					}
				}
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
			}
		}

		/// <summary>
		/// Collects the size attribute of every Type child in each Table whose series matches
		/// exactly, so several tables with one series all contribute in document order. An unknown
		/// series gives an empty collection, and an exception gives null after logging.
		/// </summary>
		public static StringCollection GetNamesOfAllStructuralSteelSection ( string series )
		{
			try
			{
				StringCollection sizes = new StringCollection () ;
				XmlNodeList tables = sectionTable.XmlTable.SelectNodes ( "/Stuctural-Steel-Sections/Table" ) ;
				foreach ( XmlNode table in tables )
				{
					XmlNode seriesNode = table.SelectSingleNode ( "@series" ) ;
					if ( seriesNode == null || seriesNode.Value != series )
					{
						continue ;
					}
					foreach ( XmlNode typeNode in table.SelectNodes ( "Type" ) )
					{
						XmlNode sizeNode = typeNode.SelectSingleNode ( "@size" ) ;
						if ( sizeNode != null )
						{
							sizes.Add ( sizeNode.Value ) ;
						}
					}
				}
				return sizes ;
			}
			catch ( System.Exception exc )
			{
				Brivelin.PrilaZo.Logging.Log ( null , exc.StackTrace , Brivelin.PrilaZo.LoggingType.Error ) ;
				return null ;
			}
		}
		#endregion

		/// <summary>
		/// Static initializers run in textual order, so the table exists before the shared instance
		/// is built. All static members use these two objects.
		/// </summary>
		private static StructuralSteelSectionTable sectionTable = new StructuralSteelSectionTable () ;
		private static SectionalGirder instance = new SectionalGirder () ;
		/// <summary>
		/// Stays null until the first GetSteelGirderTypeList call fills it.
		/// </summary>
		private static TypeList steelGirderTypes = null ;
	}
	#endregion

}
