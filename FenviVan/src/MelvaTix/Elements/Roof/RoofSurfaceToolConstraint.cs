/*
 * Restricts a tool's point to the plane of a roof surface and keeps it within the surface's extent
 * along the local x axis of the parent crease. The two-argument constructor stores the element and
 * surface, then computes the crease's global matrix, its inverse, and the surface's bounding box
 * in crease-local coordinates. ConstrainPoint reads those values, so with the parameterless
 * constructor they stay null; the call then throws inside its try block, logs the error and
 * returns false.
 */
using System;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.Roof
{
    //--------------------------------
    //
    // class RoofSurfaceToolConstraint
    //
    /// <summary>
    /// Constraint
    /// </summary>
    public class RoofSurfaceToolConstraint : ToolConstraint
    {
        private BConstructionalElement mElement = null;
        private BaseRoofSurface mRoofSurface = null;
        private BBox3 mBoundingBox = null;
        private Matrix34 mGlobalM34 = null;
        private Matrix34 mInvertGlobalM34 = null;

        // Constructor
        public RoofSurfaceToolConstraint() : base()
        {

        }

        // Constructor
        public RoofSurfaceToolConstraint(AECNcNodeElement ncEle, BaseRoofSurface parentSurface) : base()
        {
            mElement = ncEle;
            mRoofSurface = parentSurface;
            BuildConstrainedSurface();
        }


        // Build a constrained surface
        void BuildConstrainedSurface()
        {
            // The frame comes from the surface's parent BaseRoofCrease; when no such parent
            // exists, favCrease is null and the next line throws.
            BaseRoofCrease favCrease = mRoofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease; 
            mGlobalM34 = favCrease.GetGlobalMatrix();
            mInvertGlobalM34 = Matrix34.Invert(mGlobalM34);
            
            // get bounding box in local corrdinates
            Poly3 surface = new Poly3(mRoofSurface.RoofSurface);
            // The polygon is moved into crease-local coordinates so that the bounding box lies
            // along the crease axes, where ConstrainPoint compares x.
            surface.Transform(new Matrix4(mInvertGlobalM34));   // important: Matrix => Matrix4
            mBoundingBox = surface.GetBBox();
        }

        // Constrain point
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            try
            {
                ToolMove toolMove = tool as ToolMove;
                // Z locking is turned off on a move tool so the projected point can change height
                // along the sloped plane.
                if (toolMove != null && toolMove.DisableZ) toolMove.DisableZ = false;
                Point ptDC = tool.CurrentViewMap.WCtoDC(point);
                Ray viewRay = (tool.CurrentViewMap as Brivelin.CyCore.ViewMapGeo).GetViewRay(ptDC);
                // The plane passes through the crease origin with the crease's local z axis,
                // mapped to global coordinates, as its normal.
                PlanePN surfacePlane = new PlanePN(mGlobalM34.Origin, mGlobalM34.MultNormalNotNormalize(Vector3.unitZ));

                // The point is cast along the viewing direction onto the plane. When this returns
                // null, the point is left unchanged and the method returns false.
                Vector3 ptOfPlaneIntersection = surfacePlane.Intersection(point, point + viewRay.direction);
                if (ptOfPlaneIntersection != null)
                {
                    double epsilon = 0.001;
                    Vector3 ptOfLocalCoords = mInvertGlobalM34.MultPoint(ptOfPlaneIntersection);

                    // Only local x is clamped, while y and z stay as projected. Within 0.001 of a
                    // bound the value snaps onto it; for example, with min x 0, a local x of
                    // 0.0005 becomes 0 and is mapped back to global coordinates.
                    if (ptOfLocalCoords.x < (mBoundingBox.min.x + epsilon))
                    {
                        ptOfLocalCoords.x = mBoundingBox.min.x;
                        ptOfPlaneIntersection = mGlobalM34.MultPoint(ptOfLocalCoords);
                    }
                    else if (ptOfLocalCoords.x > (mBoundingBox.max.x - epsilon))
                    {
                        ptOfLocalCoords.x = mBoundingBox.max.x;
                        ptOfPlaneIntersection = mGlobalM34.MultPoint(ptOfLocalCoords);
                    }
                    
                    // The result is written into the ref point in place.
                    point.CopyValuesFrom(ptOfPlaneIntersection);
                    
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }         
        }

    }
}
