/*
 * Provides a base for interactive 3D drawing tools. It turns the cursor position into a target
 * point on a reference plane or roof surface, and snaps that point to intersections with element
 * edges and guides. CreateElementEdgeBuffer collects edge rays from the foil's solids and guides
 * into tempElementEdgeList and tempGuideList. ModifyCursorOnReplace builds that buffer when the
 * guide list is null and then calls SetTargetPoint: OnSetTargetPointEdges snaps first, then
 * SetTargetPointAux places the point on the plane or on a roof picked from the buffer that
 * CreateRoofSufaceBuffer fills. SetReferencePlane fixes the plane and its two matrices while none
 * exists, and TransferPoint moves the plane origin to the accepted point once. The
 * ignoreTargetPointChanges flag lets the cursor be redrawn at a forced position without the
 * snapping logic overwriting it.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

using CyMath = Brivelin.CyMath;
using CyCore = Brivelin.CyCore;
using CyCoreTools = Brivelin.CyCore.Tools;
using CyAEC = Brivelin.CyAEC;
using CyNcStruct = Brivelin.CyNcStruct;
using CySolid = Brivelin.CySolid;
using CyRoof = Brivelin.CyRoof;
using CyUtil = Brivelin.PrilaZo;

using DortaRo.Elements;

namespace DortaRo.Common.Tools
{
	public partial class CadTool3dUniversal : Brivelin.CyCore.Tools.ToolPolygon
	{
		/// <summary>
		/// Raised at the end of CreateElementEdgeBuffer with the guide rays just collected, so
		/// listeners get the same list the tool snaps against.
		/// </summary>
		public event OnAddGuidesEventHandler OnAddGuides;
		/// <summary>
		/// Raised at the end of CreateElementEdgeBuffer with the element edge rays, even when the
		/// list is empty.
		/// </summary>
		public event OnAddElementEdgesEventHandler OnAddElementEdges;

		public delegate void OnAddGuidesEventHandler(CyCore.Document doc, System.Collections.Generic.List<CyNcStruct.Lib3D.RayXYZ> guideList);
		public delegate void OnAddElementEdgesEventHandler(CyCore.Document doc, System.Collections.Generic.List<CyNcStruct.Lib3D.RayXYZ> elementEdgeList);

		/// <summary>
		/// Set by GetBarMatrix to the length of the axis passed in, before any flattening onto the
		/// plane; read through AxisLength.
		/// </summary>
		protected double axisLenght = 0;
		/// <summary>
		/// Null when the start view map's ViewMan is not a ViewMan3D, because of the as cast in the
		/// constructor.
		/// </summary>
		protected CyCore.ViewMan3D startViewMan;

		private CyMath.Vector3 p1 = new CyMath.Vector3();
		private CyMath.Vector3 p2 = new CyMath.Vector3();
		private CyMath.Vector3 p3 = new CyMath.Vector3();
		
		/// <summary>
		/// x holds the width and y the height, as exposed by CrossSectionWidth and
		/// CrossSectionHeight; the default is 0.1 by 0.2.
		/// </summary>
		protected CyMath.Vector2 crossSectionSize = new CyMath.Vector2(0.1,0.2);
		protected CyMath.Collections.Line3List axisList = new CyMath.Collections.Line3List();

		/// <summary>
		/// Null means no plane has been chosen yet. SetReferencePlane only acts while it is null,
		/// and GetBarMatrix, TransferPoint and SetTargetPointAux switch their behaviour on it.
		/// </summary>
		protected CyMath.PlanePN referencePlane = null;
		/// <summary>
		/// The tool sets this together with fromPlaneMatrix, as its inverse. GetBarMatrix maps
		/// points through fromPlaneMatrix, drops their z and maps the result back with this matrix,
		/// so this one is the plane-to-world transform.
		/// </summary>
		private CyMath.Matrix34 toPlaneMatrix;
		private CyMath.Matrix34 fromPlaneMatrix;
		/// <summary>
		/// False after SetReferencePlane builds a plane; SetReferencePlaneCoords sets it true once
		/// it has moved the plane origin, so the origin follows only the first transferred point.
		/// </summary>
		protected bool explizitOrigin = false;
		/// <summary>
		/// Result of snapping and projection. SetTargetPoint assigns a new instance, so references
		/// taken earlier keep the old coordinates.
		/// </summary>
		protected CyMath.Vector3 targetPoint = null;
		/// <summary>
		/// Set only in the SetTargetPointAux branch that projects along the view ray: the point
		/// where the ray from its own origin meets the reference plane.
		/// </summary>
		protected CyMath.Vector3 interPoint = null;
		/// <summary>
		/// Null means IsElementTypOK accepts every object; otherwise only entries that are Type
		/// objects are compared.
		/// </summary>
		private ArrayList typeList = null;
		protected CyMath.Geo3D.Line3 refEdge = null;
		/// <summary>
		/// Built next to globalRoofSurfaces in CreateRoofSufaceBuffer, one RepRoofSurface per
		/// cloned surface.
		/// </summary>
		private List<RepRoofSurface> oberMeshes = null;

		/// <summary>
		/// Each entry is a clone lifted by its roof's level Z, with Tag pointing back to the source
		/// roof surface element.
		/// </summary>
		private List<CyRoof.CyRoofSurface> globalRoofSurfaces = null; // List of available Roof surfaces.
		protected CyRoof.CyRoofSurface currentRoofSurface = null;
		protected CyAEC.Elements.AECElement currAecElement;
		/// <summary>
		/// Null until CreateElementEdgeBuffer first runs; OnSetTargetPointEdges does no snapping
		/// while it is null.
		/// </summary>
		protected List<CyNcStruct.Lib3D.RayXYZ> tempElementEdgeList = null;
		/// <summary>
		/// ModifyCursorOnReplace rebuilds both buffers whenever this is null, which is how
		/// ResetElementEdgeBuffer forces a refresh.
		/// </summary>
		protected List<CyNcStruct.Lib3D.RayXYZ> tempGuideList = null;
		/// <summary>
		/// While true, SetTargetPointAux, OnSetTargetPointEdges and ModifyCursorOnReplace return at
		/// once, so a point written by SetBothPlanePointFoCursor survives the cursor redraw.
		/// </summary>
		private bool ignoreTargetPointChanges = false;

		private Color cursorLineColor = Color.Black;
        private int cursorLineWidth = 1;

        public CadTool3dUniversal(
			CyCore.Document doc,
			CyCore.BFoil foil,
            string undoText,
			CyCore.Cursors.Cursor cursor, 
			CyCoreTools.Tool.ExclusiveMode exclusiveMode,
			CyCore.Tools.ToolPolygon.PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode, polyType)
		{
			// Points are not clamped to the working plane by the base tool; this class projects
			// them onto its own reference plane instead.
			this.restrictToWorkingPlane = false;
			this.startViewMan = this.StartViewMap.ViewMan as CyCore.ViewMan3D;
			
			// CreateCursor is virtual and runs from this constructor, so an override executes
			// before the derived class's constructor body has set its own fields.
			CreateCursor();
		}


		protected override CyCoreTools.Tool.Result TransferPoint(CyMath.Vector3 point)
		{
			// The base tool handles the raw point first; only afterwards is the stored transfer
			// point replaced.
			CyCoreTools.Tool.Result result = base.TransferPoint(point);

			// LastTransferPoint ends up holding the snapped or projected targetPoint, not the raw
			// point the base received.
			this.LastTransferPoint.CopyValuesFrom(this.targetPoint);

			if (this.referencePlane != null) 
			{
				// On the first transfer after a plane was set, the plane is re-anchored at this
				// point; later transfers leave it unchanged.
				SetReferencePlaneCoords(this.targetPoint);
			}

			return result;
		}

		protected virtual void ClearTool()
		{
		}
		private void SetReferencePlaneCoords(CyMath.Vector3 pt)
		{
			// Without a plane there is no origin to move.
			if (this.referencePlane == null)
			{
				return;
			}
			if (!this.explizitOrigin)
			{
				// set ReferencePlaneMatrix auf New start position
				this.currentPoint.CopyValuesFrom(pt);
				// Recomputes targetPoint from the new currentPoint while the old plane is still in
				// place; the plane is replaced only afterwards.
				SetTargetPoint(this.currentViewMap as CyCore.IViewMapGeo);
				CyMath.Vector3 normal = new CyMath.Vector3(referencePlane.Normal);
				CyMath.Vector3 newOrigin = new CyMath.Vector3(pt);

				// Keeps the normal and moves the origin to pt, then rebuilds both matrices so
				// GetBarMatrix works in the new plane's coordinates.
				this.referencePlane = new CyMath.PlanePN(newOrigin, normal);
				this.fromPlaneMatrix = CyMath.PlanePN.CreateInverseMatrix(newOrigin, normal);
				this.toPlaneMatrix = CyMath.Matrix34.Invert(this.fromPlaneMatrix);

				this.explizitOrigin = true;
			}

		}

		/// <summary>
		/// Set Globele Var. targetPoint
		/// Global access.
		/// </summary>
		/// <param name="pt"></param>
		private void SetBothPlanePointFoCursor(CyMath.Vector3 pt)
		{
			try
			{
				// The flag stops the snapping logic from overwriting pt during ReplaceCursor; the
				// finally block clears it on every exit, including the early returns.
				this.ignoreTargetPointChanges = true;
				this.targetPoint.CopyValuesFrom(pt);
				this.CurrentPoint.CopyValuesFrom(pt);
				
				CyCore.IView view = this.CurrentViewMap.View;
				System.Windows.Forms.Form c = view as System.Windows.Forms.Form;
				// The cursor is redrawn only when the view is a visible Form; otherwise only the
				// two points are updated.
				if (c == null)
				{
					return;
				}
				if (!c.Visible)
				{
					return;
				}
				using (Graphics g = c.CreateGraphics())
				{
					this.ReplaceCursor(g, this.CurrentViewMap as CyCore.IViewMapGeo);
				}
			}
			finally
			{
				this.ignoreTargetPointChanges = false;
			}
		}
		/// <summary>
		/// Punkt auf Ebene g umrechnen
		/// </summary>
		private void CalculateTargePoint(CyMath.Vector3 axixp1, CyMath.Vector3 axixp2)
		{
		}

		/// <summary>
		/// Create Object Buffer by ceiling Construction.
		/// </summary>
        public virtual void CreateRoofSufaceBuffer(bool withDormers)
        {
            try
            {
                // Both lists are rebuilt from scratch on each call, so surfaces from an earlier
                // call are dropped.
                this.globalRoofSurfaces = new List<CyRoof.CyRoofSurface>();
                this.oberMeshes = new List<RepRoofSurface>();
                Type dormerType = typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape);
                foreach (CyCore.BaseObject bo in foil.BaseObjectList)
                {
                    FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface roofSurface = bo as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                    if (roofSurface != null)
                    {
                        if (IsElementTypOK(bo) == true)
                        {
                            // With withDormers false, any surface that has a dormer shape among
                            // its parents is skipped.
                            if (withDormers == false)
                            {
                                if (roofSurface.FindParent(dormerType) != null)
                                {
                                    continue;
                                }
                            }
                            // Surfaces without geometry or without a parent crease element are
                            // left out, since the level lookup below needs the crease element's
                            // roof shape.
                            if (roofSurface.RoofSurface != null && roofSurface.ParentCreaseElement != null)
                            {
                                try
                                {
                                    // The clone is shifted upward by its roof's level Z. A failing
                                    // cast or clone lands in the empty catch, which skips only
                                    // this surface.
                                    CyMath.Matrix34 matrixRoofSurface = CyMath.Matrix34.Translation(0, 0, ((CyAEC.Elements.Roof.AECRoofElement)(roofSurface.ParentCreaseElement.ParentRoofShape)).GetLevelZ());
                                    CyRoof.CyRoofSurface surface = FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface.SurfacePolyCloneFrom(roofSurface.RoofSurface, matrixRoofSurface);
                                    // Keeps the source element reachable from the clone.
                                    surface.Tag = roofSurface;
                                    this.globalRoofSurfaces.Add(surface);

                                    RepRoofSurface repSurface = new RepRoofSurface(surface, true);
                                    this.oberMeshes.Add(repSurface);
                                }
                                catch { }
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; the lists keep whatever was added before the
                // failure.
                CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);
            }
        }


		/// <summary>
		/// Compares each axis separately with a tolerance of 0.0001, a box test rather than a
		/// distance: (0,0,0) matches (0.00005,0,0) but not (0.0002,0,0).
		/// </summary>
		private bool ComparePosition(CyMath.Vector3 a, CyMath.Vector3 b)
		{
			if(Math.Abs(a.x - b.x) > 0.0001)
			{
				return false;
			}
			if(Math.Abs(a.y - b.y) >0.0001)
			{
				return false;
			}
			if(Math.Abs(a.z - b.z) >0.0001)
			{
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// True only when bRay is aRay reversed; two rays running the same way are not matched.
		/// </summary>
		private bool IsInterchangeRay(CyNcStruct.Lib3D.RayXYZ aRay, CyNcStruct.Lib3D.RayXYZ bRay)
		{
			if(ComparePosition(aRay.Org, bRay.End)== true && ComparePosition(aRay.End, bRay.Org)== true)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Each contour is treated as a closed loop. For four points it yields the rays 0-1, 1-2,
		/// 2-3 and 3-0, because j wraps to 0 after the last point.
		/// </summary>
		private List<CyNcStruct.Lib3D.RayXYZ> CreateElementEdgeBuffer(CySolid.Solid solid)
		{
			List<CyNcStruct.Lib3D.RayXYZ> elementEdgeList = new List<CyNcStruct.Lib3D.RayXYZ>();

			CyMath.Collections.Poly3ExList polyList = solid.FacesPolys();

			foreach (CyMath.Geo3D.Poly3Ex poly in polyList)
			{
				foreach (CyMath.Geo3D.Poly3 contur in poly.Contours)
				{
					for (int i = 0; i < contur.Points.Count; i++)
					{
						int j = i + 1;
						if(j >= contur.Points.Count)
						{
							j = 0;
						}
						CyNcStruct.Lib3D.RayXYZ ray = new CyNcStruct.Lib3D.RayXYZ(true, contur.Points[i], contur.Points[j]);
						// An edge shared by two faces usually appears once in each direction, so
						// only the reversed copy is skipped. The check scans the whole list for
						// every new ray, and duplicates are found only within one solid.
						bool rayExists = false;
						foreach (CyNcStruct.Lib3D.RayXYZ ray2 in elementEdgeList)
						{
							if(IsInterchangeRay(ray2, ray) == true)
							{
								rayExists = true;
								break;
							}
						}
						if(rayExists == false)
						{
							elementEdgeList.Add(ray);
						}
					}
				}
			}
			
			return elementEdgeList;
		}


        private List<CyNcStruct.Lib3D.RayXYZ> CreateElementEdgeBuffer(CyCore.BConstructionalElement baseConstructionalElement)
        {
            try
            {
                // A null element gives null, which callers treat as "no edges".
                if (baseConstructionalElement == null)
                {
                    return null;
                }

                List<CyNcStruct.Lib3D.RayXYZ> solidRayList = new List<CyNcStruct.Lib3D.RayXYZ>();

                foreach (CySolid.Solid solid in baseConstructionalElement.Solids)
                {
                    // Rays are appended per solid without deduplicating across solids.
                    List<CyNcStruct.Lib3D.RayXYZ> nextRayList = CreateElementEdgeBuffer(solid);
                    if (nextRayList != null)
                    {
                        solidRayList.AddRange(nextRayList);
                    }
                }

                return solidRayList;
            }
            catch (Exception ex)
            {
                CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);

                // On any failure the error is logged and null returned, so that element adds no
                // edges.
                return null;
            }
        }
		private CyNcStruct.Lib3D.RayXYZ CreateElementEdgeBuffer(CyCore.Guides.BGuide3D baseGuide)
		{
			// An endless guide is stretched 200 units past both ends. P1=(0,0,0) and P2=(1,0,0)
			// give a ray from (-200,0,0) to (201,0,0).
			if (baseGuide.Endless == true)
			{
				CyMath.Vector3 vec = CyMath.Vector3.Normalize(baseGuide.P2 - baseGuide.P1) * 200;
				return new CyNcStruct.Lib3D.RayXYZ(true, baseGuide.P1 - vec, baseGuide.P2 + vec);
			}
			return new CyNcStruct.Lib3D.RayXYZ(true, baseGuide.P1, baseGuide.P2);
		}
		/// <summary>
		/// The ray is centred on StartPoint, and EndPoint only supplies the direction. Start
		/// (0,0,0) and end (3,0,0) give a ray from (-200,0,0) to (200,0,0).
		/// </summary>
		private CyNcStruct.Lib3D.RayXYZ CreateElementEdgeBuffer(CyCore.Guides.BGuide baseGuide)
		{
			CyMath.Vector3 vec = CyMath.Vector3.Normalize(baseGuide.EndPoint - baseGuide.StartPoint) * 200;
			return new CyNcStruct.Lib3D.RayXYZ(true, baseGuide.StartPoint - vec, baseGuide.StartPoint + vec);
		}
		public void ResetElementEdgeBuffer()
		{
			// Nulling only the guide list is enough: ModifyCursorOnReplace tests that list and
			// then rebuilds both buffers.
			this.tempGuideList = null;
		}
		public virtual void CreateElementEdgeBuffer()
		{
			try
			{
				// Both buffers are replaced on each call, so edges of removed or hidden objects
				// disappear on a rebuild.
				this.tempElementEdgeList = new List<CyNcStruct.Lib3D.RayXYZ>();
				this.tempGuideList = new List<CyNcStruct.Lib3D.RayXYZ>();
    
				foreach (CyCore.BaseObject bo in foil.BaseObjectList)
				{
					if (bo is NcElement)
					{
						// Hidden NcElements add no edges, while other AEC elements are added
						// regardless of visibility.
						if (((NcElement)bo).IsHide == false)
						{
							// The as cast yields null for objects that are not construction
							// elements; the overload then returns null and nothing is added.
							CyCore.BConstructionalElement baseConstructionalElement = bo as CyCore.BConstructionalElement;
							List<CyNcStruct.Lib3D.RayXYZ> listRayXYZ = CreateElementEdgeBuffer(baseConstructionalElement);
							if (listRayXYZ != null)
							{
								this.tempElementEdgeList.AddRange(listRayXYZ);
							}
						}
					}
					else if (bo is CyAEC.Elements.AECElement)
					{
						CyCore.BConstructionalElement baseConstructionalElement = bo as CyCore.BConstructionalElement;
						List<CyNcStruct.Lib3D.RayXYZ> listRayXYZ = CreateElementEdgeBuffer(baseConstructionalElement);
						if (listRayXYZ != null)
						{
							this.tempElementEdgeList.AddRange(listRayXYZ);
						}
					}
					else if (bo is CyCore.Guides.BGuide3D)
					{
						CyCore.Guides.BGuide3D guide = bo as CyCore.Guides.BGuide3D;
						this.tempGuideList.Add(CreateElementEdgeBuffer(guide));
					}
					else if (bo is CyCore.Guides.BGuide)
					{
						this.tempGuideList.Add(CreateElementEdgeBuffer((CyCore.Guides.BGuide)bo));
					}
				}
				// Listeners are called even when nothing was collected.
				if (this.OnAddElementEdges != null)
				{
					this.OnAddElementEdges(document, this.tempElementEdgeList);
				}
				if (this.OnAddGuides != null && this.tempGuideList != null)
				{
					this.OnAddGuides(document, this.tempGuideList);
				}
			}
			catch (Exception ex)
			{
				CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);
			}
		}

        /// <summary>
        /// Requires an exact type match; subclasses of a listed type are rejected.
        /// </summary>
        public bool IsElementTypOK(object obj)
		{
			if(this.typeList== null)
			{
				return true;
			}

			Type objType = obj.GetType();

			foreach (object typeObj in this.typeList)
			{
				Type typ = typeObj as Type;
				if(typ != null)
				{
					if (typ == objType)
					{
						return true;
					}
				}
			}
			return false;
		}
		public bool IsElementTypOK()
		{
            // Clears the cached parent first. When typeList is null it stays null, so
            // SetTargetPointAux falls back to picking a roof from the global buffer.
            this.currAecElement = null;
			if(this.typeList== null)
			{
				return true;
			}
			// Also caches the element under the cursor, which SetTargetPointAux uses to find the
			// current roof surface.
			this.currAecElement = this.FindParent();
			if (this.currAecElement == null) 
			{
				// Accepts the position when nothing is under the cursor.
				return true;
			}
			return IsElementTypOK(this.currAecElement);
		}

        public CyMath.Geo3D.Line3 GetSnapEdge()
        {
			// Uses the tool's own snapInfo and always projects onto the reference plane.
			return GetSnapEdge(true,snapInfo);
		}
		public CyMath.Geo3D.Line3 GetSnapEdge(CyCore.SnapInfo snapInfo)
		{
			return GetSnapEdge(true,snapInfo);
		}
		/// <summary>
		/// not on plane
		/// calling    GetEdgeOnPlane
		/// </summary>
		/// <returns></returns>
		public CyMath.Geo3D.Line3 GetSnapEdge(bool doProjectToRefPlane, CyCore.SnapInfo snapInfo)
        {
            System.Diagnostics.Trace.WriteLine("GetSnapEdge");
            // Only Line snaps count. With projection the loop stops at the first edge found, and
            // returns it unprojected when no plane exists. Without projection, later Line snaps
            // overwrite earlier ones. A 2D snap line whose view is not a ViewMan2D ends the search
            // with null.
            CyMath.Geo3D.Line3 edge = null;

            if (snapInfo != null)
            {
                foreach (CyCore.SnapData snapData in snapInfo)
                {
                    System.Diagnostics.Trace.WriteLine(" Distance : " + snapData.Distance.ToString());
                    if (snapData.Type == CyCore.SnapData.SnapType.Line)
                    {
                        if (snapData.SnapLineWC != null)
                        {
                            edge = new CyMath.Geo3D.Line3(new CyMath.Vector3(snapData.SnapLineWC.p1), new CyMath.Vector3(snapData.SnapLineWC.p2));
                        }
                        else if (snapInfo.ViewMap is CyCore.ViewMap2D && snapData.SnapLine != null)
                        {
                            CyCore.ViewMan2D viewMan2D = snapInfo.ViewMap.ViewMan as CyCore.ViewMan2D;
                            if (viewMan2D == null)
                            {
                                return null;
                            }
                            CyMath.Geo3D.Line3 line = new CyMath.Geo3D.Line3(new CyMath.Vector3(snapData.SnapLine.p1), new CyMath.Vector3(snapData.SnapLine.p2));
                            // A 2D snap line is given in view coordinates and is converted to
                            // world coordinates through the 2D ViewMan.
                            edge = viewMan2D.ViewManCtoWC(line);
                        }
                        if (edge != null)
                        {
                            if (doProjectToRefPlane == true)
                            {
                                CyMath.Geo3D.Line3 edgeOnPlane = GetEdgeOnPlane(this, edge);
                                if (edgeOnPlane == null)
                                {
                                    break;
                                }
                                edge = edgeOnPlane;
                                break;
                            }
                        }
                    }
                }
            }
            return edge;
        }

		/// <summary>
		/// Returns a copy of the first Point-type snap, or null when there is none.
		/// </summary>
		public CyMath.Vector3 GetSnapPoint(CyCore.SnapInfo snapInfo)
		{
			System.Diagnostics.Trace.WriteLine("GetSnapPoint");
			if(snapInfo != null)
			{
				foreach (CyCore.SnapData snapData in snapInfo)
				{
					System.Diagnostics.Trace.WriteLine(" Distance : " + snapData.Distance.ToString());
					if(snapData.Type== CyCore.SnapData.SnapType.Point)
					{
						return new CyMath.Vector3(snapData.SnapPointWC);
					}
				}
			}
			return null;
		}
		public static CyMath.Geo3D.Line3 GetEdgeOnPlane(CadTool3dUniversal tool, CyMath.Geo3D.Line3 edge)
		{
			try
			{
				// Requires a reference plane and a non-null TargetPoint; a failure is logged and
				// gives null.
				if (tool.Referenceplane == null)
				{
					return null;
				}
				double distance1 = tool.Referenceplane.DistanceToPoint(edge.p1);
				double distance2 = tool.Referenceplane.DistanceToPoint(edge.p2);

				CyMath.Vector3 offsetNormal = tool.Referenceplane.Normal * 0.001;

				// Subtracting the normal times the distance drops each endpoint onto the plane.
				// With normal (0,0,1) through z=0, (1,2,3) becomes (1,2,0).
				CyMath.Vector3 point1 = edge.p1 - tool.Referenceplane.Normal * distance1;
				CyMath.Vector3 point2 = edge.p2 - tool.Referenceplane.Normal * distance2;

				CyMath.Geo3D.Line3 newEdge = new CyMath.Geo3D.Line3(point1, point2);

				// Calculate a point to the refPlane lead plumb point is point on Walllline
				double distance = (double)tool.Referenceplane.DistanceToPoint(tool.TargetPoint);

				CyMath.Vector3 point3 = tool.TargetPoint - tool.Referenceplane.Normal * distance;
				
				// if it is possible, that the targetPoint is not on the WandLine
				double newLambda = CyMath.Vector3.GetLambdaPlumb(point1,point2,point3);

				// Foot of the perpendicular from the projected target onto the projected edge,
				// with lambda measured along the normalised direction from point1.
				CyMath.Vector3 lotPointOnLine = point1 + CyMath.Vector3.Normalize(point2 - point1) * newLambda;

				CyMath.Vector3 offsetVector = point3 - lotPointOnLine;

				// create a edge throw the lot point on TrackEdge.
				CyMath.Vector3 pp = point1 + offsetVector;
				CyMath.Vector3 ps = point2 + offsetVector;

				// All four points are lifted 0.001 along the normal, so the result lies just off
				// the plane.
				point1 += offsetNormal;
				point2 += offsetNormal;
				pp += offsetNormal;
				ps += offsetNormal;


				if (offsetVector.Length > 0.001)
				{
					return new CyMath.Geo3D.Line3(point1,point2);
				}
				else
				{
					return new CyMath.Geo3D.Line3(pp,ps);
				}
			}
			catch (Exception ex)
			{
				CyUtil.Logging.Log(null, ex.StackTrace, CyUtil.LoggingType.Error);
				return null;
			}
		}

        public virtual void ShowCursorInAllViews()
        {
            // Redraw comes before Replace, so the cursor is drawn over the refreshed views.
            UpdateAllViews(CyCore.ViewUpdateReason.Redraw);
            UpdateAllViews(CyCore.ViewUpdateReason.Replace);
        }

		/// <summary>
		/// If exists, override for changing Style of Cursor
		/// </summary>
		/// <param name="keyCode">..</param>
		public virtual bool ChangeCursorStyle(System.Windows.Forms.Keys keyCode)
		{
			// The default handles no keys; false tells the caller that the key was not used.
			return false;
		}
		/// <summary>
		/// If exists, override for initializing the Cursor before using.
		/// </summary>
        public virtual void CreateCursor()
        {
            // Overrides can install another cursor type; UniversalCursor3D then returns null and
            // the snapping marks are skipped.
            this.cursor = new Cursor3dUniversal(this);
        }

        public virtual CyMath.Matrix34 GetBarMatrix(CyMath.Geo3D.Line3 axis)
        {
            this.axisLenght = axis.Length;

            // Without a plane the bar matrix comes straight from the two world points.
            if (this.referencePlane == null)
            {
                return CyMath.Matrix34.FromTwoPoints(axis.p1, axis.p2);
            }
            CyMath.Vector3 p10 = this.fromPlaneMatrix.MultPoint(axis.p1);
            CyMath.Vector3 p20 = this.fromPlaneMatrix.MultPoint(axis.p2);
            CyMath.Vector2 test = new CyMath.Vector2(p20 - p10);
            // The axis is flattened only when it has an in-plane extent. Plane coordinates
            // (0,0,0.5) to (2,0,1) have xy length 2, so both z values become 0 and the bar lies in
            // the plane. (1,1,0) to (1,1,3) has xy length 0, so z is kept and the bar runs along
            // the normal.
            if (test.Length > 0.00000001)
            {
                p10.z = 0;
                p20.z = 0;
            }
            CyMath.Matrix34 ret = CyMath.Matrix34.FromTwoPoints(p10, p20);
            // Maps the matrix built in plane coordinates back to world coordinates.
            return ret * toPlaneMatrix;
        }

		protected virtual void OnBeforeInsertToDocument(CyAEC.Elements.AECElement aec)
		{
		}
		protected virtual void OnAfterInsertToDocument(CyAEC.Elements.AECElement aec)
		{
		}

		public CyAEC.Elements.AECElement FindParent()
		{
			return CadTool3dUniversal.FindParent(this);
		}
		public static CyAEC.Elements.AECElement FindParent(CyCore.Tools.Tool theTool)
		{
			return CadTool3dUniversal.FindParentObj(theTool) as CyAEC.Elements.AECElement;
		}
		/// <summary>
		/// In a 3D view it returns the document object found by the root GUID of the first snap
		/// carrying a 3D object, which may be any base object such as a guide. In other views it
		/// returns the first snap owner that is an AECElement. It returns null when there are no
		/// snaps.
		/// </summary>
		public static object FindParentObj(CyCore.Tools.Tool theTool)
		{
			CyCore.SnapInfo snapInfo = theTool.SnapInfo;
			if (snapInfo != null && snapInfo.Count > 0)
			{
				if (theTool.CurrentViewMap is CyCore.ViewMap3D)
				{
					foreach (CyCore.SnapData snapData in snapInfo)
					{
						if (snapData.SnapObject3D != null)
						{
							return theTool.Document.FindBaseObjectByGuid(snapData.SnapObject3D.Root.GUID) as CyCore.BaseObject;
						}
					}
				}
				else
				{
					foreach (CyCore.SnapData snapData in snapInfo)
					{
						if (snapData.SnapObject != null)
						{
							if (snapData.SnapObject.Owner is CyAEC.Elements.AECElement)
							{
								return snapData.SnapObject.Owner as CyAEC.Elements.AECElement;
							}
						}
					}
				}
			}
			return null;
		}

		public virtual bool GetDistance(out double dis)
		{
			// The defaults report that no distance input is supported.
			dis = 0;

			return false;
		}
		public virtual bool SetDistance(double dis)
		{

			return false;
		}
		public static CyMath.Vector3 PerpendicularPoint(CyMath.Vector3 lineP1, CyMath.Vector3 lineP2, CyMath.Vector3 point)
		{
			double dx = lineP2.x - lineP1.x;
			double dy = lineP2.y - lineP1.y;
			double dz = lineP2.z - lineP1.z;

			// A segment shorter than 0.00001 has no usable direction, so null is returned.
			double length2 = dx * dx + dy * dy + dz * dz;
			if (length2 < (0.00001) * (0.00001))
			{
				return null;
			}
			// u is the projection parameter along the line and is not clamped, so the foot may lie
			// outside the segment. For line (0,0,0)-(2,0,0) and point (5,1,0): length2=4 and
			// u=10/4=2.5, giving (5,0,0).
			double u = ((point.x - lineP1.x) * dx +
				(point.y - lineP1.y) * dy +
				(point.z - lineP1.z) * dz) / length2;
			return new CyMath.Vector3(
				lineP1.x + u * dx,
				lineP1.y + u * dy,
				lineP1.z + u * dz
				);
		}
		/// <summary>
		/// Deselect all selected objects not using the Delete() method (which means true deletion).
		/// </summary>
		/// <param name="updateScreen">Wether the ViewMans should be disabled while the deselection-process.</param>
		/// <param name="doc">The affected document.</param>
		/// <param name="selectedObj">The Collection with the objects to be deselected.</param>
		public static void DeSelectObjects(bool updateScreen, CyCore.Document doc, CyCore.Collections.BaseObjectCollList selectedObj)
		{
			if (selectedObj == null)
			{
				return;
			}
			// Views are disabled only when updateScreen is set and there is something to deselect;
			// toggled records whether the finally block must enable them again, even after an
			// exception.
			bool toggled = false;
			if (updateScreen)
			{
				if (selectedObj.Count > 0)
				{
					toggled = doc.DisableAllViewMans(CyCore.ViewManEnableToggleFlags.DrawGeometry | CyCore.ViewManEnableToggleFlags.Flush);
				}
			}
			try
			{
				foreach (CyCore.BaseObject bo in selectedObj)
				{
					// All objects are reinserted into the view managers before any is deselected,
					// and each is then deselected in every view manager.
					doc.ViewManInsert(bo, true);
				}
				foreach (CyCore.BaseObject bo in selectedObj)
				{
					foreach (CyCore.ViewMan viewMan in doc.ViewManContainer)
					{
						// << UNDO/REDO REMOVE SELECTION >>
						bo.IsSelected = false;
						bo.Deselect((CyCore.ViewMan)viewMan);
					}
				}
			}
			finally
			{
				if (toggled)
				{
					doc.EnableAllViewMans(true);
				}
			}
		}

		protected virtual void SetTargetPoint(CyCore.IViewMapGeo viewMap)
		{
			// currentPoint is passed as both cursor and target, so a snap hit overwrites
			// currentPoint itself. The copy below then starts from the snapped position before
			// SetTargetPointAux projects it.
			OnSetTargetPointEdges(viewMap, this.snapInfo, this.currentPoint, this.currentPoint);
			this.targetPoint = new CyMath.Vector3(this.currentPoint);
			SetTargetPointAux(viewMap,ref this.targetPoint,this.snapInfo);
		}
		protected virtual void SetTargetPoint(CyCore.IViewMapGeo viewMap, CyCore.SnapInfo paraSnapInfo, CyMath.Vector3 paraCurrentPoint, CyMath.Vector3 paraTargetPoint)
		{
			OnSetTargetPointEdges(viewMap, paraSnapInfo, paraCurrentPoint, paraTargetPoint);
			CyMath.Vector3 targetPt = new CyMath.Vector3(paraCurrentPoint);
			SetTargetPointAux(viewMap,ref paraTargetPoint,this.snapInfo);
			paraTargetPoint.CopyValuesFrom(targetPt);
		}
		private void SetTargetPointAux(CyCore.IViewMapGeo viewMap, ref CyMath.Vector3 pt, CyCore.SnapInfo localSnapInfo)
		{
			// Leaves pt unchanged while a forced cursor position is being redrawn.
			if (this.ignoreTargetPointChanges == true)
			{
				return;
			}

			if (this.referencePlane != null)
			{
				// In a 3D view with snaps the point is dropped perpendicularly onto the plane,
				// which keeps the snapped position. Otherwise it is moved along the view
				// direction, so it stays under the cursor.
				if (viewMap is CyCore.ViewMap3D && localSnapInfo != null && localSnapInfo.Count > 0)
				{
					System.Drawing.Point localPoint = base.CurrentViewMap.WCtoDC(this.currentPoint);
					CyMath.Ray vr = ((CyCore.ViewMapGeo)(this.currentViewMap as CyCore.ViewMapGeo)).GetViewRay(localPoint);
					pt = new CyMath.Vector3(this.currentPoint);
					double cutVal = referencePlane.DistanceToPoint(pt);
					pt = pt - ((CyMath.Vector3)referencePlane.Normal) * cutVal;
				}
				else
				{
					System.Drawing.Point localPoint = base.CurrentViewMap.WCtoDC(this.currentPoint);
					CyMath.Ray vr = ((CyCore.ViewMapGeo)(this.currentViewMap as CyCore.ViewMapGeo)).GetViewRay(localPoint);
					this.interPoint = this.referencePlane.Intersection(vr.origin, vr.origin + vr.direction);

					CyMath.Vector3 currIntersect = this.referencePlane.Intersection(this.currentPoint, this.currentPoint + vr.direction);
					// When the ray meets the plane nowhere, pt keeps its previous value.
					if(currIntersect != null)
					{
						pt = currIntersect;
					}
				}

				// The roof comes from the element cached by IsElementTypOK. Otherwise, in a 2D
				// view, it is picked from the global buffer; in the remaining cases
				// currentRoofSurface keeps its old value.
				FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface currRoof = this.currAecElement as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
				if(currRoof!= null)
				{
					this.currentRoofSurface = currRoof.RoofSurface;
					if(this.currentRoofSurface != null)
					{
						this.currentRoofSurface.Tag = currRoof;
					}
				}
				else
				{
                    if (viewMap is CyCore.ViewMap2D && this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
                    {
                        CyMath.Vector3 target = new CyMath.Vector3();
                        System.Drawing.Point localPoint = base.CurrentViewMap.WCtoDC(this.currentPoint);
                        CyMath.Ray vr = ((global::Brivelin.CyCore.ViewMapGeo)(this.currentViewMap as global::Brivelin.CyCore.ViewMapGeo)).GetViewRay(localPoint);

                        this.currentRoofSurface = PickRoofSurface(vr, ref target);
                    }
				}
				System.Diagnostics.Trace.WriteLine("SetTargetPoint(" + viewMap.ToString() + ")" + pt.ToString());
				return;
			}
			else
			{
				// Without a plane, a 2D view puts the point onto the roof hit under the cursor; a
				// 3D view leaves it as snapped.
				if (viewMap is CyCore.ViewMap2D)
				{
                    if (this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
                    {
                        CyMath.Vector3 target = new CyMath.Vector3();
                        System.Drawing.Point localPoint = base.CurrentViewMap.WCtoDC(this.currentPoint);
                        CyMath.Ray vr = ((global::Brivelin.CyCore.ViewMapGeo)(this.currentViewMap as global::Brivelin.CyCore.ViewMapGeo)).GetViewRay(localPoint);

                        this.currentRoofSurface = PickRoofSurface(vr, ref target);
                        // The pick may clear target, and then pt stays where it was.
                        if (target != null)
                        {
                            pt.CopyValuesFrom(target);
                        }
                    }
					System.Diagnostics.Trace.WriteLine("SetTargetPoint(ViewMap2D)" + pt.ToString());
				}
				else if (viewMap is CyCore.ViewMap3D)
				{
					System.Diagnostics.Trace.WriteLine("SetTargetPoint(ViewMap3D)" + pt.ToString());
				}
			}
		}

		/// <summary>
		/// Updates only currentRoofSurface; no point is moved.
		/// </summary>
		public void SetCurrentRoofSurfaceUnderCursor()
		{
            if (this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
            {
                CyMath.Vector3 target = new CyMath.Vector3();
                System.Drawing.Point localPoint2D = base.CurrentViewMap.WCtoDC(this.currentPoint);
                CyMath.Ray vr = ((global::Brivelin.CyCore.ViewMapGeo)(this.currentViewMap as global::Brivelin.CyCore.ViewMapGeo)).GetViewRay(localPoint2D);

                this.currentRoofSurface = PickRoofSurface(vr, ref target);
                if (this.currentRoofSurface == null)
                {
                    System.Diagnostics.Trace.WriteLine("SetTargetPoint_2:currenRoofSurface == null");
                }
            }
		}

		private CyMath.Vector3 CollectSnapEdge(List<CyNcStruct.Lib3D.RayXYZ> rayList, CyNcStruct.Lib3D.RayXYZ snapRay, CyMath.Vector3 cursorPosWorldCoord, ref double smallestDistance)
		{
			// The reset means a call without hits returns null and leaves the distance at 1E+99,
			// which fails any snap radius test.
			smallestDistance = 1E+99;
			CyMath.Vector3 foundIntersectionPoint = null;
			foreach (CyNcStruct.Lib3D.RayXYZ edgeRay in rayList)
			{
				CyMath.Vector3 nextIntersectionPoint = CyNcStruct.Lib3D.RayXYZ.InterSectionTwoLines(snapRay, edgeRay, 0.0001, 0.00001);
				if(nextIntersectionPoint != null)
				{
					double distance = cursorPosWorldCoord.GetDistanceTo(nextIntersectionPoint);
					// The intersection nearest the cursor wins: hits at 0.3 and 0.1 return the one
					// at 0.1. One Vector3 is reused for the running best.
					if(distance < smallestDistance)
					{
						if(foundIntersectionPoint == null)
						{
							foundIntersectionPoint = new CyMath.Vector3(nextIntersectionPoint);
						}
						else
						{
							foundIntersectionPoint.CopyValuesFrom(nextIntersectionPoint);
						}
						smallestDistance = distance;
					}
				}	
			}
			return foundIntersectionPoint;
		}
		private CyMath.Vector3 CollectElementEdge(List<CyNcStruct.Lib3D.RayXYZ> rayList, CyNcStruct.Lib3D.RayXYZ snapRay, CyMath.Vector3 cursorPosWorldCoord, double tangent, ref double minDistance)
		{
			double currentDistance = 0;
			double smallestDistance = 1E+99;
			CyMath.Vector3 foundIntersectionPoint = null;
			foreach (CyNcStruct.Lib3D.RayXYZ edgeRay in rayList)
			{
				CyMath.Vector3 nextIntersectionPoint = CyNcStruct.Lib3D.RayXYZ.InterSectionTwoLines(snapRay, edgeRay, tangent, 0.00001);
				if(nextIntersectionPoint != null)
				{
					CyMath.Vector3.PlumbPoint(nextIntersectionPoint, edgeRay.Org, edgeRay.Org +edgeRay.End, ref currentDistance);
					if(-currentDistance < smallestDistance)
					{
						if(foundIntersectionPoint == null)
						{
							foundIntersectionPoint = new CyMath.Vector3(nextIntersectionPoint);
						}
						else
						{
							foundIntersectionPoint.CopyValuesFrom(nextIntersectionPoint);
						}
						smallestDistance = -currentDistance;
					}
				}	
			}
			minDistance = smallestDistance;
			return foundIntersectionPoint;
		}
		/// <summary>
		/// Converts the pixel snap radius from the settings into a world length at the cursor. A
		/// result of 0, returned for other view kinds or after an error, makes every snap radius
		/// test fail.
		/// </summary>
		public double GetWourldSnapRadius()
		{
			try
			{
				int snapRadius = CyCore.Application.Settings.Snap.SnapRadius;
				double pixelCursorLength = 0;
				if(base.CurrentViewMap is CyCore.ViewMap3D)
				{
					CyCore.ViewMapGeo viewMap3D = base.CurrentViewMap as CyCore.ViewMapGeo;
					System.Drawing.Point wouldDC = base.CurrentViewMap.WCtoDC(this.currentPoint);
					System.Drawing.Point addWouldDC =  new Point(wouldDC.X + snapRadius, wouldDC.Y);
					CyMath.Ray vr0 = viewMap3D.GetViewRay(wouldDC);
					CyMath.Ray vrn = viewMap3D.GetViewRay(addWouldDC);

					double ww = 0;
					// The cursor point is dropped onto the view ray through its pixel, and that
					// foot onto the ray snapRadius pixels to the right. Their distance, at least
					// 0.0005, is the radius at the cursor's depth.
					CyMath.Vector3 height1 = CyMath.Vector3.PlumbPoint(this.currentPoint,vr0.origin, vr0.origin + vr0.direction, ref ww);
					CyMath.Vector3 height2 = CyMath.Vector3.PlumbPoint(height1,vrn.origin, vrn.origin + vrn.direction, ref ww);
					if(height2 != null)
					{
						pixelCursorLength = CyMath.Util.Max(0.0005,height1.GetDistanceTo(height2));
					}
				}
				else if(base.CurrentViewMap is CyCore.ViewMapGeo)
				{
					CyCore.ViewMapGeo viewMap2D = base.CurrentViewMap as CyCore.ViewMapGeo;
					// In a 2D view the scale is the same everywhere, so the offset is measured
					// from pixel (0,0).
					CyMath.Vector3 wouldDC = viewMap2D.DCtoWC(new System.Drawing.Point(0,0));
					pixelCursorLength = viewMap2D.DCtoWC(new System.Drawing.Point(snapRadius,0)).GetDistanceTo(wouldDC);
				}
				return pixelCursorLength;
			}
			catch (Exception ex)
			{
				CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);
				return 0;
			}
		}
		protected void SetCurrentPointCoords(CyMath.Vector3 pt)
		{
			currentPoint.CopyValuesFrom(pt);
		}

		/// <summary>
		/// STD Methode
		/// </summary>
		/// <param name="viewMap"></param>
		/// <param name="localSnapInfo"></param>
		/// <param name="currentPoint"></param>
		/// <param name="targetPoint"></param>
		/// <returns></returns>
        private bool GetWorldSpaceCoordsFromCursor(CyCore.IViewMapGeo viewMap, CyCore.SnapInfo localSnapInfo, CyMath.Vector3 currentPoint, CyMath.Vector3 targetPoint)
		{
			try
			{
				System.Drawing.Point localPoint = viewMap.WCtoDC(currentPoint);
				CyMath.Ray vr = ((CyCore.ViewMapGeo)(viewMap as CyCore.ViewMapGeo)).GetViewRay(localPoint);
				if (this.referencePlane == null)
				{
					CyMath.PlanePN xyzPlane = new CyMath.PlanePN(0,0,0,0,0,1);
					CyMath.Vector3 pp0 = xyzPlane.Intersection(vr.origin, vr.origin + vr.direction);
					if (pp0 != null)
					{
						targetPoint.CopyValuesFrom(pp0);
						return true;
					}

					xyzPlane = new CyMath.PlanePN(0,0,0,0,1,0);
					CyMath.Vector3 pp1 = xyzPlane.Intersection(vr.origin, vr.origin + vr.direction);
					if (pp1 != null)
					{
						targetPoint.CopyValuesFrom(pp1);
						return true;
					}


					xyzPlane = new CyMath.PlanePN(0,0,0,1,0,0);
					CyMath.Vector3 pp2 = xyzPlane.Intersection(vr.origin, vr.origin + vr.direction);
					if (pp2 != null)
					{
						targetPoint.CopyValuesFrom(pp2);
						return true;
					}
				}
				else
				{
					CyMath.Vector3 pp = this.referencePlane.Intersection(vr.origin, vr.origin + vr.direction);
					if (pp != null)
					{
						targetPoint.CopyValuesFrom(pp);
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);
				return false;
			}

		}
		/// <summary>
		/// Called when tool is active and cursor moves on screen
		/// </summary>
		/// <param name="viewMap"></param>
		/// <param name="localSnapInfo"></param>
		/// <param name="currentPoint"></param>
		/// <param name="targetPoint"></param>
		/// <returns></returns>
		private bool OnSetTargetPointEdges(CyCore.IViewMapGeo viewMap, CyCore.SnapInfo localSnapInfo, CyMath.Vector3 currentPoint, CyMath.Vector3 targetPoint)
		{
			try
			{
				if (this.ignoreTargetPointChanges == true)
				{
					return false;
				}
				if (UniversalCursor3D == null)
				{
					return false;
				}
				// The snap marks are cleared first, so the cursor shows none unless a branch below
				// sets them again.
				UniversalCursor3D.CursorFlags &= ~Cursor3dUniversalFlags.crossWireBox;
				UniversalCursor3D.CrossWireOnIntersection = false;
				if (this.tempElementEdgeList == null)
				{
					return false;
				}
				// With both buffers empty there is nothing to snap to.
				if (this.tempElementEdgeList.Count < 1 && this.tempGuideList.Count < 1)
				{
					return false;
				}
				// SpapInfo Test Output
				if(localSnapInfo != null)
				{
					System.Diagnostics.Trace.WriteLine(" Snapcount: " + localSnapInfo.Count.ToString());
				}

				if(localSnapInfo != null && localSnapInfo.Count > 0)
				{
					// Edge snapping is done only in 3D views; other views return false and keep
					// the point as it is.
					if (viewMap is CyCore.ViewMap3D)
					{
						CyCore.Guides.BGuide3D findParent = FindParentObj(this) as CyCore.Guides.BGuide3D;
						CyCore.Guides.BGuide3D moveGuide = findParent as CyCore.Guides.BGuide3D;

						double WorldSnapRadius = GetWourldSnapRadius();
						// Over a guide, the guide's own ray is intersected first with element
						// edges and then with other guides. An element edge hit within the radius
						// takes precedence, e.g. a hit 0.03 away with a radius of 0.05.
						if (moveGuide != null)
						{ 
							double smallestDistance = 0;
							CyNcStruct.Lib3D.RayXYZ snapRay = CreateElementEdgeBuffer(moveGuide);
							CyMath.Vector3 nextIntersectionPoint = CollectSnapEdge(this.tempElementEdgeList,snapRay,currentPoint, ref smallestDistance);
							System.Diagnostics.Trace.WriteLine("Cursor auf Guide, distance zu Bauteilkante: " + smallestDistance.ToString());
							if(nextIntersectionPoint != null && smallestDistance < WorldSnapRadius)
							{
								targetPoint.CopyValuesFrom(nextIntersectionPoint);
								this.UniversalCursor3D.CursorFlags |= Cursor3dUniversalFlags.crossWireBox;
								this.UniversalCursor3D.CrossWireOnIntersection = true;
								return true;
							}
							nextIntersectionPoint = CollectSnapEdge(this.tempGuideList,snapRay,currentPoint, ref smallestDistance);
							if(nextIntersectionPoint != null && smallestDistance < WorldSnapRadius)
							{
								targetPoint.CopyValuesFrom(nextIntersectionPoint);
								this.UniversalCursor3D.CursorFlags |= Cursor3dUniversalFlags.crossWireBox;
								this.UniversalCursor3D.CrossWireOnIntersection = true;
								return true;
							}
						}
						else
						{
							// Otherwise an unprojected snap edge is intersected with the buffers.
							// Failing an edge, a point snap is used; it sets the box mark but not
							// the intersection mark.
							CyMath.Geo3D.Line3 snapEdge = GetSnapEdge(false, localSnapInfo);
							if (snapEdge != null)
							{
								CyNcStruct.Lib3D.RayXYZ snapRay = new CyNcStruct.Lib3D.RayXYZ(true, snapEdge.p1, snapEdge.p2);
								System.Diagnostics.Trace.WriteLine("Snapedge: " + snapEdge.ToString());
								if (OnCalculateTargetpoint(currentPoint, targetPoint, WorldSnapRadius, snapRay) == true)
								{
									return true;
								}
							}
							else
							{
								CyMath.Vector3 snapPoint = GetSnapPoint(localSnapInfo);
								if(snapPoint != null)
								{
									targetPoint.CopyValuesFrom(snapPoint);
									this.UniversalCursor3D.CursorFlags |= Cursor3dUniversalFlags.crossWireBox;
									return true;
								}
							}
						}
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				CyUtil.Logging.Log(this, ex.StackTrace, CyUtil.LoggingType.Error);
				return false;
			}

		}

		private bool OnCalculateTargetpoint(CyMath.Vector3 currentPoint, CyMath.Vector3 targetPoint, double WorldSnapRadius, CyNcStruct.Lib3D.RayXYZ snapRay)
		{
			double smallestDistance = 0;
			bool snapped = false;
			// Both lists are tried. A guide hit within the radius overwrites an element edge hit,
			// so guides take precedence here, unlike the guide branch above.
			CyMath.Vector3 nextIntersectionPoint = CollectSnapEdge(this.tempElementEdgeList , snapRay, currentPoint, ref smallestDistance);
			if(nextIntersectionPoint != null && smallestDistance < WorldSnapRadius)
			{
				snapped = true;
				System.Diagnostics.Trace.WriteLine("Cursor3dUniversalFlags.crossWireBox");
				targetPoint.CopyValuesFrom(nextIntersectionPoint);
				this.UniversalCursor3D.CursorFlags |= Cursor3dUniversalFlags.crossWireBox;
				this.UniversalCursor3D.CrossWireOnIntersection = true;
			}
			nextIntersectionPoint = CollectSnapEdge(this.tempGuideList , snapRay, currentPoint, ref smallestDistance);
			if(nextIntersectionPoint != null && smallestDistance < WorldSnapRadius)
			{
				snapped = true;
				System.Diagnostics.Trace.WriteLine("Cursor3dUniversalFlags.crossWireBox");
				targetPoint.CopyValuesFrom(nextIntersectionPoint);
				this.UniversalCursor3D.CursorFlags |= Cursor3dUniversalFlags.crossWireBox;
				this.UniversalCursor3D.CrossWireOnIntersection = true;
			}
			if(snapped == false)
			{
				System.Diagnostics.Trace.WriteLine("Cursor3dUniversalFlags.crossWireBox *** not found");
			}

			return snapped;
		}

		public override void ModifyCursorOnReplace(CyCore.IViewMapGeo viewMap)
		{
			if (this.ignoreTargetPointChanges == true)
			{
				return;
			}
			// The edge buffer is built on the first cursor replace and again after
			// ResetElementEdgeBuffer.
			if (this.tempGuideList == null)
			{
				CreateElementEdgeBuffer();
			}
			base.ModifyCursorOnReplace(viewMap);
			System.Diagnostics.Trace.WriteLine("Cursor3dUniversal.ModifyCursorOnReplace");
			// The target point is recomputed after the base has updated the cursor.
			SetTargetPoint(viewMap);
		}
		
		protected void GetPlaneNextStep(ref int stepCount)
		{
			// In a 2D view the polygon restarts from the target point, and stepCount 1 tells the
			// caller that one point is already set; 3D views start at 0.
			if(currentViewMap is CyCore.ViewMap2D)
			{
				SetTargetPoint(currentViewMap as CyCore.IViewMapGeo);
				stepCount = 1;
				Poly.Points.Clear();
				// Poly holds this instance; SetTargetPoint later assigns a new targetPoint, so the
				// stored point keeps its value.
				Poly.Points.Add(targetPoint);
			}
			else
			{
				stepCount = 0;
			}
		}
		/// <summary>
		/// Defines the reference Plane for the Top, Left etc.View
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected virtual bool SetReferencePlane(CyMath.Vector3 point)
		{
			// An existing plane is kept, and the call returns false.
			if (this.referencePlane == null)
			{
				CyCore.SnapInfo localSnapInfo = snapInfo;
				if (localSnapInfo != null && localSnapInfo.Count > 0)
				{
					for (int i = 0; i < localSnapInfo.Count; i++)
                    {
						CyCore.SnapData snapData = localSnapInfo[i];
						// The first snap that carries a plane defines the plane through its snap
						// point, with its normal.
						if (snapData.SnapPlane != null)
						{
							CyMath.Plane attachToPlane = localSnapInfo[i].SnapPlane;
							
							Poly.Points.Clear();
							CyMath.Vector3 attachNormal = attachToPlane.Normal.Clone() as CyMath.Vector3;
							CyMath.Vector3 attachOrigin = localSnapInfo[i].SnapPointWC.Clone() as CyMath.Vector3;
							this.referencePlane = new CyMath.PlanePN(attachOrigin, attachNormal);
							this.fromPlaneMatrix = CyMath.PlanePN.CreateInverseMatrix(attachOrigin, attachNormal);
							this.toPlaneMatrix = CyMath.Matrix34.Invert(this.fromPlaneMatrix);
							this.explizitOrigin = false;
							return true;
						}
					}
				}
				if (localSnapInfo != null && localSnapInfo.ViewMap is CyCore.ViewMap2D)
				{
					if (localSnapInfo.ViewMap.ViewMan is CyCore.ViewManTopView)
					{
						// In the top view the caller's point is moved onto the working plane's
						// height.
						point.z = this.foil.WorkingPlane.PlanePoint.z;
					}
					System.Drawing.Point screenPoint = base.CurrentViewMap.WCtoDC(this.currentPoint);
					CyMath.Ray ray = ((CyCore.ViewMapGeo)(this.currentViewMap as CyCore.ViewMapGeo)).GetViewRay(screenPoint);
					Poly.Points.Clear();
					// By default the plane faces the viewer through the current point. A roof hit
					// under the cursor replaces it with the roof's plane through the hit point,
					// which is also written into point.
					this.referencePlane = new CyMath.PlanePN(this.currentPoint, CyMath.Vector3.Normalize(ray.direction));
					
					if (this.globalRoofSurfaces != null && this.globalRoofSurfaces.Count > 0)
					{
						CyMath.Vector3 target = new CyMath.Vector3();
						
						CyRoof.CyRoofSurface currRoofSurface = PickRoofSurface(ray, ref target);

						if (currRoofSurface != null)
						{
							CyMath.Plane currplane = ((CyMath.Geo3D.Poly3)currRoofSurface).GetPolygonPlane();
							
							this.referencePlane = new CyMath.PlanePN(target, currplane.Normal);
							
							point.CopyValuesFrom(target);
						}
					}
					
					// The matrices are built from whichever plane was chosen, and explizitOrigin
					// is cleared so the first transfer re-anchors the origin.
					this.fromPlaneMatrix = this.referencePlane.CreateInverseMatrix();
					this.toPlaneMatrix = CyMath.Matrix34.Invert(this.fromPlaneMatrix);
					this.explizitOrigin = false;
					return true;
				}
				// With no snap plane and no 2D view, the polygon is cleared and no plane is set.
				this.Poly.Points.Clear();
			}

			return false;
		}
		private CyRoof.CyRoofSurface PickRoofSurface(CyMath.Ray ray, ref CyMath.Vector3 target)
		{
			// Picks from the lifted clones, but returns the RoofSurface of the element the pick
			// reports, with its Tag set to that element.
			CyAEC.Elements.Roof.AECRoofSurface currentRoof = FenviVan.MelvaTix.Elements.Roof.BaseRoofShape.PickRoofSurfaceGlobal(this.globalRoofSurfaces, ray, ref target);
			if(currentRoof != null)
			{
				CyRoof.CyRoofSurface roofSurface = currentRoof.RoofSurface;
				if(roofSurface != null)
				{
					roofSurface.Tag = currentRoof;
				}
				return roofSurface;
			}
			return null;
		}



		protected void Cursor3dUniversalTransferPoint(CyMath.Vector3 point)
		{
			// Calls the base directly and skips this class's TransferPoint, so LastTransferPoint
			// is not replaced and the plane origin does not move.
			base.TransferPoint(point);
		}

		public CyMath.Collections.Line3List AxisList
		{
			get
			{
				return this.axisList;
			}
			set
			{
				this.axisList = value;
			}
		}
		public CyMath.Geo3D.Line3 RefEdge
		{
			get
			{
				return this.refEdge;
			}
			set
			{
				this.refEdge = value;
			}
		}
		public double AxisLength
		{
			get
			{
				return axisLenght;
			}
		}
		public string UndoTextRef
		{
			get
			{
				return undoText;
			}
		}
		public CyCore.BFoil FoilRef
		{
			get
			{
				return foil;
			}
		}
		public CyMath.Vector3 P1
		{
			get
			{
				return p1;
			}
			set
			{
				this.p1 = value;
			}
		}
		public CyMath.Vector3 P2
		{
			get
			{
				return p2;
			}
			set
			{
				this.p2 = value;
			}
		}
		public CyMath.Vector3 P3
		{
			get
			{
				return p3;
			}
			set
			{
				this.p3 = value;
			}
		}
		public double CrossSectionWidth
		{
			get
			{
				return this.crossSectionSize.x;
			}
			set
			{
				this.crossSectionSize.x = value;
			}
		}
		public double CrossSectionHeight
		{
			get
			{
				return this.crossSectionSize.y;
			}
			set
			{
				this.crossSectionSize.y = value;
			}
		}
		public CyMath.Vector3 TargetPoint
		{
			get
			{
				return this.targetPoint;
			}
			set
			{
				this.targetPoint = value;
			}
		}
		public CyCore.ViewMan3D StartViewMan
		{
			get
			{
				return startViewMan;
			}
		}
		/// <summary>
		/// Setting the plane here does not touch the two matrices or explizitOrigin; GetBarMatrix
		/// still uses the old matrices unless they are set as well.
		/// </summary>
		public CyMath.PlanePN Referenceplane
		{
			get
			{
				return this.referencePlane;
			}
			set
			{
				this.referencePlane = value;
			}
		}
		/// <summary>
		/// Null when the cursor is not a Cursor3dUniversal; OnSetTargetPointEdges then does no
		/// snapping.
		/// </summary>
		public Cursor3dUniversal UniversalCursor3D
		{
			get
			{
				return cursor as Cursor3dUniversal;
			}
		}
		/// <summary>
		/// Returns the plane-to-world matrix; its setter does not update the inverse.
		/// </summary>
		public CyMath.Matrix34 ReferenceplaneMatrix
		{
			get
			{
				return this.toPlaneMatrix;
			}
			set
			{
				this.toPlaneMatrix = value;
			}
		}
		/// <summary>
		/// Returns the world-to-plane matrix that GetBarMatrix applies first.
		/// </summary>
		public CyMath.Matrix34 ReferenceplaneMatrixInvers
		{
			get
			{
				return this.fromPlaneMatrix;
			}
			set
			{
				this.fromPlaneMatrix = value;
			}
		}
		public ArrayList Typelist
		{
			get
			{
				return this.typeList;
			}
			set
			{
				this.typeList = value;
			}
		}
		public List<CyRoof.CyRoofSurface> GlobalRoofSurfaces
		{
			get
			{
				return this.globalRoofSurfaces;
			}
			set
			{
				this.globalRoofSurfaces = value;
			}
		}
		public List<RepRoofSurface> GlobalRoofSurfacesRep
		{
			get
			{
				return oberMeshes;
			}
			set
			{
				this.oberMeshes = value;
			}
		}

		/// <summary>
		/// Read-only view of the roof surface last found under the cursor, which may be left over
		/// from an earlier position.
		/// </summary>
		public CyRoof.CyRoofSurface CurrRoofSurface
		{
			get
			{
				return currentRoofSurface;
			}
		}
		public Color CursorLineColor
		{
			get
			{
				return cursorLineColor;
			}
			set
			{
				cursorLineColor = value;
			}
		}
		public int CursorLineWidth
		{
			get
			{
				return cursorLineWidth;
			}
			set
			{
				cursorLineWidth = value;
			}
		}

	}
}
