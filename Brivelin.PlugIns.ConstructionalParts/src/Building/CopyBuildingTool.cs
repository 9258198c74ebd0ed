using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Tool zum Kopieren des aktuellen Gebaeudes.
	/// </summary>
	public class CopyBuildingTool
		: Tool
	{
		#region Construction and Initialization

		/// <summary> Constructor.</summary>
		public CopyBuildingTool (IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, bool withReferencePoint)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.exclusivityMode = ExclusiveMode.NotExclusive;

			startViewMap = viewMap;

			// Everything below runs only when the tool is on an AEC foil; otherwise there are no
			// objects, no offsets and no cursor.
			BFoilAEC bFoil = this.foil as BFoilAEC;
			if (bFoil != null)
			{
				// Zeichnungsobjekte - Startgeschoss und alle aufwärts
				BEnvironment myEnv = AECManager.GetEnvironment (document);
				aBuilding = myEnv.CurrentBuilding;

				this.GetMutableObjects(aBuilding, false);

				// Bounding Box
				BoundingBox boundBoxAll = new BoundingBox();
				// The box spans all objects to copy: scene-graph bounds where a visualization
				// exists, else the 2D outline mapped to world coordinates.
				foreach (BaseObject obj in cnrObjects)
				{
					BConstructionalElement cEl = obj as BConstructionalElement;
					if (cEl != null)
					{
						ISceneNode visu = cEl.GetVisualizationObject();
						if (visu != null)
						{
							IBounds objBB = visu.WorldBounds;
							boundBoxAll.AddBounds(objBB);
						}
					}
					else
					{
						// Falls z.B. keine C* Zeichnungsobjekte kopiert werden, kann keine Visualisationsobjekt existieren
						// Auch static Objekte sind nicht im Szenegraph...

						// Wenn das Viewmap stimmt, berechne ich die Umringspunkte des Zeichnungsobjekts
						// und fuege sie in die BoundingBox hinzu...
						ViewMap2D vMap = currentViewMap as ViewMap2D;
						// Objects without a visualization add nothing to the box unless the
						// current view is a 2D view.
						if (vMap != null)
						{
							Poly2 p = obj.GetPoly2D(vMap.ViewMan as ViewMan2D);
							if (p != null && p.PointCount > 0)
							{
								BoundingBox curBBox = new BoundingBox();
								foreach (Vector2 v in p.Points)
								{
									Vector3 wc = vMap.ViewMan2D.ViewManCtoWC(new Vector3(v));
									curBBox.AddPoint(wc.x, wc.y, wc.z);
								}
								boundBoxAll.AddBounds(curBBox);
							}
						}


					}
				}//foreach ...

				Vector3 boxMin = boundBoxAll.BoxMin;
				Vector3 boxMax = boundBoxAll.BoxMax;
				// Falls keine referencePoint übergeben wurde, den aktuellen Punkt als referencePoint benutzen
				if (!withReferencePoint && !boundBoxAll.Empty)
				{
					referencePoint = boundBoxAll.SphereCenter;
					referencePoint.z = boxMin.z;

					lastTransferPoint = new Vector3(referencePoint);

					this.cursor = new CursorBaseObject(this, this.cnrObjects, referencePoint);
				}
				else
					this.cursor = new CursorStandard(this, CursorStandard.CursorType.SquareCursor);

				// 0. unten vorne links
				toggleOffsets.Add(referencePoint - new Vector3(boxMin.x, boxMin.y, boxMin.z));
				// 1. unten vorne rechts
				toggleOffsets.Add(referencePoint - new Vector3(boxMax.x, boxMin.y, boxMin.z));
				// 2. unten hinten rechts
				toggleOffsets.Add(referencePoint - new Vector3(boxMax.x, boxMax.y, boxMin.z));
				// 3. unten hinten links
				toggleOffsets.Add(referencePoint - new Vector3(boxMin.x, boxMax.y, boxMin.z));

				// 4. oben vorne links
				toggleOffsets.Add(referencePoint - new Vector3(boxMin.x, boxMin.y, boxMax.z));
				// 5. oben vorne rechts
				toggleOffsets.Add(referencePoint - new Vector3(boxMax.x, boxMin.y, boxMax.z));
				// 6. oben hinten rechts
				toggleOffsets.Add(referencePoint - new Vector3(boxMax.x, boxMax.y, boxMax.z));
				// 7. oben hinten links
				toggleOffsets.Add(referencePoint - new Vector3(boxMin.x, boxMax.y, boxMax.z));

				if (!withReferencePoint)
					optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
			}
		}

		#endregion

		#region Methods

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// The first click only fixes the reference point when none was set; the copy is made
			// on the next click.
			if (referencePoint == null)
			{
				referencePoint = new Vector3(currentPoint);
				optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
				
				UpdateAllViews(ViewUpdateReason.ToolInit);
				this.cursor = new CursorBaseObject(this, this.cnrObjects, referencePoint);
				UpdateAllViews(ViewUpdateReason.MousePos);

				return Tool.Result.Continue;
			}

			CreateBuilding();

			// Ergebniss zurückgeben!
			return Tool.Result.OK;
		}

		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result res = base.OnMouseMove (sender, e, viewMap);

			CalculateTranslation(currentPoint);
			ToolMoveBuildingOptionsControl c = optionsControl as ToolMoveBuildingOptionsControl;
			if (c != null)
			{
				c.CurrentDX = translation.x;
				c.CurrentDY = translation.y;
			}
			
			return res;
		}
      
		public override void SetStatusbarText()
		{
			if (referencePoint == null)
			{
				Application.StatusbarText = CyCore.ResourceHelper.GetString("strReferencePoint");
			}
		}

		/// <summary>
		/// A full redraw clears the preview of the moved objects.
		/// </summary>
		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);
			UpdateAllViews(ViewUpdateReason.Show);
		}

		public override Tool.Result Finish(bool aborted)
		{
			Result res = base.Finish(aborted);
			// Falls der Dialog die Methode Finish mit Ergebnis
			// Result.OK beendet, die Kopie einfuegen
			if (!aborted && res == Result.Done)
			{
				CreateBuilding();
			}

			// Continue keeps the tool active for further copies; only an abort passes the base
			// result on.
			if (!aborted)
				return Tool.Result.Continue;
			else
				return res;
		}

		/// <summary>
		/// Copies all stories and foils into a new building in one undo entry, then moves the
		/// copies by the current translation.
		/// </summary>
		private void CreateBuilding()
		{
			StoryTransferProperties stp = new StoryTransferProperties();

			// Viewman deaktivieren
			bool b1 = document.DisableAllViewMans (ViewManEnableToggleFlags.NotGeometrical);
			try
			{
				// Kopieren des Gebäudes

				document.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.ExecFunction,
					CyAEC.ResourceHelper.GetString("strBuildingSingular"));

				BEnvironment myEnv = AECManager.GetEnvironment (document);

				// Neuen BuildingNode erstellen, der als Parent herangenommen wird
				BBuilding myBuilding = new BBuilding(document, myEnv);

				document.Insert(myBuilding, myEnv.Foil, Document.UndoMode.WithUndo);

				// Building ins Environment einfuegen
				myEnv.AddBuilding(myBuilding);

				// Die Geschosslisten erstellen
				foreach (BStory story in aBuilding.Stories)
				{
					StoryProperties sp = new StoryProperties();
					sp.CopyValuesFrom(story.Props);
					sp.Parent = myBuilding;

					BStory theoStory = new BStory(document, myBuilding, sp, sp.Level, false);
					myBuilding.AddStory(theoStory);
					// Stories are inserted without undo because the whole copy is covered by the
					// entry opened above.
					document.Insert(theoStory, myBuilding.Foil, Document.UndoMode.WithoutUndo);

					// Neue Zeichenebenen den Stories zuweisen
					foreach (BFoil foil in story.Foils.BaseObjectList)
					{
						// Workingplane mit der Höhe des Stories
						WorkingPlane wPlane = new WorkingPlane("");
						// Höhe auf den Story Level setzen
						wPlane.PlanePoint.z = story.Level;

						// BFoilAEC erzeugen
						BFoilAEC newFoil = new BFoilAEC(document, theoStory, (foil as BGroup).Name, wPlane);

						// Zeichenebene dem Geschoss zuweisen
						theoStory.AddFoil(newFoil);

						// Zu kopierende Liste von einseitig referenzierten Objekten aufstellen
						BaseObjectCollList cnrOneWayRefObjs = aBuilding.CollectOneWayReferences(this.foil, stp);

						GuidCollList guidL = new GuidCollList();
						GuidCollList guidPnL = new GuidCollList();

						// Alle Objekte der Geschosse kopieren:
						//	es muss jedes Objekt seiner eigentlichen Zeichenebene und Story zugeordnet werden.
						foreach (BaseObject curObj in this.cnrObjects)
						{
							// Only objects on the source foil are copied here, so each copy ends
							// up on the matching new foil of the matching story.
							if (!object.ReferenceEquals (curObj.Foil, foil))
								continue;

							// Obj kopieren und in die neue Zeichenebene einfuegen
							myBuilding.CopyObjectToNewFoil(curObj, stp, newFoil, 
								cnrOneWayRefObjs, guidL, guidPnL);
						}

						// Als letztes einfuegen, damit die anderen darin enthaltenen Objekte gepaeint werden!
						document.Insert(newFoil, null, Document.UndoMode.WithoutUndo);

						// Die Bemassungen noch einfuegen!
						BaseObjectCollList tmpList = new BaseObjectCollList(newFoil.BaseObjectList);
						foreach (BaseObject obj in tmpList)
						{
							BMeasure boObj = obj as BMeasure;
							if (boObj != null)
								boObj.InsertLines(Document.UndoMode.WithoutUndo);
						}
					}
				}

				document.DocUndoManager.CloseEntry();

				// Die kopierten Objekte um die Translation verschieben
				GetMutableObjects(myBuilding, false);

				Vector3List translations = new Vector3List();
				foreach (BaseObject obj in cnrObjects)
				{
					BaseWall wall = obj as BaseWall;
					// Walls are reset before the move; every object gets the same translation
					// vector.
					if (wall != null)
						wall.Reset();
					translations.Add(new Vector3(translation));
				}

				document.MoveObjects(cnrObjects, translations, false);

				foreach (BaseObject obj in cnrObjects)
				{
					BMeasure measure = obj as BMeasure;
					if (measure != null)
					{
						// Measure lines are rebuilt after the move so they match the new
						// positions.
						measure.RemoveLines(Document.UndoMode.WithoutUndo);
						measure.CreateLines(null);
						measure.InsertLines(Document.UndoMode.WithoutUndo);
					}
				}

				// Die Objekte des Quellgebaeudes fuer weitere Kopien wieder sammeln
				GetMutableObjects(aBuilding, false);
			}
			finally
			{
				if (b1)
				{
					document.EnableAllViewMans(true);
				}
			}
		}
	   
		// Sammelt alle eigenstaendig veraenderbaren Objekte des Gebaeudes
		private void GetMutableObjects (BBuilding b, bool addMeasureLines)
		{
			// der allgemeine 'alle aendern'-Filter wird uebersprungen, um auch wirklich alle
			// Objekten innerhalb des Gebaeudes zu erwischen

			// Parameter .. 
			// Linienbemassungen nur bei addMeasureLines=true uebernehmen

			this.cnrObjects.Clear();

			foreach (BStory story in b.Stories)
			{
				foreach (BFoil foil in story.Foils.BaseObjectList)
				{
					foreach (BaseObject obj in ((BGroup) foil).BaseObjectList)
					{
						// Measure lines are skipped unless asked for, since they belong to their
						// measures and are recreated from them.
						if (!addMeasureLines && ((obj as BMeasureLine) != null))
							continue;

						AECElement aecEl = obj as AECElement;
						if (aecEl != null && aecEl.IsPartOfTree)
							continue;

						// Ausschluss: Baustein ist wandteil und nicht alleine mutierbar
						if (!(obj.IsMutableBy(Modifications.Local) || obj.IsMutableBy(Modifications.New)))
							continue;

						// Alle Objekte rausfiltern, deren Vater im Building bzw.
						// Stories enthalten ist
						BaseObject parent = obj.GetMutationParent(Modifications.Local | Modifications.New);
						// Only top-level objects are collected, so nothing is moved twice through
						// its parent.
						if (parent == null)
						{
							cnrObjects.Add(obj);
						}
					}
				}
			}
		}

		private void CalculateTranslation(Vector3 p)
		{
			// Anhand des Referenzpunktes wird der Translationsvektor
			// errechnet
			if (referencePoint == null)
				return;

			// The copy keeps its height: only x and y of the offset from the reference point plus
			// the chosen corner offset are used.
			translation.CopyValuesFrom(p - referencePoint + ToggleOffset);
			translation.z = 0.0;
		}



		#endregion

		#region Properties

		public Vector3 StartPoint
		{
			get { return referencePoint; }
		}

		public Vector3 Translation
		{
			get { return translation; }
		}

		#endregion


		#region Attributes

		private readonly BBuilding aBuilding;
		private readonly BaseObjectCollList cnrObjects = new BaseObjectCollList();
		private Vector3 referencePoint;
		protected readonly Vector3 translation = new Vector3();

		#endregion


	}
}
