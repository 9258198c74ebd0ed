using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    /// Common base-class for all window/door-related cursors
    /// </summary>
    public class CutOutCursor : CursorStandard
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Tool">associated tool</param>
        public CutOutCursor(Tool Tool)
            : base(Tool, CursorType.Form3D)
        {
        }

        /// <summary>
        /// Called during tool-operation to visualize the cursor
        /// Remark: normally, this behaviour is implemented by the framework
        /// </summary>
        /// <param name="viewMap">the view the cursor-object should be rendered into</param>
        /// <param name="point">position at which the cursor should appear</param>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (visuObject == null)
                return;

            ISceneNode childNode = null;
            ISceneNode childNode2 = null;

            // The child transforms are reset as well; otherwise transforms left over from an
            // earlier draw would add to the new placement.
            if (visuObject.ChildCount > 0)
                childNode = visuObject.GetChild(0);
            if (visuObject.ChildCount>1)
                childNode2 = visuObject.GetChild(1);

            Brivelin.CyAEC.Elements.Wall.WallElementTool wallTool = this.tool as Brivelin.CyAEC.Elements.Wall.WallElementTool;
            CyCore.ViewMap3D viewMap3D = viewMap as CyCore.ViewMap3D;
            Brivelin.CyAEC.Elements.BaseCutOut windowConstruction = null;
            if (wallTool != null && wallTool.CursoringObject != null)
            {
                windowConstruction = wallTool.CursoringObject as Brivelin.CyAEC.Elements.BaseCutOut;
            }

            // The cursor is drawn only in 3D views while a wall is targeted; in all other cases
            // nothing is added.
            if (viewMap3D != null && wallTool!=null && wallTool.InsertionWall!=null )
            {
                //set up the transformation ...
                visuObject.TransformControl.Reset();

                if(childNode!=null)
                    childNode.TransformControl.Reset();
                if (childNode2 != null)
                    childNode2.TransformControl.Reset();

                if(windowConstruction!=null)
                    visuObject.TransformControl.RotateZ(windowConstruction.RefNormalRotationZ);
                // The rotation is applied before the move, so the object turns about its own
                // origin and then goes to the point plus the toggle offset.
                visuObject.TransformControl.MoveTo(point + this.tool.ToggleOffset);

                viewMap3D.AddVisuObject(visuObject);
            }
        }
    }
}
