/*
 * Nested one-click tool for picking an object in the views. When CurrentObject changes, the tool
 * marks the new object: in full mode it swaps transparency in the 3D views, and in simplified mode
 * it updates the cursor bounds. It then empties the per-view cursor-line cache and calls
 * OnCurrentObjectChanged. ModifyCursorOnReplace fills that cache once per view through lineList
 * and CreateCursorLines3D, which outline the object from its solid faces or its 2D view objects. A
 * click returns the current object as Result.Object, and deactivation resets the selection.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolChooseObject : ToolOnePoint, IChooseObjectTool
	{
		protected BaseObject currentObject;
		protected ObjectDetectionArgs detectionArgs;
		/// <summary>
		/// When true, the object is outlined by a provider solid or a bounding box, and no
		/// transparency switching takes place.
		/// </summary>
		protected bool simplifiedRepresentation;

		public ToolChooseObject(Document doc, BFoil foil, string undoText)
			: this(doc, foil, undoText, false)
		{
		}

		public ToolChooseObject(Document doc, BFoil foil, string undoText, bool simplifiedRepresentation)
			: base(doc, foil, undoText, null, ExclusiveMode.Nestable)
		{
			restrictToWorkingPlane = false;

			this.simplifiedRepresentation = simplifiedRepresentation;

			currentObject = null;
			detectionArgs = new ObjectDetectionArgs();
			detectionArgs.ActiveFoil = this.foil;

			// The choose-object constraint is pushed once in the constructor, so it applies for
			// the whole life of the tool.
			ToolConstraintStack.Push(new ToolConstraintChooseObject());

			cursor = new Brivelin.CyCore.Cursors.CursorChooseObject(this);
		}

		#region Properties

		public bool SimplifiedRepresentation
		{
			get
			{
				return simplifiedRepresentation;
			}
		}

		public System.Collections.Generic.IDictionary<IViewMapGeo, Brivelin.CyMath.Collections.Line3List> ViewMapLines
		{
			get
			{
				return viewMapLines;
			}
		}

		/// <summary>
		/// Per-view cache of cursor outline lines; it is cleared on every change of CurrentObject
		/// so that each view rebuilds its outline on the next cursor update.
		/// </summary>
		private readonly System.Collections.Generic.IDictionary<IViewMapGeo, Brivelin.CyMath.Collections.Line3List> viewMapLines = new System.Collections.Generic.Dictionary<IViewMapGeo, Brivelin.CyMath.Collections.Line3List>();

		public ObjectDetectionArgs DetectionArgs
		{
			get
			{
				return detectionArgs;
			}
		}

		public BaseObject CurrentObject
		{
			get
			{
				return currentObject;
			}

			set
			{
				// Assigning the same instance does nothing, so no view refresh or callback
				// happens.
				if (!object.ReferenceEquals(currentObject, value))
				{
					if (simplifiedRepresentation)
					{
						currentObject = value;
						var cursorChooseObject = cursor as Brivelin.CyCore.Cursors.CursorChooseObject;
						if (cursorChooseObject != null)
						{
							cursorChooseObject.UpdateBounds3D();
						}
					}

					else
					{
						System.Type viewManTypeClass = typeof(ViewMan3D);
						// View managers are disabled around the remove and insert pairs, and the
						// finally block turns them back on only if DisableAllViewMans reported
						// them enabled, so an exception cannot leave them switched off.
						bool viewManWasEnabled = document.DisableAllViewMans(ViewManEnableToggleFlags.WaitCursor);
						try
						{
							var conElement = currentObject as BConstructionalElement;
							if (conElement != null)
							{
								// Each element is removed from the 3D view managers and inserted
								// again so its changed transparency takes effect; the old object
								// loses transparency before the new one gains it.
								conElement.Document.ViewManRemove(conElement, false, viewManTypeClass);
								conElement.TransparentVisualization = false;
								conElement.Document.ViewManInsert(conElement, false, viewManTypeClass);
							}
							currentObject = value;
							conElement = currentObject as BConstructionalElement;
							if (conElement != null)
							{
								conElement.Document.ViewManRemove(conElement, false, viewManTypeClass);
								conElement.TransparentVisualization = true;
								conElement.Document.ViewManInsert(conElement, false, viewManTypeClass);
							}
						}
						finally
						{
							if (viewManWasEnabled)
							{
								document.EnableAllViewMans(true);
							}
						}
					}
					// delete existing cursor lines from array!!!
					viewMapLines.Clear();
					OnCurrentObjectChanged();
				}
			}
		}

		#endregion Properties

		protected virtual void OnCurrentObjectChanged()
		{
		}

		protected internal virtual void CreateCursorLines3D(IViewMapGeo viewMap)
		{
			// Cursor lines are rebuilt from scratch; with no object, or a view whose manager is
			// not 2D, the cursor stays empty.
			cursor.Lines3DClear();
			if (currentObject == null)
			{
				return;
			}
			var viewMap2 = viewMap.ViewMan as ViewMan2D;
			if (viewMap2 == null)
			{
				return;
			}
			var cobject = currentObject as BConstructionalElement;

			if (cobject != null)
			{
				// Face polygons are computed from the solids on first use and stored on the
				// element for later calls.
				if (cobject.FacesPolys.Count == 0)
				{
					foreach (Brivelin.CySolid.Solid solid in cobject.Solids)
					{
						cobject.FacesPolys.AddRange(solid.FacesPolys());
					}
				}

				var viewCursorProvider = cobject as ISolidCursorProvider;

				// Order of preference: the provider's cursor solid, then a box around the face
				// polygons, then the full face polygons.
				if (this.simplifiedRepresentation && viewCursorProvider != null)
				{
					var solid = viewCursorProvider.CreateSolid();
					cursor.Lines3DAddPolys(solid.FacesPolys());
					solid.Dispose();
				}
				else if (this.simplifiedRepresentation && cobject.FacesPolys.Count > 0)
				{
					var bBox3 = cobject.FacesPolys.GetBBox();
					var center = bBox3.GetCenter();
					var newSolid = new Brivelin.CySolid.Solid();
					newSolid.Box(bBox3.max - bBox3.min);
					// Each axis is offset by the centre minus half the extent, e.g. width 4 and
					// centre x 10 give x 8, which is the bounding box minimum.
					newSolid.Translate(-0.5 * bBox3.Width + center.x, -0.5 * bBox3.Depth + center.y, -0.5 * bBox3.Height + center.z);
					cursor.Lines3DAddPolys(newSolid.FacesPolys());
					newSolid.Dispose();
				}
				else
				{
					cursor.Lines3DAddPolys(cobject.FacesPolys);
				}
			}
			// If no 3D outline was produced, the object's 2D view objects supply lines, mapped to
			// world coordinates by ViewManCtoWC; simplified mode uses only the four edges of their
			// bounding rectangle.
			if (cursor.Lines3D.Count == 0)
			{
				var v2DObjectList = viewMap2.ObjectV2DDictionary[currentObject];
				if (v2DObjectList != null)
				{
					if (this.simplifiedRepresentation)
					{
						var boundingBox = v2DObjectList.GetBoundingBox();
						var poly = Brivelin.CyMath.Geo2D.Poly2.CreateShapeRectangular(boundingBox.min.x, boundingBox.min.y, boundingBox.max.x, boundingBox.max.y);
						var edges = poly.GetEdges();
						foreach (Brivelin.CyMath.Geo2D.Line2 edge in edges)
						{
							cursor.Lines3DAddLine(viewMap2.ViewManCtoWC(edge));
						}
					}
					else
					{
						var lines = v2DObjectList.GetLines(true);
						foreach (Brivelin.CyMath.Geo2D.Line2 line in lines)
						{
							cursor.Lines3DAddLine(viewMap2.ViewManCtoWC(line));
						}
					}
				}
			}
		}

		private void lineList(IViewMapGeo viewMap)
		{
			ViewMap2D v2DMap = viewMap as ViewMap2D;
			ViewMan2D v2DMan = viewMap.ViewMan as ViewMan2D;
			// The cache entry is added before building, so ModifyCursorOnReplace does not call
			// again for this view; a view without both a 2D map and a 2D manager gets a null entry
			// and no lines.
			bool noLists = (v2DMap != null && v2DMan != null) ? true : false;
			Brivelin.CyMath.Collections.Line3List lines3DList = noLists ? new Brivelin.CyMath.Collections.Line3List() : null;
			// viewMap to Line3D
			this.viewMapLines.Add(viewMap, lines3DList);
			if (!noLists)
			{
				return;
			}
				// create Line3D of current Object
			this.CreateCursorLines3D(viewMap);
			lines3DList.AddRange(cursor.Lines3D);
			cursor.Lines3DClear();
		}

		#region Event Handling

		#region Tool Methods

		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);
			// With the document disposed or no view visible, the selection is left as it is, which
			// skips the view manager work done by the CurrentObject setter.
			if (this.document.IsDisposed || this.document.VisibleViewCount == 0)
			{
				return;
			}
			this.CurrentObject = null;
		}

		protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			base.TransferPoint(point);
			// The object chosen at click time becomes resultingObject; a click with nothing chosen
			// keeps the tool running.
			if (currentObject != null)
			{
				resultingObject = currentObject;
				return Result.Object;
			}
			return Result.GoOn;
		}

		#endregion Tool Methods

		#region Cursor Methods

		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			if (!viewMapLines.ContainsKey(viewMap))
			{
				lineList(viewMap);
			}
		}

		public override void SetStatusbarText()
		{
			Application.StatusbarText = ResourceHelper.GetString("strStatusChooseObject");
		}

		#endregion Cursor Methods

		#endregion Event Handling
	}
}
