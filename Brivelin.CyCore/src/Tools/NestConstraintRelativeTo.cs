/*
 * Defines a base for tool constraints, with activation and deactivation hooks, and a constraint
 * that leaves the point as it is and hands it to its owning relative-point tool. On the first step
 * it refreshes that tool's snap edge, then previews the point on the tool's plane.
 */
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyMath;
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools
{
    public abstract class ToolConstraint
    {
        protected ToolConstraint()
        {
        }

        /// <summary>
        /// The returned flag says whether the point was handled; ref lets an override change the
        /// point.
        /// </summary>
        public abstract bool ConstrainPoint(Tool tool, ref Vector3 point);

        public virtual void OnToolActivate(Tool tool)
        {
        }

        public virtual void OnToolDeactivate(Tool tool)
        {
        }
    }
}

namespace Brivelin.CyCore.Tools.Relative
{
    using Brivelin.CyMath;
    using System.Runtime.CompilerServices;

    public class NestConstraintRelativeTo : ToolConstraint
    {
        private NestToolPointRelativeTo parentTool;

        public NestConstraintRelativeTo(NestToolPointRelativeTo parentTool)
        {
            this.parentTool = parentTool;
        }

        /// <summary>
        /// Returns false with nothing previewed when the point is null or the view map is not a
        /// ViewMapGeo.
        /// </summary>
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            if (point == null)
            {
                return false;
            }
            ViewMapGeo currentViewMap = tool.CurrentViewMap as ViewMapGeo;
            if (currentViewMap == null)
            {
                return false;
            }

            // The snap edge is recomputed only at step 0; later steps keep that edge.
            if (this.parentTool.Step == 0)
            {
                this.parentTool.SnapObject = null;
                this.parentTool.SnapObject = this.parentTool.GetSnapEdge();
            }
            this.parentTool.PreviewPointOnPlane(currentViewMap, point);
            return true;
        }

        /// <summary>
        /// Reads the parent tool's reference plane on each access rather than storing a copy.
        /// </summary>
        public Plane Plane
        {
            get
            {
                return this.parentTool.ReferencePlane;
            }
        }
    }
}
