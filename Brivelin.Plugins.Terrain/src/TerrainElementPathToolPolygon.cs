/*
 * Turns clicked points into an open terrain path and inserts it into the document. Points are
 * collected by the inherited ToolPolygon handling in line mode. The properties supply the path
 * width, which the default cursor draws with. OnPropertiesChanged copies a confirmed width change
 * back into that cursor. Finish, TransferPoint and OnKeyDown call the base first, then call
 * InsertPath when their conditions hold. InsertPath assigns Poly to the properties, inserts the
 * element on the terrain object's foil and clears the points.
 */
namespace Brivelin.Plugins.Terrain
{
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.PrilaZo.Windows.Forms;

    public class TerrainElementPathToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Settings shared by every path this tool inserts; possibly the instance registered in
        /// Application.BaseProps.
        /// </summary>
        private TerrainElementPathProperties properties;
        public TerrainElementPathToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Line)
        {
            // Looks up registered path properties at index 0 and falls back to defaults when none
            // exist.
            properties = (TerrainElementPathProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainElementPath), 0);

            if (properties == null)
            {
                properties = new TerrainElementPathProperties(false);
                properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
            }

            // This must follow the properties lookup, because the default cursor is built with
            // properties.Width.
            if (cursor == null)
            {
                this.cursor = new CursorPathPolygon(this, properties.Width);
            }
        }
        private void InsertPath()
        {
            Poly.RemoveDuplicates();

            // The points are deduplicated first, then Poly itself is assigned to the properties
            // before the element is built.
            properties.Poly = Poly;
            TerrainElementPath path = new TerrainElementPath(document, properties);
            BEnvironment env = AECManager.GetEnvironment(document);
            // Inserted on the terrain object's foil, not the constructor's foil.
            document.Insert(path, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPath"));

            // Clearing the points readies the tool for the next path.
            Poly.Points.Clear();
        }
        /// <summary>
        /// A finish that is not aborted inserts and reports Success when at least two points exist.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            var result = base.Finish(aborted);

            // The two-point check counts points before InsertPath removes duplicates, so two
            // clicks on the same spot pass here and leave one point after deduplication.
            if (!aborted && Poly.Points.Count >= 2)
            {
                InsertPath();
                return Result.Success;
            }

            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Only a base Success leads to insertion; other results are returned as they are.
            var result = base.TransferPoint(point);

            if (result == Result.Success)
            {
                InsertPath();
            }

            return result;
        }

        public override Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
        {
            var result = base.OnKeyDown(sender, e, viewMap);

            if (result == Result.Success)
            {
                InsertPath();
                // The key press that finished the path is reported as Nothing once the path is
                // inserted.
                return Result.Nothing;
            }

            return result;
        }

        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            // The width is pushed to the cursor only when the dialog closes with OK.
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // A caller-supplied cursor of another type is left alone; only a CursorPathPolygon
                // gets the new width.
                CursorPathPolygon pathCursor = cursor as CursorPathPolygon;

                if (pathCursor != null)
                {
                    pathCursor.PathWidth = properties.Width;
                }
            }
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                BasePropertiesCollList baseProps;
                // Each get returns a new list containing only the shared properties instance.
                baseProps = new BasePropertiesCollList();
                baseProps.Add(properties);
                return baseProps;
            }
        }
    }
}
