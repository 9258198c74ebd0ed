/*
 * A three-point tool places a rectangular terrain slope. The first two points are opposite corners
 * of the rectangle, and the third point picks the edge the slope faces. Once the base tool reports
 * Done, the shared properties object gets the rectangle and a direction, and the slope's dialog
 * opens. On OK, the slope is inserted into the terrain's foil, or in Select combine mode its
 * height points are inserted as separate height-point objects.
 */
using System;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyAEC.Model;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Tool for placing TerrainFormSlope.
	/// </summary>
	public class TerrainFormSlopeToolRect : ToolNPoints
	{
		///<summary>
		/// Constructor.
		///</summary>
		///<param name="doc">Document in which t he tool works.</param>
		///<param name="foil">Will be passed as argument to this.PlaceAndSelect(doc, foil).</param>
		///<param name="undoText">Undo text passed to the base tool.</param>
		public TerrainFormSlopeToolRect(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
					Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 3)
		{
			// Without a supplied cursor, the tool uses a slope cursor bound to itself.
			if (cursor == null)
			{
				this.cursor = new TerrainFormSlopeCursor(this);
			}

			// Reuses the properties registered for TerrainFormSlope when found, otherwise builds
			// new ones filled with defaults.
			lb = (TerrainFormSlopeProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormSlope), 0);

			if (lb == null)
			{
				lb = new TerrainFormSlopeProperties();
				lb.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(lb, false));
			}
		}

		protected override Result TransferPoint(Vector3 point)
		{
			// Points are flattened onto the z = 0 plane before any comparison or storage.
			point.z = 0;				// z is always 0.

			if (Points.Count == 1)		// preview
			{
				// A point on top of the first corner would give a zero-sized rectangle, so it is
				// ignored.
				if (point.NearEqual(Points[0]))
				{
					return Tool.Result.Ignore;
				}
			}
			else if (Points.Count == 2)		// Center of the rect
			{
				// The center is computed as below, and a third point at the center is ignored
				// because it singles out no edge.
				double a = Math.Min(Points[0].x, Points[1].x);
				double b = Math.Min(Points[0].y, Points[1].y);
				double c = Math.Abs(Points[1].x - Points[0].x);
				double d = Math.Abs(Points[1].y - Points[0].y);
				Vector3 center = new Vector3();
				center.x = a + c / 2.0;
				center.y = b + d / 2.0;

				if (point.NearEqual(center))
				{
					return Tool.Result.Ignore;
				}
			}

			// The slope is built only when the base tool reports all its points in (Done).
			Result r = base.TransferPoint(point);

			if (r == Result.Done)
			{
				// Create TerrainFormSlope:
				double x = Math.Min(Points[0].x, Points[1].x);
				double y = Math.Min(Points[0].y, Points[1].y);
				double w = Math.Abs(Points[1].x - Points[0].x);
				double h = Math.Abs(Points[1].y - Points[0].y);
				lb.Rect = new Rect2(x, y, w, h);
				Vector3 center = new Vector3(x + w / 2.0, y + h / 2.0, 0.0);

				Vector3 front = new Vector3();

				// The axis with the larger offset from the center wins, and ties go to the
				// vertical branch. For example, a rectangle of x=0, y=0, w=10, h=4 has center
				// (5,2). A third point at (12,3) gives offsets 7 and 1, so front is (10,2).
				if (Math.Abs(center.x - Points[2].x) > Math.Abs(center.y - Points[2].y))
				{
					front.x = Points[2].x > center.x ? x + w : x;
					front.y = center.y;
				}
				else
				{
					front.x = center.x;
					front.y = Points[2].y > center.y ? y + h : y;
				}

				// The direction runs from the chosen edge midpoint toward the center. In the
				// example, (-5,0) normalizes to (-1,0).
				lb.Direction = new Brivelin.CyMath.Vector2(center - front);
				lb.Direction.Normalize();
				// This is set so the slope is edited in its dialog, and it is cleared again after
				// OK.
				lb.EditInDialog = true;

				TerrainFormSlope tns = new TerrainFormSlope(document, lb);

				if (tns.ShowDialog() == DialogResult.OK)
				{
					tns.Props.EditInDialog = false;
                    if (tns.CombineMode != BTerrain.TerrainOp.Select)
                    {
                        BEnvironment env = AECManager.GetEnvironment(document);
                        document.Insert(tns, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertSlope"));
                    }
                    else
                    {
                        // Each height point becomes a TerrainFormHeightPoint with default
                        // properties, all inserted in one call.
                        BaseObjectCollList cl = new BaseObjectCollList();
                        Vertex3List pts = tns.HeightPoints;
                        foreach (Vertex3 pt in pts)
                        {
                            TerrainFormHeightPointProperties prop = new TerrainFormHeightPointProperties(pt.Position);
                            prop.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(prop, false));

                            TerrainFormHeightPoint hp = new TerrainFormHeightPoint(document, prop);
                            cl.Add(hp);
                        }

                        if (cl.Count > 0)
                        {
                            BEnvironment env = AECManager.GetEnvironment(document);
                            // Only view managers whose disabling reported true are re-enabled in
                            // the finally block.
                            bool b = document.DisableAllViewMans(ViewManEnableToggleFlags.Update | ViewManEnableToggleFlags.Selection);
                            try
                            {
                                env.Terrain.TerrainObject.LockUpdate();
                                document.Insert(cl, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertSlope"));
                                env.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally
                            {
                                if (b)
                                    document.EnableAllViewMans(true);
                            }
                        }
                    }
				}
			}

			// Results other than Done pass through unchanged.
			return r;
		}

		public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
		{
			get
			{
				// Each read returns a new list holding the one shared properties object.
				BasePropertiesCollList bpcl = new BasePropertiesCollList();
				bpcl.Add(lb);
				return bpcl;
			}
		}

		/// <summary>
		/// The same instance is reused for every slope this tool places, and its Rect and Direction
		/// are overwritten each time.
		/// </summary>
		TerrainFormSlopeProperties lb;
	}
}
