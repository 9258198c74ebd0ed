/*
 * Defines a roof partial element with no geometry of its own: building its solid only disposes the
 * visual and clears any solids. A static helper looks up the statical structure node that belongs
 * to a given roof edge.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using System;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof.Section;

namespace FenviVan.MelvaTix.Elements.Roof
{
    public class BaseRoofEdge : AECRoofPartialElement
    {
        /// <summary>
        /// Created without a document.
        /// </summary>
        public BaseRoofEdge() : base((Document)null) { }

        public BaseRoofEdge(BaseRoofEdge src) : base(src) { }

        public override object Clone()
        {
            BaseRoofEdge clone = new BaseRoofEdge(this);
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        public override object CloneUndo()
        {
            return new BaseRoofEdge(this);
        }

        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }

        /// <summary>
        /// Failures while clearing are logged at debug level and swallowed.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                if (visualizationObject != null)
                {
                    DisposeVisualizationObject(false);
                }

                ClearSolidGeometry();
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Debug);
            }
        }
        
        /// <summary>
        /// Delegates the lookup to RoofStaticalStructure.
        /// </summary>
        public static NcNode GetNodeUnderEdge(CyRoofEdge edge) {
            return RoofStaticalStructure.GetEdgeNcNode(edge);
        }
    }
}
