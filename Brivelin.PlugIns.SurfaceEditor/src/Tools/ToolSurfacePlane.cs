/*
 * Collects coplanar snapped surfaces over repeated clicks and turns the union of their outlines
 * into a new surface. Each handled click in TransferPoint records snapped scene nodes in
 * snapElements, together with a copy of their plane and their 3D triangles. All recorded nodes lie
 * on the first plane snapped during the tool's life; Control removes nodes again and Shift only
 * adds them. A click without modifier keys, or a key press that makes the base tool report Done,
 * runs DoCalculation. That method flattens the triangles into the plane, unions them in 2D, maps
 * the contours back to 3D and passes them, with the owning document objects, to
 * SurfaceEditor.CreateSurface.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SurfaceEditor.Tools;
using SurfaceEditor.Cursors;

namespace Brivelin.PlugIns.SurfaceEditor.Tools
{
    public class ToolSurfacePlane : ToolChoosePlaneAndElement
    {
        #region Members

        /// <summary>
        /// Keyed by snapped scene node, so each node is held at most once; the value keeps a copy
        /// of its snap plane and its snap triangles.
        /// </summary>
        private readonly Dictionary<ISceneNode, KeyValuePair<Plane, Triangle3List>> snapElements;
        /// <summary>
        /// Set by the first snap entry that has a plane and never reset, so later snaps on any
        /// other plane are ignored.
        /// </summary>
        private Plane usedPlane;
        #endregion

        #region Construction/Creation

        public ToolSurfacePlane(CyCore.Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
            this.snapElements = new Dictionary<ISceneNode, KeyValuePair<Plane, Triangle3List>>();
            this.cursor = new ChoosePlaneCursor(this);
        }
        #endregion

        #region Methods

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // The base result is discarded; this tool decides for itself whether it is running or
            // done.
            base.TransferPoint(point);

            // Only exactly Shift, exactly Control or no modifier are handled; any other
            // combination, such as Shift+Control, leaves the selection unchanged and keeps the
            // tool running.
            if ((Control.ModifierKeys == Keys.Shift) || (Control.ModifierKeys == Keys.Control)
                || (Control.ModifierKeys == Keys.None))
            {
                SnapInfo snapInfo = this.SnapInfo;

                // SnapInfo may be null here, as in the base tool; nothing is snapped then.
                for (int i = 0; snapInfo != null && i < snapInfo.Count; i++)
                {
                    if (snapInfo[i].SnapPlane != null)
                    {
                        if (this.usedPlane == null)
                            this.usedPlane = snapInfo[i].SnapPlane;

                        // Entries on a plane other than usedPlane are skipped, so all collected
                        // triangles share one plane and DoCalculation can map them with a single
                        // matrix.
                        if (this.usedPlane == snapInfo[i].SnapPlane)
                        {
                            Triangle3List triangle3List = snapInfo[i].GetSnapTriangles3D();

                            // If the item is already included in the snap elements, remove it when Control is pressed.
                            if (snapElements.ContainsKey(snapInfo[i].SnapObject3D))
                            {
                                // With Shift or no modifier, a node that is already present stays,
                                // so clicking it again never duplicates it.
                                if (Control.ModifierKeys == Keys.Control)
                                    snapElements.Remove(snapInfo[i].SnapObject3D);
                            }
                            else // otherwise add it to it
                            {
                                // A new Plane is built from the snap plane so the stored entry is
                                // its own plane object.
                                snapElements.Add(snapInfo[i].SnapObject3D, new KeyValuePair<Plane, Triangle3List>(new Plane(snapInfo[i].SnapPlane), triangle3List));
                            }
                        }
                    }
                }

                // If no key is pressed finish here
                if (Control.ModifierKeys == Keys.None)
                {
                    // Without modifiers the click both adds its snap and finishes the tool.
                    DoCalculation();
                    return Tool.Result.Done;
                }
            }

            return Tool.Result.Running;
        }

        #endregion

        private void DoCalculation()
        {
            // With nothing collected, no surface is created.
            if (snapElements.Count == 0)
                return;

            Matrix4 mat = new Matrix4();
            Poly3Ex resultPoly3Ex = new Poly3Ex();

            Poly3Ex holesPoly3Ex = new Poly3Ex();

            // Rebuilt on each run so the parent list reflects only the current snapElements.
            this.parentElements = new List<Guid>();
            Poly2Ex polyRes = new Poly2Ex();

            foreach (KeyValuePair<ISceneNode, KeyValuePair<Plane, Triangle3List>> item in snapElements)
            {

                int i = 0;
                while (i < item.Value.Value.Count)
                {
                    KeyValuePair<Plane, Triangle3List> t = item.Value;
                    Triangle3 triangle3 = t.Value[i];
                    KeyValuePair<Plane, Triangle3List> t2 = item.Value;
                    // The inverse plane matrix maps the triangle into the plane's local frame,
                    // where the 2D union works on x and y; mat keeps the value from the last
                    // triangle and is reused below to map the contours back.
                    mat = t2.Key.CreateInverseMatrix();
                    triangle3.Transform(mat);

                    Poly2Ex poly2 = new Poly2Ex(new Poly2(triangle3));
                    // Triangles are unioned into polyRes one at a time; for example, two triangles
                    // sharing the diagonal of a square merge into one square contour.
                    polyRes = Poly2Clipper.Clip(Poly2Clipper.OperationType.ctUnion, poly2, polyRes);
                    i++;
                }

                // Get the BaseElement of the surface.
                BaseObject parentElement = this.document.FindBaseObjectByGuid(item.Key.GUID) as BaseObject;

                // When the snapped node is not itself a document object, its scene parents are
                // walked upward until one resolves; a node with no resolvable ancestor adds no
                // parent.
                if (parentElement == null)
                {
                    ISceneNode parent = item.Key.Parent;
                    while (parent != null)
                    {
                        parentElement = this.document.FindBaseObjectByGuid(parent.GUID) as BaseObject;
                        if (parentElement != null)
                            break;

                        parent = parent.Parent;
                    }
                }

                if (parentElement != null)
                {
                    // Several nodes under the same element each add its Guid, so the list can hold
                    // duplicates.
                    this.parentElements.Add(parentElement.ObjectGuid);
                }
            }


            for (int index = 0; index < polyRes.Contours.Count; index++)
            {
                Poly2 poly2 = polyRes.Contours[index];
                Poly3 poly3 = new Poly3();
                foreach (Vector2 vector2 in poly2.Points)
                {
                    poly3.Points.Add(new Vector3(vector2.x, vector2.y, 0.0));
                }
                poly3.RemoveUnnecessaryPoints();
                // The first union contour is taken as the outer boundary and every later one as a
                // hole; the holes are appended after it.
                if (index == 0)
                {
                    resultPoly3Ex.Contours.Add(poly3);
                    resultPoly3Ex[resultPoly3Ex.Contours.Count - 1].Transform(mat.Inverse());
                }
                else
                {
                    poly3.Transform(mat.Inverse());
                    holesPoly3Ex.Contours.Add(poly3);
                }
            }


            if (holesPoly3Ex.Contours.Count > 0)
                resultPoly3Ex.Contours.AddRange(holesPoly3Ex.Contours);

            Poly3ExList poly3List = new Poly3ExList();
            poly3List.Add(resultPoly3Ex);

            // A zero area, for example from an empty union, creates no surface.
            if (poly3List.Area > 0.0)
            {
                SurfaceEditor.CreateSurface(this, poly3List, parentElements, usedPlane);
            }
        }

        /// <summary>
        /// Called when a key is pressed.
        /// </summary>
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);

            // Finishing from the keyboard builds the surface from whatever has been collected so
            // far.
            if (result == Result.Done)
            {
                DoCalculation();
                return Result.Done;
            }

            return result;
        }

        #region DebugStuff
        /// <summary>
        /// Read access to the collected nodes and the locked plane.
        /// </summary>
        internal Dictionary<ISceneNode, KeyValuePair<Plane, Triangle3List>> SnappedNodes
        {
            get { return this.snapElements; }
        }
        internal Plane WorkingPlane
        {
            get { return this.usedPlane; }
        }
        #endregion

        public override void SetStatusbarText()
        {

            CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusToolChoosePlane") + " " + ResourceHelper.GetString("strStatusToolChooseMultiPlane");
        }
    }
}
