/*
 * Rectangular cursor that, in a 3D view, places its scene node at the pointer while a wall element
 * tool has an insertion wall. Each Draw3D resets the transforms and turns the node about Z by the
 * window construction's RefNormalRotationZ when the tool's cursoring object is a
 * BaseWindowConstruction. It then moves the node to the point plus the tool's ToggleOffset and
 * adds it to the view.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    public class WindowConstructionCursor : CursorStandard
    {
        public WindowConstructionCursor(Tool Tool): base(Tool, CursorType.Rectangular)
        {
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if ((this.visuObject == null))
            {
                return;
            }
            ISceneNode lastChild = null;
            // The last child is taken only when there are at least two children; it has its
            // transform reset below but is not turned or moved here.
            if ((this.visuObject.ChildCount > 1))
            {
                lastChild = this.visuObject.GetChild((this.visuObject.ChildCount - 1));
            }
            WallElementTool wallTool = (this.tool) as WallElementTool;
            ViewMap3D viewMap3D = (viewMap) as ViewMap3D;
            BaseWindowConstruction windowConstruction = null;
            if (((wallTool != null) && ((wallTool.CursoringObject != null))))
            {
                windowConstruction = (wallTool.CursoringObject) as BaseWindowConstruction;
            }
            // Outside a ViewMap3D, or without a wall tool that has an insertion wall, nothing is
            // changed or added.
            if (((viewMap3D != null) && ((wallTool != null) && ((wallTool.InsertionWall != null)))))
            {
                // Resetting on each call means this call's rotation and move do not build on top
                // of the previous call's.
                this.visuObject.TransformControl.Reset();
                if ((lastChild != null))
                {
                    lastChild.TransformControl.Reset();
                }
                if ((windowConstruction != null))
                {
                    // Other cursoring objects get no rotation and are only moved.
                    this.visuObject.TransformControl.RotateZ(windowConstruction.RefNormalRotationZ);
                }
                this.visuObject.TransformControl.MoveTo((point + this.tool.ToggleOffset));
                viewMap3D.AddVisuObject(this.visuObject);
            }
        }
    }
}
