/*
 * Static helpers that put a hole into a ceiling or wall. The polygon and rectangle hole tools call
 * CreateAndInsertHole with a contour centred on its origin and a world position. It takes the
 * reference normal from RefNormal. For wall holes it reconciles the position's height with the
 * parapet height in the properties. It then turns and moves the contour into place and inserts the
 * new BaseHole as a child of the parent element.
 */
using CyUtil = Brivelin.PrilaZo;
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public sealed class HoleToolUtil
	{
		/// <summary>
		/// The constructor is private because every member is static.
		/// </summary>
		HoleToolUtil()
		{
		}


		/// <summary>
		/// Floor holes face +Z. A wall hole uses the normal of the wall's inner side. When the
		/// parent is not a wall, -Y is used, and any other hole type returns null.
		/// </summary>
		public static CyMath.Vector3 RefNormal (CyAEC.Elements.Openings.HoleType holeType, CyCore.BConstructionalElement insertionObject, CyMath.Plane viewPlane)
		{
			switch (holeType)
			{
				case (CyAEC.Elements.Openings.HoleType.Floor):
					return CyMath.Vector3.unitZ;

				case (CyAEC.Elements.Openings.HoleType.Wall):
					CyAEC.Elements.BaseWall wall = insertionObject as CyAEC.Elements.BaseWall;
					if (wall != null)
					{
						CyAEC.Elements.Wall.WallSide wallSide = wall.GetInnerWallSide();
						CyMath.Vector3 normalVector = wallSide.GetNormal();

						if (viewPlane != null)
						{
							// A point one normal length off the plane shows which side the normal
							// points to; if that side is positive, the normal is inverted so it
							// faces the negative side of the view plane.
							CyMath.Vector3 anyPointInNormalSide = viewPlane.GetPointInPlane();
							anyPointInNormalSide += normalVector;
							CyMath.Util.PlaneSide planeSide3 = viewPlane.GetPlaneSide (anyPointInNormalSide);
							if (planeSide3 == CyMath.Util.PlaneSide.Positive)
								normalVector.Invert();
						}

						return normalVector;
					}
					else
						return CyMath.Vector3.negativeUnitY;
			}


			return null;
		}


		public static void CreateAndInsertHole (CyCore.Document doc, CyCore.BFoil foil, string undoText, CyAEC.Elements.AECElement insertionParent, CyAEC.Elements.BaseOpeningElementContour contour, CyMath.Vector3 position, System.Collections.IList propsList, CyAEC.Elements.Openings.HoleType holeType, CyMath.Plane viewPlane)
		{
			// The returned flag records whether the 3D view managers were on; finally turns them
			// back on only in that case, even after a logged exception.
			bool viewManTogglesAreEnabled = doc.DisableAllViewMans (CyCore.ViewManEnableToggleFlags.Elements3D);
			try
			{
				CyMath.Vector3 refNormal = RefNormal (holeType, insertionParent, viewPlane);

				if (holeType == CyAEC.Elements.Openings.HoleType.Wall)
				{
					CyMath.Geo2D.BBox2 contourBBox = contour.GetBBox();

					CyCore.Collections.BasePropertiesCollList propsColl = propsList as CyCore.Collections.BasePropertiesCollList;
					if (propsColl != null)
					{
						CyAEC.Elements.Openings.BaseHoleProperties props = propsColl.GetTypedObject (typeof (CyAEC.Elements.Openings.BaseHoleProperties)) as CyAEC.Elements.Openings.BaseHoleProperties;
						// Parapet height is the hole's bottom edge above the working plane: centre
						// z minus plane z minus half the contour height, e.g. 2.0 - 0 - 0.5 * 1.2
						// = 1.4. A click in a plan has no height: the hole keeps the sill height of
						// its properties, as the holes placed by properties do.
						if (props != null && viewPlane != null && viewPlane.Normal.NearEqual (CyMath.Vector3.unitZ))
							position = new CyMath.Vector3 (position.x, position.y, foil.WorkingPlane.PlanePoint.z + props.ParapetHeight + 0.5 * contourBBox.Height);
						// In a plan view this writes back the value just used; in other views, the
						// clicked height sets the parapet height stored in the properties.
						if (props != null)
							props.ParapetHeight = position.z - foil.WorkingPlane.PlanePoint.z - 0.5 * contourBBox.Height;
					}
				}

				CyMath.Transform3D trafo = new CyMath.Transform3D();
				// The contour is turned to face refNormal and then moved to position.
				trafo.RotateZ (CyAEC.Elements.BaseOpening.GetNormalRotationZ (refNormal));
				trafo.Move (position);

				CyAEC.Elements.BaseHole hole = new CyAEC.Elements.BaseHole (doc, insertionParent, contour, trafo, refNormal, propsList, holeType, false);

				// The parent leaves the view managers while the hole is added and inserted, then
				// comes back, so its views are rebuilt with the hole included.
				doc.ViewManRemove (insertionParent, true);
				insertionParent.AddChildElement (hole, false);
				doc.Insert (hole, foil, undoText);
				doc.ViewManInsert (insertionParent, true);

				hole.AddOpeningToFloorAbove();
			}
			catch (System.Exception ex)
			{
				// Exceptions are logged and not rethrown, so the calling tool carries on as after
				// a normal return.
				CyUtil.Logging.Log (null, ex);
			}
			finally
			{
				if (viewManTogglesAreEnabled)
					doc.EnableAllViewMans (true);
			}
		}
	}
}
