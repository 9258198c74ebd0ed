/*
 * Shows the state of a ToolMulti3D tool as cursor geometry: beams along the tool's axes, the roof
 * or planar surface under the pointer, snapped edges with their plumb and parallel lines, and
 * polygon or rectangle previews. The cursorFlag bit set picks which of these are built, and
 * several can be built in one pass. Draw runs a line-only pass through Lines3DAddLine and
 * Lines3DAddPoly, while Draw3D clears the three geometry nodes and the colored line list, rebuilds
 * them through Draw3DPrimitives and adds the group node to the ViewMap3D. Every drawing routine
 * only appends triangles or lines, so each pass relies on the clearing done at its start. Beam and
 * end-marker geometry is built from theUnitBox, scaled to length, width and height and placed by
 * the tool's beam matrix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Tools
{
	/// <summary>
    /// Multifunction cursor info for 3D-View.
	/// </summary>
	public class CursorMulti3D: Cursor
	{
		#region Members

		/// <summary>
		/// Unit box
		/// </summary>
		Solid theUnitBox = new Solid();

        /// <summary>
        /// Cursorflags
        /// </summary>
        CursorMulti3DFlags cursorFlag = CursorMulti3DFlags.surfaceUnderCursor;


        /// <summary>
        /// Scene node for beam.
        /// </summary>
        private readonly IGeometryNode beamNode;
        /// <summary>
        /// Scene node for arrow.
        /// </summary>
        private readonly IGeometryNode arrowNode;

        /// <summary>
        /// Scene node for surface.
        /// </summary>
        private readonly IGeometryNode surfaceNode;
		
		#endregion

		#region Constructors
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="theTool">The tool that creating this cursor info.</param>
        public CursorMulti3D(Tool theTool)
            : base(theTool)
		{
			// Create the visu node
            this.visuObject = SceneManager.CreateGroupNode();
            // The group node is created once per cursor and flagged with LockDispose; Draw3D does
            // not create a new one but clears and refills this one and adds it to the view again
            // on every pass.
            this.visuObject.LockDispose = true;

			// beam
			beamNode = SceneManager.CreateGeometryNode();
            // The arrow node receives the end-marker boxes drawn when the beamArrowOnEnd flag is
            // set, separate from the beam so it can have its own color.
            arrowNode = SceneManager.CreateGeometryNode();

			// surface
			surfaceNode = SceneManager.CreateGeometryNode();
			
			// setup scene nodes
			beamNode.Parent = visuObject;
			// Parenting all three geometry nodes to visuObject lets Draw3D hand only the group
			// node to the view map.
			arrowNode.Parent = visuObject;
			surfaceNode.Parent = visuObject;

			// materials
			beamNode.Material = SceneManager.CreateBaseMaterial();
			// Each node gets its own material, so the beam, the end marker and the surface can
			// differ in color and transparency.
			arrowNode.Material = SceneManager.CreateBaseMaterial();
			surfaceNode.Material = SceneManager.CreateBaseMaterial();

            // colors
            beamNode.Material.BaseColor = new Color4(1, 0, 0);

            // Only the beam material gets a transparency value; polygon and rectangle fills from
            // LocalDrawPolygon3D also go into beamNode and share this red, half-transparent look.
            beamNode.Material.Transparency = 0.5f;

            // The end marker of a beam is drawn in yellow.
            arrowNode.Material.BaseColor = new Color4(1, 1, 0);

			// Surfaces found under the pointer, and whole roofs, are drawn in green.
			surfaceNode.Material.BaseColor = new Color4(0, 1, 0);

            // Every beam is this box scaled by (length, width, height) and then shifted by (0,
            // -0.5 width, -height); if the box spans 0 to 1 on each axis, a section 0.2 wide and
            // 0.1 high ends up from -0.1 to 0.1 sideways and from -0.1 to 0 in height, so the axis
            // runs along the top middle of the beam.
            theUnitBox.Box(new Vector3(1, 1, 1));
		}
		
		#endregion

		#region Drawing 2D Primitives

		/// <summary>
		/// Draws beam to rubberband corner.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void DrawStandardBeam3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			// Nothing is drawn until the tool holds at least one point or an axis list.
			if (theTool.Count > 0 || theTool.AxisList.Count > 0)
			{
				// Copies the tool's cursor line color and width into the inherited fields before
				// any line of this pass is added.
				lineColor = theTool.CursorLineColor;
				lineWidth = theTool.CursorLineWidth;

				Line3 rubberBand = null;

                // The rubber band from the first tool point to the target point is drawn unless
                // the noRubberBand flag is set.
                if (!FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.noRubberBand))
				{
					rubberBand = new Line3(); // for adding in list later
					rubberBand.p1.CopyValuesFrom(theTool.P1);
					rubberBand.p2.CopyValuesFrom(theTool.TargetPoint);
					this.Lines3DAddLine(rubberBand);
				}

                // Without an axis list a single temporary axis from P1 to the target point is
                // drawn, so the beam follows the pointer while the user picks the second point.
                if (theTool.AxisList.Count < 1)
                {
                    Line3List temp = new Line3List();
                    temp.Add(new Line3(theTool.P1, theTool.TargetPoint));
                    beamLineWithWidthAndHeight(theTool, temp);
                }
                else
                {
                    beamLineWithWidthAndHeight(theTool, theTool.AxisList);
                }
			}
		}

		/// <summary>
		/// Draws the surface and the edges of the actual roof surface.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		private void DrawRoofSurface3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			if (theTool.CurrRoofSurface != null)
			{
				lineColor = theTool.CursorLineColor;
				lineWidth = theTool.CursorLineWidth;

				// Walks the roof surface outline as a closed ring: j wraps to 0 on the last point,
				// so 4 points give edges 0-1, 1-2, 2-3 and 3-0; a single point gives one
				// zero-length line from point 0 to itself.
				for (int i=0;i<theTool.CurrRoofSurface.PointCount;i++)
				{
					int j=0;
					if (i+1<theTool.CurrRoofSurface.PointCount) j=i+1;
					Line3 line = new Line3();
					line.p1.CopyValuesFrom(theTool.CurrRoofSurface.Points[i]);
					line.p2.CopyValuesFrom(theTool.CurrRoofSurface.Points[j]);
					this.Lines3DAddLine(line);
				}
			}
		}



		/// <summary>
		/// Draws the edges of all surfaces of the roof under the cursor.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		private void DrawRoofUnderCursor3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			if (theTool.CurrRoofSurface != null)
			{
				lineColor = theTool.CursorLineColor;
				lineWidth = theTool.CursorLineWidth;

				// The roof element is reached through the polygon's Tag; a polygon whose Tag is
				// not a BaseRoofSurface draws nothing here.
				BaseRoofSurface surface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
				if (surface != null)
				{
					// Climbs from the surface to its enclosing roof shape so that all of that
					// shape's surfaces can be outlined, not only the one under the pointer.
					BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
					if (shape != null)
					{
                        // Collects the shape's roof surfaces, passing BaseDormerShape as the third
                        // argument; Draw3DRoofUnderCursor calls FindChildren with only two
                        // arguments.
                        BaseObjectCollList child = shape.FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormerShape));
                        foreach (IBaseObject ibaseobj in child)
						{
                            // The direct cast relies on FindChildren returning only objects of the
                            // requested BaseRoofSurface type.
                            BaseRoofSurface childsurf = (BaseRoofSurface)ibaseobj;
							if (childsurf.RoofSurface != null)
							{
								// Same closed-ring walk as in DrawRoofSurface3D, done for every
								// child surface that has a polygon.
								for (int i=0;i<childsurf.RoofSurface.PointCount;i++)
								{
									int j=0;
									if (i+1<childsurf.RoofSurface.PointCount) j=i+1;
									Line3 line = new Line3();
									line.p1.CopyValuesFrom(childsurf.RoofSurface.Points[i]);
									line.p2.CopyValuesFrom(childsurf.RoofSurface.Points[j]);
									this.Lines3DAddLine(line);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the edge and the plumb edge to a roof surface.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		private void DrawEdgeAndPlumbEdge2D(ToolMulti3D theTool, Vector3 thePoint)
		{
			// Any exception is logged and ends the drawing; lines already added in this call stay
			// in the list.
			try
			{
				if (theTool.Referenceplane != null)
				{
					ColoredLine3 line = new ColoredLine3();
					// Lines are lifted 0.001 along the plane normal so they sit just in front of
					// surfaces lying in the reference plane; with normal (0,0,1) a point at z = 0
					// is drawn at z = 0.001.
					Vector3 planeOffset = theTool.Referenceplane.Normal * + 0.001;

					// A reference edge of 0.001 or shorter is not drawn, but the plumb lines below
					// are still computed from it.
					if (theTool.RefEdge.Length > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(1,0,0);
						// Only the Line3 part is handed to Lines3DAddLine, so the color, Endless
						// and ParentNode values set on the ColoredLine3 do not travel with it.
						line.Line.p1.CopyValuesFrom(theTool.RefEdge.p1 + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.RefEdge.p2 + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.Lines3DAddLine(line.Line);
					}

					// plumbPoint is what PerpendicularPoint gives for P3 against the reference
					// edge; a null result or one within 0.001 of P3 ends the method, so no further
					// plumb or parallel lines are drawn.
					Vector3 plumbPoint = ToolMulti3D.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
					if (plumbPoint == null) return;
					if (plumbPoint.GetDistanceTo(theTool.P3) < 0.001) return;

					line = new ColoredLine3();
					line.Color = new Color4(1,0,0);
					line.Line.p1.CopyValuesFrom(plumbPoint + planeOffset);
					line.Line.p2.CopyValuesFrom(theTool.P3 + planeOffset);
					line.Endless = false;
					line.ParentNode = visuObject;
					this.Lines3DAddLine(line.Line);

					Vector3 plumbPointOnPerpendicular = 
						ToolMulti3D.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
					if (plumbPointOnPerpendicular == null) return;
					// Moves the P3 offset onto the target's foot point; if PerpendicularPoint
					// gives the foot of the perpendicular, an edge along x from (0,0,0), P3 =
					// (2,3,0) and target (5,1,0) give feet (2,0,0) and (5,0,0), and
					// perpendicularTargetPoint = (5,3,0).
					Vector3 perpendicularTargetPoint = plumbPointOnPerpendicular + (theTool.P3 - plumbPoint);
					// The line from the edge to the target is only drawn when the target lies more
					// than 0.001 off the edge.
					if (plumbPointOnPerpendicular.GetDistanceTo(theTool.TargetPoint) > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(1,0,0);
						line.Line.p1.CopyValuesFrom(plumbPointOnPerpendicular + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.TargetPoint + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.Lines3DAddLine(line.Line);
					}

					// The connecting line from the shifted point back to P3 runs parallel to the
					// reference edge; in the example above it goes from (5,3,0) to (2,3,0).
					if(perpendicularTargetPoint.GetDistanceTo(theTool.P3) > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(0,1,0);
						line.Line.p1.CopyValuesFrom(perpendicularTargetPoint + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.P3 + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.Lines3DAddLine(line.Line);
					}
				}
			}
			catch(Exception eX)
			{
				Logging.Log(this, "DrawEdgeAndPlumbEdge2D", eX, LoggingType.Error);
			}
			
		}

		/// <summary>
		/// Draws 2D Primitives for the actual tool.
		/// </summary>
		/// <param name="theViewMap">The viewmap for background information.</param>
		/// <param name="point">Pointer position.</param>
		protected virtual void Draw2DPrimitives(IViewMapGeo theViewMap, Vector3 point)
		{
            // Only ToolMulti3D tools are handled; for any other tool this pass adds nothing.
            ToolMulti3D tool = Tool as ToolMulti3D;
			if (tool == null) return;

			// standard beam
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beam)
                || FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamWireframe))
			{
				// The beam and beamWireframe flags both lead to the same outline routine in this
				// pass; filled faces exist only in the 3D pass.
				DrawStandardBeam3D(tool, point);
			}

			// beam two points
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamTwoPoints))
			{
				// beamTwoPoints calls the same routine, with P2 as the point argument.
				DrawStandardBeam3D(tool, tool.P2);
			}

			// surface under cursor
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.surfaceUnderCursor))
			{
				// The remaining flags are tested independently, so several overlays can be added
				// in one pass, in the order written here.
				DrawRoofSurface3D(tool, point);
			}

			// roof geom under cursor
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.roofUnderCursor))
			{
				DrawRoofUnderCursor3D(tool, point);
			}

			// edge and plumb edge
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.edgeAndPlumbEdge))
			{
				DrawEdgeAndPlumbEdge2D(tool, point);
			}
			
			// Polygon
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.polygon))
			{
				DrawPolygon3D(tool, point);
			}
			
			// Rect
			if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.rect))
			{
				DrawRect3D(tool, point);
			}
		}

		/// <summary>
		/// Draws the cursor.
		/// </summary>
		/// <param name="graphics">The drawing interface.</param>
		/// <param name="theViewMap">The viewmap for background information.</param>
		/// <param name="point">Pointer position.</param>
		public override void Draw(Graphics graphics, IViewMapGeo theViewMap, Vector3 point)
		{
			// clear lines 
			Lines3DClear();

            // Draw 2D Primitives
			Draw2DPrimitives(theViewMap, point);

			// draw cursor
			base.Draw(graphics, theViewMap, new Vector3());
		}

		#endregion

		#region 3D-Primitives

        /// <summary>
        /// Draws cross cursor.
        /// </summary>
        /// <param name="position">Position of cross cursor.</param>
        /// <param name="radius">Radius of cross cursor.</param>
        private void crosswire(Vector3 position, double radius, Color4 color)
		{
			// A null position draws nothing.
			if (position == null) return;

			// vertical line
			ColoredLine3 line = new ColoredLine3();
			// Builds three axis-aligned segments of length 2 * radius through the position; radius
			// 0.1 at (1,2,3) gives x from 0.9 to 1.1, y from 1.9 to 2.1 and z from 2.9 to 3.1.
			line.Color = color;
			line.Line.p1.CopyValuesFrom(position);
			line.Line.p1.x -= radius;
			line.Line.p2.CopyValuesFrom(position);
			line.Line.p2.x += radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
	
			// horizontal line
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.CopyValuesFrom(position);
			line.Line.p1.y -= radius;
			line.Line.p2.CopyValuesFrom(position);
			line.Line.p2.y += radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// vertical line
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.CopyValuesFrom(position);
			line.Line.p1.z -= radius;
			line.Line.p2.CopyValuesFrom(position);
			line.Line.p2.z += radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
		}

		/// <summary>
		/// Draws cross box cursor.
		/// </summary>
		/// <param name="position">Position of crossbox cursor.</param>
		/// <param name="radius">Radius of crossbox cursor.</param>
		private void crosswirebox(Vector3 position, double radius, Color4 color)
		{
			// A null position draws nothing.
			if (position == null) return;

			// line 1
			ColoredLine3 line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y - radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 2
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y - radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 3
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y - radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 4
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y - radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 5
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y + radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 6
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y + radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 7
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y + radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 8
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y + radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 9
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 10
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z - radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z - radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 11
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x + radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x + radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
			
			// line 12
			line = new ColoredLine3();
			line.Color = color;
			line.Line.p1.x = position.x - radius;
			line.Line.p1.y = position.y - radius;
			line.Line.p1.z = position.z + radius;
			line.Line.p2.x = position.x - radius;
			line.Line.p2.y = position.y + radius;
			line.Line.p2.z = position.z + radius;
			line.Endless = false;
			line.ParentNode = visuObject;
			this.visuObject.Lines3D.Add(line);
		}

		/// <summary>
		/// Draws cross cursor.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="point">Pointer position.</param>
        private void Draw3DCrosswire(ToolMulti3D theTool, Vector3 point)
		{
			// The red cross marks the snapped target point, while point is the raw pointer
			// position handed down by Draw3D.
			Vector3 targetpoint = theTool.TargetPoint;
			const double standardRadius = 0.1;
			// The size follows the tool's world snap radius; a zero or negative radius falls back
			// to 0.1.
			double radius = theTool.GetWourldSnapRadius();
            if (radius <= 0)
            {
                // no snap radius available
                radius = standardRadius;	
            }
			
			// draw normal crosswire
			crosswire(targetpoint, radius, new Color4(1, 0, 0));

			// draw additional crosswirebox
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.crossWireBox))
			{
				// The optional blue box is centered on the pointer position, not on the snapped
				// target.
				crosswirebox(point, radius, new Color4(0, 0, 1));
			}

			// check reference plane
			if ( theTool.Referenceplane != null
				&& point.GetDistanceTo(targetpoint) > 0.001)
			{
				// draw replacement of plumb line
				crosswire(point, radius, new Color4(0, 0, 1));
			
				// draw plumb line
				ColoredLine3 line = new ColoredLine3();
				line.Color = new Color4(0, 1, 0);
				line.Line.p1.CopyValuesFrom(targetpoint);
				line.Line.p2.CopyValuesFrom(point);
				line.Endless = false;
				line.ParentNode = visuObject;
				this.visuObject.Lines3D.Add(line);
			}
		}

		/// <summary>
		/// Calculates and draws the geometry of the beam.
		/// </summary>
		/// <param name="theBeamMatrix">Matrix in the beams dimensions.</param>
		/// <param name="size">Beamdimensions.</param>
        private void Draw3DBeam(Matrix34 theBeamMatrix, Vector3 size)
		{
            try
            {
                double // length of the cursorbeam
                    length = size.x;
                // Beams shorter than 0.01 draw nothing.
                if (length < 0.01) return;

                // The unit box is cloned because Transform below changes the box in place, and
                // theUnitBox must stay a unit box for later calls.
                Solid box = theUnitBox.Clone() as Solid;

                double
                    width = size.y,		// beamwidth
                    height = size.z;	// beamheight

                // Scaling and the offset that puts the axis on the top middle of the section are
                // combined with theBeamMatrix in this order; length 4, width 0.2 and height 0.3
                // give Scaling(4, 0.2, 0.3) and Translation(0, -0.1, -0.3).
                Matrix34 mat = Matrix34.Scaling(length, width, height) *
                    Matrix34.Translation(0, -0.5 * width, -1.0 * height) *
                    theBeamMatrix;

                // transform the box
                box.Transform(new Matrix4(mat));

                // calculate the polygons
                Poly3ExList polys = box.FacesPolys();

                // draw the surfaces of the beam
                if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beam))
                {
                    // Filled faces are drawn only with the beam flag; each face polygon is split
                    // into triangles, and each triangle adds three vertices with x and y as
                    // texture coordinates, then one face.
                    foreach (Poly3Ex polyex in polys)
                    {
                        // convert the polysurface in triangles for better drawing
                        Triangle3List list = Tesselator.Tesselate(polyex);
                        if (list != null)
                        {
                            foreach (Triangle3 tr in list)
                            {
                                this.beamNode.AddVertex(tr.p1, new Vector2(tr.p1.x, tr.p1.y));
                                this.beamNode.AddVertex(tr.p2, new Vector2(tr.p2.x, tr.p2.y));
                                this.beamNode.AddVertex(tr.p3, new Vector2(tr.p3.x, tr.p3.y));
                                this.beamNode.AddFace();
                            }
                        }
                    }
                }

                // The wireframe joins consecutive contour points only, drawing Points.Count - 1
                // white segments per contour.
                if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamWireframe))
                {
                    // draw polygon of the beamsurface
                    Color4 color = new Color4(1, 1, 1);
                    foreach (Poly3Ex polyex in polys)
                    {
                        foreach (Poly3 cont in polyex.Contours)
                        {
                            for (int j = 0; j < cont.Points.Count - 1; j++)
                            {
                                ColoredLine3 line = new ColoredLine3();
                                line.Line.p1.CopyValuesFrom(cont.Points[j]);
                                line.Line.p2.CopyValuesFrom(cont.Points[j + 1]);
                                line.Color = color;
                                line.Endless = false;
                                line.ParentNode = visuObject;
                                this.visuObject.Lines3D.Add(line);
                            }
                        }
                    }
                }

                // A fresh clone is needed because the first box has already been transformed.
                box = theUnitBox.Clone() as Solid;

                if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamArrowOnEnd))
                {
                    const double
                        percentageBeamOffset = 0.005,
                        percentageTextWidth = 0.2;
                    double offsetToBeam = percentageBeamOffset, textWidth = percentageTextWidth;

                    // The marker is 0.2 long unless that exceeds length + 0.1, that is for beams
                    // shorter than 0.1; then it is 30 percent of the length, so a beam of 0.08
                    // gets a marker of 0.024.
                    if (textWidth > (length + 0.1))
                        textWidth = 0.3 * length;

                    // The marker box is offsetToBeam (0.005) larger than the beam in width and
                    // height and is shifted back by half of that and forward to length -
                    // textWidth, so it wraps the last textWidth of the beam; a beam of length 4
                    // gets a marker from 3.8 to 4.0 along its axis.
                    mat = Matrix34.Scaling(textWidth, width + offsetToBeam, height + offsetToBeam)
                        * Matrix34.Translation(0, -0.5 * width, -1.0 * height)
                        * Matrix34.Translation(length - textWidth, -0.5 * offsetToBeam, -0.5 * offsetToBeam)
                        * theBeamMatrix;

                    // transform the box
                    box.Transform(new Matrix4(mat));

                    // calculate the polygons
                    polys = box.FacesPolys();

                    // draw the planes of the surface
                    foreach (Poly3Ex polyex in polys)
                    {
                        // convert the polysurface in triangles for better drawing
                        Triangle3List list = Tesselator.Tesselate(polyex);
                        if (list != null)
                        {
                            foreach (Triangle3 tr in list)
                            {
                                this.arrowNode.AddVertex(tr.p1, new Vector2(tr.p1.x, tr.p1.y));
                                this.arrowNode.AddVertex(tr.p2, new Vector2(tr.p2.x, tr.p2.y));
                                this.arrowNode.AddVertex(tr.p3, new Vector2(tr.p3.x, tr.p3.y));
                                this.arrowNode.AddFace();
                            }
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // Any exception is logged and drawing stops; triangles already added to the nodes
                // remain.
                Logging.Log(this, "DrawBeam3D", eX, Brivelin.PrilaZo.LoggingType.Error);
            }
		}

		/// <summary>
		/// Calculates and draws the geometry of the beams.
		/// </summary>
		/// <param name="theTool">The tool with the active beam.</param>
		/// <param name="theLines">A list with lines in whom the beams should be drawn.</param>
        private void Draw3DBeam(ToolMulti3D theTool, Line3List theLines)
		{
			try
			{
				// width and height start from the tool's cross-section and are set again for every
				// axis inside the loop.
				double // length of the cursorbeam
					length = 0,			
					width = theTool.CrossSectionWidth,		// beamwidth
					height = theTool.CrossSectionHeight;	// beamheight
					
				const double
					percentageBeamOffset = 0.005,
					percentageTextWidth = 0.2;

				double offsetToBeam = percentageBeamOffset, textWidth = percentageTextWidth;
							
				// The box faces are computed once in unit space; each axis only transforms the
				// results.
				Solid box = theUnitBox.Clone() as Solid;

				// calculate the polygons
				Poly3ExList polys = box.FacesPolys();

				// The unit box is tesselated once and each triangle is transformed per axis, which
				// avoids cloning and tesselating a box for every axis. tempTri stays null when
				// neither beam, beamTwoPoints nor beamWireframe is set, and then nothing is drawn
				// per axis.
				Triangle3List tempTri = null;
				// Triangulating the unit box once here lets each axis transform ready triangles
				// instead of cloning and triangulating a box per axis.
				if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beam) ||
                    FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamTwoPoints) ||
                    FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamWireframe))
				{
					// draw the surfaces of the beam
					tempTri = new Triangle3List();
					foreach (Poly3Ex polyex in polys)
					{
						// convert the polysurface in triangles for better drawing
						Triangle3List list = Tesselator.Tesselate(polyex);
						if (list!=null)	tempTri.AddRange(list);					
					}
				}

				// Each axis becomes one beam; the loop adds to the beam and arrow nodes and the
				// line list without clearing them.
				foreach(Line3 axe in theLines)
				{
					length = axe.Length;
					// Resetting to the tool's section every time keeps one axis' own size from
					// carrying over to the next axis.
					width = theTool.CrossSectionWidth;		// beamwidth
					height = theTool.CrossSectionHeight;	// beamheight
					// Axes shorter than 0.001 are skipped.
					if(Util.Abs(length) < 0.001) continue;

					// The tool supplies the matrix that places a unit-space beam on this axis.
					Matrix34 matBeam = theTool.GetBeamMatrix(axe);

					// overwrite width and height with the axis' own dimensions
					Vector3 ext = axe.p1.Tag as Vector3;
					// A Vector3 in the Tag of the axis' first point overrides the section: its y
					// becomes the width and its z the height, its x is not used.
					if (ext != null)
					{
						width = ext.y;	// beamwidth
						height = ext.z;	// beamheight
					}

					// With none of the beam flags set, tempTri is null and the per-axis drawing,
					// end marker included, is skipped.
					if (tempTri != null)
					{
						// transformation from local world dimensions
						Matrix34 mat = Matrix34.Scaling(length, width, height) *
							Matrix34.Translation(0, -0.5 * width, -1.0 * height) *
							matBeam;

						// transformation from local world dimensions
						if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beam) ||
							FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamTwoPoints))
						foreach (Triangle3 tr in tempTri)
						{
							// Each unit-space triangle is transformed into a new triangle, so
							// tempTri stays in unit space for the next axis.
							Triangle3 tria = new Triangle3(mat.MultPoint(tr.p1), mat.MultPoint(tr.p2), mat.MultPoint(tr.p3));
							this.beamNode.AddVertex(tria.p1, new Vector2(tria.p1.x, tria.p1.y));
							this.beamNode.AddVertex(tria.p2, new Vector2(tria.p2.x, tria.p2.y));
							this.beamNode.AddVertex(tria.p3, new Vector2(tria.p3.x, tria.p3.y));
							this.beamNode.AddFace();
						}

                        // The wireframe must use mat before the end-marker block below overwrites
                        // it with the marker transform.
                        if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamWireframe))
						{
							// draw polygon of the beamsurface
							Color4 color = new Color4(1, 1, 1);
							foreach (Poly3Ex polyex in polys)
							{
								foreach (Poly3 cont in polyex.Contours)
								{
									for (int j = 0; j < cont.Points.Count - 1; j++)
									{
										ColoredLine3 line = new ColoredLine3();
                                        // The contour points are transformed on the fly, and only
                                        // consecutive points are joined.
                                        line.Line.p1.CopyValuesFrom(mat.MultPoint(cont.Points[j]));
                                        line.Line.p2.CopyValuesFrom(mat.MultPoint(cont.Points[j + 1]));
										line.Color = color;
										line.Endless = false;
										line.ParentNode = visuObject;
										this.visuObject.Lines3D.Add(line);
									}
								}
							}
						}
												
                        if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamArrowOnEnd))
						{
							// textWidth is reset for each axis, so a shortened marker does not
							// carry over to later axes in the list.
							textWidth = percentageTextWidth;
							if (textWidth > (length + 0.1))
								textWidth = 0.3 * length;

							// Same marker placement as in the single-beam overload, built from
							// this axis' length, width and height.
							mat = Matrix34.Scaling(textWidth, width + offsetToBeam, height + offsetToBeam)
								* Matrix34.Translation(0, -0.5 * width, -1.0 * height)
								* Matrix34.Translation(length - textWidth, -0.5 * offsetToBeam, -0.5 * offsetToBeam)
								* matBeam;

							// draw the planes of the surface
							foreach (Triangle3 tr in tempTri)
							{
								Triangle3 tria = new Triangle3(mat.MultPoint(tr.p1), mat.MultPoint(tr.p2), mat.MultPoint(tr.p3));
								this.arrowNode.AddVertex(tria.p1, new Vector2(tria.p1.x, tria.p1.y));
								this.arrowNode.AddVertex(tria.p2, new Vector2(tria.p2.x, tria.p2.y));
								this.arrowNode.AddVertex(tria.p3, new Vector2(tria.p3.x, tria.p3.y));
								this.arrowNode.AddFace();
							}
						}
					}
				}
			}
			catch (Exception eX)
			{
                // Any exception is logged and stops the remaining axes; beams already added stay
                // drawn.
                Logging.Log(this, "DrawBeam3DList", eX, Brivelin.PrilaZo.LoggingType.Error);
			}
		}
		
		
		/// <summary>
		/// Draws wireframe with width and height.
		/// </summary>
		/// <param name="theTool">The tool with the wireframe.</param>
		/// <param name="theLines">The linelist for the wireframe</param>
		private void beamLineWithWidthAndHeight(ToolMulti3D theTool, Line3List theLines)
		{
			// Builds the beam as outlines only, through Lines3DAddPoly, for the line pass started
			// by Draw.
			Solid box = theUnitBox.Clone() as Solid;

			double
				length = 0,			
				width = theTool.CrossSectionWidth,	// beamwidth
				height = theTool.CrossSectionHeight;// beamheight

			// When the tool's own section is under 0.0001 in width or height, the method returns
			// before any axis is read, so sizes stored in axis Tags are not used either.
			if (width < 0.0001 || height < 0.0001) return;
			
			const double
				percentageBeamOffset = 0.005,
				percentageTextWidth = 0.2;

			double offsetToBeam = percentageBeamOffset, textWidth = percentageTextWidth;

			// calculate the polygons
			Poly3ExList polysEx = box.FacesPolys();

			// draw the surfaces of the beam
			foreach (Line3 axe in theLines)
			{
				length = axe.Length;
				width = theTool.CrossSectionWidth;		// beamwidth
				height = theTool.CrossSectionHeight;	// beamheight
				// Axes shorter than 0.001 are skipped, as in Draw3DBeam.
				if(Util.Abs(length) < 0.001) continue;

				Matrix34 matBeam = theTool.GetBeamMatrix(axe);

				// overwrite width and height with the axis' own dimensions
				Vector3 ext = axe.p1.Tag as Vector3;
				// A Vector3 Tag on the first axis point overrides width (y) and height (z) for
				// this axis only.
				if (ext!=null)
				{
					width = ext.y;	// beamwidth
					height = ext.z;	// beamheight
				}

				// Same transform as the solid beam, so the outline and the filled beam line up.
				Matrix34 mat = Matrix34.Scaling(length, width, height) *
					Matrix34.Translation(0, -0.5*width, -1.0*height) *
					matBeam;

				Poly3 poly;

				foreach (Poly3Ex polyex in polysEx)
				{
					foreach (Poly3 cont in polyex.Contours)
					{	
						// Each face contour is copied point by point through mat into a new
						// polygon, so the unit-box faces in polysEx are never changed.
						poly = new Poly3();
						foreach ( Vector3 point in cont.Points) poly.Points.Add(mat.MultPoint(point));
						this.Lines3DAddPoly(poly);
					}
				}

                // The end marker is outlined with the same placement rules as the solid marker.
                if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamArrowOnEnd))
				{
					// textWidth is reset for each axis, so a short axis does not shorten the
					// marker on the following axes.
					textWidth = percentageTextWidth;
					if (textWidth > (length + 0.1))
						textWidth = 0.3 * length;

					mat = Matrix34.Scaling(textWidth, width + offsetToBeam, height + offsetToBeam)
						* Matrix34.Translation(0, -0.5 * width, -1.0 * height)
						* Matrix34.Translation(length - textWidth, -0.5 * offsetToBeam, -0.5 * offsetToBeam)
						* matBeam;


					foreach (Poly3Ex polyex in polysEx)
					{
						foreach (Poly3 cont in polyex.Contours)
						{
							poly = new Poly3();
							foreach ( Vector3 point in cont.Points) poly.Points.Add(mat.MultPoint(point));
							this.Lines3DAddPoly(poly);
						}
					}
				}
			}
		}
       
		/// <summary>
		/// Draws the beamgeometry in a list of lines.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void DrawBeam3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			// Same guard as the line pass: nothing until the tool has a point or an axis list.
			if (theTool.Count > 0 || theTool.AxisList.Count > 0)
			{
				ColoredLine3 rubberBand = null;

                if (!FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.noRubberBand))
				{
					// This rubber band gets no color of its own and uses the ColoredLine3 default.
					rubberBand = new ColoredLine3();
					rubberBand.Line.p1.CopyValuesFrom(theTool.P1);
					rubberBand.Line.p2.CopyValuesFrom(theTool.TargetPoint);
					rubberBand.Endless = false;
					rubberBand.ParentNode = visuObject;
				}
				if (theTool.AxisList.Count < 1)
				{
					Line3List temp = new Line3List();
					// P1 and the target point are cloned so the temporary axis does not share
					// vectors with the tool.
					temp.Add(new Line3(theTool.P1.Clone() as Vector3, 
						theTool.TargetPoint.Clone() as Vector3));				
					Draw3DBeam(theTool, temp);
				}
				else
				{
					Draw3DBeam(theTool, theTool.AxisList);						
				}

				// The rubber band is added after the beams, so it ends up behind the beam
				// wireframe lines in the list.
				if (rubberBand != null) visuObject.Lines3D.Add(rubberBand);
			}
			
		}


        /// <summary>
		/// Calculates and returns the area of a 3D triangle.
		/// </summary>
		/// <param name="t">The 3D-triangle.</param>
		/// <returns>Area of the triangle.</returns>
		private static double GetArea(Triangle3 t)
		{
			// Half the length of the cross product of two edges is the triangle's area; (0,0,0),
			// (1,0,0), (0,1,0) give cross product (0,0,1) and area 0.5.
			Vector3 edge1 = t.p2 - t.p1;
			Vector3 edge2 = t.p3 - t.p1;
			Vector3 crossProduct = Vector3.CrossProduct(edge1,edge2);
			// a * b = |a| * |b| * cos(phi)
			// |a x b| = |a| * |b| * sin(phi)
			return Util.Abs(0.5 * crossProduct.Length);
		}

		/// <summary>
		/// Draws geometry from surface underpointer.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void Draw3DSurfaceUnderCursor(ToolMulti3D theTool, Vector3 thePoint)
		{
			try
			{
				// A null result, when there is no snap or no usable triangle, leaves the node
				// empty.
				Triangle3List surface = SurfaceUnderCursor(theTool, thePoint);
				if (surface == null) return;
				
				// //
				// Create a VisuObject on a VisuScene.
				// //
				foreach (Triangle3 t in surface)
				{
					// Each triangle adds three vertices with their x and y as texture coordinates,
					// then one face.
					this.surfaceNode.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
					this.surfaceNode.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
					this.surfaceNode.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
					this.surfaceNode.AddFace();
				}
			}
			catch (Exception eX)
			{
                Logging.Log(this, "DrawSurfaceUnderCursor3D", eX, Brivelin.PrilaZo.LoggingType.Error);
				// Clearing removes everything surfaceNode holds, including triangles added earlier
				// in the same pass, such as those of Draw3DRoofUnderCursor when it falls back to
				// this method.
				surfaceNode.ClearGeometry();				
			}	
		}

		/// <summary>
		/// Draws geometry from roof-shape or surface underpointer.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void Draw3DRoofUnderCursor(ToolMulti3D theTool, Vector3 thePoint)
		{
			try
			{
				// Works only when the tool has a current roof surface whose Tag is a
				// BaseRoofSurface; otherwise nothing is drawn and there is no fallback.
				if (theTool.CurrRoofSurface != null)
				{
					BaseRoofSurface surface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
					if (surface != null)
					{
						BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
						if (shape != null)
						{
							// Collects every roof surface of the shape, so the whole roof is
							// filled in green.
							BaseObjectCollList child = shape.FindChildren(typeof(BaseRoofSurface), true);
                            foreach (IBaseObject ibaseobj in child)
							{
                                BaseRoofSurface childsurf = (BaseRoofSurface)ibaseobj;
								// A polygon needs at least three points to be triangulated.
								if (childsurf.RoofSurface != null && childsurf.RoofSurface.PointCount > 2)
								{
									Triangle3List tris = Tesselator.Tesselate(childsurf.RoofSurface);
									if (tris != null)
									{
										// //
										// Create a VisuObject on a VisuScene.
										// //
										foreach (Triangle3 t in tris)
										{
											this.surfaceNode.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
											this.surfaceNode.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
											this.surfaceNode.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
											this.surfaceNode.AddFace();
										}
									}
								}
							}
						}
						else
						{
							// A surface outside any roof shape falls back to the planar surface
							// found from the snap.
							Draw3DSurfaceUnderCursor(theTool, thePoint);
						}
					}
				}
			}
			catch (Exception eX)
			{
                Logging.Log(this, "DrawRoofUnderCursor3D", eX, Brivelin.PrilaZo.LoggingType.Error);
			}	
		}

		/// <summary>
		/// Calculates the geometry from surface which is defined on the position of an tool object.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		/// <returns>Triangles of a planar surface.</returns>
        public static Triangle3List SurfaceUnderCursor(Tool theTool, Vector3 thePoint)
		{
            try
            {
                // Only the first snap entry is used.
                SnapInfo snap = theTool.SnapInfo;
                if (snap != null && snap.Count > 0)
                {
                    SnapData sd = snap[0];
                    // A snap without a 3D object or with a negative triangle id yields null.
                    if (sd.SnapObject3D == null) return null;
                    if (sd.SnapObject3DTriangleID < 0) return null;

                    Vector3 tempVec = new Vector3();

                    Vector3
                        surfacePoint = new Vector3();

                    IDisplayList displayList = sd.SnapObject3D.DisplayList;
                    int
                        ip1 = 0,
                        ip2 = 0,
                        ip3 = 0;					// Index in PointList	

                    Vector3
                        p1 = new Vector3(),
                        p2 = new Vector3(),
                        p3 = new Vector3();

                    Triangle3List tris = new Triangle3List();

                    // Fetches the vertex indices of the snapped face and then its three corners
                    // from the display list into p1, p2 and p3.
                    displayList.GetFace(sd.SnapObject3DTriangleID, ref ip1, ref ip2, ref ip3);
                    displayList.GetVertex(ip1, p1);
                    displayList.GetVertex(ip2, p2);
                    displayList.GetVertex(ip3, p3);

                    // first triangle check
                    Triangle3 tri3 = new Triangle3(p1, p2, p3);
                    // A degenerate snapped triangle, with area below Util.const_epsilon, yields
                    // null.
                    if (GetArea(tri3) < Util.const_epsilon)
                        return null;

                    // plane with triangle
                    surfacePoint = tri3.Normal.Clone() as Vector3;


                    // //
                    // Search triangles with the same plane
                    // //
                    if (displayList.FaceCount > 10000)
                    {
                        // display list to large for this calculation
                        // draw only triangle of raytrace
                        tri3.Transform(sd.SnapObject3D.WorldTransform.Matrix);
                        tris.Add(tri3);
                    }
                    else
                    {
                        // The loop scans every face, the snapped one included, so that triangle is
                        // found again and ends up in the result with the others.
                        for (int j = 0; j < displayList.FaceCount; j++)
                        {
                            tempVec = new Vector3();

                            displayList.GetFaceNormal(j, tempVec);

                            // dotProduct == 1 if they are the same normals
                            double dotProduct = Vector3.DotProduct(surfacePoint, tempVec) - 1.0 /* Floating point error compensation */;

                            if (Util.Abs(dotProduct) < Util.const_epsilon)
                            {
                                displayList.GetFace(j, ref ip1, ref ip2, ref ip3);
                                displayList.GetVertex(ip1, p1);
                                displayList.GetVertex(ip2, p2);
                                displayList.GetVertex(ip3, p3);

                                // Two planes with the same normal coincide when their D values
                                // agree, so only faces in the snapped triangle's plane pass; both
                                // planes are built in the object's local coordinates.
                                Plane pl1 = new Plane(tempVec, p1);
                                Plane pl2 = new Plane(surfacePoint, tri3.p1);
                                if (Util.Abs(pl1.D - pl2.D) < Util.const_epsilon)
                                {
                                    Triangle3 tria = new Triangle3(p1, p2, p3);
                                    // Degenerate faces are dropped before the triangle is moved
                                    // into world coordinates.
                                    if (GetArea(tria) > Util.const_epsilon)
                                    {
                                        tria.Transform(sd.SnapObject3D.WorldTransform.Matrix);
                                        tris.Add(tria);
                                    }
                                }
                            }
                        }
                    }

                    // The list can be empty when no face passes the tests.
                    return tris;
                }

                // Without any snap data the result is null.
                return null;
            }
            catch (Exception eX)
            {
                // The method is static, so the log entry has no sender object.
                Logging.Log(null, "SurfaceUnderCursor", eX, Brivelin.PrilaZo.LoggingType.Error);
            }
            return null;
		}

        /// <summary>
		/// Draws cursor line.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void Draw3DEdgeUnderCursor(ToolMulti3D theTool, Vector3 thePoint)
		{
            try
            {
                // The tool's snapped edge decides what is drawn; with no edge nothing is added.
                Line3 line = theTool.GetSnapEdge();
                if (line != null)
                {
                    ColoredLine3 pline1;
                    double
                        dist1 = 0,
                        dist2 = 0;
                    // Clones are projected, so the tool's edge keeps its own points.
                    Vector3 p1 = line.p1.Clone() as Vector3;
                    Vector3 p2 = line.p2.Clone() as Vector3;

                    // With a reference plane, each endpoint is moved back along the normal by its
                    // distance and lifted 0.002; for the plane z = 0 with normal (0,0,1), (1,1,3)
                    // at distance 3 becomes (1,1,0.002).
                    if (theTool.Referenceplane != null)
                    {
                        dist1 = theTool.Referenceplane.DistanceToPoint(line.p1);
                        dist2 = theTool.Referenceplane.DistanceToPoint(line.p2);
                        Vector3 planeOffset = theTool.Referenceplane.Normal * +0.002;
                        p1 = p1 - theTool.Referenceplane.Normal * dist1 + planeOffset;
                        p2 = p2 - theTool.Referenceplane.Normal * dist2 + planeOffset;
                    }
                    Line3 line0 = new Line3(p1, p2);

                    // The red line is drawn every time: the projected edge when a reference plane
                    // exists, otherwise the edge itself.
                    pline1 = new ColoredLine3();
                    pline1.Color = new Color4(1, 0, 0);
                    pline1.Line.p1.CopyValuesFrom(line0.p1);
                    pline1.Line.p2.CopyValuesFrom(line0.p2);
                    pline1.Endless = false;
                    pline1.ParentNode = visuObject;
                    this.visuObject.Lines3D.Add(pline1);



                    // The original edge is added in blue only when an endpoint lies more than
                    // 0.0001 off the plane; without a plane both distances stay 0 and it is
                    // skipped.
                    if (Util.Abs(dist1) > 0.0001 || Util.Abs(dist2) > 0.0001)
                    {
                        pline1 = new ColoredLine3();
                        pline1.Color = new Color4(0, 0, 1);
                        pline1.Line.p1.CopyValuesFrom(line.p1);
                        pline1.Line.p2.CopyValuesFrom(line.p2);
                        pline1.Endless = false;
                        pline1.ParentNode = visuObject;
                        this.visuObject.Lines3D.Add(pline1);
                    }
                }
            }
            catch (Exception eX)
            {
                Logging.Log(this, "DrawEdgeUnderCursor3D", eX, LoggingType.Error);
            }
		}

		/// <summary>
		/// Calculates the edges of an surface for cursorgeometry
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
        private void Draw3DEdgeAndParallelEdge(ToolMulti3D theTool)
		{
			try
			{
				if (theTool.Referenceplane!=null)
				{
					// Calculation of all plumbs between the reference-plumbs and 
					// the plumb between the fire line and the second plumb.
					double
						dist1 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p1),
						dist2 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p2);
					// All lines are lifted 0.001 along the plane normal after the geometry is
					// computed in the plane.
					Vector3 offset = theTool.Referenceplane.Normal * 0.001;
					// Projects the reference edge into the reference plane by moving each endpoint
					// back along the normal by its distance.
					Line3 refline = new Line3( theTool.RefEdge.p1 - theTool.Referenceplane.Normal * dist1, 
						theTool.RefEdge.p2 - theTool.Referenceplane.Normal * dist2 );

					double dist3 = theTool.Referenceplane.DistanceToPoint(theTool.TargetPoint);
					// The target point is projected into the same plane.
					Vector3 point = theTool.TargetPoint - theTool.Referenceplane.Normal * dist3;
					// lambda is taken as a distance along the unit direction of the projected
					// edge, measured from its first point.
					double lambda = Vector3.GetLambdaPlumb(refline.p1, refline.p2, point);

					// plumbpoint is the point on the projected edge at lambda; move_vec is the
					// offset from there to the projected target.
					Vector3 plumbpoint = refline.p1 + Vector3.Normalize(refline.p2 - refline.p1) * lambda;
					Vector3 move_vec = point - plumbpoint;

	                // Shifting the edge by move_vec gives a parallel line through the target; an
	                // edge from (0,0,0) to (10,0,0) and a target (4,2,0) give plumbpoint (4,0,0),
	                // move_vec (0,2,0) and a parallel from (0,2,0) to (10,2,0).
	                Line3 temp = new Line3(refline.p1 + move_vec, refline.p2 + move_vec);
	                refline.p1 = refline.p1 + offset;
	                refline.p2 = refline.p2 + offset;
	                temp.p1 = temp.p1 + offset;
	                temp.p2 = temp.p2 + offset;

					// The red parallel line is drawn every time the reference plane exists.
					ColoredLine3 pline1 = new ColoredLine3();
					pline1.Color = new Color4(1, 0, 0);
                    pline1.Line.p1.CopyValuesFrom(temp.p1);
                    pline1.Line.p2.CopyValuesFrom(temp.p2);
					pline1.Endless = false;
					pline1.ParentNode = visuObject;
					this.visuObject.Lines3D.Add(pline1);

					// Draw line between plumbpoint and plumb on the line
					if (move_vec.Length > 0.001)
					{
						// When the target is more than 0.001 off the edge, the edge itself is
						// added in red and a green line joins plumbpoint and the target.
						pline1 = new ColoredLine3();
						pline1.Color = new Color4(1, 0, 0);
                        pline1.Line.p1.CopyValuesFrom(refline.p1);
                        pline1.Line.p2.CopyValuesFrom(refline.p2);
						pline1.Endless = false;
						pline1.ParentNode = visuObject;
						this.visuObject.Lines3D.Add(pline1);

						pline1 = new ColoredLine3();
						pline1.Color = new Color4(0, 1, 0);
						pline1.Line.p1.CopyValuesFrom(plumbpoint + offset);
						pline1.Line.p2.CopyValuesFrom(point + offset);
						pline1.Endless = false;
						pline1.ParentNode = visuObject;
						this.visuObject.Lines3D.Add(pline1);
					}
				}
			}
			catch (Exception eX)
			{
				Logging.Log(this, "DrawEdgeAndParallelEdge", eX, Brivelin.PrilaZo.LoggingType.Error);
			}
		}

		/// <summary>
		/// Draws the edge and the plumb edge to a roof surface.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		private void Draw3DEdgeAndPlumbEdge(ToolMulti3D theTool)
		{
			try
			{
				if (theTool.Referenceplane != null)
				{
					// Same construction as DrawEdgeAndPlumbEdge2D, but the lines go straight into
					// visuObject.Lines3D and so keep their red and green colors.
					ColoredLine3 line = new ColoredLine3();
					Vector3 planeOffset = theTool.Referenceplane.Normal * 0.001;

					if (theTool.RefEdge.Length > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(1, 0, 0);
						line.Line.p1.CopyValuesFrom(theTool.RefEdge.p1 + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.RefEdge.p2 + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.visuObject.Lines3D.Add(line);
					}

					// A null plumb point or one within 0.001 of P3 ends the method after at most
					// the reference edge has been drawn.
					Vector3 plumbPoint = ToolMulti3D.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
					if (plumbPoint == null) return;
					if (plumbPoint.GetDistanceTo(theTool.P3) < 0.001) return;

					line = new ColoredLine3();
					line.Color = new Color4(1, 0, 0);
					line.Line.p1.CopyValuesFrom(plumbPoint + planeOffset);
					line.Line.p2.CopyValuesFrom(theTool.P3 + planeOffset);
					line.Endless = false;
					line.ParentNode = visuObject;
					this.visuObject.Lines3D.Add(line);

					Vector3 plumbPointOnPerpendicular =
						ToolMulti3D.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
					if (plumbPointOnPerpendicular == null) return;
					// Carries the P3 offset over to the target's foot point, giving the corner of
					// the parallel through P3.
					Vector3 perpendicularTargetPoint = plumbPointOnPerpendicular + (theTool.P3 - plumbPoint);
					if (plumbPointOnPerpendicular.GetDistanceTo(theTool.TargetPoint) > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(1, 0, 0);
						line.Line.p1.CopyValuesFrom(plumbPointOnPerpendicular + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.TargetPoint + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.visuObject.Lines3D.Add(line);
					}

					// The green line closes the shape parallel to the reference edge, and is
					// skipped when its two ends lie within 0.001.
					if (perpendicularTargetPoint.GetDistanceTo(theTool.P3) > 0.001)
					{
						line = new ColoredLine3();
						line.Color = new Color4(0, 1, 0);
						line.Line.p1.CopyValuesFrom(perpendicularTargetPoint + planeOffset);
						line.Line.p2.CopyValuesFrom(theTool.P3 + planeOffset);
						line.Endless = false;
						line.ParentNode = visuObject;
						this.visuObject.Lines3D.Add(line);
					}
				}
			}
			catch (Exception eX)
			{
				Logging.Log(this, "DrawEdgeAndPlumbEdge", eX, LoggingType.Error);
			}
		}

		/// <summary>
		/// Draws polygon from tool.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		private void DrawPolygon3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			// An empty polygon draws nothing.
			if (theTool.Poly.Points.Count < 1) return;

            Poly2 pp = new Poly2(theTool.Poly);
			
			lineColor = theTool.CursorLineColor;
			lineWidth = theTool.CursorLineWidth;

			// Joins consecutive tool points as an open chain; the closing side is drawn through
			// the pointer below.
			for (int i=0;i<theTool.Poly.Points.Count-1;i++)
			{
                Line2 line = new Line2();
				line.p1.CopyValuesFrom(pp.Points[i]);
				line.p2.CopyValuesFrom(pp.Points[i + 1]);
				this.Lines3DAddLine(new Line3(line));
			}

			// Two rubber lines run from the first point to the target and from the target to the
			// last point; with points A, B, C this gives A-B, B-C, A-target and target-C.
			Vector2 pOfFirstPoly = pp.Points[0];
			Vector2 pOfCursor = new Vector2(theTool.TargetPoint);
			Vector2 pOfLastPoly = pp.Points[pp.PointCount-1];

			if (theTool.Poly.PointCount>0)
				Lines3DAddLine(new Line3(new Line2(pOfFirstPoly, pOfCursor)));

			// With a single point, first and last coincide, so only one rubber line is drawn.
			if (theTool.Poly.PointCount>1)
				Lines3DAddLine(new Line3(new Line2(pOfCursor, pOfLastPoly)));
		}
		
		/// <summary>
		/// Draws polygon from tool.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void Draw3DPolygon(ToolMulti3D theTool, Vector3 thePoint)
        {
            // An empty polygon draws nothing.
            if (theTool.Poly.Points.Count < 1) return;

            Poly3 tempPoly = new Poly3();

            // With a reference plane, every point and the pointer are mapped into plane
            // coordinates and back to 3D at a height of 0.001, so the preview lies flat on the
            // plane.
            if (theTool.Referenceplane != null)
            {
                Poly2 tempPoly2 = new Poly2();

                // convert in 2D
                foreach (Vector3 point in theTool.Poly.Points)
                {
                    tempPoly2.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(point));
                }

                // add cursor
                tempPoly2.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(thePoint));

                // convert in 3D
                double z = 0.001;
                tempPoly2.Winding = Util.WindingRule.CounterClockwise;
                foreach (Vector2 vec in tempPoly2.Points)
                {
                    tempPoly.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(vec.x, vec.y, z));
                }
            }
            else
            {
                // copy points
                foreach (Vector3 vec in theTool.Poly.Points)
                {
                    // Without a reference plane, the tool points and the pointer are used as they
                    // are.
                    tempPoly.Points.Add(vec);
                }

                // add cursor
                tempPoly.Points.Add(thePoint);
            }

            // check for closed polygon
            if (tempPoly.Points.Count > 2 && tempPoly.Points[0].GetDistanceTo(tempPoly.Points[tempPoly.Points.Count - 1]) > Util.const_epsilon)
            {
                tempPoly.Points.Add(tempPoly.Points[0]);
            }

            // A null color leaves the lines in the ColoredLine3 default color.
            LocalDrawPolygon3D(tempPoly, null);
        }

        /// <summary>
		/// Draws the polygon to the visu object.
		/// </summary>
		/// <param name="poly">The polygon.</param>
		/// <param name="color">The color of the polygon.</param>
        private void LocalDrawPolygon3D(Poly3 poly, Color4 color)
        {
            try
            {
                // Draws Points.Count - 1 segments between consecutive points; callers close the
                // ring themselves by repeating the first point.
                for (int j = 0; j < poly.Points.Count - 1; j++)
                {
                    ColoredLine3 line = new ColoredLine3();
                    // A null color keeps the default color of ColoredLine3.
                    if (color != null)
                        line.Color = color;
                    line.Line.p1.CopyValuesFrom(poly.Points[j]);
                    line.Line.p2.CopyValuesFrom(poly.Points[j + 1]);
                    line.Endless = false;
                    line.ParentNode = visuObject;
                    this.visuObject.Lines3D.Add(line);
                }

                // Polygons with more than two points are also filled, using beamNode and so the
                // beam's red, half-transparent material.
                if (poly.Points.Count > 2)
                {
                    Triangle3List surface = Tesselator.Tesselate(poly);
                    if (surface != null)
                    {
                        foreach (Triangle3 t in surface)
                        {
                            this.beamNode.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                            this.beamNode.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                            this.beamNode.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                            this.beamNode.AddFace();
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                Logging.Log(this, "LocalDrawPolygon3D", eX, LoggingType.Error);
            }
        }


		/// <summary>
		/// Draws rect from tool.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
		private void DrawRect3D(ToolMulti3D theTool, Vector3 thePoint)
		{
			// Nothing is drawn before the tool holds its first point.
			if (theTool.Count < 1) return;
							
			// The box spans the x and y of P1 and the target, so min and max are sorted no matter
			// which way the user drags.
			BBox2 rect = new BBox2(new Vector2(theTool.P1), new Vector2(theTool.TargetPoint));
			Poly2 poly = new Poly2();

			// Five points close the ring; P1 (0,0) and target (3,2) give (0,0), (3,0), (3,2),
			// (0,2), (0,0).
			poly.Points.Add(new Vector2(rect.min.x, rect.min.y));
			poly.Points.Add(new Vector2(rect.max.x, rect.min.y));
			poly.Points.Add(new Vector2(rect.max.x, rect.max.y));
			poly.Points.Add(new Vector2(rect.min.x, rect.max.y));
			poly.Points.Add(new Vector2(rect.min.x, rect.min.y));

			lineColor = theTool.CursorLineColor;
			lineWidth = theTool.CursorLineWidth;

			// The four sides are added as plain lines for the line pass.
			for (int i=0;i<poly.Points.Count-1;i++)
			{
                Line2 line = new Line2();
				line.p1.CopyValuesFrom(poly.Points[i]);
				line.p2.CopyValuesFrom(poly.Points[i + 1]);
				this.Lines3DAddLine(new Line3(line));
			}				
		}

        /// <summary>
		/// Draws rect from tool.
		/// </summary>
		/// <param name="theTool">The tool for this cursor.</param>
		/// <param name="thePoint">Pointer position.</param>
        private void Draw3DRect(ToolMulti3D theTool, Vector3 thePoint)
		{
			// Nothing is drawn before the tool holds its first point.
			if (theTool.Count < 1) return;
						
			Vector3 p1 = new Vector3(theTool.P1);
			Vector3 p2 = new Vector3(theTool.TargetPoint);

			// With a reference plane both corners are mapped into plane coordinates first, so the
			// rectangle is aligned with the plane.
			if (theTool.Referenceplane != null)
			{
				// convert in 2D
				p1 = theTool.ReferenceplaneMatrixInvers.MultPoint(p1);
				p2 = theTool.ReferenceplaneMatrixInvers.MultPoint(p2);
			}

			// The rectangle is built on the box's lower z plus 0.001; corners (0,0,0) and (3,2,1)
			// give a ring at z = 0.001.
			BBox3 boxex = new BBox3(p1, p2);
			Poly3 poly = new Poly3();
			double z = 0.001;
			poly.Points.Add(new Vector3(boxex.min.x, boxex.min.y, boxex.min.z + z));
			poly.Points.Add(new Vector3(boxex.max.x, boxex.min.y, boxex.min.z + z));
			poly.Points.Add(new Vector3(boxex.max.x, boxex.max.y, boxex.min.z + z));
			poly.Points.Add(new Vector3(boxex.min.x, boxex.max.y, boxex.min.z + z));
			poly.Points.Add(new Vector3(boxex.min.x, boxex.min.y, boxex.min.z + z));

			// Plane-space points are mapped back to world coordinates before drawing.
			if (theTool.Referenceplane != null)
			{
				Poly3 poly1 = new Poly3();
				foreach(Vector3 vec in poly.Points)
				{				
					poly1.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(vec));
				}
				poly = poly1;
			}
			// Outline and fill go through LocalDrawPolygon3D, so the fill lands in beamNode.
			this.LocalDrawPolygon3D(poly, null);
		}
		
		#endregion

		#region Drawing 
		
		/// <summary>
		/// Draws 3D primitives for the actual tool.
		/// </summary>
		/// <param name="thePoint">Pointer position.</param>
        protected virtual void Draw3DPrimitives(Vector3 thePoint)
		{
            // Only ToolMulti3D tools are drawn; any other tool leaves the cleared nodes empty.
            ToolMulti3D tool = Tool as ToolMulti3D;
			if (tool == null) return;

            // With the surfaceUnderCursor flag set, a false IsElementTypOK ends the whole pass, so
            // no other flag draws anything either.
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.surfaceUnderCursor))
            {
                if (tool.IsElementTypOK() == false)
                    return;
            }
					
			// cross wire
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.crosswire))
			{
				// draw crosswire
				Draw3DCrosswire(tool, thePoint);
			}

			// standard beam
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beam)
                || FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamWireframe))
			{
                // The remaining flags are tested independently and their geometry accumulates in
                // the same nodes and line list in this order.
                DrawBeam3D(tool, thePoint);
			}

			// beam two points
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.beamTwoPoints))
			{
                // beamTwoPoints calls the same routine with P2 as the point argument.
                DrawBeam3D(tool, tool.P2);
			}
			
			// surface under cursor
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.surfaceUnderCursor))
			{
                Draw3DSurfaceUnderCursor(tool, thePoint);
			}

			// roof geom under cursor
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.roofUnderCursor))
			{
                Draw3DRoofUnderCursor(tool, thePoint);
			}

			// edge under cursor
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.edgeUnderCursor))
			{
                Draw3DEdgeUnderCursor(tool, thePoint);
			}
			
			// edge and parallel edge
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.edgeAndParaEdge))
			{
                Draw3DEdgeAndParallelEdge(tool);
			}
			
			// edge and plumb edge
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.edgeAndPlumbEdge))
			{
				Draw3DEdgeAndPlumbEdge(tool);
			}
			
			// Polygon
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.polygon))
			{
                Draw3DPolygon(tool, thePoint);
			}
			
			// rect
            if (FlagSet.AnyFlagsSet(cursorFlag, CursorMulti3DFlags.rect))
			{
                Draw3DRect(tool, thePoint);
			}
		}

		/// <summary>
		/// Draws 3D-cursor.
		/// </summary>
		/// <param name="viewMap">The viewmap for background information.</param>
		/// <param name="point">Pointer position.</param>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			// Only 3D view maps are handled; any other view map draws nothing.
			ViewMap3D viewMap3D = viewMap as ViewMap3D;

			if (viewMap3D == null)
			{
                return; // ViewMap3D wird erwartet
			}

			if (visuObject == null) return;
					
			// All three nodes and the colored line list are cleared first, because every drawing
			// routine only appends to them.
			beamNode.ClearGeometry();
			arrowNode.ClearGeometry();
			surfaceNode.ClearGeometry();
			visuObject.Lines3D.Clear();

			Draw3DPrimitives(point);
			// The group node is added to the view after it has been refilled, on every call.
			viewMap3D.AddVisuObject(visuObject);
		}

		#endregion
        
        #region Properties
        
        /// <summary>
		/// Cursor flags.
		/// </summary>
		public CursorMulti3DFlags cursorFlags
		{
			// Changing the flags takes effect on the next draw pass; no geometry is rebuilt here.
			get { return cursorFlag; }
			set { cursorFlag = value; }
		}

		/// <summary>
		/// Unit box used for the beam geometry.
		/// </summary>
		public Solid TheUnitBox
		{
			// Replaces the box that all beam and marker geometry is built from; the faces are
			// taken from it again on every pass, so the next draw already uses it.
			set { theUnitBox = value; }
		}
				
		#endregion
    }
}
