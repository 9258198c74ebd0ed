/*
 * Drives the placement of divide room walls from pairs of clicked points. The constructor loads or
 * creates the stored wall and layout properties and caches the level and height of the story that
 * belongs to the foil. It also installs a DivideRoomWallCursor, which reads StartPoint, Count,
 * StoryLevel and StoryHeight back from this tool. Each point passes through TransferPoint, which
 * lets the base class count it. Once a pair is finished, TransferPoint inserts a DivideRoomWall
 * into the document and then either restarts or chains from the last point, according to
 * cursorType.
 */
#region Imports

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

#endregion
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Summary description for DivideRoomWallTool.
	/// </summary>
	public class DivideRoomWallTool : ToolTwoPoints
	{
		#region Protected Fields
		
		/// <summary>
		/// Decides in TransferPoint whether the next wall starts afresh or continues from the last
		/// point.
		/// </summary>
		protected WallTool.CursorType cursorType;
				
		protected BaseWallProperties wallProps;
		protected BaseLayoutProperties layoutProps;

		protected double storyLevel;
		protected double storyHeight;

		#endregion

		#region ctor

		public DivideRoomWallTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, WallTool.CursorType cursorType) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// Get stored properties
			BasePropertiesCollList defaultProperties = Application.BaseProps.FindBasePropertiesList(typeof(DivideRoomWall), 5);
			
			// An empty stored list is seeded with one wall and one layout properties object, so
			// the lookups below have entries to find.
			if (defaultProperties.Count == 0)
			{
				defaultProperties.Add(new BaseWallProperties(typeof(DivideRoomWall), 5, false));
				defaultProperties.Add(new BaseLayoutProperties(typeof(DivideRoomWall), 5, false));
			}
			
			wallProps = defaultProperties.GetTypedObject (typeof(BaseWallProperties)) as BaseWallProperties;
			layoutProps = defaultProperties.GetTypedObject (typeof(BaseLayoutProperties)) as BaseLayoutProperties;
			
			// Apply defaults
			if (wallProps == null)
			{
				// Fallback when the list holds no wall properties: a new object filled from the
				// model objects configuration category.
				wallProps = new BaseWallProperties(typeof(DivideRoomWall), 5, true);

				CyDialogDefaultsEventArgs eventArgs = new CyDialogDefaultsEventArgs();
					
				eventArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(
					CyConfigCategoryType.ModelObjectsProperties, wallProps)];
				
				wallProps.ReadDefaults (eventArgs);
			}
			
			// Wall properties without materials get the default set before their visual materials
			// are instantiated.
			if (wallProps.Materials.Count == 0)
			{
				wallProps.CreateDefaultMaterials();
			}
			wallProps.Materials.InstantiateVisuMaterials (true);
			
			// Apply defaults
			if (layoutProps == null)
			{
				layoutProps = new BaseLayoutProperties(typeof(DivideRoomWall), 5, true);
				
				CyDialogDefaultsEventArgs eventArgs = new CyDialogDefaultsEventArgs();
					
				eventArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(
					CyConfigCategoryType.ModelObjectsProperties, layoutProps)];
				
				layoutProps.ReadDefaults (eventArgs);
			}
			
			layoutProps.Materials.InstantiateVisuMaterials(true);
			
			this.Properties.AddRange(defaultProperties);

			BStory iModelNode = AECManager.GetStoryFromFoil (this.document, this.foil);
			
			// Story values are read only once here, so later changes to the story are not
			// reflected in StoryLevel and StoryHeight.
			this.storyLevel = iModelNode.Level;
			this.storyHeight = iModelNode.Height;
					
			this.cursorType = cursorType;
				
			#region Set Cursor
			
			// The cursor passed to the constructor is replaced, so this tool previews with its own
			// cursor.
			this.cursor = new DivideRoomWallCursor(this);
			
			#endregion
		}
		#endregion
		#region protected functions

		protected override Result TransferPoint (Vector3 point)
		{
			Result result = base.TransferPoint (point);
			
			// Finished means the base class now holds both points; the wall runs from StartPoint
			// to point.
			if (result == Result.Finished)
			{
				BStory iModelNode = AECManager.GetStoryFromFoil (this.document, this.foil);
				
				if (iModelNode == null)
				{
					throw new BaseNullReferenceException ("No current story available!");
				}

				// With AutoHeight, the wall height follows the story height at the moment of
				// insertion.
				if (wallProps.AutoHeight)
				{
					wallProps.Height = iModelNode.Height;
				}
				
				BasePropertiesCollList PropsList = new BasePropertiesCollList();
				
				PropsList.Add(wallProps);
				PropsList.Add(layoutProps);
				
				DivideRoomWall wall = new DivideRoomWall(
					this.document, 
					iModelNode,
					StartPoint,
					point,
					0,
					0,
					PropsList);

				// The wall is inserted on the tool's foil with the undo text given to the
				// constructor.
				this.document.Insert(wall, this.foil, this.undoText);
				
				// Setting last point to new cursor start
				StartPoint.CopyValuesFrom (point);
			}
			
			// With TwoPointsSequenced, clicks A, B and C yield walls A–B and B–C, because Count
			// drops back to 1 with StartPoint set to B. With TwoPoints, Count returns to 0 and the
			// next click starts a new pair. Other cursor types leave Count at 2.
			if (Count == 2)
			{
				if (cursorType == WallTool.CursorType.TwoPoints)
				{
					Count = 0;
				}
				if (cursorType == WallTool.CursorType.TwoPointsSequenced)
				{
					Count = 1;
					StartPoint = point;
				}
			}

			// The caller receives Succeeded in every case, including when the base class returned
			// Finished.
			return Result.Succeeded;
		}
		#endregion
			
		#region Properties

		public override BasePropertiesCollList Properties
		{
			get
			{
				// A new list is built on every access, holding the current wall and layout
				// properties in that order.
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add(wallProps);
				list.Add(layoutProps);
				return list;
			}
		}

		public BaseWallProperties WallProps
		{
			get
			{
				return this.wallProps;
			}
		}

		public BaseLayoutProperties LayoutProps
		{
			get
			{
				return this.layoutProps;
			}
		}

		/// <summary>
		/// Read by DivideRoomWallCursor to size the height of the 3D preview.
		/// </summary>
		public double StoryLevel
		{
			get
			{
				return this.storyLevel;
			}
		}

		public double StoryHeight
		{
			get
			{
				return this.storyHeight;
			}
		}

		#endregion
	}
}
