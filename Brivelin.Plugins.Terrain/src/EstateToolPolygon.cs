/*
 * Lets the user draw a closed outline with the polygon tool and turns it into a BEstate. This
 * happens whenever the base tool reports Insert from a point or a key, or finishes unaborted with
 * a valid outline. The outline is then flattened onto the XY plane and inserted as an estate on
 * the terrain object's foil, and the tool's points are cleared. In those cases Erase is returned
 * instead of the base result.
 */
using System.Text;

using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;

namespace Brivelin.Plugins.Terrain
{
    public class EstateToolPolygon : ToolPolygon
    {
        public EstateToolPolygon(Document doc, BFoil foil, string undoText, 
            Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polygon)
        {
            if (cursor == null)
            {
                CreateDefaultCursor(true);
            }
        }

        private void CreateEstate()
        {
            // Duplicate points are removed before flattening, so a repeated click does not reach
            // the estate outline.
            this.Poly.RemoveDuplicates();

            BEnvironment environment = AECManager.GetEnvironment(this.document);
            BEstate estate = new BEstate(this.document, environment, this.Poly.Flatten(Plane.planeXY));
            estate.Props.ObjectName = ResourceHelper.GetString("strDefaultEstateName");

            this.document.Insert(estate, environment.Terrain.TerrainObject.Foil,
                ResourceHelper.GetString("strInsertEstate"));
            // Clearing the points lets the same tool start the next outline.
            this.Poly.Points.Clear();
            return;
        }

        /// <summary>
        /// The base tool finishes first. When not aborted, an estate is created from a valid outline
        /// and Erase is returned, whatever the base result was.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            Result result = base.Finish(aborted);

            if (aborted == false && this.Poly.IsValid)
            {
                CreateEstate();
                return Result.Erase;
            }
            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            // Insert is swapped for Erase after the estate has been inserted here; OnKeyDown
            // applies the same rule to keyboard input.
            if (result == Result.Insert)
            {
                CreateEstate();
                return Result.Erase;
            }
            return result;
        }

        public override Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.Insert)
            {
                CreateEstate();
                return Result.Erase;
            }
            return result;
        }
    }
}
