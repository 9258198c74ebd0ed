/*
 * A nestable tool that lets the user place a point at a typed X/Y offset from an origin, measured
 * in a local frame that lies on a reference plane or along a snapped edge. While step is 0,
 * ModifyCursorOnReplace calls OnSUC to take the plane from the triangles under the cursor, which
 * come from the OnSurfaceUnderCursor handler or from CursorPointRelativeTo. ExtractExternalEdges
 * then keeps the boundary edges of those triangles so that GetSnapPointFromView3D can snap to
 * their vertices. TransferPoint moves through the steps: it builds the frame matrices, stores the
 * origin in point1, and opens DlgTranslationsXY, whose offsets are mapped back to world space to
 * give point2. The triNe helper pairs shared triangle edges, so any edge left unpaired counts as
 * boundary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyCore.Cursors;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Tools.Relative
{
    public class NestToolPointRelativeTo : Tool
    {
		/// <summary>
		/// Kind of snap found by the latest plane intersection. IntersectCtrlPointWithPlane resets
		/// it to nothing, and GetSnapPointFromView3D sets it to intersectionWithEdge.
		/// </summary>
		public enum eSnapType
		{
			nothing,
			point,
		    edge,
			intersectionWithEdge,
		}

        /// <summary>
        /// Lets the host supply the triangles of the surface under the cursor. With several
        /// subscribers, the C# event returns the last handler's list.
        /// </summary>
        public delegate Triangle3List OnSurfaceUnderCursorEventHandler(object sender, EventArgsRelativeTo args);

        public event OnSurfaceUnderCursorEventHandler OnSurfaceUnderCursor;

        /// <summary>
        /// Raised from OnMouseMove after the base handling, with the view map as sender.
        /// </summary>
        public EventHandler RelativeToolMouseMove;

        /// <summary>
        /// 0 means choose the plane or edge, 1 means place the origin, and 2 means enter the
        /// offset. TransferPoint advances it, and a cancelled dialog sets it back to 0.
        /// </summary>
        private int step;
        private Tool tool;
        /// <summary>
        /// Origin of the relative offset, copied from the constrained current point at step 1.
        /// </summary>
        private Vector3 point1;
        /// <summary>
        /// Resulting point: point1 plus the dialog offset mapped into world space.
        /// </summary>
        private Vector3 point2;
        private Plane referencePlane;
        /// <summary>
        /// Snapped edge, set through SnapObject. When step 0 has no plane in a 3D view, its two
        /// points define the local frame.
        /// </summary>
        internal Line3 line;
        /// <summary>
        /// Local-to-world frame. The Invers field below is world-to-local: CalcRotMatrix produces
        /// that one, and this one is its inverse.
        /// </summary>
        private Matrix34 referencePlaneMatrix;
        private Matrix34 referencePlaneMatrixInvers;

        /// <summary>
        /// Triangles of the surface picked in OnSUC. They are rebuilt only when the reference plane
        /// instance changes.
        /// </summary>
        private Triangle3List trianglesUnderCursor = new Triangle3List();
        /// <summary>
        /// Boundary edges of the picked surface or polygon. GetSnapPointFromView3D tests each
        /// edge's p1 as a snap vertex.
        /// </summary>
        private Line3List outsideLines = new Line3List();

	    /// <summary>
	    /// Passed to DlgTranslationsXY at step 2.
	    /// </summary>
	    private bool m_AllowToggle = true;

        public NestToolPointRelativeTo(Tool tool, Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor)
            : base(doc, foil, undoText, cursor, ExclusiveMode.Nestable)
        {
            this.tool = tool;
            // The cursor handed to the base is replaced only when none was passed in.
            if (cursor == null)
                this.cursor = new CursorPointRelativeTo(this);

            // Pushes the relative constraint that TransferPoint later applies through
            // ConstrainPoint.
            ToolConstraintStack.Push(new NestConstraintRelativeTo(this));
        }

        public NestToolPointRelativeTo(Tool tool, Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Poly3Ex polyEx)
            : base(doc, foil, undoText, cursor, ExclusiveMode.Nestable)
        {
            this.tool = tool;
            this.referencePlane = polyEx.GetPolygonPlane();
            step = 0;

            if (this.referencePlane != null)
            {
                // A plane whose normal points downward is flipped. Negating both the normal and D
                // describes the same plane, so only its facing changes and CalcRotMatrix works
                // from the upward side.
                if (this.referencePlane.Normal.z < -1e-4)
                {
                   Plane planeTmp = new Plane(this.referencePlane.Normal * -1, this.referencePlane.D * -1);
                   this.referencePlane = planeTmp;
                }

                PlanePN plane = new PlanePN(this.referencePlane.Normal * this.referencePlane.D, this.referencePlane.Normal);
                referencePlaneMatrixInvers = CalcRotMatrix(plane);
                referencePlaneMatrix = Matrix34.Invert(referencePlaneMatrixInvers);

                // With a known plane the selection step is skipped, so the first point becomes the
                // origin. If the polygon yields no plane, step stays 0.
                step = 1;

                for (int i = 0; i < polyEx.Contours.Count; i++)
                {
                    for (int j = 0; j < polyEx.Contours[i].Points.Count; j++)
                    {
                        // The modulo closes each contour. For 4 points the edges are 0-1, 1-2, 2-3
                        // and 3-0, so every vertex is the p1 of one edge.
                        int next = (j + 1) % polyEx.Contours[i].Points.Count;

                        Line3 line3 = new Line3();
                        line3.p1.CopyValuesFrom(polyEx.Contours[i].Points[j]);
                        line3.p2.CopyValuesFrom(polyEx.Contours[i].Points[next]);
                        outsideLines.Add(line3);
                    }
                }
            }

            if (cursor == null)
                this.cursor = new CursorPointRelativeTo(this);

            ToolConstraintStack.Push(new NestConstraintRelativeTo(this));
        }

        public Triangle3List TrianglesUnderCursor { get { return trianglesUnderCursor; } }

        public Line3List OutsideLines { get { return outsideLines; } }

		private eSnapType m_SnapType = eSnapType.nothing;

        public eSnapType SnapType { set { this.m_SnapType = value; } get { return this.m_SnapType; } }

        public int Step { get { return step; } }

        public bool AllowToggle
        {
			get { return this.m_AllowToggle; }
			set { this.m_AllowToggle = value; }
        }

        /// <summary>
        /// Converts the pixel snap radius from the settings into a world distance at point3D. In a
        /// 3D view it casts rays through the point's pixel and through a pixel snapRadius to the
        /// right. It drops a perpendicular from point3D onto the first ray, then from that foot
        /// onto the second ray; the gap between the feet is the radius, raised to at least 0.0005.
        /// Other views map pixels (0,0) and (snapRadius,0) to world coordinates instead. A null
        /// view map gives 0, and any exception is logged and gives 0.
        /// </summary>
        public double GetSnapRadiusWC(Vector3 point3D, ViewMapGeo viewMapGeo)
        {
            try
            {
                int snapRadius = Application.Settings.Snap.SnapRadius;
                double r = 0.0;
                if (viewMapGeo is ViewMap3D)
                {
                    System.Drawing.Point p = viewMapGeo.WCtoDC(point3D);

                    System.Drawing.Point pointRightBelow = new System.Drawing.Point(p.X + snapRadius, p.Y);
                    Ray rayCenter = viewMapGeo.GetViewRay(p);
                    Ray rayRightBelow = viewMapGeo.GetViewRay(pointRightBelow);

                    double lambda = 0.0d;
                    Vector3 psCenter = Vector3.PlumbPoint(point3D, rayCenter.origin, rayCenter.origin + rayCenter.direction, ref lambda);

                    Vector3 psRightBelow = Vector3.PlumbPoint(psCenter, rayRightBelow.origin, rayRightBelow.origin + rayRightBelow.direction, ref lambda);

                    // If the second perpendicular can't be computed, r stays 0.
                    if (psRightBelow != null)
                        r = Math.Max(0.0005, psCenter.GetDistanceTo(psRightBelow));
                }
                else if (viewMapGeo != null)
                {
                    Vector3 p00 = viewMapGeo.DCtoWC(new System.Drawing.Point(0,0));
                    Vector3 p10 = viewMapGeo.DCtoWC(new System.Drawing.Point(snapRadius, 0));
                    r = p10.GetDistanceTo(p00);
                }

                return r;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return 0.0;
            }
        }

		/// <summary>
		/// This is a box test, not a sphere. Each axis may differ by up to radius, so with radius 1
		/// an offset of (0.9, 0.9, 0.9), about 1.56 away, still counts as near.
		/// </summary>
		private static bool isPointNear(Vector3 checkPoint, Vector3 pointOfPoint3D, double radius)
		{
			if (checkPoint.x < pointOfPoint3D.x - radius) return false;
			if (checkPoint.y < pointOfPoint3D.y - radius) return false;
			if (checkPoint.z < pointOfPoint3D.z - radius) return false;
			if (checkPoint.x > pointOfPoint3D.x + radius) return false;
			if (checkPoint.y > pointOfPoint3D.y + radius) return false;
			if (checkPoint.z > pointOfPoint3D.z + radius) return false;
            return true;
		}

        /// <summary>
        /// Moves point onto the reference plane in place and resets SnapType; without a plane the
        /// point is left unchanged. In 3D views, GetSnapPointFromView3D casts its ray from
        /// CurrentPixPoint rather than from point.
        /// </summary>
        internal void IntersectCtrlPointWithPlane(ViewMapGeo viewMap, Vector3 point) {

			m_SnapType = eSnapType.nothing;

			if (referencePlane == null)
				return ;

	        ViewMap3D viewmap3D = viewMap as ViewMap3D;

			if ( viewmap3D != null )
			{
				GetSnapPointFromView3D( viewmap3D, point );
				return  ;
			}

			// call regular viewmap intersection
			
			Ray viewRay = viewMap.GetViewRay(point);
			// If the ray misses the plane, point keeps its value.
			IntersectionResult ir = viewRay.Intersection(referencePlane);
			
			if ( ir.IsIntersecting )
				point.CopyValuesFrom(ir.Intersection3);
		}

        /// <summary>
        /// Resolves the cursor position on the plane in a 3D view, in order of priority. First
        /// comes the nearest boundary vertex within the world snap radius, then a vertex of the
        /// snapped display-list triangle projected onto the plane, and otherwise the plain
        /// ray-plane crossing. When the ray misses the plane, result is left unchanged.
        /// </summary>
        private void GetSnapPointFromView3D( ViewMap3D vm, Vector3 result ) {

			if (referencePlane == null || vm == null)
				return  ;
			
            //Extra routine for ViewMap3D
			//As first try get snap snapPoint
			//If it is too far from snapPoint,
			//try edge intersect

			Ray viewRay = vm.GetViewRay(CurrentPixPoint);
			
			IntersectionResult ir = viewRay.Intersection(referencePlane);
			if (ir.IsIntersecting)
			{
				Vector3 crossPoint = ir.Intersection3;

				double snapRadiusWC = this.GetSnapRadiusWC(crossPoint, vm);

				// Only each outside line's p1 is tested, with the box test of isPointNear.
				List<Vector3> snapPOnLine = new List<Vector3>();

				// search in external lines for nearby snap points
				foreach (Line3 surroundingLine in outsideLines)
					if (isPointNear(crossPoint, surroundingLine.p1, snapRadiusWC))
						snapPOnLine.Add(surroundingLine.p1);
				
				
				if (snapPOnLine.Count > 0)
				{
					// The winner is the nearest candidate by true distance, even though the filter
					// was a box.
					double minDist = double.MaxValue;

					Vector3 newSnapPoint = new Vector3();

					foreach (Vector3 p in snapPOnLine)
					{
						double curDist = p.GetDistanceTo(crossPoint);

						if (curDist < minDist)
						{
							minDist = curDist;
							newSnapPoint.CopyValuesFrom(p);
						}
					}
					if (minDist < double.MaxValue)
					{
						result.CopyValuesFrom(newSnapPoint);
						m_SnapType = eSnapType.intersectionWithEdge;
						return;
					}
				}

				// Same ray and plane as above, so this gives the same crossing again.
				ir = viewRay.Intersection(referencePlane);
				if (ir.IsIntersecting)
				{
					// Only the first snap entry is considered, and only a point or line snap on a
					// 3D object with a triangle index of zero or more.
					if (snapInfo.Count > 0)
					{
						SnapData Snap = snapInfo[0];
						if (Snap.Type == SnapData.SnapType.Point || Snap.Type == SnapData.SnapType.Line)
						{
							// Any failure while reading the display list is swallowed and falls
							// through to the plain crossing point.
							try
							{
								if ((Snap.SnapObject3D != null) && (Snap.SnapObject3DTriangleID >= 0))
								{
									IDisplayList list = Snap.SnapObject3D.DisplayList;
									
									int p1 = 0, p2 = 0, p3 = 0;
									
									Vector3[] tri = { new Vector3(), new Vector3(), new Vector3() };
									
									list.GetFace(Snap.SnapObject3DTriangleID, ref p1, ref p2, ref p3);
									
									list.GetVertex(p1, tri[0]);
									list.GetVertex(p2, tri[1]);
									list.GetVertex(p3, tri[2]);
									
									// A second point on the ray gives PlumbPoint the line to drop
									// perpendiculars onto.
									Vector3 dndyPoint = viewRay.origin + viewRay.direction;
									
									double lambda = 0.0;
									double minDistance = double.MaxValue;
									
									Vector3 minDistancePoint = null;
									
									foreach (Vector3 p in tri)
									{
										// The distance from a vertex to its foot on the view ray
										// tells how far the vertex lies from the cursor ray. The
										// closest vertex under snapRadiusWC wins.
										Vector3 fs = Vector3.PlumbPoint(p, viewRay.origin, dndyPoint, ref lambda);
										if (fs != null)
										{
											double curDist = fs.GetDistanceTo(p);
											
											if (curDist < snapRadiusWC && curDist < minDistance)
											{
												minDistance = curDist;
												minDistancePoint = new Vector3(p);
											}
										}
										
									}
									
									if (minDistancePoint != null && referencePlane != null)
									{
										CyMath.PlanePN pPN = new PlanePN(referencePlane.Normal*referencePlane.D,referencePlane.Normal);
										// Intersecting the line through the vertex along the plane
										// normal projects the vertex orthogonally onto the
										// reference plane.
										Vector3 isPnPoint = pPN.Intersection(minDistancePoint, minDistancePoint + referencePlane.Normal);
										if (isPnPoint != null)
										{
											result.CopyValuesFrom(isPnPoint);
											m_SnapType = eSnapType.intersectionWithEdge;
											return ;
										}
									}
								}
							}
							catch
							{
							}
						}
					}
					
					// Fallback to the unsnapped crossing; SnapType stays as the caller left it.
					result.CopyValuesFrom(crossPoint);
				}
			}


		}

        /// <summary>
        /// Like GetSnapRadiusWC, but returns a world point along a screen diagonal. Scaling by
        /// 0.70711, about 1/√2, keeps the diagonal step near the full radius: for snapRadius 10 the
        /// step is (int)7.07 = 7 pixels in X, leftward when xNegativ, and 7 in +Y, about 9.9 pixels
        /// in all. Non-3D views, a failed perpendicular or an exception give null.
        /// </summary>
        public static Vector3 GetSnapRadiusDiagonalpoint(Vector3 point3D, ViewMapGeo viewMapGeo, bool xNegativ)
        {
            try
            {
                int snapRadius = Application.Settings.Snap.SnapRadius;
                if (viewMapGeo is ViewMap3D)
                {
                    int snapR = (int)(snapRadius*0.70711);

                    System.Drawing.Point p = viewMapGeo.WCtoDC(point3D);
                    System.Drawing.Point pointDiagonal;
                    if (xNegativ)
                        pointDiagonal = new System.Drawing.Point(p.X - snapR, p.Y + snapR);
                    else
                        pointDiagonal = new System.Drawing.Point(p.X + snapR, p.Y + snapR);

                    Ray rayCenter = viewMapGeo.GetViewRay(p);
                    Ray rayDiagonal = viewMapGeo.GetViewRay(pointDiagonal);

                    double lambda = 0.0d;
                    Vector3 psCenter = Vector3.PlumbPoint(point3D, rayCenter.origin, rayCenter.origin + rayCenter.direction, ref lambda);

                    Vector3 psDiagonal = Vector3.PlumbPoint(psCenter, rayDiagonal.origin, rayDiagonal.origin + rayDiagonal.direction, ref lambda);

                    if (psDiagonal != null)
                        return psDiagonal;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Finds the document object behind the first usable snap entry. In a 3D view, the first
        /// entry with a 3D object is looked up by its root GUID; if that lookup is not a
        /// BaseObject, the result is null and later entries are not tried. In other views it takes
        /// the first entry whose snap object has an owner.
        /// </summary>
        static internal BaseObject GetSnapBaseObject(Tool tool)
        {
            SnapInfo snapInfo = tool.SnapInfo;
            if (snapInfo != null && snapInfo.Count > 0)
            {
                if (tool.CurrentViewMap is ViewMap3D)
                {
                    foreach (SnapData snapData in snapInfo)
                    {
                        if (snapData.SnapObject3D != null)
                        {
							return tool.Document.FindBaseObjectByGuid(snapData.SnapObject3D.Root.GUID) as BaseObject;
                        }
                    }
                }
                else
                {
                    foreach (SnapData snapData in snapInfo)
                    {
                        if (snapData.SnapObject != null && snapData.SnapObject.Owner != null)
                        {
							return snapData.SnapObject.Owner;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Raises OnSurfaceUnderCursor, or gives null when nobody subscribed.
        /// </summary>
        private Triangle3List OnSurfaceUnderCursor1(EventArgsRelativeTo args)
        {
            if (OnSurfaceUnderCursor != null)
                return OnSurfaceUnderCursor(this, args);

            return null;
        }

        /// <summary>
        /// Step-0 cursor handling. It picks the plane of the first triangle under the cursor, and
        /// only when referencePlane's identity changes does it refill trianglesUnderCursor and
        /// outsideLines. Exceptions are swallowed, so the state may be left partly updated.
        /// </summary>
        private void OnSUC(IViewMapGeo viewMap)
        {
            Vector3 pointUnderCursor = null;
            Plane prevReferencePlane = referencePlane;
            try
            {
                EventArgsRelativeTo args = new EventArgsRelativeTo(GetSnapBaseObject(this), viewMap);

                Triangle3List trilist = OnSurfaceUnderCursor1(args);

				ViewMap3D vm3D = viewMap as ViewMap3D;

				if (vm3D != null)
				{
					pointUnderCursor = vm3D.DCtoWC(CurrentPixPoint);

					Triangle3List triMatch = null;

					if ((trilist != null))
						triMatch = trilist;
					else
						triMatch = CursorPointRelativeTo.GetTriangleInfos(this, pointUnderCursor, true);

					if ( ( triMatch != null) && triMatch.Count > 0)
					{
						Triangle3 tri_1 = triMatch[0];
						Plane plane_1 = new Plane(tri_1.p1, tri_1.p2, tri_1.p3); 

						if (referencePlane == null)
						{
							referencePlane = plane_1;
						}
						else
						{
							// The plane is replaced only when a coefficient differs by more than
							// 1e-6. Keeping the old instance otherwise stops the identity check
							// below from rebuilding the edges on every small cursor move.
							if (Math.Abs(plane_1.A - referencePlane.A) > 1e-6 ||
								Math.Abs(plane_1.B - referencePlane.B) > 1e-6 ||
								Math.Abs(plane_1.C - referencePlane.C) > 1e-6 ||
								Math.Abs(plane_1.D - referencePlane.D) > 1e-6)
							{	
								referencePlane = plane_1;
							}
						}
					}
					else
						referencePlane = null;
				}
				else
				{
					// Non-3D views have no surface plane.
					referencePlane = null;
					trianglesUnderCursor.Clear();
				}

                // This is a reference comparison. A new Plane object, or a switch to or from null,
                // triggers the rebuild; staying null does not.
                if (!ReferenceEquals(prevReferencePlane, referencePlane))
                {
                    trianglesUnderCursor.Clear();

                    if (trilist != null)
                    {
                        trianglesUnderCursor.AddRange(trilist);
                        ExtractExternalEdges(trilist);
                    }
                    else
                    {
                        Triangle3List triMatch = CursorPointRelativeTo.GetTriangleInfos(this, pointUnderCursor, false);
                        if ((triMatch != null) && triMatch.Count > 0)
                        {
                            trianglesUnderCursor.AddRange(triMatch);
                            ExtractExternalEdges(triMatch);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds boundary edges in three stages. It wraps each triangle, links every pair of
        /// triangles that share an edge within 1e-6 per coordinate in either direction, then copies
        /// every edge left unlinked. For two triangles forming a square, the shared diagonal is
        /// linked and the four sides go to outsideLines. All ordered pairs are tried, so the cost
        /// grows with the square of the triangle count.
        /// </summary>
        private void ExtractExternalEdges(Triangle3List inputTri)
        {
            outsideLines.Clear();

            List<triNe> inputTriList = new List<triNe>();

            foreach (Triangle3 tri in inputTri)
            {
                inputTriList.Add(new triNe(tri));
            }

            int count = inputTriList.Count;
            for (int i = 0; i < count; i++)
            {
                triNe tr1 = inputTriList[i];

                // A triangle with all three edges linked is skipped as the first partner. The
                // count isn't rechecked inside the loop, but such a triangle has no free edge left
                // to link.
                if( tr1.cntNeigborEdges <= 2 )
                    for (int j = 0; j < count; j++)
                    {
                        if (i != j)
                        {
                            triNe tr2 = inputTriList[j];
                            if (tr2.cntNeigborEdges <= 2) 
                            {
                                triNe.SetNeighbors(tr1, tr2);
                            }
                        }

                    }
            }

            foreach (triNe tri in inputTriList)
            {
                foreach (Line3 line in tri.edges)
                {
                   // SetNeighbors sets Tag to the partner edge, so null marks an edge with no
                   // partner.
                   if( line.Tag == null )
                        outsideLines.Add(new Line3( line ));
                }
            }
        }

        private void OnSUC1(IViewMapGeo viewMap)
		{
        }

        /// <summary>
        /// Offset from point1 to currentPoint in the local frame. Both points go through the
        /// world-to-local matrix, and the z difference is dropped. Any exception returns (0, 0).
        /// </summary>
        public Vector2 GetRelativeTranslation()
        {
            Vector2 result = new Vector2();
            try
            {
                Vector3 pointRel = referencePlaneMatrixInvers.MultPoint(point1);
                Vector3 currRel = referencePlaneMatrixInvers.MultPoint(currentPoint);
                Vector3 rel = currRel - pointRel;
                result.x = rel.x;
                result.y = rel.y;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Sets currentPoint from a local offset to point1. Offsets with both parts under 1e-4 are
        /// refused with false and leave currentPoint unchanged. The offset is mapped as a direction
        /// without translation, so (5, 0) moves 5 along the frame's x axis from point1. An
        /// exception also gives false.
        /// </summary>
        public bool SetCurrentPoint(double relativeX, double relativeY)
        {
            try
            {
                if (Math.Abs(relativeX) < 1e-4 && Math.Abs(relativeY) < 1e-4 )
                    return false;

                Vector3 vec = referencePlaneMatrix.MultNormalNotNormalize(new Vector3(relativeX, relativeY, 0.0));
               currentPoint = point1 + vec;

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Tells the parent only about Abort or Exit, and only after the base deactivation.
        /// </summary>
        public override void OnDeactivate(Tool.Result result)
        {
            base.OnDeactivate(result);

            if (ParentTool != null)
            {
                if (result == Tool.Result.Abort || result == Tool.Result.Exit)
                    ParentTool.OnDataReceived(result);
            }
        }

        public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result returning = base.OnMouseMove(sender, e, viewMap);

            if (this.RelativeToolMouseMove != null)
                this.RelativeToolMouseMove(viewMap, e);

            return returning;
        }

        /// <summary>
        /// With a parent, the toggle is forwarded, so the parent's input mode changes instead of
        /// this nested tool's.
        /// </summary>
        public override void ToggleInputMode()
        {
            if (ParentTool != null)
                ParentTool.ToggleInputMode();
            else
                base.ToggleInputMode();
        }

        public Tool ParentTool
        {
            get { return tool; }
            set { tool = value; }
        }

        public Vector3 Point1
        {
            set { point1 = value; }
            get { return point1; }
        }

        public Vector3 Point2
        {
            set { point2 = value; }
            get { return point2; }
        }

        public Plane ReferencePlane { get { return referencePlane; } }

        public Line3 ReferenceLine { get { return line; } }

        /// <summary>
        /// The edge the cursor snapped to while the origin and direction are chosen; it becomes
        /// the <see cref="ReferenceLine"/> the local frame is built from.
        /// </summary>
        public Line3 SnapObject
        {
            get { return line; }
            set { line = value; }
        }

        /// <summary>
        /// Keeps the previewed point on the reference plane under the cursor, if there is one:
        /// the point is moved onto the plane in place.
        /// </summary>
        public void PreviewPointOnPlane(IViewMapGeo viewMap, Vector3 point)
        {
            if (point == null || referencePlane == null) return;
            point.CopyValuesFrom(referencePlane.Project(point));
        }

        public Matrix34 ReferencePlaneMatrix { get { return referencePlaneMatrix; } }

        public Matrix34 ReferencePlaneMatrixInvers { get { return referencePlaneMatrixInvers; } }

        /// <summary>
        /// Builds the world-to-local matrix. It translates plane.Point to the origin, then rotates
        /// about Z by gamma and about X by beta so that the normal lands on local Z. Here a is the
        /// normal's length in the XY plane. For the normal (1,0,0): a = 1, beta = atan2(0,1) - π/2
        /// = -π/2, and gamma = atan2(0,1) - π/2 = -π/2.
        /// </summary>
        private Matrix34 CalcRotMatrix(PlanePN plane)
        {

            Matrix34 result = Matrix34.Translation(-plane.Point.x, -plane.Point.y, -plane.Point.z);

            double a = Util.Sqrt(plane.Normal.x * plane.Normal.x + plane.Normal.y * plane.Normal.y);

            // A vertical normal has no defined azimuth. Only the translation and at most a half
            // turn are applied, and the final check below is skipped.
            if (a > 1e-8)
            {
                double beta = Util.Atan2(plane.Normal.z, a) - Math.PI / 2.0;
                double gamma = Util.Atan2(plane.Normal.y, plane.Normal.x) - Math.PI / 2.0;

                double sinBeta = Util.Sin(beta);
                double cosBeta = Util.Cos(beta);
                double sinGamma = Util.Sin(gamma);
                double cosGamma = Util.Cos(gamma);

                result *= Matrix34.RotationZ(cosGamma, sinGamma);
                result *= Matrix34.RotationX(cosBeta, sinBeta);
            }
            else
            {
                if (plane.Normal.z < -1e-8)
                {
                    // With cos -1 and sin 0 this is a half turn about X, which brings a
                    // downward normal up onto +Z like the upward case.
                    result *= Matrix34.RotationX(-1.0, 0.0);
                }

                return result;
            }

            // The z of the mapped normal decides the last step. A positive z appends RotationZ(-1,
            // 0), a half turn about Z under the same cosine/sine convention.
            Vector3 normalTest = result.MultNormalNotNormalize(plane.Normal);

            if (normalTest.z > 1e-8)
                result *= Matrix34.RotationZ(-1.0, 0.0);

            return result;
        }

        /// <summary>
        /// Step state machine, run once per accepted point. At step 0 in a 3D view with a plane, it
        /// only builds the frame from the plane and returns GoOn, so the origin comes with the next
        /// point. Otherwise the frame comes from the snapped edge, or from a new default Matrix34
        /// without one. Control then falls into step 1 in the same call, so this point becomes the
        /// origin.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (step == 0)
            {
                ViewMap3D vm3D = currentViewMap as ViewMap3D;

                 if (vm3D != null)
                 {
                    step = 1;
 
                    if (referencePlane != null)
                    {
 
                     PlanePN plane = new PlanePN(referencePlane.Normal * referencePlane.D, referencePlane.Normal);
 
                     referencePlaneMatrixInvers = CalcRotMatrix(plane);
                     referencePlaneMatrix = Matrix34.Invert(referencePlaneMatrixInvers);
 
                     return Result.GoOn;
                    }
                }

                step = 1;

				if(line != null )
				{
					referencePlaneMatrix = Matrix34.FromTwoPoints( line.p1,line.p2);
					referencePlaneMatrixInvers = Matrix34.Invert(referencePlaneMatrix);
				}
				else
				{
					referencePlaneMatrix = new Matrix34();
					referencePlaneMatrixInvers = new Matrix34();
				}
               
            }
            // Step 0 may have just set step to 1 and falls through here.
            if (step == 1)
            {
                if (ToolConstraintStack != null )
                    this.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);

                step = 2;

                // Copied so that later changes to currentPoint don't move the origin.
                point1 = new Vector3(currentPoint);

                return Result.GoOn;
            }
            else if (step == 2)
            {
                if (ToolConstraintStack != null )
                    this.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);

                // Modal dialog; its DeltaX and DeltaY are in the local frame.
                DlgTranslationsXY dlg = new DlgTranslationsXY(this, this.m_AllowToggle);
                            
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Vector3 vec = new Vector3(dlg.DeltaX, dlg.DeltaY, 0.0);
                    vec = referencePlaneMatrix.MultNormalNotNormalize(vec);
                    point2 = point1 + vec;
                    // Updated in place, so whoever holds currentPoint sees point2.
                    currentPoint.CopyValuesFrom(point2);
                    return Result.Point;
                }
                else
                {
                    // Cancel restarts at plane selection and aborts.
                    step = 0;
                    return Result.Abort;
                }
            }

            // Steps outside 0 to 2 go to the base.
            return base.TransferPoint(point);
        }

        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            // Only step 0 refreshes the plane under the cursor; later steps keep the chosen plane.
            switch( step )
            {
			    case 0:
					OnSUC(viewMap);
					break;
			    case 1:
                    OnSUC1(viewMap);
                    break;
            }
            base.ModifyCursorOnReplace(viewMap);
        }

        public override void SetStatusbarText()
        {
            // The step-0 text depends on whether a plane is already under the cursor.
            switch (step)
            {
                default:
                    break;
                case 0:
                    if( referencePlane != null)
						Application.StatusbarText = ResourceHelper.GetString("strStatusRelChoosePlane");
					else
						Application.StatusbarText = ResourceHelper.GetString("strStatusRelPlaceOriDir");
                    break;
                case 1:
                    Application.StatusbarText = ResourceHelper.GetString("strStatusRelPlaceOri");
                    break;
                case 2:
                    Application.StatusbarText = ResourceHelper.GetString("strStatusRelPlaceDist");
                    break;
            }
        }

        public Line3 GetSnapEdge()
        {
            // Uses this tool's own snap info.
            return GetSnapEdge(true, snapInfo);
        }

        /// <summary>
        /// Returns a copy of the last line-type snap entry, in world coordinates. It is taken
        /// directly from SnapLineWC, or, in a 2D view, converted from the view-space SnapLine by
        /// the ViewMan2D. If that view manager is not a ViewMan2D, the method returns null at once,
        /// dropping any edge already found. Entries of other types are ignored, and with no line
        /// entry the result is null.
        /// </summary>
        public static Line3 GetSnapEdge(bool doProjectToRefPlane, SnapInfo snapInfo)
        {
            Trace.WriteLine("GetSnapEdge");

            Line3 snapEdge = null;

            if (snapInfo != null)
            {
                foreach (SnapData snapData in snapInfo)
                {
                    Trace.WriteLine(" Distance : " + snapData.Distance);

                    if (snapData.Type == SnapData.SnapType.Line)
                    {
                        if (snapData.SnapLineWC != null)
                        {
                            snapEdge = new Line3(new Vector3( snapData.SnapLineWC.p1), new Vector3(snapData.SnapLineWC.p2));
                        }
                        else if (snapInfo.ViewMap is ViewMap2D && snapData.SnapLine != null)
                        {
                            ViewMan2D viewMan = snapInfo.ViewMap.ViewMan as ViewMan2D;
                            if (viewMan == null)
                                return null;

                            Line3 line = new Line3(new Vector3(snapData.SnapLine.p1), new Vector3(snapData.SnapLine.p2));
                            snapEdge = viewMan.ViewManCtoWC(line);
                        }

                    }
                }
            }
            return snapEdge;
        }

        public virtual void ShowCursorInAllViews()
        {
            // Clearing first removes the old cursor image before it is drawn at its new place.
            this.UpdateAllViews(ViewUpdateReason.ClearCursor);
            this.UpdateAllViews(ViewUpdateReason.DrawCursor);
        }
    }
}

namespace Brivelin.CyCore.Tools.Relative
{
    /// <summary>
    /// A tool that only shows the one-point status text while step is 0.
    /// </summary>
    public class ToolPointRelativTo : Tool
    {
        private int step;

		public ToolPointRelativTo(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
            step = 0;
		}

        public override void SetStatusbarText()
        {
            switch (step)
            {
                case 0: Application.StatusbarText =
					string.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolOnePoint"), ResourceHelper.GetString("strStatusHintPoint"));
                        break;
            }
        }
    }
}

namespace Brivelin.CyCore.Tools.Relative
{
    /// <summary>
    /// Wraps a triangle's three edges for boundary detection; the edges run p1→p2, p2→p3 and p3→p1.
    /// </summary>
    internal class triNe
    {
        public triNe(Triangle3 tri)
        {
            edges[0] = new Line3(tri.p1, tri.p2); 
            edges[1] = new Line3(tri.p2, tri.p3); 
            edges[2] = new Line3(tri.p3, tri.p1); 
        }

        /// <summary>
        /// Equal within 1e-6 on each axis: a box test like isPointNear.
        /// </summary>
        static public bool CompareCoords(Vector3 a, Vector3 b)
        {
            if (a.x < b.x - 1e-6) return false;
            if (a.y < b.y - 1e-6) return false;
            if (a.z < b.z - 1e-6) return false;
            if (a.x > b.x + 1e-6) return false;
            if (a.y > b.y + 1e-6) return false;
            if (a.z > b.z + 1e-6) return false;
            return true;
        }

        /// <summary>
        /// Links the first free edge of t1 that matches a free edge of t2, in the same or reversed
        /// direction, by pointing their Tags at each other. It then counts the link on both
        /// triangles and stops, so one call links at most one pair. Linked edges are skipped, so an
        /// edge shared by three triangles is paired only once.
        /// </summary>
        static public void SetNeighbors(triNe t1, triNe t2)
        {
            // iterate over all lines of TriangleT1
            foreach (Line3 edge1 in t1.edges)
            {
                if (edge1.Tag == null)
                {
                    // iterate over all lines of TriangleT2
                    foreach (Line3 edge2 in t2.edges)
                    {
                        if (edge2.Tag == null)
                        {
                            // is there a shared Line?
                            if ((CompareCoords( edge1.p1 ,edge2.p2) && CompareCoords( edge1.p2,edge2.p1))
                                || 
                                (CompareCoords(edge1.p1 ,edge2.p1) && CompareCoords(edge1.p2 ,edge2.p2)))
                            {
                                edge1.Tag = edge2;
                                edge2.Tag = edge1;
                                t1.cntNeigborEdges++;
                                t2.cntNeigborEdges++;

                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Number of linked edges, from 0 to 3.
        /// </summary>
        public int cntNeigborEdges = 0;

        public Line3[] edges = new Line3[3];
        
    }

}
