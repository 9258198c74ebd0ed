/*
 * Draws a roof's surfaces as filled polygons in a 2D sketch, giving the surfaces of one chosen
 * section, of a second section, and of all others each their own colour. RefreshRoofSurfaces gets
 * the surface polygons from the roof and fits the world view to their x/y bounding box. It then
 * adds one polygon per surface, coloured by the section its crease belongs to. When WithArrows is
 * set, CreateRoofSectionPoly adds a black marker polygon built from the sections' reference edges.
 * Colours and flags are plain fields read at refresh time, so they must be set before
 * RefreshRoofSurfaces is called.
 */
using System;
using Brivelin.CyGUI.Sketches;
using System.Drawing;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;

namespace FenviVan.MelvaTix.Tools
{
	/// <summary>
	/// Zeichnet die Schnittflächen (rechts und links, Profil des Daches)
	/// </summary>
	public class SketchRoofSurfaces : SketchDynamic
	{
		/// <summary>
		/// When true, a refresh also adds the black marker polygon from CreateRoofSectionPoly.
		/// </summary>
		private bool isWithArrows = false;
		private Color roofSurfaceColor = Color.DarkRed;
		private Color sectionSurfaceColor = Color.Red;
		private Color oppoSectionSurfaceColor = Color.Firebrick;
		private Color lineColor = Color.Black;
		/// <summary>
		/// Only stored through SectionExchanged; RefreshRoofSurfaces takes a parameter of the same
		/// name that hides this field, so the passed value, not this one, decides the swap.
		/// </summary>
		private bool sectionExchanged = false;

		public SketchRoofSurfaces()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Zeichnet die Surfaces einer Roof
		/// </summary>
		/// <param name="roof">Die Roof</param>
		/// <param name="secLeft">Dachfläche 1</param>
		/// <param name="secRight">Gegenüberliegende DachFläche 1</param>
		public void RefreshRoofSurfaces(BaseRoofShape roof, Section secLeft, Section secRight, bool sectionExchanged)
		{
			try
			{
				#region Robustheitseinstellungen
				// Without a left section the method returns at once and the sketch keeps its
				// previous content.
				if (secLeft == null)
					return;
				#endregion Robustheitseinstellungen

				// If this yields null, nothing below runs and the old sketch also stays as it was.
				Poly3List surfacePolys = RennotraUtils.CreateSufacePolys(roof);

				if (surfacePolys != null)
				{
					// Existing primitives are removed before new ones are added, so repeated
					// refreshes do not stack polygons.
					BaseSketch = null;
					Clear(false);

					// Bounds start at ±1e99 so the first point replaces both; only x and y are
					// tracked, so z plays no part in the view.
					Vector2 min = new Vector2(1e+99, 1e+99);
					Vector2 max = new Vector2(-1e+99, -1e+99);

					// Each element is cast to CyRoofSurface; one of another type throws, and the
					// catch below reports it.
					foreach (CyRoofSurface surfacePoly in surfacePolys)
					{
						foreach (Vector3 point in surfacePoly.Points)
						{
							min.x = Util.Min(min.x, point.x);
							min.y = Util.Min(min.y, point.y);
							max.x = Util.Max(max.x, point.x);
							max.y = Util.Max(max.y, point.y);
						}
					}


					// Centre and size of the bounding box; e.g. x from 2 to 10 gives origin x 6
					// and width 8 × 1.1 = 8.8, a 5 % margin on each side.
					double valx = (min.x + max.x) * 0.5;
					double valy = (min.y + max.y) * 0.5;

					WorldOrigin = new Vector2(valx, valy);
					WorldWidth = (max.x - min.x) * 1.1;
					WorldHeight = (max.y - min.y) * 1.1;

					#region alle Dachstücke bis auf die linke und rechte Stirnfläche zeichnen
					foreach (Poly3 poly in surfacePolys)
					{
						CyRoofSurface rf = (CyRoofSurface)poly;
						// With "as", a crease reference that is not a RoofCrease gives null, and
						// the next line then throws into the catch.
						RoofCrease crease = rf.Crease.CreaseDataReference as RoofCrease;
						Section sec = crease.ParentSection as Section;
						// When exchanged, each surface counts as belonging to its section's
						// opposite, so the two highlight colours swap sides; a section without an
						// opposite keeps its own surfaces.
						if (sectionExchanged && sec.OppoSection != null)
							sec = sec.OppoSection;

						// Sections are matched by their BaseObjectReference, not by the Section
						// instance.
						if (sec.BaseObjectReference == secLeft.BaseObjectReference)
						{
							SketchPolygon sketchPoly = new SketchPolygon(this, rf);
							AddPrimitive(sketchPoly);
							sketchPoly.Filling.FillColor = SectionSurfaceColor;
							sketchPoly.Filling.BackColor = SectionSurfaceColor;
							sketchPoly.LineProps.LineColor = lineColor;
						}
						else
						{
							// Set only when there is no right section, in which case every surface
							// outside the left section gets the general roof colour.
							bool drawOtherRoofSurface = false;
							if (secRight != null)
							{
								if (sec.BaseObjectReference == secRight.BaseObjectReference)
								{
									SketchPolygon sketchPoly = new SketchPolygon(this, rf);
									AddPrimitive(sketchPoly);
									sketchPoly.Filling.FillColor = OppoSectionSurfaceColor;
									sketchPoly.Filling.BackColor = OppoSectionSurfaceColor;
									sketchPoly.LineProps.LineColor = lineColor; ;
								}
								else
								{
									SketchPolygon sketchPoly = new SketchPolygon(this, rf);
									AddPrimitive(sketchPoly);
									sketchPoly.Filling.FillColor = RoofSurfaceColor;
									sketchPoly.Filling.BackColor = RoofSurfaceColor;
									sketchPoly.LineProps.LineColor = lineColor;
								}
							}
							else
								drawOtherRoofSurface = true;

							if (drawOtherRoofSurface)
							{
								SketchPolygon sketchPoly = new SketchPolygon(this, rf);
								AddPrimitive(sketchPoly);
								sketchPoly.Filling.FillColor = RoofSurfaceColor;
								sketchPoly.Filling.BackColor = RoofSurfaceColor;
								sketchPoly.LineProps.LineColor = lineColor;
							}
						}
					}
					#endregion alle Dachstücke bis auf die linke und rechte Stirnfläche zeichnen

					#region Dachabschluß hinzufügen
					if (isWithArrows)
					{
						// A null result, e.g. after a caught exception, simply adds no marker.
						Poly3 tmp = CreateRoofSectionPoly(secLeft, secRight);
						if (tmp != null)
						{
							SketchPolygon sketchPoly = new SketchPolygon(this, tmp);
							AddPrimitive(sketchPoly);
							sketchPoly.Filling.FillColor = Color.Black;
							sketchPoly.Filling.BackColor = Color.Black;
						}
					}
					#endregion Dachabschluß hinzufügen
				}
			}
			catch (Exception e)
			{
				// Errors are shown rather than rethrown; polygons added before the failure stay in
				// the sketch.
				Globals.ShowError(e);
			}
		}

		/// <summary>
		/// erzeugt einen 2D-Pfeil als Poly3
		/// </summary>
		public static Poly3 CreateRoofSectionPoly(Section section, Section opposideSection)
		{
			// With an opposite section, the polygon spans the distance from the midpoint of this
			// section's reference edge to its perpendicular foot on the opposite edge; otherwise
			// it is a thin strip off this edge alone.
			try
			{
				#region Initialisierung
				if (section == null)
					return null;

				Line3 line = section.ReferenceEdge;
				#endregion Initialisierung

				if (opposideSection != null)
				{
					Line3 opposideLine = opposideSection.ReferenceEdge;
					Vector3 face = (line.p1 + line.p2) * 0.5;
					// The foot of the perpendicular from the edge midpoint onto the opposite
					// reference edge sets the marker's length.
					Vector3 opposide = opposideLine.PerpendicularPoint(face);

					Matrix34 mat = Matrix34.FromTwoPoints(face, opposide);

					double dist = face.GetDistanceTo(opposide);
					double width = dist / 10;
					double tWidth = width / 2;
					double scale = 1;
					double height = 0.1 * scale;
					if (height <= 0)
						height = 0.01;

					Poly3 poly = new Poly3();
					// Built in local coordinates along x from 0 to dist and then moved by the
					// matrix from face and opposide; e.g. dist 5 gives width 0.5, tWidth 0.25 and
					// points (0.5,0.1), (0.25,0.5), (0,0), (5,0), (4.75,0.5), (4.5,0.1).
					poly.Points.Add(new Vector3(width * scale, height, 0));
					poly.Points.Add(new Vector3(tWidth * scale, width * scale, 0));
					poly.Points.Add(new Vector3(0, 0, 0));
					poly.Points.Add(new Vector3(dist, 0, 0));
					poly.Points.Add(new Vector3(dist - tWidth * scale, width * scale, 0));
					poly.Points.Add(new Vector3(dist - width * scale, height, 0));
					poly.Closed = true;
					poly.Transform(new Matrix4(mat));

					return poly;
				}
				else
				{
					Vector3 face = (line.p1 + line.p2) * 0.5;
					// Without an opposite section, the strip runs from the edge midpoint to the
					// midpoint of a parallel at offset 1.5.
					Line3 l2 = line.CreateParallel(1.5);
					Vector3 opposide = (l2.p1 + l2.p2) * 0.5;

					Line3 mline = new Line3(face, opposide);

					Line3 ml1 = mline.CreateParallel(0.02);
					Line3 ml2 = mline.CreateParallel(-0.02);

					Poly3 poly = new Poly3();
					// Offsets of ±0.02 give a strip 0.04 wide; taking ml2 in reverse order keeps
					// the outline from crossing itself.
					poly.Points.Add(ml1.p1);
					poly.Points.Add(ml1.p2);
					poly.Points.Add(ml2.p2);
					poly.Points.Add(ml2.p1);
					poly.Closed = true;
					return poly;
				}
			}
			catch (Exception e)
			{
				// Only the stack trace is logged and null is returned, so callers must handle
				// null.
				Brivelin.PrilaZo.Logging.Log(null, e.StackTrace, Brivelin.PrilaZo.LoggingType.Errors);
				return null;
			}
		}

		#region Properties
		public bool WithArrows
		{
			get { return isWithArrows; }
			set { isWithArrows = value; }
		}

		public Color RoofSurfaceColor
		{
			get { return roofSurfaceColor; }
			set { roofSurfaceColor = value; }
		}

		public Color SectionSurfaceColor
		{
			get { return sectionSurfaceColor; }
			set { sectionSurfaceColor = value; }
		}

		public Color OppoSectionSurfaceColor
		{
			get { return oppoSectionSurfaceColor; }
			set { oppoSectionSurfaceColor = value; }
		}

		public Color RoofLineColor
		{
			get { return lineColor; }
			set { lineColor = value; }
		}

		public bool SectionExchanged
		{
			get { return sectionExchanged; }
			set { sectionExchanged = value; }
		}
		#endregion Properties

		#region Methods
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(200, 200);
			this.Size = new System.Drawing.Size(200, 200);
			this.VirtualSize = new System.Drawing.Size(200, 200);
			this.WorldHeight = 100D;
			this.WorldWidth = 100D;
			this.ResumeLayout(false);
		}
		#endregion Methods
	}
}
