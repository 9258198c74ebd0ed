/*
 * Lets the user click out an open polyline and turns it into a river-style water element on the
 * terrain. The constructor takes the water properties found in Application.BaseProps, or builds
 * them from defaults. It sets the river style and, when no cursor is passed in, installs a path
 * cursor sized to the river width. Whenever the base polygon tool reports the path complete, by a
 * clicked point, a key or Finish, Insert builds the water element from the current points, inserts
 * it and clears the points. Dialog changes keep the cursor width in step.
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
	/// Summary description for TerrainElementRiverToolPolygon.
	/// </summary>
	public class TerrainElementRiverToolPolygon : ToolPolygon
	{
		private TerrainElementWaterProperties	properties;
		
		#region Constructors
		public TerrainElementRiverToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode) : base( doc, foil, undoText, cursor, exclusiveMode, PolyType.OpenPolygon ) 
		{
			properties = (TerrainElementWaterProperties) Application.BaseProps.FindBaseProperties( typeof( TerrainElementWater ), 0 );
			if( properties == null )
			{
				properties = new TerrainElementWaterProperties( false );
				properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
			}
			// Set after both branches, so properties found in BaseProps are forced to river style
			// as well.
			properties.Style = TerrainElementWater.Style.River;

			// Create our own custom cursor unless one was provided by the user
			if( cursor == null )
			{
				// The cursor gets the width at construction; OnPropertiesChanged updates it later.
				this.cursor = new CursorPathPolygon( this, properties.Width );
			}
		}
		#endregion

		#region Private Methods
		private void Insert()
		{
			Poly.RemoveDuplicates();
			properties.Poly = Poly;
			properties.Style = TerrainElementWater.Style.River;
			TerrainElementWater water = new TerrainElementWater(document, properties);
			BEnvironment environment = AECManager.GetEnvironment(document);
			// The element goes on the foil of the environment's terrain object, not on the foil
			// passed to the constructor, with localized undo text.
			document.Insert(water, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertWater"));
			// Emptying the points lets the next click start a new river.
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
			// A Done result from the base means the path was completed by this point.
			if (retval == Tool.Result.Done) // Poly finished
			{
				Insert();
			}
			// The base result is passed through, so Done still reaches the caller here, unlike in
			// OnKeyDown.
			return retval;
		}

		public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result retval = base.OnKeyDown (sender, e, viewMap);
			if (retval == Tool.Result.Done) // Poly finished
			{
				Insert();
				// After a key completes and inserts the path, Cancel replaces Done.
				return Tool.Result.Cancel;
			}
			return retval;
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			// Only an OK result updates the width, and a cursor passed in that is not a
			// CursorPathPolygon is left as it is.
			if (e.DialogResult == DialogResult.OK)
			{
				CursorPathPolygon cp = cursor as CursorPathPolygon;
				if (cp != null)
				{
					cp.PathWidth = properties.Width;
				}
			}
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
