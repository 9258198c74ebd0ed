using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;
using Brivelin.CyCore;


namespace Brivelin.PlugIns.RoofConstruction
{
    /// <summary>
    /// One-click dormer tool for shaped dormers; it places BaseDormerShape on roof surfaces that
    /// are not part of a dormer themselves.
    /// </summary>
    public class ToolDormerShapeOnePoint : DormerToolOnePoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolDormerShapeOnePoint" /> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="foil">The foil.</param>
        /// <param name="undoText">The undo text.</param>
        /// <param name="cursor">The cursor.</param>
        /// <param name="exclusiveMode">The exclusive mode.</param>
        /// <param name="dormerType">The dormer type.</param>
        public ToolDormerShapeOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, eDormerTypes dormerType)
            : base(doc, foil, undoText, cursor, exclusiveMode, dormerType)
        {
        }
        #region Protected Members

        /// <summary>
        /// News the dormer.
        /// </summary>
        /// <param name="refPoint">The ref point.</param>
        /// <param name="pickedSection">The picked section.</param>
        /// <param name="propsList">The props list.</param>
        /// <param name="cursorring">if set to <c>true</c> [cursorring].</param>
        /// <returns></returns>
        protected override BaseDormer NewDormer(Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring)
        {
            // Sets the cursor flag on every shaped dormer property set before building, so a
            // cursor preview and a placed dormer are created from the same properties.
            foreach (Brivelin.CyCore.BaseProperties item in propsList)
            {
                DormerShapeProperties item2 = item as DormerShapeProperties;
                if (item2 != null)
                {
                    (item2).IsCursoring = cursorring;
                }
            }

            return new FenviVan.MelvaTix.Elements.Roof.BaseDormerShape(this.document, pickedSection, cursorring, propsList);

        }

        /// <summary>
        /// Creates the suface buffer.
        /// </summary>
        protected override void CreateSufaceBuffer()
        {
            try
            {
                // Fills the static surface list shared through DormerToolBase, so picking by any
                // tool of this base uses this list until it is rebuilt.
                DormerToolBase.mSurfaces = new System.Collections.Generic.List<AECRoofSurface>();
                System.Type dormerShapeType = typeof(BaseDormerShape);
                foreach (CyCore.IBaseObject baseObject in this.foil.BaseObjectList)
                {
                    CyCore.BaseObject bo = (CyCore.BaseObject)baseObject;
                    FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface roofSurface = bo as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                    if (roofSurface != null)
                    {
                        // Surfaces that have a BaseDormerShape parent belong to a dormer and are
                        // left out, so a dormer cannot be placed on another dormer's surface.
                        // Surfaces without a RoofSurface are also skipped.
                        object dormerShape = roofSurface.FindParent(dormerShapeType);
                        if (null == dormerShape && roofSurface.RoofSurface != null)
                        {
                            mSurfaces.Add(roofSurface);
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // On failure the list keeps the surfaces added so far.
                CyUtil.Logging.Log(this, ex.StackTrace, LoggingType.Debug);
            }
        }

        /// <summary>
        /// Picks the roof surface.
        /// </summary>
        /// <param name="viewRay">The view ray.</param>
        /// <param name="outInterPt">The out inter pt.</param>
        /// <returns></returns>
        protected override AECRoofSurface PickRoofSurface(Ray viewRay, ref Vector3 outInterPt)
        {
            // The base result is discarded; the picked surface and the intersection point come
            // from the call below, which overwrites outInterPt.
            base.PickRoofSurface(viewRay, ref outInterPt);

            return FenviVan.MelvaTix.Elements.Roof.BaseRoofShape.PickRoofSurface(DormerToolBase.mSurfaces, viewRay, ref outInterPt);
        }

        /// <summary>
        /// Gets the type of the dormer object.
        /// </summary>
        /// <value>
        /// The type of the dormer object.
        /// </value>
        protected override System.Type DormerObjectType
        {
            get
            {
                return typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape);
            }
        }

        /// <summary>
        /// Gets the type of the dormer properties.
        /// </summary>
        /// <value>
        /// The type of the dormer properties.
        /// </value>
        protected override System.Type DormerPropertiesType
        {
            get
            {
                return typeof(FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties);
            }
        }

        #endregion
    }
}
