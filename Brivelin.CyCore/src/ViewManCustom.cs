/*
 * Manages a 2D view that can be narrowed to one referenced object: when the BaseObjectView flag is
 * set and a referenced object exists, visibility and foil selection are limited to that object's
 * foil and its exact type. The flags and the referenced object's guid are serialized, and the guid
 * is resolved back to an object only once deserialization has finished. InitializeFromView copies
 * the scale of another 2D view management and turns the display objects it holds into new
 * view-specific document objects. Those objects go into this management's first view map, or null
 * when it has none, without undo entries.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
	[Serializable]
	public class ViewManCustom : ViewMan2D
	{
		#region Constructors and Destructor

		public ViewManCustom(Document doc, Matrix4 viewTrans)
			: base(doc, viewTrans)
		{
		}

		/// <summary>
		/// Copies the flags and shares the same referenced object, so the copy keeps the same
		/// object-restricted view.
		/// </summary>
		public ViewManCustom(ViewManCustom source)
			: base(source)
		{
			flags = source.flags;
			originBaseObject = source.originBaseObject;
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Constructor for serialization support
		/// </summary>
		protected ViewManCustom(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only the guid is kept here; the object is looked up in OnDeserializationFinished.
			flags = (CustomViewManFlags)info.GetInt32("ViewManFlags");
			m_ReferencedObjectGuid = (Guid)info.GetValue("ReferencedObject", typeof(Guid));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("ViewManFlags", (int)flags);
			// A missing referenced object is written as Guid.Empty, which
			// OnDeserializationFinished turns back into a null reference.
			info.AddValue("ReferencedObject", originBaseObject != null ? originBaseObject.ObjectGuid : Guid.Empty);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();

			if (m_ReferencedObjectGuid == Guid.Empty)
			{
				originBaseObject = null;
				return;
			}

			// If the guid no longer resolves to a BaseObject, this stays null and IsObjectVisible
			// then falls back to the base visibility.
			originBaseObject = document.FindBaseObjectByGuid(m_ReferencedObjectGuid) as BaseObject;
		}
		#endregion

		#region Public Interface

		/// <summary>
		/// Creates a copy of this view management with a new guid
		/// </summary>
		public override object Clone()
		{
			ViewManCustom clone = new ViewManCustom(this);
			// The clone shares flags and the referenced object, but its fresh viewManGuid keeps it
			// distinct from this instance.
			clone.viewManGuid = Guid.NewGuid();
			return clone;
		}

		public override bool PrefersViewSpecific
		{
			// Always true; the angle measurement tool passes this value to BMeasure, which decides
			// whether the measurement is inserted only into the start view map.
			get { return true; }
		}

		/// <summary>
		/// Check if the object is to be shown in the actual view
		/// </summary>
		public override bool IsObjectVisible(BaseObject baseObject)
		{
			// Without a referenced object, or with the BaseObjectView flag off, the base
			// visibility applies, as in GetSelectableFoils.
			if (IsBaseObjectView && originBaseObject != null)
			{
				// special handling for foils
				if (baseObject is BFoil &&
					ReferenceEquals(baseObject, originBaseObject.Foil))
				{
					// The referenced object's own foil goes to the base check even though its type
					// differs from the referenced type, so the foil is not hidden by the type test
					// below.
					return base.IsObjectVisible(baseObject);
				}

				// check baseObject type directly
				if (baseObject.GetType().Equals(originBaseObject.GetType()))
				{
					// Runtime types must match exactly, so subclasses of the referenced type do
					// not pass this test.
					return base.IsObjectVisible(baseObject);
				}

				// In a base-object view, anything that is neither the referenced foil nor of the
				// referenced type is hidden.
				return false;
			}

			return base.IsObjectVisible(baseObject);
		}

		/// <summary>
		/// Provide foil selectability
		/// </summary>
		public override BaseObjectCollList GetSelectableFoils()
		{
			// Only a selectable foil of the referenced object narrows the list to that single
			// foil; otherwise the base list is returned.
			if (IsBaseObjectView && originBaseObject != null &&
				originBaseObject.Foil.IsSelectable)
			{
				BaseObjectCollList baseObjectCollList = new BaseObjectCollList(1);
				baseObjectCollList.Add(originBaseObject.Foil);
				return baseObjectCollList;
			}
			return base.GetSelectableFoils();
		}

		/// <summary>
		/// Whether the view only shows objects of the referenced object's type.
		/// </summary>
		public virtual bool IsBaseObjectView
		{
			// Tests the single BaseObjectView bit and ignores any other flags.
			get { return (flags & CustomViewManFlags.BaseObjectView) == CustomViewManFlags.BaseObjectView; }
			set
			{
				if (value)
				{
					flags |= CustomViewManFlags.BaseObjectView;
				}
				else
				{
					flags &= ~CustomViewManFlags.BaseObjectView;
				}
			}
		}

		/// <summary>
		/// the referenced object
		/// </summary>
		public BaseObject ReferencedObject
		{
			get { return originBaseObject; }
			set
			{
				// A non-null object turns the base-object view on and resets visibilities to its
				// foil and its type only. Null just clears the flag and leaves the visibilities as
				// they were.
				originBaseObject = value;
				if (originBaseObject != null)
				{
					IsBaseObjectView = true;

					// Set the object specific visibilities
					ViewVisibilities.SetFoilVisible(originBaseObject.Foil);
					// All types are hidden first so that the next call leaves exactly one visible
					// type.
					ViewVisibilities.SetNoTypesVisible();
					ViewVisibilities.SetBaseObjectTypeVisible(originBaseObject.GetType());
				}
				else
				{
					IsBaseObjectView = false;
				}
			}
		}

		#endregion

		#region Internal Stuff

		public virtual void InitializeFromView(IView originView)
		{
			if (originView == null)
			{
				throw new BaseArgumentNullException("originView");
			}
			if (originView.ViewMap == null)
			{
				throw new BaseNullReferenceException("originView.ViewMap is null");
			}

			// A view management that is not a ViewMan2D leaves this instance unchanged, without an
			// error.
			ViewMan2D originViewMan = originView.ViewMap.ViewMan as ViewMan2D;
			if (originViewMan != null)
			{
				this.FillFromViewMan2D(originViewMan);
			}
		}

		#region Helpers

		/// <summary>
		/// Converts:
		/// Symbols to view specific symbols
		/// Points to BasePoints
		/// Lines to BaseLines
		/// Polygons to BaseLines, BasePolys or BasePolyExs
		/// Mesh objects and multi lines to BaseLines or BaseMultiLines
		/// Billboard images to BaseImages
		/// Texts to BTexts
		/// </summary>
		private void FillFromViewMan2D(ViewMan2D viewMan)
		{
			if (viewMan == null)
			{
				return;
			}

			// The scale is taken over before any objects are converted.
			scale = viewMan.Scale;

			foreach (BaseObjectV2DObjectListPair pair in viewMan.ObjectV2DDictionary)
			{
				BaseObject bo = pair.Key;

				// Objects on BFoilInternal or BFoilShell foils are not copied.
				if (bo != null &&
					!(bo.Foil is BFoilInternal) &&
					!(bo.Foil is BFoilShell))
				{
					if (bo is BSymbol)
					{
						// Symbols are copied whole as view-specific objects and inserted at once,
						// bypassing the display-object conversion below.
						BSymbol symbol = new BSymbol(bo as BSymbol);
						symbol.IsViewSpecific = true;
						document.InsertExclusively(symbol, Count > 0 ? this[0] : null, Document.UndoMode.None);
						continue;
					}

					V2DObjectList v2dList = pair.Value;

					// create BaseObjects from V2DObjects
					BaseObjectCollList newBaseObjects = new BaseObjectCollList();
					foreach (V2DObject v2dObject in v2dList)
					{
						// Hidden display objects are skipped, as are selection-only ones whose
						// owner is not selected.
						if (v2dObject.Visible &&
							(!v2dObject.DrawSelectedOnly ||
							v2dObject.Owner.IsSelected))
						{
							BaseObject newBaseObject = null;
							if (v2dObject is V2DPoint)
							{
								V2DPoint v2dp = v2dObject as V2DPoint;
								Point2DProperties pointProps = new Point2DProperties(typeof(BasePoint), 0, v2dp.MarkerProps);

								newBaseObject = new BasePoint(
									document,
									true,
									new Vector3(v2dp.Point),
									pointProps,
									false);
							}

							// This is a plain if, so a point falls through the rest of the chain
							// unchanged.
							if (v2dObject is V2DLine)
							{
								V2DLine v2dl = v2dObject as V2DLine;
								Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, v2dl.LineProps);

								newBaseObject = new BaseLine(
									document,
									true,
									new Vector3(v2dl.Line.p1),
									new Vector3(v2dl.Line.p2),
									lineProps,
									false);
							}
							else if (v2dObject is V2DPolygon)
							{
								// A failure while converting a polygon is logged as a warning, and
								// that polygon yields no object.
								try
								{
									V2DPolygon v2dp = v2dObject as V2DPolygon;
									Filled2DProperties filledProps = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Poly, v2dp.LineProps, v2dp.FillProps);

									// The continue moves on to the next display object.
									if (v2dp.Poly == null || v2dp.Poly.Contours == null) continue;

									// make single contour polygons to lines or BasePolys
									if (v2dp.Poly.Contours.Count == 1)
									{
										Poly2 contour = v2dp.Poly.Contours[0];
										// A two-point contour becomes a line and three or more
										// points a BasePoly; smaller contours produce nothing.
										if (contour.Points.Count == 2)
										{
											Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, filledProps.LineProps);

											newBaseObject = new BaseLine(
												document,
												true,
												new Vector3(contour.Points[0]),
												new Vector3(contour.Points[1]),
												lineProps,
												false);
										}
										else if (contour.Points.Count > 2)
										{
											Poly3 p = new Poly3(contour);
											newBaseObject = new BasePoly(
												document,
												true,
												p,
												filledProps,
												false,
												false);
										}
									}
										// if there are also holes in the poly create a BasePolyEx out of it
									else if (v2dp.Poly.Contours.Count > 1)
									{
										// Two-point contours are inserted at once as separate
										// lines, while larger ones collect into one BasePolyEx
										// with holes.
										Poly3Ex holesPoly = new Poly3Ex();

										foreach (Poly2 contour in v2dp.Poly.Contours)
										{
											if (contour != null && contour.Points != null)
											{
												// if there is a non-closed contour left, draw a line instead
												if (contour.Points.Count == 2)
												{
													Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, filledProps.LineProps);
													BaseLine line = new BaseLine(
														document,
														true,
														new Vector3(contour.Points[0]),
														new Vector3(contour.Points[1]),
														lineProps,
														false);
													// These lines skip the common path at the end, so
													// their drawing priority is copied here.
													line.DrawingPriority = v2dObject.DrawingPriority;
													document.InsertExclusively(
														line,
														Count > 0 ? this[0] : null,
														Document.UndoMode.None);
												}
												else if (contour.Points.Count > 2)
												{
													Poly3 p = new Poly3(contour);
													holesPoly.Contours.Add(p);
												}
											}
										}

										// now construct the BasePolyEx
										if (holesPoly.Contours.Count > 0)
										{
											// A BasePolyEx is created only when at least one
											// contour had more than two points.
											newBaseObject = new BasePolyEx(
												document,
												true,
												holesPoly,
												filledProps,
												false,
												false);
										}
									}
								}
								catch (Exception e)
								{
									Logging.Log(this, "FillFromViewMan2D", e, LoggingType.Warning);
								}
							}
							else if (v2dObject is V2DMeshObject)
							{
								// create lines or poly
								V2DMeshObject meshObject = v2dObject as V2DMeshObject;

								Line2List meshLines = meshObject.MeshLines;
								// Up to 50 mesh lines become single BaseLines inserted at once; 51
								// or more become one BaseMultiLines sharing one property set.
								if (meshLines.Count <= 50)
								{
									Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, meshObject.LineProps);
									foreach (Line2 r in meshLines)
									{
										BaseLine line = new BaseLine(
											document,
											true,
											new Vector3(r.p1),
											new Vector3(r.p2),
											lineProps,
											false);
										line.DrawingPriority = v2dObject.DrawingPriority;
										document.InsertExclusively(
											line,
											Count > 0 ? this[0] : null,
											Document.UndoMode.None);
									}
								}
									// too much lines, create a multi line with one prop set
								else
								{
									Line2DProperties lineProps = new Line2DProperties(typeof(BaseMultiLines), 0, meshObject.LineProps);
									Line3List lines = new Line3List();
									foreach (Line2 line2 in meshLines)
									{
										Line3 line = new Line3(line2);
										lines.Add(line);
									}
									newBaseObject = new BaseMultiLines(
										document,
										true,
										lines,
										lineProps,
										false);
								}
							}
							else if (v2dObject is V2DMultiLines)
							{
								V2DMultiLines v2DmultiLines = v2dObject as V2DMultiLines;

								Line2List multiLines = v2DmultiLines.Lines;

								Line2DProperties lineProps = new Line2DProperties(typeof(BaseMultiLines), 0, v2DmultiLines.LineProps);

								Line3List lines = new Line3List();
								foreach (Line2 r in multiLines)
								{
									Line3 line = new Line3(r);
									lines.Add(line);
								}
								newBaseObject = new BaseMultiLines(
									document,
									true,
									lines,
									lineProps,
									false);
							}
								// copy billboard images
							else if (v2dObject is V2DImage)
							{
								V2DImage image = v2dObject as V2DImage;

								Poly2Ex poly = image.Poly;
								// Images need a first contour with at least four points; its first
								// four points are passed to BaseImage.
								if (poly == null ||
									poly.Contours == null ||
									poly.Contours.Count == 0 ||
									poly.Contours[0] == null)
								{
									continue;
								}

								Vector2List pts = poly.Contours[0].Points;
								if (pts == null ||
									pts.Count < 4)
								{
									continue;
								}

								Image2DProperties imageProps = new Image2DProperties(typeof(BaseImage), 0, Filled2DType.Poly);

								// copy enclosures instead of memberwise clone so they get a new value source
								imageProps.FillProps.CopyValuesFrom(image.FillProps);

								imageProps.LineProps.CopyValuesFrom(image.LineProps);

								newBaseObject = new BaseImage(
									document,
									true,
									new Vector3(pts[0]),
									new Vector3(pts[1]),
									new Vector3(pts[2]),
									new Vector3(pts[3]),
									imageProps,
									false);
							}
							else if (v2dObject is V2DText)
							{
								V2DText v2dt = v2dObject as V2DText;
								// Only texts owned by a BText are converted, using the owner's
								// text properties at the display position.
								BText t = v2dt.Owner as BText;
								if (t == null)
								{
									continue;
								}
								Vector3 position = new Vector3(v2dt.Position);
								newBaseObject = new BText(document, Count > 0 ? this[0].View : null, true, position, t.TextProps);
							}

							if (newBaseObject != null)
							{
								// Collected objects are inserted together after the loop over this
								// object's display objects.
								newBaseObject.DrawingPriority = v2dObject.DrawingPriority;
								newBaseObjects.Add(newBaseObject);
							}
						}
					}

					IViewMap viewMap = Count > 0 ? this[0] : null;
					// insert new BaseObjects into document
					foreach (IBaseObject bobj in newBaseObjects)
					{
						BaseObject o = bobj as BaseObject;
						// UndoMode.None means the conversion creates no undo entries.
						document.InsertExclusively(o, viewMap, Document.UndoMode.None);
					}
				}
			}
		}
		#endregion

		#region Member Variables

		/// <summary>
		/// Starts as None, so the base-object view is off until the flag or ReferencedObject sets
		/// it.
		/// </summary>
		private CustomViewManFlags flags = CustomViewManFlags.None;
		private BaseObject originBaseObject;
		/// <summary>
		/// Set only by the serialization constructor and read in OnDeserializationFinished; other
		/// instances keep Guid.Empty.
		/// </summary>
		private readonly Guid m_ReferencedObjectGuid = Guid.Empty;

		#endregion

		#endregion
	}
}
