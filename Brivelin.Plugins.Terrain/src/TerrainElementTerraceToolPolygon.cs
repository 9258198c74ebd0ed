/*
 * Lets the user draw a closed polygon and inserts it as a terrace element on the terrain. When no
 * cursor is passed in, the constructor calls CreateDefaultCursor before it looks up the
 * properties. The properties come from Application.BaseProps or are built from defaults. When the
 * base tool reports the polygon complete through Finish, a transferred point or a key, Insert
 * builds the terrace, inserts it and clears the points. Unlike the river tool there is no
 * OnPropertiesChanged override.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Application = Brivelin.CyCore.Application;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Summary description for TerrainElementTerraceToolPolygon.
	/// </summary>
	public class TerrainElementTerraceToolPolygon : ToolPolygon
	{
		private TerrainElementTerraceProperties	properties;
		
		#region Constructors
		public TerrainElementTerraceToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode) : base( doc, foil, undoText, cursor, exclusiveMode, PolyType.ClosedPolygon ) 
		{
			// Create our own custom cursor unless one was provided by the user
			if( cursor == null )
			{
				CreateDefaultCursor(true);
			}
			
			// Setup properties
			properties = (TerrainElementTerraceProperties) Application.BaseProps.FindBaseProperties( typeof( TerrainElementTerrace ), 0 );
			if( properties == null )
			{
				properties = new TerrainElementTerraceProperties( false );
				properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
			}
		}
		#endregion
		
		#region Private Methods
		private void Insert()
		{
			// Duplicate points are removed before the polygon goes to the properties.
			Poly.RemoveDuplicates();
			properties.Poly = Poly;
			TerrainElementTerrace terrace = new TerrainElementTerrace(document, properties);
			BEnvironment environment = AECManager.GetEnvironment(document);
			// Inserted on the foil of the environment's terrain object, with localized undo text.
			document.Insert(terrace, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertTerrace"));
			// Emptying the points lets the next polygon start fresh.
			Poly.Points.Clear();
		}
		#endregion
		
		#region Tool Overrides
		public override Tool.Result Finish(bool aborted)
		{
			Tool.Result result = base.Finish(aborted);
			// When not aborted and the polygon is valid, this returns OK whatever the base
			// returned.
			if (!aborted && Poly.IsValid)
			{
				Insert();
				return Tool.Result.OK;
			}
			return result;
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			Tool.Result retval = base.TransferPoint (point);
			if (retval == Tool.Result.Done) // Poly finished
			{
				Insert();
			}
			return retval;
		}

		public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result retval = base.OnKeyDown (sender, e, viewMap);
			if (retval == Tool.Result.Done) // Poly finished
			{
				Insert();
				// After a key completes and inserts the terrace, Cancel replaces Done.
				return Tool.Result.Cancel;
			}
			return retval;
		}

		public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
		{
			get
			{
				// Each get builds a new list holding the single properties object.
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add(properties);
				return list;
			}
		}
		#endregion Tool Overrides
	}
}
