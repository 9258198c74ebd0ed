/*
 * Declares Insert calls that add points, lines, rectangles, polygons and ready V2DObjects for a
 * BaseObject. It also declares a lookup of V2DObjects at a point of a ViewMap2D and a call that
 * returns a Line2List for a BaseObject.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;


using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;

using Brivelin.CyCore.Collections;


namespace Brivelin.CyCore.V2D
{
	public interface IV2DMan
	{
 		/// <summary>
 		/// The flags combine; V2DObjectBehaviorFlags.Default is Visible | Selectable | Snapable,
 		/// which is 0x7.
 		/// </summary>
 		void InsertPoint(
      BaseObject    baseObject,
      Vector3   point,
      MarkerProperties      markerProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

 		void InsertLineSegment(
      BaseObject    baseObject,
      Vector3   point1,
      Vector3   point2,
      LineProperties lineProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

 		/// <summary>
 		/// Overload of the Vector3 form that takes Vector2 points; the other arguments are the
 		/// same.
 		/// </summary>
 		void InsertLineSegment(
      BaseObject    baseObject,
      Vector2   point1,
      Vector2   point2,
      LineProperties lineProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

    /// <summary>
    /// Takes the same arguments as the Vector3 segment; only the method differs.
    /// </summary>
    void InsertInfiniteLine(
      BaseObject    baseObject,
      Vector3   point1,
      Vector3   point2,
      LineProperties  lineProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

 		/// <summary>
 		/// The four corners are given separately, with both line and fill properties.
 		/// </summary>
 		void InsertRect(
      BaseObject   baseObject, 
      Vector3 pt1, 
      Vector3 pt2, 
      Vector3 pt3, 
      Vector3 pt4,
      LineProperties  lineProps, 
      FillProperties  fillProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

    void InsertPoly3Ex(
      BaseObject   baseObject,
      Poly3Ex      poly,
      LineProperties lineProps,
      FillProperties  fillProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

    void InsertPoly2Ex(
      BaseObject   baseObject, 
      Poly2Ex      poly,
      LineProperties lineProps, 
      FillProperties  fillProps,
      V2DObjectBehaviorFlags objectBehaviorFlags);

    /// <summary>
    /// Takes a ready V2DObject and, unlike the other Insert calls, no properties or behavior flags.
    /// </summary>
    void InsertV2DObject(
      BaseObject baseObject, 
      V2DObject v2dObject);

    V2DObjectCollList V2DObjectsContainingPoint(
      ViewMap2D viewMap,
      Vector2 point);
  
    Line2List Get2DLines(
      BaseObject baseObject);
	}
}
