/*
 * Holds a list of outlined polygons, each with one or more contours, as a drawable 2D view object
 * with its own fill and line styles. The constructors and Transform build a bounding box from the
 * first contour of every polygon. GetDrawingRect caches an enlarged copy of that box in
 * lastDrawingRect until Transform or ClipBounds clears it. Drawing, snapping and selection all
 * walk the same contour points: point snapping tests vertices, line snapping tests edges, and
 * SelectByPoint reuses the edge snap. CreateBaseObject maps every contour to world coordinates
 * through the view manager, and serialization saves the list, both style objects and the box under
 * fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using Poly2Ex=Brivelin.CyMath.Geo2D.Poly2Ex;
using Poly2=Brivelin.CyMath.Geo2D.Poly2;
using Line2=Brivelin.CyMath.Geo2D.Line2;
using Poly3Ex=Brivelin.CyMath.Geo3D.Poly3Ex;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// Serialized through the protected constructor and GetObjectData, which must use the same four
	/// keys.
	/// </summary>
	[Serializable]
	public class V2DPolyList : V2DObject
	{
		/// <summary>
		/// Stored by reference in the two main constructors, so the caller's list is the one that
		/// ClipBounds and Transform later change in place.
		/// </summary>
		protected Poly2ExList polyList = null;
		protected FillProperties	fillProperties = null;
		protected LineProperties	lineProperties = null;
		/// <summary>
		/// Only points of Contours[0] of each polygon go into this box, so later contours never
		/// widen it.
		/// </summary>
		protected V2DBoundingBox	boundingBox = new V2DBoundingBox();
		
		/// <summary>
		/// A null fill becomes FillProperties.Empty and a null line becomes LineProperties.Default,
		/// so the drawing and rect code can read both without null checks. Each polygon in polyList
		/// needs at least one contour, since Contours[0] is read to build the box.
		/// </summary>
		public V2DPolyList(Poly2ExList polyList, 
		                   FillProperties fillProperties, 
		                   LineProperties lineProperties,
		                   V2DObjectBehaviorFlags behaviorFlags)
			: base(behaviorFlags)
		{
			this.polyList = polyList;
			this.fillProperties = fillProperties != null ? fillProperties : FillProperties.Empty;
			this.lineProperties = lineProperties != null ? lineProperties : LineProperties.Default;
			
			foreach (Poly2Ex polyEx in this.polyList)
			{
				foreach (Vector2 p in polyEx.Contours[0].Points)
				{
					boundingBox.Add(p);
				}
			}
		}

		/// <summary>
		/// Works like the first constructor, but also passes a priority to the base.
		/// </summary>
		public V2DPolyList(Poly2ExList polyList, 
                       FillProperties fillProperties, 
                       LineProperties lineProperties,
                       V2DObjectBehaviorFlags behaviorFlags,
                       int priority)
			: base(behaviorFlags, priority)
		{
			this.polyList = polyList;
			this.fillProperties = fillProperties != null ? fillProperties : FillProperties.Empty;
			this.lineProperties = lineProperties != null ? lineProperties : LineProperties.Default;
			
			foreach (Poly2Ex polyEx in this.polyList)
			{
				foreach (Vector2 p in polyEx.Contours[0].Points)
				{
					boundingBox.Add(p);
				}
			}
		}
		
		/// <summary>
		/// Takes a Copy of the polygon list and builds a new box from the source box, while the
		/// fill and line property objects are shared with the source.
		/// </summary>
		public V2DPolyList(V2DPolyList source)
            : base(source)
        {
            polyList = source.polyList.Copy();
			fillProperties = source.fillProperties;
			lineProperties = source.lineProperties;
			boundingBox = new V2DBoundingBox(source.boundingBox);
		}
		
		/// <summary>
		/// Restores the fields from the keys written by GetObjectData; a key renamed on only one
		/// side makes GetValue fail.
		/// </summary>
		protected V2DPolyList(SerializationInfo   info,
                              StreamingContext    context)
            : base (info, context)
        {
            polyList =			(Poly2ExList)       info.GetValue("PolyList",           typeof(Poly2ExList));
            fillProperties =	(FillProperties)    info.GetValue("FillProperties",     typeof(FillProperties));
            lineProperties =	(LineProperties)    info.GetValue("LineProperties",     typeof(LineProperties));
            boundingBox =		(V2DBoundingBox)    info.GetValue("BoundingBox",        typeof(V2DBoundingBox));
        }
		
		#region V2DObject Overrides
		
		/// <summary>
		/// Clamps every point of every contour in place. The cached bounding box is not recomputed;
		/// the cached drawing rect is dropped, as in Transform.
		/// </summary>
		public override void ClipBounds(double minVal, double maxVal)
		{
			foreach (Poly2Ex polyEx in polyList)
			{
				foreach (Poly2 part in polyEx.Contours)
				{
					foreach (Vector2 p in part.Points)
					{
						p.Clamp(minVal, maxVal);
					}
				}
			}
			lastDrawingRect = null;
		}

		/// <summary>
		/// Returns the box built at construction or at the last Transform, so later clamps are not
		/// reflected in it.
		/// </summary>
		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			return boundingBox;
		}
		
		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			// The result is cached in lastDrawingRect until Transform clears it. The cached box
			// is a copy of boundingBox, so Inflate leaves that box alone.
			if (lastDrawingRect == null)
			{
				lastDrawingRect = new V2DBoundingBox(GetBoundingBox(viewMan, viewMap));

				// A box with no points added is turned into a zero-size box at the origin instead
				// of being inflated.
				if (lastDrawingRect.IsEmpty)
				{
					lastDrawingRect.min.CopyValuesFrom(Vector2.zeroVector);
					lastDrawingRect.max.CopyValuesFrom(Vector2.zeroVector);
				}
				else
				{
					// The margin grows with view scale and line width: with Scale 2.0 and Width
					// 500 the box is inflated by 2.0 * 500 / 1000 = 1.0; without a view manager a
					// scale of 50.0 is used.
					double unitsPerPixel = (viewMan != null ? viewMan.Scale : 50.0);
					lastDrawingRect.Inflate(unitsPerPixel * lineProperties.Width / 1000.0);
				}
			}

			return lastDrawingRect;
		}

		public override Line2List GetLines()
		{
			// Lines are returned when the object is visible or drawn only when selected; otherwise
			// the result is null, not an empty list.
			if (this.Visible || this.DrawSelectedOnly)
			{
				Line2List lines = new Line2List();

				foreach (Poly2Ex poly in polyList)
				{
					foreach (Poly2 part in poly.Contours)
					{
						lines.AddRange(part.GetEdges());
					}
				}

				return lines;
			}

			return null;
		}
		
		/// <summary>
		/// Turns the view object into a BasePolyExList in the document of the given view manager. A
		/// missing view manager or document throws, a null or empty list yields null, and any
		/// exception during the build is logged and also yields null.
		/// </summary>
		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
		{
			if (viewMan2D == null)
			{
				throw new BaseArgumentNullException("viewMan2D");
			}
			
			if (viewMan2D.ViewManDoc == null)
			{
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");
			}
			
			if (polyList == null || polyList.Count == 0)
			{
				return null;
			}
			
			BaseObject retVal;
			
			try
			{
				CyCore.Graphics2D.Filled2DProperties fp = 
					new CyCore.Graphics2D.Filled2DProperties(typeof (CyCore.Graphics2D.BasePolyExList),
					                                       0,
					                                       CyCore.Graphics2D.Filled2DType.Poly,
					                                       lineProperties, 
					                                       fillProperties);
														     
                // Each 2D polygon becomes a 3D polygon with the same contour order, every contour
                // converted to world coordinates by ViewManCtoWC.
                Poly3ExList pl3d = new Poly3ExList(polyList.Count);
                
                foreach (Poly2Ex pl2d in polyList)
                {
                	Poly3Ex pl3 = new Poly3Ex(pl2d.ContourCount);
                	
                	foreach (Poly2 p2 in pl2d.Contours)
                	{
                		pl3.Contours.Add(viewMan2D.ViewManCtoWC(p2));
                	}
                	pl3d.Add(pl3);
				}
                
			    retVal = new CyCore.Graphics2D.BasePolyExList(viewMan2D.ViewManDoc, 
					    								 true, 
					    								 pl3d,
					    								 fp, 
					    								 false);				                                 				
			}
			catch (Exception x)
			{
				Logging.Log(this, x);
				retVal = null;
			}

			return retVal;
		}

		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
		{
			// Drawing needs Visible. When DrawSelectedOnly is set, it goes ahead only if
			// DrawHighlightedOnly is set and the owner is highlighted; the inner check then drops
			// highlight-only objects whose owner is not highlighted.
			if (Visible)
			{
				//	Visibility off but DrawSelected on and highlighted
				if (!DrawSelectedOnly || (DrawHighlightedOnly && owner != null && owner.IsHighlighted))
				{
					//	Visibility off but DrawSelected on but not highlighted
					if (DrawHighlightedOnly && owner != null && !owner.IsHighlighted)
					{
						//	Cancel drawing
						return;
					}
					
					try 
					{
						Color fillColor = this.fillProperties.FillColor;
						Color lineColor = this.lineProperties.LineColor;
						
						if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
						{
							fillColor = DrawUtil.HighlightColor;
							lineColor = DrawUtil.HighlightColor;
						}
						// Pale is checked after Highlighted, so with both flags set the pale
						// colors, made from the stored property colors, win.
						if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
						{
							fillColor = DrawUtil.PaleColorFrom(this.fillProperties.FillColor);
							lineColor = DrawUtil.PaleColorFrom(this.lineProperties.LineColor);
						}
						
						this.Draw(viewMap, graphics, fillColor, lineColor);
					}
					catch (Exception x)
					{
						// Failures while drawing are swallowed, and logged only when the logging
						// level is Debug.
						if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
						{
							Logging.Log(this, x);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Draws the object in the selection color from the application settings, unless
		/// DrawAlwaysNormal keeps its own fill and line colors.
		/// </summary>
		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
		{
			if (Visible || DrawSelectedOnly)
			{
				try 
				{
					Color fillColor = this.fillProperties.FillColor;
					Color lineColor = this.lineProperties.LineColor;
					
					if (!DrawAlwaysNormal)
					{
                        fillColor = Application.Settings.Selection.SelectionColor;
                        lineColor = Application.Settings.Selection.SelectionColor;
					}
					
					this.Draw(viewMap, graphics, fillColor, lineColor);
				}
				catch (Exception x)
				{
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
					{
						Logging.Log(this, x);
					}
				}
			}
		}
	
		/// <summary>
		/// Finds the vertex nearest to point among all contour points within distance, inclusive.
		/// On a tie the first vertex met is kept, because only a strictly smaller distance replaces
		/// it. If given, snapPoint receives that vertex's values.
		/// </summary>
		public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance)
		{
			bool found = false;
			double ldist = 0.0;
			Vector2 closestp = null;
			
			foreach (Poly2Ex poly in polyList)
			{	
				foreach (Poly2 part in poly.Contours)
				{	
					foreach (Vector2 p in part.Points)
					{
						double dist = point.GetDistanceTo(p);
						
						if (distance >= dist)
						{
							// The first hit sets the running best and skips the comparison, since
							// the initial ldist of 0.0 could not be beaten.
							if (!found)
							{
								ldist = dist;
								closestp = p;
								found = true;
							
								continue;
							}
							
							if (dist < ldist)
							{
								ldist = dist;
								closestp = p;
							}
						}
					}
				}
			}
			
			if (found)
			{
				// we do not return immediatly
				// to assure uniform coding
				if (snapPoint != null)
				{
					snapPoint.CopyValuesFrom(closestp);
				}
				
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Finds the nearest foot of a perpendicular from point onto any contour edge, counting
		/// only feet that lie on the segment and within distance. For a closed contour whose last
		/// point differs from its first, the closing edge is tested too.
		/// </summary>
		public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance)
		{
			bool found = false;
			double ldist = 0.0;
			Vector2 closestp = null;
			Line2 lineSnap = null;
			
			foreach (Poly2Ex poly in polyList)
			{	
				foreach (Poly2 part in poly.Contours)
				{	
					for (int i = 1; i < part.PointCount; i++)
					{
						Line2 line = new Line2(part.Points[i - 1], part.Points[i]);
						
						// Edges shorter than 1e-05 are skipped, since a near-zero segment gives no
						// usable perpendicular.
						if (line.Length < 1e-05)
						{
							continue;
						}
						
						Vector2 p = line.PerpendicularPoint(point);
						
						if (line.OnLineSegment(p))
						{
							double dist = point.GetDistanceTo(p);
							
							if (distance >= dist)
							{
								if (!found)
								{
									ldist = dist;
									closestp = p;
									lineSnap = line;
									found = true;
								
									continue;
								}
								
								// Only a strictly smaller distance replaces the best, so among
								// equal distances the edge met first wins.
								if (ldist > dist)
								{
									ldist = dist;
									closestp = p;
									lineSnap = line;
								}
							}
						}
					}
				
					if (part.Closed && !Vector2.NearEqual(part.Points[part.PointCount - 1], part.Points[0]))
					{
						Line2 line = new Line2(part.Points[part.PointCount - 1], part.Points[0]);
						Vector2 p = line.PerpendicularPoint(point);
						
						if (line.OnLineSegment(p))
						{
							double dist = point.GetDistanceTo(p);
							
							if (distance >= dist)
							{
								if (!found)
								{
									ldist = dist;
									closestp = p;
									lineSnap = line;
									found = true;
								
									continue;
								}
								
								if (ldist > dist)
								{
									ldist = dist;
									closestp = p;
									lineSnap = line;
								}
							}
						}
					}
				}
			}
			
			if (found)
			{				
				// we do not return immediately
				// to assure uniform coding
				
				if (snapPoint != null)
				{
					snapPoint.CopyValuesFrom(closestp);
				}
				
				// The end points of the winning edge are written into the caller's snapLine.
				if (snapLine != null)
				{
					lineSnap.CopyValuesTo(snapLine);
				}
				
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Selection by point is an edge snap: on a hit, distance is lowered to the distance from
		/// point to the snapped foot, so the caller can compare objects by it.
		/// </summary>
		public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance)
		{ 
			// Scratch outputs for SnapToLine; only the point is read afterward.
			Line2 line = new Line2();
			Vector2 p = new Vector2();
			double dist = distance;
			
			if (this.SnapToLine(viewMap, point, line, p, dist))
			{
				distance = point.GetDistanceTo(p);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Always reports no hit for a rectangle, whatever its size.
		/// </summary>
		public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance)
		{
			return false;
		}

		public override object Clone()
		{
			return new V2DPolyList(this);
		}
		
	    public override void Transform(Matrix4 matrix)
        {
			// The box is rebuilt from the moved outlines, as at construction.
			boundingBox = new V2DBoundingBox();
			foreach (Poly2Ex poly in polyList)
			{
				poly.Transform(matrix);
				foreach (Vector2 p in poly.Contours[0].Points)
				{
					boundingBox.Add(p);
				}
			}
			
			// The cached drawing rect was built from the old box, so it is rebuilt on the next
			// GetDrawingRect call.
			lastDrawingRect = null;
			
		}
		
		/// <summary>
		/// Writes the base data first, then the four keys that the protected constructor reads
		/// back.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("PolyList",		polyList);
            info.AddValue("FillProperties",	fillProperties);
            info.AddValue("LineProperties",	lineProperties);
            info.AddValue("BoundingBox",	boundingBox);
        }

        /// <summary>
        /// The getter and setter use the same object that the drawing code and GetDrawingRect read
        /// for colors and width.
        /// </summary>
        public override LineProperties LineProps
        {
            get 
            {
                return lineProperties;
            }
            set
            {
                lineProperties = value;
            }
        }

        public override FillProperties FillProps
        {
            get 
            {
                return fillProperties;
            }
            set
            {
                fillProperties = value;
            }
        }
		
		#endregion
		
		/// <summary>
		/// Fills each polygon as one GraphicsPath, then strokes every contour with a pen scaled by
		/// the view map. The fill runs before the outline, so the lines stay on top.
		/// </summary>
		protected virtual void Draw(ViewMap2D viewMap, Graphics graphics, Color fillColor, Color lineColor)
		{
			Brush fillBrush = fillProperties.CreateBrush(Rectangle.Empty, fillColor);

			if (fillBrush != null)
			{
				try 
				{
					foreach (Poly2Ex poly in polyList)
					{
						//	We prefer GraphicsPath because it handles inner contours correctly
						//	without additional programming
						GraphicsPath path = new GraphicsPath();
						
						// Device points of every filled contour, used only to size a transformable
						// brush.
						List<Point> fillPointList = new List<Point>();
						
						foreach (Poly2 part in poly.Contours)
						{
							// Only closed contours with three or more points join the fill path;
							// open or degenerate contours are outlined but not filled.
							if (part.Closed && part.PointCount > 2)
							{
								Point[] points = new Point[part.PointCount];
								
								for (int i = 0; i < part.PointCount; i++)
								{
									points[i] = viewMap.ViewManCtoDC(part.Points[i]);
								}
								
								path.AddPolygon(points);
								
								//	Accumulate all points for bounds computation
									
								fillPointList.AddRange(points);
							}
						}
								
						// The brush was created with an empty rectangle, so a transformable brush
						// is fitted to this polygon's device bounds before filling.
						if (this.fillProperties.IsTransformableBrush(fillBrush))
						{
							Rectangle fillBounds = DrawUtil.ComputeBounds(fillPointList.ToArray());
							this.fillProperties.TransformBrush(fillBrush, fillBounds);
						}

						graphics.FillPath(fillBrush, path);
						path.Dispose();
					}
				}
				finally
				{
					fillBrush.Dispose();
				}
			}	
						
			// If CreateScaledPen gives null, no outline is drawn.
			Pen linePen = viewMap.CreateScaledPen(lineProperties, graphics, lineColor);
			
			if (linePen != null)
			{
				try
				{
					foreach (Poly2Ex poly in polyList)
					{
						foreach (Poly2 part in poly.Contours)
						{
							Point[] lineP = new System.Drawing.Point[part.PointCount];
							
							for (int i = 0; i < part.PointCount; i++)
							{
								lineP[i] = viewMap.ViewManCtoDC(part.Points[i]);
							}
							
							// DrawPolygon adds the closing edge for closed contours; open contours
							// are drawn as a chain of lines.
							if (part.Closed)
							{
								graphics.DrawPolygon(linePen, lineP);
		                    }
							else						
							{
			                    graphics.DrawLines(linePen, lineP);
							}
						}
					}
				}
				finally
				{
					linePen.Dispose();
				}
			}
		}
		
        /// <summary>
        /// A read-only Poly2ExList
        /// </summary>
        public Poly2ExList PolyList
        {
            // Returns the stored list itself, not a copy, so changes to it show up in drawing and
            // snapping.
            get { return polyList; }
        }
	}
}
