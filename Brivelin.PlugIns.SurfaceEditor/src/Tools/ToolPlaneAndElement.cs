using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using SurfaceSupport;

namespace Brivelin.PlugIns.SurfaceEditor.Tools
{
    /// <summary>
    /// Tool to choose a point on the surface of an element or on an available working plane.
    /// The result is a tuple of the plane and the 3D object the chosen point belongs to.
    /// </summary>
    public class ToolChoosePlaneAndElement : ToolChoosePlane
    {
        #region Members

        /// <summary>
        /// Element GUIDs the created surface is attached to; derived tools replace or fill this
        /// list before creating a surface.
        /// </summary>
        protected List<Guid> parentElements;

        #endregion

        #region Construction/Creation

        private readonly SurfaceProperties surfaceProperties;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="doc">The document this tool is running for.</param>
        /// <param name="foil">The current foil. It might be needed for tools to work.</param>
        /// <param name="undoText">The text for the undo item.</param>
        public ToolChoosePlaneAndElement(Document doc, BFoil foil, string undoText)
            :base(doc, foil, undoText)
        {
            this.parentElements = new List<Guid>();
            BasePropertiesCollList allSurface = Application.BaseProps.FindBasePropertiesList(typeof(BaseSurface));
            // Uses the first registered surface properties so new surfaces take the current
            // settings; falls back to defaults when none are registered.
            surfaceProperties = allSurface.Count == 0 ? new SurfaceProperties() : (SurfaceProperties)allSurface[0];
        }

        #endregion

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            SnapInfo snapInfo = this.SnapInfo;

            BaseObject baseObject = null;

            // Any snap hit finishes the pick, even if no snapped node resolves to a document
            // object; the selection then carries a null target.
            if (snapInfo != null && snapInfo.Count > 0)
            {
                // The loop does not stop at the first match, so the last snap entry that resolves
                // to a document object decides the target; entries that resolve to nothing are skipped.
                for (int i = 0; i < snapInfo.Count; i++)
                {
                    if (snapInfo[i].SnapObject3D != null)
                    {
                        BaseObject candidate = document.FindBaseObjectByGuid(snapInfo[i].SnapObject3D.GUID) as BaseObject;
                        if (candidate == null)
                        {
                            // Scene nodes such as faces or sub-meshes are often not document
                            // objects themselves, so the parent chain is walked up to the first
                            // node that is.
                            Brivelin.CyVisu.Public.ISceneNode parent = snapInfo[i].SnapObject3D.Parent;
                            while (parent != null)
                            {
                                candidate = document.FindBaseObjectByGuid(parent.GUID) as BaseObject;
                                if (candidate != null)
                                    break;

                                parent = parent.Parent;
                            }
                        }
                        if (candidate != null)
                            baseObject = candidate;
                    }
                }

                // The plane comes from whatever the base class stored in ResultingObject; a failed
                // cast leaves the plane null, and receiving tools then keep their previous plane.
                this.ResultingObject = new PlaneSelection(this.ResultingObject as Plane, baseObject);
                return Result.DoneWithData;
            }
            else if (this.ChosenPlane != null)
            {
                // A working plane without a snapped element yields a selection with no target
                // object, so no parent element is recorded.
                this.ResultingObject = new PlaneSelection(this.ResultingObject as Plane, baseObject);
                return Result.DoneWithData;
            }
            else
            {
                return Tool.Result.Running;
            }
        }

        /// <summary>
        /// Always return a BasePropertiesCollList in order to get the UndoInfo of the SurfaceProperties
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            // A new list is built on every read, but it always wraps the same shared properties
            // instance, so edits and undo go to that object.
            get
            {
                BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();
                basePropertiesCollList.Add(surfaceProperties);
                return basePropertiesCollList;
            }
        }
    }
}

namespace SurfaceSupport
{
    #region HelperClasses

    /// <summary>
    /// Immutable result passed from the choose tool to the drawing tools through ResultingObject.
    /// </summary>
    internal class PlaneSelection
    {
        private readonly Brivelin.CyMath.Plane plane;
        private readonly Brivelin.CyCore.BaseObject baseObject;

        internal PlaneSelection(Brivelin.CyMath.Plane plane, Brivelin.CyCore.BaseObject baseObject)
        {
            this.plane = plane;
            this.baseObject = baseObject;
        }

        internal Brivelin.CyCore.BaseObject TargetObject
        {
            get { return baseObject; }
        }

        internal Brivelin.CyMath.Plane TargetPlane
        {
            get { return plane; }
        }
    }
    #endregion
}
