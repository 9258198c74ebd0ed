/*
 * Builds a rectangular roof outline from two picked corners. The constructor loads the stored
 * default roof settings, or new ones, and sets up their materials. When the base rectangle tool
 * returns Confirm for a point, TransferPoint works out the two missing corners, closes a
 * four-point polygon and passes it with the defaults to RoofToolUtil.CreateAndInsertRoof.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Windows.Forms;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using FenviVan.MelvaTix.Elements.Roof;

    /// <summary>
    /// Tool that creates a roof from two opposite corners.
    /// </summary>
    public class RoofToolRect : ToolRectangle
    {
        /// <summary>
        /// Shared with RoofToolUtil, which copies the materials chosen in the dialog back into it,
        /// so later rectangles start with them.
        /// </summary>
        private RoofShapeProperties defaultProperties;

        public RoofToolRect(Brivelin.CyCore.Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.TwoPointMode)
        {
            this.defaultProperties = (RoofShapeProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
            if (this.defaultProperties == null)
            {
                this.defaultProperties = new RoofShapeProperties();
            }
            // Default materials are made only when a list exists but is empty; a null list is left
            // null.
            if ((this.defaultProperties.Materials != null) && (this.defaultProperties.Materials.Count <= 0))
            {
                this.defaultProperties.CreateDefaultMaterials();
            }
            if (this.defaultProperties.Materials != null)
            {
                this.defaultProperties.Materials.InstantiateVisuMaterials(true);
            }
            // With no cursor given, the tool falls back to a default one.
            if (cursor == null)
            {
                base.CreateDefaultCursor(true);
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result result = base.TransferPoint(point);
            if (result == Tool.Result.Confirm)
            {
                // The other two corners are made from mixed coordinates. For corners (0,0) and
                // (5,3): (5,0) and (0,3). Each keeps the z of its source corner.
                Vector3 p1 = new Vector3(this.StartPoint);
                p1.x = base.Points[1].x;
                Vector3 p2 = new Vector3(base.Points[1]);
                p2.x = this.StartPoint.x;
                Poly3 roofPoly = new Poly3();
                roofPoly.Points.Clear();
                // Points run start, p1, opposite corner, p2, so the outline goes round the
                // rectangle and its edges do not cross.
                roofPoly.Points.Add(this.StartPoint);
                roofPoly.Points.Add(p1);
                roofPoly.Points.Add(base.Points[1]);
                roofPoly.Points.Add(p2);
                roofPoly.Closed = true;                RoofToolUtil.CreateAndInsertRoof(base.document, base.foil, base.undoText, roofPoly, this.defaultProperties);
                return Tool.Result.Confirm;
            }
            // Any result other than Confirm passes through unchanged and no roof is made.
            return result;
        }
    }
}
