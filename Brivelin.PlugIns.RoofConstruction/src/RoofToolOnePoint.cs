/*
 * Turns an outline contour that the user picks into a roof. The constructor loads the registered
 * roof-shape defaults, or makes new ones if none are registered, and prepares their materials.
 * Each point goes to the base contour tool first. Only when the base reports Finished is the
 * current contour checked, closed if needed and simplified. It is then wrapped in a Poly3 and
 * passed with the same defaults to RoofToolUtil.CreateAndInsertRoof.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Windows.Forms;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using FenviVan.MelvaTix.Elements.Roof;

    public class RoofToolOnePoint : ToolChooseContour
    {
        /// <summary>
        /// These defaults are shared with CreateAndInsertRoof, which copies the materials chosen in
        /// the roof dialog back into this object, so the next roof from this tool starts with them.
        /// </summary>
        private readonly RoofShapeProperties defaultProperties;

        public RoofToolOnePoint(Brivelin.CyCore.Document doc, BFoil foil, string undoText) : base(doc, foil, undoText)
        {
            // Looks up the properties registered for BaseRoofShape with argument 0. A new
            // RoofShapeProperties is used when the lookup returns null.
            this.defaultProperties = (RoofShapeProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
            if (this.defaultProperties == null)
            {
                this.defaultProperties = new RoofShapeProperties();
            }
            // Default materials are only created for an existing but empty list. A null list is
            // left alone, and the next step skips it too.
            if ((this.defaultProperties.Materials != null) && (this.defaultProperties.Materials.Count <= 0))
            {
                this.defaultProperties.CreateDefaultMaterials();
            }
            if (this.defaultProperties.Materials != null)
            {
                this.defaultProperties.Materials.InstantiateVisuMaterials(true);
            }
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                return new BasePropertiesCollList { this.defaultProperties };
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result result = base.TransferPoint(point);
            if (result == Tool.Result.Finished)
            {
                // A Finished result with a bad contour index or no contour list becomes Handled,
                // so no roof is built.
                if ((this.currentContour < 0) || (this.outlineContours == null) || (this.currentContour >= this.outlineContours.Count))
                {
                    return Tool.Result.Handled;
                }
                if (!this.outlineContours[this.currentContour].Closed)
                {
                    // An open contour needs at least three points to enclose an area. For example,
                    // an open contour of two points stays open and returns Handled.
                    if (this.outlineContours[this.currentContour].PointCount > 2)
                    {
                        this.outlineContours[this.currentContour].Closed = true;
                    }
                    else
                    {
                        return Tool.Result.Handled;
                    }
                }
                // Simplifies the stored contour in place before the Poly3 is built from it.
                this.outlineContours[this.currentContour].RemoveUnnecessaryPoints();
                Poly3 roofPoly = new Poly3(this.outlineContours[this.currentContour]);
                RoofToolUtil.CreateAndInsertRoof(this.document, this.foil, this.undoText, roofPoly, this.defaultProperties);
                // Returns Confirm whether the roof dialog was accepted or not, because
                // CreateAndInsertRoof reports no outcome.
                return Tool.Result.Confirm;
            }
            return result;
        }

        public override void SetStatusbarText()
        {
            Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusChooseContour");
        }
    }
}
