/*
 * Turns clicked points into a smoothed open terrain path and inserts it into the document. Points
 * are collected in line mode by the inherited ToolPolygon. The constructor resolves the path
 * properties and builds a width-aware spline cursor from them. InsertPath pads the clicked points
 * with one mirrored point at each end. It then samples each segment between real points eight
 * times with TerrainMath.CatmullRoomInterpolate and inserts the sampled outline rather than the
 * clicked one. Finish, TransferPoint and OnKeyDown call the base first and then trigger insertion.
 * OnPropertiesChanged keeps the cursor width in step with confirmed property edits.
 */
namespace Brivelin.Plugins.Terrain
{
    using System.Collections.Generic;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.PrilaZo.Windows.Forms;

    public class TerrainElementPathToolSpline : ToolPolygon
    {
        /// <summary>
        /// Settings shared by every path this tool inserts, possibly the instance registered in
        /// Application.BaseProps.
        /// </summary>
        private TerrainElementPathProperties properties;
        public TerrainElementPathToolSpline(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Line)
        {
            properties = (TerrainElementPathProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainElementPath), 0);

            if (properties == null)
            {
                properties = new TerrainElementPathProperties(false);
                properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
            }

            if (cursor == null)
            {
                // The cursor is created after the properties lookup because it needs
                // properties.Width.
                this.cursor = new CursorPathSpline(this, properties.Width);
            }
        }
        /// <summary>
        /// Needs at least two distinct points after duplicate removal; otherwise nothing is
        /// inserted.
        /// </summary>
        private void InsertPath()
        {
            Poly.RemoveDuplicates();

            // After deduplication one point is too few to build a segment, so the points are
            // dropped and nothing is inserted.
            if (Poly.Points.Count < 2)
            {
                Poly.Points.Clear();
                return;
            }

            // polytmp1 holds the padded control points; polytmp2 receives the sampled output.
            Poly3 polytmp1 = new Poly3();
            Poly3 polytmp2 = new Poly3();

            // The first point is mirrored through its neighbour to give the first segment a
            // leading neighbour; for example, a first point (0,0,0) with a second point (1,0,0)
            // gives (-1,0,0).
            polytmp1.Points.Add(Poly.Points[0] + (Poly.Points[0] - Poly.Points[1]));
            polytmp1.Points.AddRange(Poly.Points);
            // The same mirroring at the end gives the last segment a trailing neighbour.
            polytmp1.Points.Add(Poly.Points[Poly.Points.Count - 1] + (Poly.Points[Poly.Points.Count - 1] - Poly.Points[Poly.Points.Count - 2]));

            // Eight samples per segment, so dt is 0.125.
            int MN_in = 8;

            double dt = 1.0 / MN_in;
            int i;

            // Each real segment uses four neighbours. With n real points there are n+2 points in
            // the list and n-1 segments, which gives 8(n-1) samples and the last point.
            for (i = 1; i < polytmp1.PointCount - 2; i++)

            {
                Vector3 P1, P2, P3, P4;
                double tin;
                int j;

                // P2 and P3 are the clicked ends of the current segment; P1 and P4 are its outer
                // neighbours, which can be the mirrored pads.
                P1 = polytmp1.Points[i - 1];
                P2 = polytmp1.Points[i];
                P3 = polytmp1.Points[i + 1];
                P4 = polytmp1.Points[i + 2];

                tin = 0;
                // t runs 0, 0.125 up to 0.875. The end of each segment is the start of the next
                // one, so the last clicked point is added after the loop.
                for (j = 0; j < MN_in; j++)
                {
                    Vector3 pt;
                    // For three clicked points, polytmp1 has five entries and i runs 1 and 2,
                    // giving 16 samples; the final add makes 17.
                    pt = TerrainMath.CatmullRoomInterpolate(P1, P2, P3, P4, tin);
                    polytmp2.Points.Add(pt);
                    tin = tin + dt;
                }
            }

            // Index PointCount-2 is the last clicked point, because the final entry is the
            // mirrored pad.
            polytmp2.Points.Add(polytmp1.Points[polytmp1.PointCount - 2]);

            // The sampled outline, not the clicked Poly, becomes the element's shape; the clicked
            // points are cleared afterwards.
            properties.Poly = polytmp2;
            TerrainElementPath path = new TerrainElementPath(document, properties);
            BEnvironment env = AECManager.GetEnvironment(document);
            document.Insert(path, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPath"));

            Poly.Points.Clear();
        }
        public override Result Finish(bool aborted)
        {
            var result = base.Finish(aborted);

            // Success is returned here even when InsertPath inserts nothing because fewer than two
            // distinct points remain.
            if (!aborted && Poly.IsValid)
            {
                InsertPath();
                return Result.Success;
            }

            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var result = base.TransferPoint(point);

            // Only a base Success triggers insertion; other results pass through.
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
                // The caller sees Nothing once the key press has produced a path.
                return Result.Nothing;
            }

            return result;
        }

        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            // A new width reaches the cursor only when the dialog closes with OK.
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Only a CursorPathSpline is updated; a caller-supplied cursor of another type
                // keeps its look.
                CursorPathSpline pathCursor = cursor as CursorPathSpline;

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
                // Each get builds a new list holding just the shared properties instance.
                baseProps = new BasePropertiesCollList();
                baseProps.Add(properties);
                return baseProps;
            }
        }
    }
}
