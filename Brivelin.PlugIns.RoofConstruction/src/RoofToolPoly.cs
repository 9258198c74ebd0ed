/*
 * Builds a roof from a polyline that the user draws. The defaults are prepared the same way as in
 * the one-point tool. A drawing can end in three ways: Finish without abort, a point that the base
 * tool answers with Confirm, or a key that the base tool answers with Confirm. Each of these
 * passes base.Poly and the defaults to RoofToolUtil.CreateAndInsertRoof. An abort, or a Cancel
 * from the keyboard, clears the collected points instead.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Windows.Forms;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using FenviVan.MelvaTix.Elements.Roof;

    public class RoofToolPoly : ToolPolygon
    {
        /// <summary>
        /// Shared with CreateAndInsertRoof, which writes the materials chosen in the dialog back
        /// here for later roofs.
        /// </summary>
        private RoofShapeProperties defaultProperties;

        public RoofToolPoly(Brivelin.CyCore.Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polyline)
        {
            this.defaultProperties = (RoofShapeProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
            if (this.defaultProperties == null)
            {
                this.defaultProperties = new RoofShapeProperties();
            }
            if ((this.defaultProperties.Materials != null) && (this.defaultProperties.Materials.Count <= 0))
            {
                this.defaultProperties.CreateDefaultMaterials();
            }
            if (this.defaultProperties.Materials != null)
            {
                this.defaultProperties.Materials.InstantiateVisuMaterials(true);
            }
            // Without a cursor from the caller, the base class makes its default cursor.
            if (cursor == null)
            {
                base.CreateDefaultCursor(true);
            }
        }

        public override Tool.Result Finish(bool aborted)
        {
            // The base Finish runs in both cases, but its result is only passed on when the
            // drawing was aborted.
            Tool.Result result = base.Finish(aborted);
            if (aborted == false)
            {
                // When not aborted, the roof is built from the polygon and Confirm is returned,
                // whatever the base reported.
                RoofToolUtil.CreateAndInsertRoof(base.document, base.foil, base.undoText, base.Poly, this.defaultProperties);
                return Tool.Result.Confirm;
            }
            // Drops the points collected before the abort.
            base.Poly.Points.Clear();
            return result;
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result result = base.TransferPoint(point);
            // A point only leads to a roof when the base tool itself answers it with Confirm; any
            // other result passes through unchanged.
            if (result == Tool.Result.Confirm)
            {
                RoofToolUtil.CreateAndInsertRoof(base.document, base.foil, base.undoText, base.Poly, this.defaultProperties);
                return Tool.Result.Confirm;
            }
            return result;
        }

        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result result = base.OnKeyDown(sender, e, viewMap);
            // The key result is returned unchanged; only Confirm and Cancel trigger extra work
            // here.
            if (result == Tool.Result.Confirm)
            {
                RoofToolUtil.CreateAndInsertRoof(base.document, base.foil, base.undoText, base.Poly, this.defaultProperties);
            }
            else if (result == Tool.Result.Cancel)
            {
                base.Poly.Points.Clear();
            }
            return result;
        }
    }
}
