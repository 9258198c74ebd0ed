/*
 * Builds a 2D preview of a roof cross-section pair, a left section and a mirrored right section,
 * by adding filled polygons, lines and measures to a View2DPreviewCrtl. CreateSectionPair drives
 * the work in order: it clears the preview, stores the crease indices to highlight, and may build
 * a parent-roof manager for a dormer. It then runs CalcProfiles to compute crease widths, purlins,
 * battens and eaves heights, and draws everything. DrawSection draws one section's tie pieces,
 * ridge purlin, crease layers, edge profile, eaves cap and walls. Every shape ends in DrawObject
 * with one of the priority constants, and CreateConstMeasure adds the measure lines last.
 */
using System;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyRoof;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;

using FenviVan.MelvaTix.DortaRo.V2D;

using PreviewDrawing;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview
{
	/// <summary>
	/// Stellt das Darstellen vom Dachscnitt Pair dar.
	/// </summary>
	public class ProfileDrawManager
	{
		/// <summary>
		/// Vertical gap used two ways: as the ceiling height in DrawCeiling calls, and as the drop
		/// of the masonry strip below ground in DrawJampSillWall. The copy constructor carries it
		/// over.
		/// </summary>
		private double _wallDrawOff = 0.2;
		/// <summary>
		/// Each constant is passed to the preview as the drawing priority for one kind of element.
		/// Ceilings and walls use the low values, purlins and tie pieces the middle ones, and
		/// measure lines, axes and drills use 20, the largest.
		/// </summary>
		private const int cPriCeiling = 8;
		private const int cPriWall = 9;
		private const int cPriCeilingText = 10;
		private const int cPriLayer = 11;
		private const int cPriPFiller = 12;
		private const int cPriPurlin = 13;
		private const int cPriPWall = 14;
		private const int cPriMeasure = 20;
		/// <summary>
		/// A value of -1 means no crease is highlighted. CreateSectionPair sets both fields.
		/// DrawSection reads the left index for the unmirrored section and the right index for the
		/// mirrored one.
		/// </summary>
		private int _LeftHighlightCreaseIndex = -1;
		private int _RightHighlightCreaseIndex = -1;

		
		/// <summary>
		/// In the single-section branch of CalcProfiles, this flag only matters when the section
		/// has AutoSectionWidth. When it is true, the last crease's width is taken from the roof
		/// surfaces via GetDormerSectionWidth.
		/// </summary>
		private bool _GetHipProfileWidthFromSurface = true;
		/// <summary>
		/// These three flags are read only by CreateConstMeasure. They decide whether the
		/// eaves-height measures, the ground line over the ceiling width and the per-section
		/// profile lines are drawn.
		/// </summary>
		private bool _WithMeasureEavesHeight = false;
		private bool _WithGroundMeasureLine = false;
		private bool _WithProfileMeasureLine = false;
		
		/// <summary>
		/// Used as the fill colour of every crease layer that DrawSection draws, highlighted or
		/// not. It is exposed as CreaseColor.
		/// </summary>
		private Color _screenColor = Color.WhiteSmoke;

		/// <summary>
		/// Target of every Add call in this class. It must be set through PreView before
		/// CreateSectionPair runs, otherwise each draw call throws inside its try block and the
		/// error is only logged.
		/// </summary>
		private View2DPreviewCrtl _drawArea = null;

        public View2DPreviewCrtl PreView
        {
          get { return _drawArea; }
          set { _drawArea = value; }
        }
		/// <summary>
		/// When true, DrawSectionPair shifts section 1 by DormerOffsetX instead of drawing a
		/// ceiling, gable walls are drawn transparent, and the masonry strip is skipped.
		/// CreateParentRoofSection also only builds a parent manager in this case.
		/// </summary>
		bool _createDormerSectionPair = false;
		Vector2 _dormerOffset;
		/// <summary>
		/// When true, IsFromShape reports no change and DrawSection draws the ridge purlin of each
		/// section. CalcProfiles also recomputes the left ridge purlin with true and recomputes its
		/// straps.
		/// </summary>
		bool _setStandards = false;

		public bool SetStandards
		{
			get
			{
				return _setStandards;
			}
			set
			{
				_setStandards = value;
			}
		}

		public bool GetHipProfileWidthFromSurface
		{
			get
			{
				return _GetHipProfileWidthFromSurface;
			}
			set
			{
				_GetHipProfileWidthFromSurface = value;
			}
		}

		public bool WithMeasureEavesHeight
		{
			get
			{
				return _WithMeasureEavesHeight;
			}
			set
			{
				_WithMeasureEavesHeight = value;
			}
		}

		public bool WithGroundMeasureLine
		{
			get
			{
				return _WithGroundMeasureLine;
			}
			set
			{
				_WithGroundMeasureLine = value;
			}
		}

		public bool WithProfileMeasureLine
		{
			get
			{
				return _WithProfileMeasureLine;
			}
			set
			{
				_WithProfileMeasureLine = value;
			}
		}

		/// <summary>
		/// Gets and sets the fill colour shared by all crease layers, not only the highlighted one.
		/// </summary>
		public Color CreaseColor
		{
			get
			{
				return _screenColor;
			}
			set
			{
				_screenColor = value;
			}
		}

		private bool _checkProfileChange = false;
		/// <summary>
		/// _baseSection1 is the left, unmirrored side and _baseSection2 the right, mirrored side.
		/// Either may be null when only one side exists, although DrawSectionPair and the dormer
		/// code dereference _baseSection1.
		/// </summary>
		private Section _baseSection1;
		private Section _baseSection2;
		/// <summary>
		/// The main-roof section behind a dormer. It is the source of DormerOffsetX and of the
		/// parent manager built in CreateParentRoofSection.
		/// </summary>
		private Section _parentSection;
		/// <summary>
		/// _baseRoof is the roof that IsFromShape and GetDormerSectionWidth query. In the copy
		/// constructor it becomes a deep clone of _backRefRoof, which keeps the shared reference to
		/// the source roof.
		/// </summary>
		private BaseRoofShape _baseRoof;
		private BaseRoofShape _backRefRoof;
		/// <summary>
		/// CalcProfiles first sets this to true. Only the single-section branch then replaces it
		/// with the result of IsFromShape.
		/// </summary>
		private bool _profileChanged = false;


		/// <summary>
		/// Konstruktor.
		/// </summary>
		public ProfileDrawManager()
		{
		}
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="secLeft">Dachprofileinstellungen für links.</param>
		/// <param name="secRight">Dachprofileinstellungen für rechts.</param>
		public ProfileDrawManager(Section secLeft, Section secRight)
		{
 			// Only stores the two references. Unlike the three-argument constructor, it neither
 			// initialises the sections against each other nor sets their Mirroring flags.
 			_baseSection1 = secLeft;
			_baseSection2 = secRight;
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="secLeft">Dachprofileinstellungen für links.</param>
		/// <param name="secRight">Dachprofileinstellungen für rechts.</param>
		/// <param name="roof">Dachreferenz</param>
		public ProfileDrawManager(Section secLeft, Section secRight, BaseRoofShape roof)
		{
 			// The same roof reference is stored both as the roof to query and as the back
 			// reference. The dormer flag and offset are reset here.
 			_baseSection1 = secLeft;
			_baseSection2 = secRight;
			_createDormerSectionPair = false;
			_dormerOffset = new Vector2();
			_baseRoof = roof;
			_backRefRoof = roof;
			// Each present section is initialised with the other one as argument, which may be
			// null. The left side is marked unmirrored and the right side mirrored, and every
			// later draw passes that flag to the horizontal mirroring helper.
			if (secLeft != null)
			{
				secLeft.Init(secRight);
				secLeft.Mirroring = false;
			}
			if (secRight != null)
			{
				secRight.Init(secLeft);
				secRight.Mirroring = true;
			}
		}

		/// <summary>
		/// Kopiert den Schnitt.
		/// </summary>
		/// <param name="source"></param>
		public ProfileDrawManager(ProfileDrawManager source)
		{
			// The sections are cloned through a cast to RoofSection. A section of another type
			// makes the cast yield null, and the Clone call then throws out of the constructor.
			if (source._baseSection1 != null)
				_baseSection1 = (source._baseSection1 as RoofSection).Clone() as Section;
			if (source._baseSection2 != null)
				_baseSection2 = (source._baseSection2 as RoofSection).Clone() as Section;
			
			// The back reference stays shared, while _baseRoof becomes a clone with its children.
			// GetSectionGuidsFromClonedRoof is then called with the original roof, both cloned
			// sections and the clone.
			_backRefRoof = source._backRefRoof;
			if (_backRefRoof != null)
			{
				_baseRoof = _backRefRoof.CloneWithChildren(null, true, null, true) as BaseRoofShape;
				BaseRoofShape.GetSectionGuidsFromClonedRoof(_backRefRoof, _baseSection1, _baseSection2, _baseRoof);
			}
			
			if (source._parentSection != null)
				_parentSection = (source._parentSection as RoofSection).Clone() as Section;
			
			_createDormerSectionPair = source._createDormerSectionPair;
			// The clones are linked to each other as opposite sections only when both exist.
			if (_baseSection1 != null && _baseSection2 != null)
			{
				_baseSection1.OppoSection = _baseSection2;
				_baseSection2.OppoSection = _baseSection1;
			}

			// The preview control, the measure flags, the crease colour and the highlight indices
			// are not copied, so they keep their field defaults.
			_wallDrawOff = source._wallDrawOff;
			_dormerOffset = source._dormerOffset != null ? source._dormerOffset.Clone() as Vector2 : null;
			_setStandards = source._setStandards;
			_checkProfileChange = source._checkProfileChange;
			_GetHipProfileWidthFromSurface = source._GetHipProfileWidthFromSurface;
		}
		
		/// <summary>
		/// Shorthand for a solid-bordered polygon with the default border width of 0.25.
		/// </summary>
		private void DrawObjectPoly(Poly2 poly, Color col, bool transparent, int drawingPriority)
		{
			DrawObject(poly, col, 0.25f, PenStyle.Solid, transparent, drawingPriority);
		}

		private void DrawObjectPoly(Poly2 poly, Color col, float BorderWidth, bool transparent, int drawingPriority)
		{
			DrawObject(poly, col, BorderWidth, PenStyle.Solid, transparent, drawingPriority);
		}
		
		/// <summary>
		/// A null polygon is ignored. With transparent set, the fill keeps its RGB but gets alpha
		/// 110, and the border becomes black with alpha 120; for example, transparent Orange
		/// becomes ARGB(110, 255, 165, 0). Otherwise the fill is opaque with a solid black border.
		/// Exceptions are logged with their stack trace, so one failed shape does not stop the rest
		/// of the drawing.
		/// </summary>
		protected virtual void DrawObject(Poly2 poly, Color col, float BorderWidth, PenStyle penStyle, bool transparent, int drawingPriority)
		{
			try
			{
				if (poly == null)
					return;
				Color borderColor = Color.Black;
				if (transparent)
				{
					col = Color.FromArgb(110, col.R, col.G, col.B);
					borderColor = Color.FromArgb(120, 0, 0, 0);
				}
				LineProperties lineProperties = new LineProperties(LineStyle.Solid, BorderWidth, borderColor);
				FillProperties fProps = new FillProperties(FillStyle.Solid, col);
				_drawArea.AddPoly(poly, drawingPriority, Filled2DType.SolidFill2D, lineProperties, fProps);
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Draws only the segment from the first to the second point, as a dashed line in the given
		/// colour. A polygon with fewer than two points throws inside the try block and is only
		/// logged.
		/// </summary>
		private void DrawObjectLine(Poly2 poly, Color col, float BorderWidth, bool transparent)
		{
			try
			{
				LineProperties lineProperties = new LineProperties(LineStyle.Solid, BorderWidth, col);
				lineProperties.PenStyle = PenStyle.Dash;
				Line2 l2 = new Line2(poly.Points[0], poly.Points[1]);
				_drawArea.AddLine(l2, lineProperties);
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Draws the two diagonals, point 0 to point 2 and point 1 to point 3, as black lines at
		/// measure priority; this needs at least four points. For the rectangle
		/// (0,0),(0,1),(2,1),(2,0), the diagonals cross at (1, 0.5). Polygons whose area is below
		/// 0.00001 get no diagonals.
		/// </summary>
		private void DrawObjectAxisPoly(Poly2 poly, bool transparent)
		{
			if (Util.Abs(poly.Area) < 0.00001)
				return;
			Poly2 poly1 = new Poly2();
			poly1.Points.Add(new Vector2(poly.Points[0]));
			poly1.Points.Add(new Vector2(poly.Points[2]));
			DrawObjectPoly(poly1, Color.Black, transparent, cPriMeasure);
			poly1 = new Poly2();
			poly1.Points.Add(new Vector2(poly.Points[1]));
			poly1.Points.Add(new Vector2(poly.Points[3]));
			DrawObjectPoly(poly1, Color.Black, transparent, cPriMeasure);
		}

		/// <summary>
		/// Zeichnet die Giebelwand mit ihren Maßlinien.
		/// </summary>
		/// <param name="sec">Der Dachabschnitt.</param>
		private void DrawJampMeasure(Section sec)
		{
			// The wall is a rectangle JambWallDistance wide and a fixed 4 high, standing on y = 0.
			// It is drawn before the early return, so it appears for every caller.
			double wallDistance = sec.JampSillProps.JambWallDistance;
			double wallHeight = 4;
			Poly2 wallPoly = new Poly2();
			wallPoly.Points.Add(new Vector2(0, 0));
			wallPoly.Points.Add(new Vector2(0, wallHeight));
			wallPoly.Points.Add(new Vector2(wallDistance, wallHeight));
			wallPoly.Points.Add(new Vector2(wallDistance, 0));
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, wallPoly);
			DrawObjectPoly(wallPoly, Color.LightGray, false, cPriCeilingText);

			// The guide lines and marks are added only for a section with exactly one crease and
			// no opposite section.
			if (sec.RoofCreases.Count != 1 || sec.OppoSection != null)
				return;

			Crease crease = sec.RoofCreases[0] as Crease;
			double layerDistance = crease.LayerDistance;
			double projection = (crease as RoofCrease).Projection;
			// The guide lines start at LayerDistance minus Projection and run 3 long, at heights 4
			// and 0.5. For example, LayerDistance 0.3 and Projection 0.1 give lines from x = 0.2
			// to x = 3.2.
			Vector2 topLeft = new Vector2(layerDistance - projection, 4);
			Vector2 bottomLeft = new Vector2(layerDistance - projection, 0.5);
			Vector2 bottomRight = new Vector2(3 + (layerDistance - projection), 0.5);
			Vector2 topRight = new Vector2(3 + (layerDistance - projection), 4);

			Poly2 topLine = new Poly2();
			topLine.Points.Add(topLeft);
			topLine.Points.Add(topRight);
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, topLine);
			DrawObjectPoly(topLine, Color.LightGray, false, cPriCeilingText);

			Poly2 bottomLine = new Poly2();
			bottomLine.Points.Add(bottomLeft);
			bottomLine.Points.Add(bottomRight);
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, bottomLine);
			DrawObjectPoly(bottomLine, Color.LightGray, false, cPriCeilingText);

			Poly2 topMark = new Poly2();
			Poly2 middleMark = new Poly2();
			Poly2 bottomMark = new Poly2();

			// Each mark is a vertical segment 1 long at the right end of the guide lines, centred
			// on its reference height. The top mark spans 3.5 to 4.5, the middle mark 1.75 to
			// 2.75, and the bottom mark 0 to 1.
			topMark.Points.Add(new Vector2(topRight.x, topRight.y + 0.5));
			topMark.Points.Add(new Vector2(topRight.x, topRight.y - 0.5));
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, topMark);
			DrawObject(topMark, Color.Red, 1f, PenStyle.Dot, false, cPriCeilingText);

			// The middle mark spans 0.5 above and below the midpoint between top and bottom.
			middleMark.Points.Add(new Vector2(topRight.x, bottomRight.y + (topRight.y - bottomRight.y) / 2 + 0.5));
			middleMark.Points.Add(new Vector2(topRight.x, bottomRight.y + (topRight.y - bottomRight.y) / 2 - 0.5));
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, middleMark);
			DrawObject(middleMark, Color.Red, 1f, PenStyle.Dot, false, cPriCeilingText);

			bottomMark.Points.Add(new Vector2(bottomRight.x, bottomRight.y + 0.5));
			bottomMark.Points.Add(new Vector2(bottomRight.x, bottomRight.y - 0.5));
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, bottomMark);
			DrawObject(bottomMark, Color.Red, 1f, PenStyle.Dot, false, cPriCeilingText);
		}
		
		/// <summary>
		/// Erstellt eine Neigungsangabe.
		/// </summary>
		/// <param name="cr"></param>
		protected virtual void CreateCreasePitch(Crease cr, double measureFaktor)
		{
			// Looks up the polygon that the preview already holds for this crease, so the crease
			// must be drawn first; CreateConstMeasure runs after DrawSection in DrawSectionPair. A
			// crease with no polygon is skipped.
			try
			{
				Poly2 crPoly = PreviewDrawingHelper.FindPolygonInPreview(_drawArea, cr);
				if (crPoly == null)
					return;
				// A verge crease uses its first two points as its line, while other creases use
				// the first and last points. A line shorter than 0.00001 is skipped.
				int endIndex = crPoly.Points.Count - 1;
				if (cr.IsVerge) 
					endIndex = 1;
				Vector2 crFirstPoint = crPoly.Points[0];
				Vector2 crEndPoint = crPoly.Points[endIndex];
				Line2 crLine = new Line2(crFirstPoint, crEndPoint);
				if (Util.Abs(crLine.Length) < 0.00001)
					return;

				Vector2 middle = new Vector2(crFirstPoint.x + (crEndPoint.x - crFirstPoint.x) / 2, crFirstPoint.y + (crEndPoint.y - crFirstPoint.y)/2);
				// On the mirrored side the reference line is offset by the rafter height plus 0.2
				// times the factor, otherwise by -0.6 times the factor. The point is then the foot
				// of the perpendicular from the crease midpoint onto that offset line.
				if ((cr.ParentSection as Section).Mirroring)
				{
					crLine = crLine.CreateParallel(cr.Rafter.Height + 0.2 * measureFaktor);
				}
				else
				{
					crLine = crLine.CreateParallel(-0.6 * measureFaktor);
				}
				Vector2 TxtPos = new Vector2(crLine.PerpendicularPoint(middle));
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		protected virtual void CreateConstMeasure(double xOffset)
		{
			try
			{
				// The factor scales all measure offsets with the preview's GraphicsScale; for
				// example, a scale of 40 gives a factor of 2. The three offsets are rows for the
				// crease measures, the profile measures and the ground measure.
				double factor = _drawArea.GraphicsScale / 20;
				double[] RhMeasures = new double[] { - 0.6, - 0.9, - 1.2 };
				
				bool multiCreases = false;
				double ceilingWidth = 0;
				// Both sections being null ends the method with nothing drawn. The ceiling width
				// comes from the left section when it exists.
				if (_baseSection1 != null)
					ceilingWidth = _baseSection1.CeilingWidth;
				else if (_baseSection2 != null)
					ceilingWidth = _baseSection2.CeilingWidth;
				else
					return;

				// multiCreases is set when either section has more than one crease.
				if (_baseSection1 != null)
					multiCreases = _baseSection1.RoofCreases.Count > 1;
				if (_baseSection2 != null)
					multiCreases = multiCreases || _baseSection2.RoofCreases.Count > 1;

				// With at most one crease per side the crease row is not used, so every row moves
				// by +0.3 and the offsets become -0.3, -0.6 and -0.9.
				if (!multiCreases)
				{
					double offset = RhMeasures[0] / 2;
					for (int i = 0; i < RhMeasures.Length; i++)
						RhMeasures[i] -= offset;
				}

				// The ground line spans the whole ceiling width from xOffset and sits on the
				// outermost row.
				if (_WithGroundMeasureLine && _baseSection1 != null)
				{
					Line2 groundMeasureLine1 = new Line2(new Vector2(xOffset, 0), new Vector2(ceilingWidth + xOffset, 0));
					PreviewDrawingHelper.DrawMeasureLength(_drawArea, groundMeasureLine1, RhMeasures[2] * factor, false, _baseSection1.Tag as CyGUI.Base.CyUserDialogPage);
				}
				
				#region links
				if (_baseSection1 != null)
				{
					// The eaves-cap crease receives a pitch annotation as well as the regular
					// creases.
					CreateCreasePitch(_baseSection1.EavesCapCrease, factor);
					if (_WithProfileMeasureLine)
					{
						Line2 ProfileMeasureLine1 = new Line2(new Vector2(xOffset, 0), new Vector2(_baseSection1.SectionWidth + xOffset, 0));
						PreviewDrawingHelper.DrawMeasureLength(_drawArea, ProfileMeasureLine1, RhMeasures[1] * factor, false, _baseSection1.Tag as CyGUI.Base.CyUserDialogPage);
					}

					// Crease widths accumulate left to right, so each crease measure starts where
					// the previous one ended. With widths 2 and 1.5 and xOffset 0, the measures
					// cover [0, 2] and [2, 3.5].
					double helpCreaseOff = 0;
					foreach (RoofCrease cr in _baseSection1.RoofCreases)
					{
						Crease crease1 = (cr as Crease);
						if (multiCreases)
						{
							Line2 creaseLine1 = new Line2(new Vector2(xOffset + helpCreaseOff, 0), new Vector2(xOffset + helpCreaseOff + crease1.SectionWidth, 0));
							PreviewDrawingHelper.DrawMeasureLength(_drawArea, creaseLine1, RhMeasures[0] * factor, false, crease1.Tag as CyGUI.Base.CyUserDialogPage);
							helpCreaseOff += crease1.SectionWidth;
						}
						if (crease1 != null)
							CreateCreasePitch(crease1, factor);
					}
					// The eaves height is measured only when the first crease is not a verge. It
					// is placed 0.5 beyond the overhang on the outer side, and any exception, such
					// as from an empty crease list, is swallowed.
					if (_WithMeasureEavesHeight)
					{
						try
						{
							if (_baseSection1.RoofCreases[0].IsVerge == false)
							{
								double x = -_baseSection1.RoofCreases[0].Overhang - 0.5;
								double y = _baseSection1.RoofCreases[0].Height;
								PreviewDrawingHelper.DrawMeasureHeight(_drawArea, new Vector2(x, y), 0.25, true, false,eMoveDirection.Left );
							}
						}
						catch{}
					}
				}
				#endregion links

				#region rechts
				if (_baseSection2 != null)
				{
					CreateCreasePitch(_baseSection2.EavesCapCrease, factor);
					if (_WithProfileMeasureLine)
					{
						// The right profile line ends at CeilingWidth and reaches back by
						// SectionWidth. Unlike the left side, xOffset is not added here.
						Line2 ProfileMeasureLine2 = new Line2(new Vector2(_baseSection2.CeilingWidth - _baseSection2.SectionWidth, 0), new Vector2(_baseSection2.CeilingWidth, 0));
						PreviewDrawingHelper.DrawMeasureLength(_drawArea, ProfileMeasureLine2, RhMeasures[1] * factor, false, _baseSection2.Tag as CyGUI.Base.CyUserDialogPage);
					}
					// The right creases are measured from the right edge leftwards. With
					// CeilingWidth 8 and widths 2 and 1.5, the measures cover [6, 8] and [4.5, 6].
					// The start is CeilingWidth only when a left section exists, and 0 otherwise.
					double helpCreaseOff = 0;
					if (_baseSection1 != null)
						helpCreaseOff = _baseSection2.CeilingWidth;
					foreach (RoofCrease cr in _baseSection2.RoofCreases)
					{
						Crease crease2 = (cr as Crease);
						if (multiCreases)
						{
							Line2 creaseLine2 = new Line2(new Vector2(helpCreaseOff - crease2.SectionWidth, 0), new Vector2(helpCreaseOff, 0));
							PreviewDrawingHelper.DrawMeasureLength(_drawArea, creaseLine2, RhMeasures[0] * factor, false, crease2.Tag as CyGUI.Base.CyUserDialogPage);
							helpCreaseOff -= crease2.SectionWidth;
						}
						if (crease2 != null)
							CreateCreasePitch(crease2, factor);
					}
					if (_WithMeasureEavesHeight)
					{
						try
						{
							if (_baseSection2.RoofCreases[0].IsVerge == false)
							{
								// The height mark sits 0.5 beyond the right overhang, measured
								// from the ceiling's right end plus xOffset.
								double x = ceilingWidth + xOffset + _baseSection2.RoofCreases[0].Overhang + 0.5;
								double y = _baseSection2.RoofCreases[0].Height;
								PreviewDrawingHelper.DrawMeasureHeight(_drawArea, new Vector2(x, y), 0.25, true, false, eMoveDirection.Right);
							}
						}
						catch{}
					}
				}
				#endregion rechts
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Zeigt die First-Verbinder an.
		/// </summary>
		/// <param name="sec"></param>
		/// <param name="transparent"></param>
		private void DrawRidgeStrap(Section sec, bool transparent)
		{
			// Nothing is drawn unless the ridge straps are to be created and the ridge purlin
			// exists to be created.
			if (sec == null || sec.RidgeStraps.Create == false || sec.RidgePurlin.ToCreate == false)
				return;
			Poly2 tiePieceRidgePoly = sec.RidgeStraps.CreateTiePiecePoly(0, false, null, null, null);
			if (tiePieceRidgePoly == null)
				return;
			PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, tiePieceRidgePoly);
      tiePieceRidgePoly.Points[0].Tag = null; // Since a Tag of true is possible
      tiePieceRidgePoly.Points[1].Tag = null;
			// For Inside and Middle locations, only the intersection of the strap with the last
			// crease's ridge purlin polygon is drawn, and only its first contour. Other locations
			// draw the whole mirrored strap.
			if (sec.RidgeStraps.Location == eTiePieceLocation.Inside || sec.RidgeStraps.Location == eTiePieceLocation.Middle)
			{
        TemplatePurlin crPurlin = null;
        Poly2Ex crPurlinPoly = null;
        Poly2Ex csgResult2 = null;
        Poly2 csgContour2 = null;
        Crease crease = sec.LastCrease;
        crPurlin = (sec as RoofSection).RidgePurlin;
        Poly2 crPurlinPoly0 = crease.GetPurlinPoly(crPurlin, crease, true);
        crPurlinPoly = new Poly2Ex(crPurlinPoly0);
        csgResult2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, new Poly2Ex(tiePieceRidgePoly), new Poly2Ex(crPurlinPoly)));
        csgContour2 = new Poly2(csgResult2.Contours[0]);
        DrawObjectPoly(csgContour2, Color.Gold, transparent, cPriPFiller);
			}
			else
			{	
				DrawObjectPoly(tiePieceRidgePoly, Color.Gold, transparent, cPriPFiller);
			}
		}

		/// <summary>
		/// Uses the same conditions as DrawRidgeStrap, with added null checks. The unclipped strap
		/// is drawn through the overridable DrawTiePiece, opaque, and exceptions are logged rather
		/// than passed on.
		/// </summary>
		private void DrawRidgeStrapOld(Section sec)
		{
			try
			{
				if (sec != null && sec.RidgePurlin != null && sec.RidgeStraps != null && sec.RidgeStraps.Create && sec.RidgePurlin.ToCreate)
				{
          var tiePiecePoly = sec.RidgeStraps.CreateTiePiecePoly(0, false, null, null, null);
	        PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, tiePiecePoly);
	        DrawTiePiece(tiePiecePoly, false, sec.RidgeStraps);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

    /// <summary>
    /// Zeigt die Verbinder der überdeckten Sparren an.
    /// </summary>
    /// <param name="sec"></param>
    private void DrawTieRafter(Section sec)
    {
      // Only verge creases with a tie-piece list are drawn. The drill lists passed in are fresh
      // and discarded, so only the tie pieces themselves appear, opaque.
      if (sec == null)
        return;

      foreach (Crease crease in sec.RoofCreases)
      {
        if (crease.IsVerge && crease.TiePieces != null)
        {
          foreach (TiePiece tp in crease.TiePieces)
          {
            Poly2 tiePiecePoly = tp.CreateTiePiecePoly(sec.MirrorPosition, sec.Mirroring, new Poly2List(), new Poly2List(), new Poly2List());
            DrawTiePiece(tiePiecePoly, false, tp);
          }
        }
      }
    }

    /// <summary>
    /// DrawTiePieceCrease
    /// </summary>
    /// <param name="sec"></param>
    /// <param name="transparent"></param>
    private void DrawTieRaftersCrease(Section sec, bool transparent)
    {
      // Runs the detailed overload for each verge crease and discards its out values.
      if (sec == null)
        return;
      foreach (Crease crease in sec.RoofCreases)
      {
        if (crease.IsVerge)
        {
          Poly2 tiePiecePoly;
          Poly2List tiePiecePolys;
          Poly2List drillRafterPolys;
          Poly2List drillPurlinPolys;
          DrawTieRaftersCrease(sec, transparent, crease, out tiePiecePoly, out tiePiecePolys, out drillRafterPolys, out drillPurlinPolys);
        }
      }
    }

    /// <summary>
    /// DrawTiePieceCrease
    /// </summary>
    /// <param name="sec"></param>
    /// <param name="transparent"></param>
    /// <param name="crease"></param>
    private void DrawTieRaftersCrease(Section sec, bool transparent, Crease crease, out Poly2 tiePiecePoly, out Poly2List tiePiecePolys, out Poly2List drillRafterPolys, out Poly2List drillPurlinPolys)
    {
      // The outs start as null and, after the loop, hold the values of the last tie piece. A
      // crease with no tie pieces leaves all four as null.
      tiePiecePoly = null;
      tiePiecePolys = null;
      drillRafterPolys = null;
      drillPurlinPolys = null;    
      foreach (TiePiece tp in crease.TiePieces)
      {
        // New lists for each tie piece keep one piece's drill polygons from being drawn again with
        // the next piece.
        tiePiecePolys = new Poly2List();
        drillRafterPolys = new Poly2List();
        drillPurlinPolys = new Poly2List();

        tiePiecePoly = tp.CreateTiePiecePoly(sec.MirrorPosition, sec.Mirroring, tiePiecePolys, drillRafterPolys, drillPurlinPolys);

        // Inside and Middle clip only when PurlinIndex > -1.
        if ((tp.Location == eTiePieceLocation.Inside || tp.Location == eTiePieceLocation.Middle) && tp.PurlinIndex > -1)
        {
          TemplatePurlin crPurlin = null;
          TemplatePurlin crPurlin2 = null;
          Poly2Ex crPurlinPoly = null;
          Poly2Ex csgResult2 = null;
          Poly2 csgContour2 = null;
          Poly2 crPurlinPoly0;
          int opCrIndex;
          int opPuIndex;
          Crease opCr;
          Poly2 crPurlin2Poly;

          crPurlin = crease.Purlins[tp.PurlinIndex];
          crPurlinPoly0 = crease.GetPurlinPoly(crPurlin, crease, false);
          PreviewDrawingHelper.MirroringHor((crease.ParentSection as Section).Mirroring, (crease.ParentSection as Section).MirrorPosition, crPurlinPoly0);
          crPurlinPoly = new Poly2Ex(crPurlinPoly0);
          csgResult2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, new Poly2Ex(tiePiecePoly), new Poly2Ex(crPurlinPoly)));
          csgContour2 = new Poly2(csgResult2.Contours[0]);

          opCrIndex = tp.FindOppositeCreaseIndex();
          if (opCrIndex > -1)
          {
            opPuIndex = tp.FindOppositePurlinIndex((sec.OppoSection as Section).RoofCreases[opCrIndex] as Crease);
            if (opPuIndex > -1)
            {
              crPurlin2 = (sec.OppoSection as Section).RoofCreases[opCrIndex].Purlins[opPuIndex];
              opCr = ((sec.OppoSection as Section).RoofCreases[opCrIndex] as Crease);
              crPurlin2Poly = opCr.GetPurlinPoly(crPurlin2, opCr, false);
              PreviewDrawingHelper.MirroringHor((opCr.ParentSection as Section).Mirroring, (opCr.ParentSection as Section).MirrorPosition, crPurlin2Poly);
              crPurlinPoly = new Poly2Ex(crPurlin2Poly);
              csgResult2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, new Poly2Ex(csgContour2), new Poly2Ex(crPurlinPoly)));
              csgContour2 = csgResult2.Contours[0];
            }
          }
          csgContour2.Points[0].Tag = tiePiecePoly.Points[0].Tag; // Since a Tag of true is possible
          csgContour2.Points[1].Tag = tiePiecePoly.Points[1].Tag;
          DrawObjectPoly(csgContour2, Color.Gold, transparent, cPriPFiller); // Im aktuellen Schnitt
        }
        else
        {
          DrawObjectPoly(tiePiecePoly, Color.Gold, transparent, cPriPFiller);
        }
        // Tie-piece and rafter drill polygons go through DrawRafterDrill. Each purlin drill is
        // drawn separately through DrawPurlinDrill.
        DrawRafterDrill(tiePiecePolys, transparent, tp);
        DrawRafterDrill(drillRafterPolys, transparent, tp);
        foreach (Poly2 drillPurlinPoly in drillPurlinPolys)
          DrawPurlinDrill(drillPurlinPoly, transparent, tp);
      }
    }

    /// <summary>
    /// Zeigt die Anschlußhölzer an.
    /// </summary>
    /// <param name="tiePiecePoly">Das Polygon des Anschlußholzes.</param>
    /// <param name="transparent">True, display with transparency.</param>
    /// <param name="tieP">Das Anschlußholz.</param>
    protected virtual void DrawTiePiece(Poly2 tiePiecePoly, bool transparent, TiePiece tieP)
    {
      // Overridable hook, drawn gold at the priority shared with the other tie pieces.
      DrawObjectPoly(tiePiecePoly, Color.Gold, transparent, cPriPFiller);
    }

    /// <summary>
    /// Zeigt die Bohrung an der Pfette an.
    /// </summary>
    /// <param name="purlinDrillPoly">Das Polygon der Bohrung.</param>
    /// <param name="transparent">True, display with transparency.</param>
    /// <param name="tp">Das betreffende Anschlußholz.</param>
    protected virtual void DrawPurlinDrill(Poly2 purlinDrillPoly, bool transparent, TiePiece tp)
    {
      // Drawn black with a border width of 2, at measure priority.
      DrawObjectPoly(purlinDrillPoly, Color.Black, 2.0f, transparent, cPriMeasure);
    }

    /// <summary>
    /// Zeigt die Bohrungen am Sparren an.
    /// </summary>
    /// <param name="rafterDrillPolys">Die Polygone der Bohrungen.</param>
    /// <param name="transparent">True, display with transparency.</param>
    /// <param name="tp">Das betreffende Anschlußholz.</param>
    protected virtual void DrawRafterDrill(Poly2List rafterDrillPolys, bool transparent, TiePiece tp)
    {
      // The first polygon in the list is filled white and all later ones black; for three polygons
      // that gives white, black, black.
      Color color = Color.White;
      foreach (Poly2 DrillRafterPoly in rafterDrillPolys)
      {
        DrawObjectPoly(DrillRafterPoly, color, transparent, cPriMeasure);
        color = Color.Black;
      }
    }

		private void DrawAttic(Section sec, bool transparent) 
		{
			if (sec == null)
				return;

			// The edge profile and its two bolts are drawn only when a projection edge is to be
			// created and the inferior purlin sits at DormerPitch. Edge.Create fills all three
			// polygons and applies the section's mirroring.
			if (sec.Edge.CreateProjectionEdge && sec.InferiorPurlin.LocationType == ePurlinLocationType.DormerPitch)
			{
				Poly2 edgePoly = new Poly2();
				Poly2 edgeBolt1 = new Poly2();
        Poly2 edgeBolt2 = new Poly2();
        sec.Edge.Create(edgePoly, ref edgeBolt1, ref edgeBolt2, sec.Mirroring, sec.MirrorPosition);
        DrawProjectionEdge(edgePoly, transparent, sec.Edge);
        DrawEdgeBolt(edgeBolt1, transparent, sec.Edge);
        DrawEdgeBolt(edgeBolt2, transparent, sec.Edge);
      }
		}

    
    /// <summary>
    /// Zeigt das Attikaprofil an.
    /// </summary>
    /// <param name="edgePoly">Das Polygon des Attikaprofils.</param>
    /// <param name="transparent">True, display with transparency.</param>
    /// <param name="edge">Das Attikaprofil.</param>
    protected virtual void DrawProjectionEdge(Poly2 edgePoly, bool transparent, ProjectionEdge edge)
    {
      DrawObjectPoly(edgePoly, Color.Orange, transparent, cPriLayer);
    }

    /// <summary>
    /// Zeigt die Schraube des Attikaprofil an.
    /// </summary>
    /// <param name="edgeBoltPoly">Das Polygon der Schraube.</param>
    /// <param name="transparent">True, display with transparency.</param>
    /// <param name="edge">Das Attikaprofil.</param>
    protected virtual void DrawEdgeBolt(Poly2 edgeBoltPoly, bool transparent, ProjectionEdge edge)
    {
      DrawObjectPoly(edgeBoltPoly, Color.Black, transparent, cPriMeasure);
    }

		private void DrawRidgePurlin(Section sec, Color col, bool transparent) 
		{
			if (sec == null)
				return;
			// Uses the last crease of the section, so at least one crease is required. The polygon
			// is closed, drawn through the overridable overload, and then given its diagonals.
			if (sec.RidgePurlin.ToCreate == false)
				return;
			TemplatePurlin purlin = sec.RidgePurlin;
			if (purlin.ToCreate == false)
				return;
			Crease crease = sec.RoofCreases[sec.RoofCreases.Count - 1] as Crease;

			Poly2 purlinPoly = new Poly2();
			purlinPoly = crease.GetPurlinPoly(purlin, crease, true);
			purlinPoly.Closed = true;
			DrawRidgePurlin(purlinPoly, col, transparent, purlin);
			DrawObjectAxisPoly(purlinPoly, transparent);
		}

		/// <summary>
		/// Zeichnet die First Pfette.
		/// </summary>
		/// <param name="purlinPoly">Das Pfetten-Polygon.</param>
		/// <param name="col">Farbe der Pfette.</param>
		/// <param name="transparent">Soll die Pfette durchsichtig gezeichnet werden.</param>
		/// <param name="purlin">Die First-Pfette</param>
		protected virtual void DrawRidgePurlin(Poly2 purlinPoly, Color col, bool transparent, TemplatePurlin purlin)
		{
			DrawObjectPoly(purlinPoly, col, transparent, cPriPurlin);
		}
		/// <summary>
		/// Builds and draws every polygon of one crease. Exceptions are logged, so a failing crease
		/// does not stop the others in DrawSection's loop.
		/// </summary>
		private void DrawRoofLayer(Section sec, int creaseIndex, Color col, bool transparent, bool checkMirroring)
		{
			try
			{
				Section curSec = sec as Section;
				if (curSec == null)
					return;
				Crease crease = curSec.RoofCreases[creaseIndex] as Crease;
				Crease backCrease = null;
				Poly2 crPoly = new Poly2();
				Poly2 crSimplePoly = new Poly2();
				Poly2List crPurlinPolys = new Poly2List();
				Poly2List crBattensPolys = new Poly2List();
				Poly2List hallPurlinPolys = new Poly2List();
				Poly2List hpAxisPolys = new Poly2List();
				// A verge crease contributes only its rafter; no purlins, battens or hall purlins
				// are built for it.
				if (crease.IsVerge)
				{
					crease.CreateRafterView(curSec.MirrorPosition, curSec.Mirroring, crPoly, 0, backCrease);
					DrawRafter(crPoly, col, transparent, crease);
					return;
				}
				// Only the last crease of a section receives the opposite section's last crease as
				// backCrease. It is passed into both the rafter view and the double-roof view.
				if (creaseIndex + 1 == curSec.RoofCreases.Count)
				{
					if (curSec.OppoSection != null)
						backCrease = curSec.OppoSection.LastCrease;
				}
				crease.CreateRafterView(curSec.MirrorPosition, curSec.Mirroring, crPoly, 0, backCrease);
				crease.CreatePurlinPolys(curSec.MirrorPosition, curSec.Mirroring, crPurlinPolys);
				crease.Battens.Create(curSec.MirrorPosition, curSec.Mirroring, crBattensPolys);
				crease.HallPurlins.Create(curSec.MirrorPosition, curSec.Mirroring, hallPurlinPolys, hpAxisPolys);
				crease.CreateDoubleRoofView(curSec.MirrorPosition, curSec.Mirroring, crSimplePoly, 0, backCrease);

				// Adds a blue transparent arrow at the midpoint of the rafter, turned 90 degrees
				// from the rafter line. A rafter from (0,0) to (4,4) gives atan2(4,4) = 45
				// degrees, so the arrow angle is -45 degrees at (2,2), with a length of 1.2 times
				// the rafter height.
				if (checkMirroring)
				{
					Vector2 sp = crPoly.Points[0];
					Vector2 ep = crPoly.Points[crPoly.Points.Count - 1];
					Vector2 mp = (sp + ep) * 0.5;
					Vector2 lineVec = ep - sp;
					double lineAngle = System.Math.Atan2(lineVec.y, lineVec.x) -  System.Math.PI / 2; // arctan(dy/dx)
					Poly2 arrow = PreviewDrawingHelper.CreateArrow(mp, lineAngle, crease.Rafter.Height * 1.2, 0.5);
					DrawObjectPoly(arrow, Color.Blue, true, cPriWall);
				}
				
				// Pfetten hinter dem Sparren
				DrawLayerPurlins(creaseIndex, transparent, curSec, crease, crPurlinPolys, ePurlinBurrType.BattenSeam);

				DrawRafter(crPoly, col, transparent, crease);
				if (crease.WithDoubleRoof)
					DrawDoubleRafter(crSimplePoly, col, transparent, crease);

				// Pfetten vor dem Sparren
				DrawLayerPurlins(creaseIndex, transparent, curSec, crease, crPurlinPolys, ePurlinBurrType.None);

				// Purlins of any burr type other than BattenSeam and None are not drawn by this
				// method.
				DrawBattens(crBattensPolys, transparent, crease.Battens);

				DrawHallPurlins(hallPurlinPolys, hpAxisPolys, transparent);
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Zeichnet die Pfetten eines Sparrens mit der angegebenen Art.
		/// </summary>
		/// <param name="creaseIndex">Index des Sparrens im Abschnitt.</param>
		/// <param name="transparent"></param>
		/// <param name="sec">Der Dachabschnitt.</param>
		/// <param name="crease">Der Sparren.</param>
		/// <param name="purlinPolys">Die Pfetten-Polygone des Sparrens.</param>
		/// <param name="burrType">Die zu zeichnende Pfettenart.</param>
		private void DrawLayerPurlins(int creaseIndex, bool transparent, Section sec, Crease crease, Poly2List purlinPolys, ePurlinBurrType burrType)
		{
			// The first polygon of crease 0 is the section's inferior purlin. The following
			// polygons map to crease.Purlins in order, and purlinIndex does not advance for that
			// first polygon. For crease 0 with polygons [inferior, a, b], a and b use Purlins[0]
			// and Purlins[1].
			int polyIndex = 0;
			int purlinIndex = 0;
			foreach (Poly2 purlinPoly in purlinPolys)
			{
				if (creaseIndex == 0 && polyIndex == 0)
				{
					if (sec.InferiorPurlin.BurrType == burrType)
					{
						// The tag of the first point is passed as the purlin; it becomes null when
						// the tag is not a TemplatePurlin.
						DrawInferiorPurlin(purlinPoly, transparent, purlinPoly.Points[0].Tag as TemplatePurlin);
						DrawObjectAxisPoly(purlinPoly, transparent);
					}
					polyIndex = polyIndex + 1;
					continue;
				}
				if (crease.Purlins[purlinIndex].BurrType == burrType)
				{
					DrawCentrePurlin(purlinPoly, transparent, purlinPoly.Points[0].Tag as TemplatePurlin);
					DrawObjectAxisPoly(purlinPoly, transparent);
				}
				purlinIndex = purlinIndex + 1;
				polyIndex = polyIndex + 1;
			}
		}

		/// <summary>
		/// Zeichnet den Sparren.
		/// </summary>
		/// <param name="rafterPoly">Das Sparren-Polygon.</param>
		/// <param name="rafterColor">Die Farbe die der Sparren haben soll.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
		{
			// The polygon is closed before drawing at wall priority. The double-rafter overload
			// below follows the same rule.
			rafterPoly.Closed = true;
			DrawObjectPoly(rafterPoly, rafterColor, transparent, cPriWall);
		}

		/// <summary>
		/// Zeichnet den Deckenbalken.
		/// </summary>
		/// <param name="rafterPoly">Das Deckenbalken-Polygon.</param>
		/// <param name="rafterColor">Die Farbe die der Deckenbalken haben soll.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawDoubleRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
		{
			rafterPoly.Closed = true;
			DrawObjectPoly(rafterPoly, rafterColor, transparent, cPriWall);
		}

		/// <summary>
		/// Zeichnet das Sparren-Pfetten-Polygon (z.B. Doppel-Pfette).
		/// </summary>
		/// <param name="purlin">Einer Pfetten-Position am Sparren (z.B. Doppel-Pfette).</param>
		/// <param name="purlinPoly">Das Pfetten-Polygon am Sparren.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawCentrePurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
		{
			purlinPoly.Closed = true;
			DrawObjectPoly(purlinPoly, Color.Orange, transparent, cPriPurlin);
		}

		/// <summary>
		/// Zeichnet das unter dem Sparren liegende Sparren-Pfetten-Polygon (z.B. Doppel-Pfette).
		/// </summary>
		/// <param name="purlin">Einer Pfetten-Position am Sparren (z.B. Doppel-Pfette).</param>
		/// <param name="purlinPoly">Das Pfetten-Polygon am Sparren.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawInferiorPurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
		{
			purlinPoly.Closed = true;
			// Inferior purlins with an area below 0.00001 are skipped.
			if (Util.Abs(purlinPoly.Area) >= 0.00001) 
			{
				DrawObjectPoly(purlinPoly, Color.Orange, transparent, cPriPurlin);
			}
		}

		/// <summary>
		/// Zeichnet die Konterlatte.
		/// </summary>
		/// <param name="battensPolys">Die Konterlatten-Polygone.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawBattens(Poly2List battensPolys, bool transparent, Battens battens)
		{
			foreach (Poly2 battensPoly in battensPolys)
			{
				// Empty battens polygons are skipped. Each drawn polygon has the Battens object
				// stored in the tag of its first point.
				if (battensPoly.Points.Count > 0)
				{
					battensPoly.Points[0].Tag = battens;
					battensPoly.Closed = true;
					DrawObjectPoly(battensPoly, Color.Orange, transparent, cPriPurlin);
				}
			}
		}

		/// <summary>
		/// Zeichnet die Hallenpfetten.
		/// </summary>
		/// <param name="polys">Die (Doppel)hallenpfetten.</param>
		/// <param name="axisList">Die Mittellinien.</param>
		/// <param name="transparent"></param>
		protected virtual void DrawHallPurlins(Poly2List polys, Poly2List axisList, bool transparent)
		{
			foreach (Poly2 poly in polys) //(Doppel)hallenpfetten
			{
				poly.Closed = true;
				DrawObjectPoly(poly, Color.Orange, transparent, cPriPurlin);
				DrawObjectAxisPoly(poly, transparent);
			}

			// Achsenmaße der Hallenpfetten
			foreach (Poly2 poly in axisList) //Mittellinien
			{
				// Each axis polygon's Tag must hold a bool; a null or non-bool Tag makes the cast
				// throw, and there is no catch here. Only axes tagged true are drawn, as dashed
				// lines.
				if ((bool)poly.Tag)
					DrawObjectLine(poly, Color.Black, 0.5f, transparent);
			}
			// Measures the gap between each pair of neighbouring axes, using their second points
			// ordered by x. If p1 = (3,2) and p2 = (1,2), they are swapped, and the measure runs
			// from (1,2) to (3,2). Gaps of 0.005 or less get no measure.
			for (int i = 0; i < axisList.Count - 1; i++)
			{
				int ii = i + 1;
				Poly2 poly1 = axisList[i];
				Poly2 poly2 = axisList[ii];
				Vector2 p1 = poly1.Points[1];
				Vector2 p2 = poly2.Points[1];
				if (p1.x > p2.x)
				{
					Vector2 help = p1;
					p1 = p2;
					p2 = help;
				}
				if (p1.GetDistanceTo(p2) > 0.005)
				{
					Line2 achsMass = new Line2(p1, p2);
					PreviewDrawingHelper.DrawMeasureLength(_drawArea, achsMass, 0, false, null);
				}
			}
		}

		private void DrawEavesCap(Section sec, bool transparent) 
		{
			// Nothing is drawn unless the eaves cap is to be created. The cap's rafter is drawn
			// light yellow, followed by its battens.
			if (sec.EavesCapCrease.CreateEavesCap == false)
				return;
			Poly2 traufPolyCr = new Poly2();
			Poly2List battensPolysCr = new Poly2List();
			sec.EavesCapCrease.CreateRafterView(sec.MirrorPosition, sec.Mirroring, traufPolyCr, 0, null);
			sec.EavesCapCrease.Battens.Create(sec.MirrorPosition, sec.Mirroring, battensPolysCr);
			DrawRafter(traufPolyCr, Color.LightYellow, transparent, sec.EavesCapCrease);
			DrawBattens(battensPolysCr, transparent, sec.EavesCapCrease.Battens);
		}

		private void DrawCeiling(double width, double height, bool createCeilingImage)
		{
			// A width below 0.00001 draws nothing. Otherwise the ceiling lies just below y = 0;
			// width 8 and height 0.2 give (0,-0.2),(0,0),(8,0),(8,-0.2). The createCeilingImage
			// flag is passed on as the transparency flag.
			if (Util.Abs(width) < 0.00001)
				return;
			Poly2 ceilPoly = new Poly2();
			ceilPoly.Points.Add(new Vector2(0, -height));
			ceilPoly.Points.Add(new Vector2(0, 0));
			ceilPoly.Points.Add(new Vector2(width, 0));
			ceilPoly.Points.Add(new Vector2(width, -height));
			ceilPoly.Closed = true;
			DrawCeiling(ceilPoly, createCeilingImage, new Vector2(width, height));
		}

		/// <summary>
		/// Zeichnet die Decke.
		/// </summary>
		/// <param name="ceilingPoly">Das Deckenpolygon.</param>
		/// <param name="transparent"></param>
		/// <param name="size">Die Deckengröße.</param>
		protected virtual void DrawCeiling(Poly2 ceilingPoly, bool transparent, Vector2 size)
		{
			ceilingPoly.Closed = true;
			DrawObjectPoly(ceilingPoly, Color.LightGray, transparent, cPriCeiling);
		}

		private void DrawJampSillWall(Section sec, bool transparent) 
		{
			if (sec == null)
				return;
			// A section whose only crease is a verge also gets the wall-and-marks drawing of
			// DrawJampMeasure.
			if ((sec as RoofSection).RoofCreases.Count == 1 && (sec as RoofSection).RoofCreases[0].IsVerge)
			{
				DrawJampMeasure(sec);
			}
			#region Giebelwand

			double lKwd = sec.JampSillProps.JambWallDistance;
			double inferiorPurlinHeight = (sec as RoofSection).InferiorPurlin.SuppHeight;
			// The gable wall is drawn only when the inferior purlin's SuppHeight exceeds 0.0001.
			if (inferiorPurlinHeight > 0.0001)
			{
				ePurlinLocationType plt = (sec as RoofSection).InferiorPurlin.LocationType;
				double ipAngle = (sec as RoofSection).InferiorPurlin.AngleX;
				double ipGrDist = (sec as RoofSection).InferiorPurlin.GroundDist;
				Poly2 wallPoly = new Poly2();
				switch (plt)
				{
					case ePurlinLocationType.Eaves:
						wallPoly.Points.Add(new Vector2(0, 0));
						wallPoly.Points.Add(new Vector2(0, inferiorPurlinHeight));
						wallPoly.Points.Add(new Vector2(lKwd, inferiorPurlinHeight));
						wallPoly.Points.Add(new Vector2(lKwd, 0));
						break;
					// The wall is five-sided: the purlin point, the hit of the line at ang2 on x =
					// lKwd, the two ground corners, and the hit of the line at ang1 on x = 0. With
					// a 45 degree angle, GroundDist 0.5, height 2 and lKwd 1, the points are
					// (0.5,2),(1,1.5),(1,0),(0,0),(0,1.5).
					case ePurlinLocationType.DormerPitch:
						{
							double ang1 = ipAngle; //45
							double ang2 = Util.DegreesToRadians(Util.RadiansToDegrees(ipAngle) - 90); //-45

							//Parallele
							Line2 pLine = new Line2(0, 0, 0, 100);//y-Achse
							Line2 pLine2 = new Line2(lKwd, 0, lKwd, 100);
							Line2 gLine = new Line2(0, 0, 100, 0); //x-Achse
							//Kupplunglinien
							Line2 hLine1 = new Line2(ipGrDist, inferiorPurlinHeight, ipGrDist + 100 * Util.Cos(ang1), inferiorPurlinHeight + 100 * Util.Sin(ang1));
							Line2 hLine2 = new Line2(ipGrDist, inferiorPurlinHeight, ipGrDist + 100 * Util.Cos(ang2), inferiorPurlinHeight + 100 * Util.Sin(ang2));
							Vector2 p1 = new Vector2();
							Vector2List points = new Vector2List();

							points.Add(new Vector2(ipGrDist, inferiorPurlinHeight));
							hLine2.IntersectLine(pLine2, p1);
							points.Add(new Vector2(p1));
							pLine2.IntersectLine(gLine, p1);
							points.Add(new Vector2(p1));
							pLine.IntersectLine(gLine, p1);
							points.Add(new Vector2(p1));
							pLine.IntersectLine(hLine1, p1);
							points.Add(new Vector2(p1));

							for (int i = 0; i < 5; i++)
							{
								wallPoly.Points.Add(new Vector2(points[i].x, points[i].y));
							}
							break;
						}
          // Any other location type leaves the polygon empty.
          default:
            break;
				}
				PreviewDrawingHelper.MirroringHor(sec.Mirroring, sec.MirrorPosition, wallPoly);
				if (_createDormerSectionPair)
					transparent = true;
				wallPoly.Closed = false;
				DrawWall(wallPoly, transparent, lKwd);
			}
			#endregion Giebelwand

			#region Mauer

			if (_createDormerSectionPair == false)
			{
				// The masonry strip is 0.3 high and is shifted down by _wallDrawOff plus 0.3, so
				// its top meets the bottom of the ceiling; with 0.2 it spans -0.5 to -0.2. Unlike
				// the gable wall, it is not passed through the mirroring helper.
				inferiorPurlinHeight = 0.3;
				Poly2 wallPoly = new Poly2();
				wallPoly.Points.Add(new Vector2(0, 0));
				wallPoly.Points.Add(new Vector2(0, inferiorPurlinHeight));
				wallPoly.Points.Add(new Vector2(lKwd, inferiorPurlinHeight));
				wallPoly.Points.Add(new Vector2(lKwd, 0));
				
				wallPoly.Closed = false;
				wallPoly.Translate(0, -_wallDrawOff - inferiorPurlinHeight);
				
				DrawWall(wallPoly, transparent, lKwd);
			}

			#endregion Mauer
		}

		/// <summary>
		/// Zeichnet die Wand.
		/// </summary>
		/// <param name="wallPoly">Das Mauer-Polygon.</param>
		/// <param name="transparent"></param>
		/// <param name="size">Die Wandgröße.</param>
		protected virtual void DrawWall(Poly2 wallPoly, bool transparent, double size)
		{
			DrawObjectPoly(wallPoly, Color.LightGray, transparent, cPriCeiling);
		}
		
		private void DrawSection(Section sec, bool createCeilingImage, bool transparent) 
		{
			if (sec == null)
				return;
			// The unmirrored section draws tie pieces both for itself and for its opposite
			// section.
			if (sec.Mirroring == false)
			{
				DrawTieRafter(sec);
				if (sec.OppoSection != null)
					DrawTieRafter(sec.OppoSection);
			}
			if (sec.Mirroring == false)
				DrawRidgeStrapOld(sec);
			if (_setStandards)
				DrawRidgePurlin(sec, Color.Orange, createCeilingImage);
			if (sec.RidgePurlin.BurrType == ePurlinBurrType.Valley)
			{
				if (transparent && sec.Mirroring == false && sec.OppoSection != null)
					DrawRidgePurlin(sec, Color.Orange, createCeilingImage);
			}

			int CreaseHighlight = -1; // Markierung gegen Doppeln im 2ten Dachabschnitt
			if (sec.Mirroring == false)
        CreaseHighlight = _LeftHighlightCreaseIndex;
			else
        CreaseHighlight = _RightHighlightCreaseIndex;

			// All creases except the highlighted one are drawn transparent. The highlighted crease
			// is drawn last, with createCeilingImage as its transparency and with the direction
			// arrow. DrawSectionPair passes false, so the highlighted crease is drawn opaque
			// there.
			for (int i = 0; i < sec.RoofCreases.Count; i++)
			{
				if (i != CreaseHighlight)
					DrawRoofLayer(sec, i, _screenColor, true, false);
			}
			if (CreaseHighlight != - 1)
			{
				if (createCeilingImage == false)
				{
					DrawRoofLayer(sec, CreaseHighlight, _screenColor, createCeilingImage, true);
				}
				else
				{
					DrawRoofLayer(sec, CreaseHighlight, _screenColor, createCeilingImage, true);
				}
			}
			DrawAttic(sec, createCeilingImage);

			// The mirrored section's call draws the opposite section's ridge purlin, ridge strap
			// and tie rafters.
			if (sec.Mirroring && sec.OppoSection != null && sec.OppoSection.RidgePurlin.BurrType == ePurlinBurrType.None)
			{
				if (transparent)
					DrawRidgePurlin(sec.OppoSection, Color.Orange, createCeilingImage);
			}
			if (transparent && sec.Mirroring == false)
			{
				DrawRidgeStrap(sec, createCeilingImage);
			}
			if (sec.Mirroring && sec.OppoSection != null)
			{
				DrawRidgeStrap(sec.OppoSection, createCeilingImage);
			}
			DrawTieRaftersCrease(sec, createCeilingImage);
			if (sec.Mirroring && sec.OppoSection != null)
			{
				DrawTieRaftersCrease(sec.OppoSection, createCeilingImage);
			}
			DrawEavesCap(sec, createCeilingImage);
			DrawJampSillWall(sec, createCeilingImage);
		}

		/// <summary>
		/// Requires _baseSection1 to be non-null. The ceiling or dormer offset is set first, then
		/// the left section, the right section, and finally the measures, which use the left
		/// section's DrawOffset as xOffset.
		/// </summary>
		protected void DrawSectionPair()
		{
			if (_createDormerSectionPair)
			{
				_baseSection1.DrawOffset = DormerOffsetX;
			}
			else
			{
				DrawCeiling(_baseSection1.CeilingWidth, _wallDrawOff, false);
			}
			DrawSection(_baseSection1, false, true);
			DrawSection(_baseSection2, false, true);
			CreateConstMeasure(_baseSection1.DrawOffset);
		}

    /// <summary>
    /// Two sections count as equal when they have the same number of creases and each pair of
    /// creases matches in LayerHeight and Pitch within 0.0001. No other property is compared.
    /// </summary>
    bool SectionsEqual(Section s1, Section s2)
	  {
	    if ((s1 as RoofSection).RoofCreases.Count != (s2 as RoofSection).RoofCreases.Count)
		    return false;
	    for (int i = 0; i < (s1 as RoofSection).RoofCreases.Count; i++)
	    {
		    Crease crease1 = (s1 as RoofSection).RoofCreases[i] as Crease;
        Crease crease2 = (s2 as RoofSection).RoofCreases[i] as Crease;
        if (Util.Abs(crease1.LayerHeight - crease2.LayerHeight) > 0.0001)
			    return false;
        if (Util.Abs(crease1.Pitch - crease2.Pitch) > 0.0001)
			    return false;
	    }
	    return true;
    }
	  /// <summary>
	  /// Returns true only when the roof holds a section for sec's reference, and the section
	  /// rebuilt from it differs from sec. Standards mode, a missing section, equal sections and
	  /// any exception all give false.
	  /// </summary>
	  bool IsFromShape(Section sec)
	  {
		  try
		  {
			  if (_setStandards)
				  return false;

			  BaseRoofSection ors = _baseRoof.FindRoofSection(sec.BaseObjectReference, true);

			  if (ors == null)
				  return false;

			Section baseSec = new Section(ors.SectionProperties.Data.ReferenceEdge, false);
			  ors.CreateAndFillSectionData(ref baseSec);
        if (SectionsEqual(sec, baseSec))
				  return false;
			  return true;
		  }
		  catch(Exception ex)
		  {
			  Logging.Log(null, ex.StackTrace, LoggingType.Error);
			  return false;
		  }
	  }

	  double GetDormerSectionWidth(Crease c)
	  {
		  // Returns 4.5 when there is no roof, section or matching crease. Otherwise it returns
		  // the largest positive distance from the section's reference edge to any point of the
		  // crease's surfaces; distances 2.1, 3.4 and 0 give 3.4.
		  double outLen = 4.5;
		  double maxLen = -1;
		  if (_baseRoof == null)
			  return outLen;
		  try
		  {
			  BaseRoofSection ors1 = _baseRoof.FindRoofSection(_baseSection1.BaseObjectReference, true);
			  if (ors1 == null)
				  return outLen;

			  BaseObjectCollList creList = ors1.FindChildren(typeof(BaseRoofCrease), false);
			  if (creList.Count < 1)
				  return outLen;
			  if (c.CreaseIndex >= creList.Count)
				  return outLen;
			  BaseRoofCrease brc = creList[c.CreaseIndex] as BaseRoofCrease;
			  BaseObjectCollList surfList = brc.FindChildren(typeof(BaseRoofSurface), false);
			  // As a side effect, the crease takes its CreaseReference from the roof crease found
			  // at the same index.
			  c.CreaseReference = brc.CreaseProperties.Data.CreaseReference;
			  Vector2 surfPoint = new Vector2();
			  Line2 l2 = new Line2(ors1.SectionProperties.Data.ReferenceEdge);
			  double helpVal;
			  foreach (BaseRoofSurface bsf in surfList)
			  {
				  foreach (CyRoofEdge re in bsf.RoofSurface.Points)
				  {
					  surfPoint.x = re.x;
					  surfPoint.y = re.y;
					  helpVal = l2.GetDistanceTo(surfPoint);
					  if (helpVal > 0 && helpVal > maxLen)
						  maxLen = helpVal;
				  }
			  }
			  if (maxLen > 0)
				  outLen = maxLen;
		  }
		  catch(Exception ex)
		  {
			  Logging.Log(null, ex.StackTrace, LoggingType.Error);
		  }
		  return outLen;
	  }

		/// <summary>
		/// Erstellt das Schnittpaar des Hauptdaches für eine Gaube.
		/// </summary>
		/// <returns>Das Hauptdach oder null.</returns>
		protected ProfileDrawManager CreateParentRoofSection()
		{
			// Returns null unless this is a dormer pair with a parent section. The parent and its
			// opposite are cloned and linked to each other, then wrapped in a new manager over the
			// same roof, and its profiles are computed.
			if (_createDormerSectionPair == false || _parentSection == null)
				return null;
			Section parentSec = _parentSection;
			Section leftSec = (parentSec as RoofSection).Clone() as Section;
			Section rightSec = null;
			if (leftSec.OppoSection != null)
			{
				rightSec = (leftSec.OppoSection as RoofSection).Clone() as Section;
				leftSec.OppoSection = rightSec;
				rightSec.OppoSection = leftSec;
			}
			ProfileDrawManager parentRoof = new ProfileDrawManager(leftSec, rightSec, _baseRoof);
			parentRoof.CalcProfiles();
			return parentRoof;
		}

		/// <summary>
		/// Zeichnet den Schnitt des Hauptdaches hinter der Gaube.
		/// </summary>
		/// <param name="parentRoof">Die Hauptdachklasse.</param>
		protected void CreateBackSectionForDormer(ProfileDrawManager parentRoof)
		{
			if (parentRoof == null)
				return;
			// Draws a ceiling over the parent's left section width and then that section with
			// createCeilingImage true. Its ceiling and highlighted crease are therefore
			// transparent, and the section is added before the dormer's own pair.
			DrawCeiling(parentRoof._baseSection1.SectionWidth, _wallDrawOff, true);
			DrawSection(parentRoof._baseSection1, true, true);
		}

		/// <summary>
		/// Erstellt das vollständige Schnittpaar.
		/// </summary>
    public virtual void CreateSectionPair(int LeftHighlightCreaseIndex, int RightHighlightCreaseIndex)
		{
			try
			{
				// Clears the preview first so that each call redraws from scratch. The profiles
				// are computed with the parent roof before anything is drawn, because the dormer's
				// double crease is fitted against the parent section.
				PreView.ClearObjectList();
        _LeftHighlightCreaseIndex = LeftHighlightCreaseIndex;
        _RightHighlightCreaseIndex = RightHighlightCreaseIndex;
				ProfileDrawManager parentRoof = CreateParentRoofSection();
				CalcProfiles(parentRoof);
				CreateBackSectionForDormer(parentRoof);
				DrawSectionPair();
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Berechnet alle Eigenschaften.
		/// </summary>
		/// <returns></returns>
		public bool CalcProfiles()
		{
			try
			{
				// Returns false when neither section exists or when both last creases are verges.
				// Otherwise it returns true, or false after logging an exception.
				_profileChanged = true;
        if (_baseSection1 == null && _baseSection2 == null)
          return false;

				// With one section, only that section's creases and last crease are computed.
				if (_baseSection1 == null || _baseSection2 == null)
				{
				  Section sec = null;
					if (_baseSection1 != null)
						sec = _baseSection1;
					if (_baseSection2 != null)
						sec = _baseSection2;
					if (sec == null)
						return false;
					Crease crease = sec.LastCrease;
					(sec as RoofSection).SetParents();
					(sec as RoofSection).CalcCreases();
					_profileChanged = IsFromShape(sec);
					if (sec.AutoSectionWidth && _GetHipProfileWidthFromSurface)
					{
						crease.SectionWidth = GetDormerSectionWidth(crease);
					}
					// A verge last crease gets zero width and its eaves height, and the method
					// returns true at once, which also skips the standards step at the end.
					if (crease.IsVerge)
					{
						crease.SectionWidth = 0;
						(crease as RoofCrease).EavesHeight = crease.GetEavesHeight();
						return true;
					}
					(crease as RoofCrease).EavesHeight = crease.GetEavesHeight();
					crease.ComputeCentrePurlins();
					if (crease.Battens != null)
						crease.Battens.Compute();
					(crease as RoofCrease).EavesHeight = crease.GetEavesHeight();
					sec.CalcHallPurlins();
				}
				else
				{
					(_baseSection1 as RoofSection).SetParents();
					(_baseSection1 as RoofSection).CalcCreases();
					(_baseSection2 as RoofSection).SetParents();
					(_baseSection2 as RoofSection).CalcCreases();
					// The ridge point is where two lines cross: one rising from the left last
					// crease at its LayerHeight and pitch, and one rising from the right end
					// leftwards. A verge crease moves its line's start inward by its LayerDistance
					// and then offsets the line by its overhang.
					double ceilingWidth = _baseSection1.CeilingWidth;

					Crease lastCL = _baseSection1.LastCrease;
					Crease lastCR = _baseSection2.LastCrease;
					if (lastCL.IsVerge && lastCR.IsVerge)
						return false;
					double checkX1 = 0;
					double checkX2 = 0;
					if (lastCL.IsVerge)
						checkX2 = lastCL.LayerDistance;
					Line2 lfa1 = new Line2();
					lfa1.p1.y = lastCL.LayerHeight;
					lfa1.p1.x = checkX2;
					lfa1.p2.x = lfa1.p1.x + 100 * Util.Cos(lastCL.Pitch);
					lfa1.p2.y = lfa1.p1.y + 100 * Util.Sin(lastCL.Pitch);
					if (lastCL.IsVerge)
					{
						lfa1.CreateParallel(-lastCL.Overhang, lfa1);
					}
					checkX1 = ceilingWidth;
					if (lastCR.IsVerge)
						checkX1 = checkX1 - lastCR.LayerDistance;
					Line2 lfa2 = new Line2();
					lfa2.p1.y = lastCR.LayerHeight;
					lfa2.p1.x = checkX1;
					lfa2.p2.x = lfa2.p1.x - 100 * Util.Cos(lastCR.Pitch);
					lfa2.p2.y = lfa2.p1.y + 100 * Util.Sin(lastCR.Pitch);
					if (lastCR.IsVerge)
					{
						lfa2.CreateParallel(-lastCR.Overhang, lfa2);
					}
					Vector2 hitPoint = new Vector2();
					lfa1.IntersectLine(lfa2, hitPoint);
					bool createNewSectionWidth = false;

					// The crossing becomes the split between the sides only when it lies strictly
					// between the two layer distances and the left section uses AutoSectionWidth.
					// With CeilingWidth 10, equal heights and pitches 45 degrees, x = 5, so
					// LayerDistance 0.2 gives both widths 4.8.
					double hitX = hitPoint.x;
					if (hitX > lastCL.LayerDistance && hitX < ceilingWidth - lastCR.LayerDistance && (lastCL.ParentSection as Section).AutoSectionWidth)
					{
						createNewSectionWidth = true;
					}
					if (createNewSectionWidth)
					{
						if ((lastCL.ParentSection as Section).AutoSectionWidth)
						{
							lastCL.SectionWidth = hitPoint.x - lastCL.LayerDistance;
							lastCR.SectionWidth = ceilingWidth - hitPoint.x - lastCR.LayerDistance;
							lastCL.ComputeHeight();
							lastCR.ComputeHeight();
						}
						else
						{
						  if (Util.Abs(lastCL.SectionWidth) < 0.00001)
						  {
						    if (lastCL.IsVerge == false)
							  lastCL.SectionWidth = 4;
						  }
						  if (Util.Abs(lastCL.SectionWidth) < 0.00001)
						  {
						    if (lastCL.IsVerge == false)
							  lastCL.SectionWidth = 4;
						  }
						}
					}

					// Verge last creases end with zero width regardless of the crossing.
					if (lastCL.IsVerge)
						lastCL.SectionWidth = 0;
					if (lastCR.IsVerge)
						lastCR.SectionWidth = 0;

					// Dependent values are computed after the widths are fixed. Ridge straps are
					// computed only for the left section, and eaves heights are taken from each
					// crease's LayerHeight.
					_baseSection1.ComputeRidgePurlin(false);
					_baseSection1.RidgeStraps.Compute();
					_baseSection2.ComputeRidgePurlin(false);
					lastCL.Battens.Compute();
					lastCR.Battens.Compute();
					lastCL.EavesHeight = lastCL.GetEavesHeight(lastCL.LayerHeight);
					lastCR.EavesHeight = lastCR.GetEavesHeight(lastCR.LayerHeight);
					_baseSection1.EavesCapCrease.Compute();
					_baseSection2.EavesCapCrease.Compute();
					_baseSection1.CalcHallPurlins();
					_baseSection2.CalcHallPurlins();
				}
				// In standards mode the left ridge purlin is computed again with true, followed by
				// its straps.
				if (_setStandards)
				{
					if (_baseSection1 != null)
					{
						_baseSection1.ComputeRidgePurlin(true);
						_baseSection1.RidgeStraps.Compute();
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Berechnet alle Eigenschaften.
		/// </summary>
		/// <param name="parentRoof">Die Hauptdachklasse.</param>
		/// <returns>True wenn erfolgreich.</returns>
		public bool CalcProfiles(ProfileDrawManager parentRoof)
		{
			try
			{
				bool ok = CalcProfiles();
				if (ok && parentRoof != null)
				{
					// Only a first crease of type DoubleCrease is fitted. Its rafter line is
					// shifted by DormerOffsetX into the parent's coordinates and intersected with
					// the parent's left section.
					Crease cr = _baseSection1.RoofCreases[0] as Crease;
					if (cr.Typ == eCreaseTyp.DoubleCrease)
					{
						cr.JointedCrease = null;
						Vector2 ins = new Vector2();
						Line2 creaseLine = cr.GetRafterLine();
						creaseLine.p1.x = creaseLine.p1.x + DormerOffsetX;
						creaseLine.p2.x = creaseLine.p2.x + DormerOffsetX;
						Crease smallestcrease = parentRoof._baseSection1.GetIntersectionPoint(creaseLine, ins);
						if (smallestcrease != null)
						{
							// The width is the hit x minus LayerDistance and the dormer offset,
							// with a minimum of 0.1. For example, hit x 6, LayerDistance 0.3 and
							// offset 2 give 3.7. The width is also stored as FixWidth before the
							// creases and battens are recomputed.
							cr.SectionWidth = cr.FixWidth = Util.Max(0.1, ins.x - cr.LayerDistance - DormerOffsetX);
							cr.JointedCrease = smallestcrease;
							_baseSection1.CalcCreases();
							cr.Battens.Compute();
						}
					}
				}
				return ok;
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Holt den gewünschten Schnitt.
		/// </summary>
		/// <param name="secType">Typ des Schnittes.</param>
		/// <returns>Der gewünschte Dachschnitt.</returns>
		public Section GetSection(eSectionType secType)
		{
			// Any value other than Right returns the left section.
			switch (secType)
			{
				case eSectionType.Left:
					return _baseSection1;
				case eSectionType.Right:
					return _baseSection2;
				default:
					return _baseSection1;
			}
		}

		/// <summary>
		/// Initialisiert die Daten.
		/// </summary>
		/// <param name="baseSection1">erster Dachabschnitt.</param>
		/// <param name="outLeft">zweiter Dachabschnitt.</param>
		/// <param name="outRight">dritter Dachabschnitt.</param>
		/// <param name="profileChanged">Anderungen an den Profileigenschaften wurden durch Anderungen am Schnitt durchgeführt.</param>
		/// <returns>True wenn erfolgreich.</returns>
		public static bool InitSectionPairData(BaseRoofSection baseSection1, ref Section outLeft, ref Section outRight, ref bool profileChanged)
		{
			try
			{
				// Builds section data for a roof section and its opposite: the first is unmirrored
				// and the second mirrored. The method fails when the section is neither inside a
				// dormer nor on a parent roof.
				BaseDormerShape baseDormerShape = null;
				BaseRoofShape baseRoofShape = null;
				outLeft = outRight = null;
				BaseRoofSection baseSection2 = baseSection1.OpposideSection;
				baseDormerShape = baseSection1.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
				if (baseDormerShape == null)
				{
					baseRoofShape = baseSection1.ParentRoofShape;
					if (baseRoofShape == null)
						return false;
				}
				
				if (baseSection1 != null)
				{
					baseSection1.CreateAndFillSectionData(ref outLeft);
					outLeft.Mirroring = false;
				}
				if (baseSection2 != null)
				{
					baseSection2.CreateAndFillSectionData(ref outRight);
					outRight.Mirroring = true;
				}

				// For a plain roof with both sides, the section with the lower index on the roof
				// becomes the left one, and a swap sets profileChanged to true. The two are then
				// linked as opposites. Dormer pairs are not linked here.
				if (baseDormerShape == null && baseRoofShape != null && outLeft != null && outRight != null)
				{
					int ind1 = baseRoofShape.FindRoofSectionIndex(baseSection1);
					int ind2 = baseRoofShape.FindRoofSectionIndex(baseSection2);

					if (ind2 < ind1)
					{
						Section secTmp = outLeft;
						outLeft = outRight;
						outRight = secTmp;
						profileChanged = true;
					}
					outLeft.OppoSection = outRight;
					outRight.OppoSection = outLeft;
				}
				return true;
			}
			catch(Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}

	  public double DormerOffsetX
	  {
		  get
		  {
			  // Zero without a parent section. Otherwise it is the 3D distance from the start of
			  // the parent's reference edge to its perpendicular foot on the left section's
			  // reference edge. If that edge lies on the x-axis and the start is (3,2,0), the foot
			  // is (3,0,0) and the offset is 2.
			  if (_parentSection == null)
				  return 0;
			  Line3 l3Out = _baseSection1.ReferenceEdge;
			  Line3 l3In = _parentSection.ReferenceEdge;
			  Vector3 l3SinV = l3Out.PerpendicularPoint(l3In.p1);
			  return l3SinV.GetDistanceTo(l3In.p1);
		  }
	  }
	  public double SectionLeftWidth
	  {
		  get
		  {
		    // Reads the left section's width; a null left section throws.
		    return _baseSection1.SectionWidth;
		  }
	  }
  }
}
