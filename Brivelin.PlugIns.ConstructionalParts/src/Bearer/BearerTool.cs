/*
 * Places bearers in the document from pairs of picked points. The constructor resolves the wall
 * and layout base properties for the given wall type, creating them from the creation
 * configuration when none are registered. It also makes sure materials exist and records the story
 * of the drawing foil. TransferPoint lets the base class collect points, and at the second point
 * BearerInsert builds the bearer and inserts it with undo. The cursor type then decides whether
 * the next bearer starts fresh or continues from the last end point.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PlugIns.ConstructionalParts.Wall;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
	/// <summary>
	/// Tool fuer das Einfuegen von Traegern.
	/// </summary>
	public class BearerTool
		: WallTool
	{
		#region Construction and Initialization

		public BearerTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode
			, WallTool.CursorType cursorType, WallType wallType, bool numericRefinish)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// A null result means no bearer properties are registered for this wall type, so new
			// ones are built and filled from the configuration.
			wallProps = (BaseWallProperties)Application.BaseProps.FindBaseProperties(
				typeof(BaseBearer), (int)wallType, typeof(BaseWallProperties));
			
			
			if (wallProps == null)
			{
				wallProps = new BaseWallProperties(typeof(BaseBearer), (int)wallType, true);

				// Daten aus der Konfiguration lesen:
				CyDialogDefaultsEventArgs eAP = new CyDialogDefaultsEventArgs();
				eAP.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Creation, wallProps)];
				wallProps.ReadDefaults(eAP);
			}

			// Falls Properties aus der Baukatalog ohne Materialien
			// kommen, Material anlegen
			if (wallProps.Materials.Count == 0)
			{
				// Visualization materials below need at least one material to instantiate.
				wallProps.CreateDefaultMaterials();
			}

			wallProps.Materials.InstantiateVisuMaterials(true);

			layoutProps = (BaseLayoutProperties)Application.BaseProps.FindBaseProperties(
				typeof(BaseBearer), (int)wallType, typeof(BaseLayoutProperties));
			
			if (layoutProps == null)
			{
				layoutProps = new BaseLayoutProperties(typeof(BaseBearer), (int)wallType, true);

				// Daten aus der Konfiguration lesen:
				CyDialogDefaultsEventArgs eLP = new CyDialogDefaultsEventArgs();
				eLP.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Creation, layoutProps)];
				layoutProps.ReadDefaults(eLP);
			}

			layoutProps.Materials.InstantiateVisuMaterials(true);

			theCursorType = cursorType;
			this.numericRefinish = numericRefinish;

			story = AECManager.GetStoryFromFoil(doc, foil);

			this.cursor = new BearerCursor(this);
		}

		#endregion

		#region Methods
     
		/// <summary>
		/// The guideLine flag is ignored; a BearerCursor is always created.
		/// </summary>
		protected override void CreateCursor(bool guideLine)
		{
			cursor = new BearerCursor(this);
		}

		private readonly BStory story;
		
		#endregion

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Count is the number of points the base class has collected; a bearer is only built
			// once start and end are known.
			if (Count == 2)
			{
				BearerInsert(point);

				if (theCursorType == CursorType.OneStartOneEndPointSequenced)
				{
					// Übertragungsinformation rücksetzen
					Count = 0;
				}
				// Chaining makes the end point the next start, so picks A, B, C yield bearers A-B
				// and B-C.
				if (theCursorType == CursorType.TwoPointsSequenced)
				{
					// Ende und Anfang eines kontinuierlichen Strichzuges sind gleich
					Count = 1;
					StartPoint = point;
				}
			}

			// Ergebniss zurückgeben!
			return Tool.Result.Continue;
		}

		private void BearerInsert(Vector3 e)
		{
			// Viewman deaktivieren
			bool b1 = document.DisableAllViewMans (ViewManEnableToggleFlags.NotGeometrical);
			try
			{
			
				// Quader-Eckpunkte erstellen.
				Vector2 pStart = new Vector2(StartPoint);
				Vector2 pEnd = new Vector2(e);
				Vector2 v1, v2;
				
				// Richtung des Vektors
				switch(mode)
				{
					// Bearer bzw. Baseline Richtung in den Raum innen!
					case InputMode.Left:
						// The picked line becomes one face instead of the centreline: both ends
						// move half the thickness sideways, e.g. 0.15 for a thickness of 0.3.
						v1 = pEnd.Subtracted(pStart).Normalized().PerpendicularedRight();
						pStart.AddToPoint(0.5 * wallProps.Thickness, v1);
						pEnd.AddToPoint(0.5 * wallProps.Thickness, v1);
						break;
					// Bearer bzw. Baseline Richtung in den Raum aussen!
					case InputMode.Right:
						v2 = pEnd.Subtracted(pStart).Normalized().Perpendiculared();
						pStart.AddToPoint(0.5 * wallProps.Thickness, v2);
						pEnd.AddToPoint(0.5 * wallProps.Thickness, v2);
						break;
				}

				// Aktive Zeichenfolie holen
				BFoil foil = CurrentViewMap.ActiveFoil;
				// The foil of the view where input started takes precedence over the current view.
				if (StartViewMap != null)
				{
					foil = StartViewMap.ActiveFoil;
				}

				// Properties zusammenstellen
				BasePropertiesCollList pl = new BasePropertiesCollList();
				pl.Add(wallProps);
				pl.Add(layoutProps);

				double bottomLevel = story.Level;
				double topLevel = bottomLevel + WallProps.Height;
				// A TiefeWand hangs below the ceiling at the start point, e.g. ceiling 2.8 and
				// height 0.4 give 2.4 to 2.8.
				if (WallProps.WallType == WallType.TiefeWand)
				{
					// Bei Bearer ist duplizieren der Props nicht mehr nachtraeglich noetig
					bottomLevel = story.LevelAtPos (pStart, StoryLevelType.CeilingLevel, false) - WallProps.Height;
					topLevel = bottomLevel + WallProps.Height;
				}

				BaseBearer bearer;
				bearer = new BaseBearer (document, story, new Vector3(pStart, bottomLevel), new Vector3(pEnd, bottomLevel), 
					bottomLevel, topLevel, pl);
				

				try
				{
					document.Insert(bearer, foil, undoText);
				}
				catch 
				{
					// A failed insert leaves an undo entry and a half-inserted bearer, so both are
					// removed without creating new undo.
					document.DocUndoManager.RemoveOneEntry();
					document.Remove(bearer, Document.UndoMode.WithoutUndo);
					if (theCursorType == CursorType.TwoPointsSequenced)
					{
						// Im kontinuierlichen Modus bereits [Anfangspunkt + Neupunkt] in den Stack legen
						Count = 1;
						StartPoint = e;
					}
				}
			}
			catch (Exception Ex)
			{
				// Errors are only logged, so TransferPoint still returns Continue and the tool
				// stays active.
				Logging.Log(this, Ex);
			}
			finally
			{
				// Viewmen wieder aktivieren
				if (b1) 
				{
					// View managers are re-enabled only when this call was the one that disabled
					// them.
					document.EnableAllViewMans(true);
				}
			}
		}

		public BStory Story
		{
			get { return story; }
		}

	}
}
