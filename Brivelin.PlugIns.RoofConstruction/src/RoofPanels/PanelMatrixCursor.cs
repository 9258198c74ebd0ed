/*
 * Builds and places the 3D cursor for roof solar panels. RebuildCursor3D takes the tool's
 * cursoring panel, scales its visual node to the panel's property size, and clones it into a
 * CountX by CountY grid that is centred on the local origin. That grid becomes Cursor3D. On each
 * draw, Draw3D resets the visual object's transform, applies the panel's placement rotations and
 * moves it to the pointer plus the tool's toggle offset. It then pushes the object back along the
 * panel's reference normal by its depth offsets and adds it to the 3D view.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>
    /// Type used for the roof panel matrix cursor
    /// </summary>
	public class PanelMatrixCursor : CursorStandard
    {
        #region Construct/Dispose

        public PanelMatrixCursor(Tool tool) : base(tool, CursorStandard.CursorType.Arrow)
        { }

        #endregion

        #region Cursor3D

        /// <summary>
        /// Nothing is drawn unless visuObject exists, the tool is a RoofElementTool with an
        /// insertion roof crease, and the view is a ViewMap3D. The rotations and depth shift apply
        /// only when the cursoring object is a BaseSolarPanel.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (this.visuObject == null)
            {
                return;
            }

            RoofElementTool roofTool = this.tool as RoofElementTool;
            ViewMap3D viewMap3D = viewMap as ViewMap3D;
            BaseSolarPanel cursoringObject = null;

            if (roofTool != null && roofTool.CursoringObject != null)
            {
                cursoringObject = roofTool.CursoringObject as BaseSolarPanel;
            }

            if (viewMap3D !=  null && roofTool != null && roofTool.InsertionRoofCrease != null)
            {                
                // The transform is rebuilt from a reset on every draw, so rotations and moves from
                // earlier pointer positions do not stack up.
                this.visuObject.TransformControl.Reset();

                if (cursoringObject != null)
                {
                    // apply placement angles (X-axis = top face angle, Z-axis = front view angle):
                    this.visuObject.TransformControl.RotateX(cursoringObject.RefNormalRotationXY);
                    this.visuObject.TransformControl.RotateZ(cursoringObject.RefNormalRotationZ);
                }

                this.visuObject.TransformControl.MoveTo(point + this.tool.ToggleOffset);

                BaseSolarPanelProperties props = cursoringObject != null ? cursoringObject.SolarPanelProps : null;

                if (props != null)
                {
                    // The centre is shifted against the reference normal. For example, Depth 0.04
                    // gives 0.02, which grows by ParentDepthOffset only for the ParentRoof
                    // position type, and then by DepthOffset. The visual moves by RefNormal times
                    // minus that total.
                    double offs = 0.5 * props.Depth;

                    if (props.PositionType == BaseRoofPanelProperties.RoofPanelPositionType.ParentRoof)
                    {
                        offs += cursoringObject.ParentDepthOffset;
                    }

                    offs += props.DepthOffset;
                    Vector3 dif = cursoringObject.RefNormal * -offs;
                    this.visuObject.TransformControl.MoveBy(dif);                    
                }

                viewMap3D.AddVisuObject(this.visuObject);
            }
        }

        /// <summary>
        /// Rebuild the cursor 3D visuals as a matrix of the cursoring panel
        /// </summary>
        public void RebuildCursor3D()
        {
            PanelMatrixTool matrixTool = this.tool as PanelMatrixTool;
            BaseSolarPanel cursoringObject = null;

            if (matrixTool != null && matrixTool.CursoringObject != null)
            {
                cursoringObject = matrixTool.CursoringObject as BaseSolarPanel;
            }

            if (cursoringObject == null)
            {
                return;
            }

            ISceneNode panelNode = cursoringObject.GetVisualizationObject();

            if (panelNode == null)
            {
                return;
            }

            // The reset and scaling come before the bounds are read below, so cell sizes and
            // spacing use the scaled panel size and not the raw model size.
            panelNode.TransformControl.Reset();

            BaseSolarPanelProperties props = cursoringObject.SolarPanelProps;

            if (props != null && cursoringObject.ObjectSize != null)
            {
                // scale the panel to its property size:
                panelNode.TransformControl.ScaleBy(props.Width / cursoringObject.ObjectSize.x, props.Height / cursoringObject.ObjectSize.y, props.Depth / cursoringObject.ObjectSize.z);
            }

            // Total extent is the cells plus the gaps between them. For example, BoxWidth 1.0,
            // CountX 3 and DistanceX 0.2 give 3.0 + 0.4 = 3.4. The columns then sit at 0.5 - 1.7 =
            // -1.2, 1.7 - 1.7 = 0 and 2.9 - 1.7 = 1.2, which is symmetric about the origin.
            double totalWidth = panelNode.WorldBounds.BoxWidth * matrixTool.CountX + matrixTool.DistanceX * (matrixTool.CountX - 1);
            double totalDepth = panelNode.WorldBounds.BoxDepth * matrixTool.CountY + matrixTool.DistanceY * (matrixTool.CountY - 1);

            ISceneNode matrixNode = SceneManager.CreateGroupNode();

            for (int col = 0; col < matrixTool.CountX; ++col)
            {
                for (int row = 0; row < matrixTool.CountY; ++row)
                {
                    double posX = panelNode.WorldBounds.BoxWidth * (col + 0.5);

                    if (col >= 1)
                    {
                        posX += matrixTool.DistanceX * col;
                    }

                    posX -= 0.5 * totalWidth;

                    double posY = panelNode.WorldBounds.BoxDepth * (row + 0.5);

                    if (row >= 1)
                    {
                        posY += matrixTool.DistanceY * row;
                    }

                    posY -= 0.5 * totalDepth;

                    ISceneNode cellNode = panelNode.Clone(false, false);
                    cellNode.TransformControl.MoveTo(posX, posY, 0.0);
                    matrixNode.AddChild(cellNode);
                }
            }

            // This replaces the cursor visuals. If the tool, the cursoring panel or its visual
            // node is missing, the method returns earlier and the existing Cursor3D is kept.
            this.Cursor3D = matrixNode;
        }

        #endregion
    }
}
