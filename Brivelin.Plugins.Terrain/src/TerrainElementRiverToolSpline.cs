using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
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
	/// Summary description for TerrainElementRiverToolSpline.
	/// </summary>
	public class TerrainElementRiverToolSpline : ToolPolygon
	{
		private TerrainElementWaterProperties	properties;
		
		#region Constructors
		public TerrainElementRiverToolSpline(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode) : base( doc, foil, undoText, cursor, exclusiveMode, PolyType.OpenPolygon ) 
		{
			// Same shared-or-default properties lookup as the polygon river tool; Style is forced
			// to River.
			properties = (TerrainElementWaterProperties) Application.BaseProps.FindBaseProperties( typeof( TerrainElementWater ), 0 );
			if( properties == null )
			{
				properties = new TerrainElementWaterProperties( false );
				properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
			}
			properties.Style = TerrainElementWater.Style.River;

			// Create our own custom cursor unless one was provided by the user
			if( cursor == null )
			{
				// The spline cursor previews the path at the current river width.
				this.cursor = new CursorPathSpline( this, properties.Width );
			}
		}
		#endregion

		#region Private Methods
		private void Insert()
		{
			// Duplicates are removed first because a repeated point would give a zero-length
			// tangent for the ghost points below. At least two distinct points are needed, since
			// Points[1] and Count-2 are read.
			Poly.RemoveDuplicates();
			if (Poly.Points.Count < 2)
				return;
			
			// Collect Control Points
			Poly3 cpList = new Poly3();
			// pList collects the interpolated points that replace the clicked points as the river
			// path.
			Poly3 pList = new Poly3();

			// first ghost control point
			cpList.Points.Add(Poly.Points[0] + (Poly.Points[0] - Poly.Points[1]));

			// insert all control points
			cpList.Points.AddRange(Poly.Points);

			// last ghost control point
			cpList.Points.Add(Poly.Points[Poly.Points.Count-1] + (Poly.Points[Poly.Points.Count-1] - Poly.Points[Poly.Points.Count-2]));


			// Convert to Poly+ Representation
			int	pointsPerSegment = 8; // interpolation points / control point; evenly distributed over the segments between two control points
			// With 8 points per segment the step is 0.125, so parameters run 0, 0.125 … 0.875; the
			// end point of each segment is the start of the next one.
			double parameter, dParameter = 1.0/pointsPerSegment;
			// Each Catmull-Rom segment needs four control points. With the two ghost points, n
			// clicked points give n+2 control points and n-1 segments; for example 3 clicks give 5
			// control points, i = 1..2, and 16 output points plus the last clicked point.
			for (int i=1; i<cpList.PointCount-2; ++i)
			{
				// collect control points
				Vector3 P0 = cpList.Points[i-1];
				Vector3 P1 = cpList.Points[i];
				Vector3 P2 = cpList.Points[i+1];
				Vector3 P3 = cpList.Points[i+2];

				// add new segment
				parameter = 0.0;

				// Parameter 1.0 is never reached, so the last clicked point is added after the
				// loop.
				for (int j=0; j<pointsPerSegment; ++j)
				{
					Vector3 point = TerrainMath.CatmullRoomInterpolate(P0, P1, P2, P3, parameter);
					pList.Points.Add(point);
					parameter += dParameter;
				}
			}

			pList.Points.Add(cpList.Points[cpList.PointCount - 2]);

			// The interpolated poly replaces the clicked points; Poly is only cleared afterwards.
			properties.Poly = pList;
			properties.Style = TerrainElementWater.Style.River;
			TerrainElementWater water = new TerrainElementWater(document, properties);
			BEnvironment environment = AECManager.GetEnvironment(document);
			// As for the polygon river, the element goes onto the terrain object's foil.
			document.Insert(water, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertWater"));
			Poly.Points.Clear();
		}
		#endregion

		#region Tool Overrides
		public override Tool.Result Finish(bool aborted)
		{
			Tool.Result result = base.Finish(aborted);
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
			// Cancel after inserting keeps the base from handling the finished poly again.
			if (retval == Tool.Result.Done) // Poly finished
			{
				Insert();
				return Tool.Result.Cancel;
			}
			return retval;
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			if (e.DialogResult == DialogResult.OK)
			{
				// Only a CursorPathSpline created by this tool gets its width updated.
				CursorPathSpline cp = cursor as CursorPathSpline;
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
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add(properties);
				return list;
			}
		}		
		#endregion Tool Overrides
	}
}
