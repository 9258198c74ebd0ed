using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Editing.AssignProperties
{
    /// <summary>
    /// A class which controls the process of selecting target objects by the user. 
    /// Unselected objects were selectable, selected objects were deselectable.
    /// </summary>
    public class ToolSelectTarget : Tool
    {
        /// <summary>
        /// The type of target objects.
        /// </summary>
        private readonly Type targetType;
        /// <summary>
        /// A list to which the selected target objects were added/removed.
        /// </summary>
        private readonly BaseObjectCollList targetObjects;
        /// <summary>
        /// Creates a new instance of ToolSelectTarget.
        /// </summary>
        /// <param name="doc">From this document objects can be selected.</param>
        /// <param name="targetType">The type of selectable/deselectable objects.</param>
        /// <param name="targetObjectList">The list to which the selected target objects were added/removed.</param>
        public ToolSelectTarget(Document doc, Type targetType, BaseObjectCollList targetObjectList)
            : base(doc, Application.ActiveFoil, null, null, ExclusiveMode.Nestable)
        {
            // TransferPoint never returns Ready, so only the DoneByEnter flag lets the user end
            // the picking.
            flags |= ToolFlags.DoneByEnter;
            restrictToWorkingPlane = false;
            this.targetType = targetType;
            targetObjects = targetObjectList;
            CursorStandard cursorStd = cursor as CursorStandard;
            if (cursorStd != null)
            {
                cursorStd.TypeOfCursor = CursorStandard.CursorType.None;
            }
        }
        /// <summary>
        /// The list to which the selected target objects were added/removed.
        /// </summary>
        public BaseObjectCollList TargetObjects
        {
            get { return targetObjects; }
        }
        /// <summary>
        /// Processes a move of the mouse device by the user. Here the tool selects or deselects the target object under the cursor.
        /// </summary>
        /// <param name="point">The point where the user has moved the cursor. This point is projected to the working plane.</param>
        /// <returns>The result of transfering the point - tells if the tool is done (<see cref="Tool.Result.Ready"/>) or wants to go on (<see cref="Tool.Result.GoOn"/>).</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            IViewMapGeo viewMap = currentViewMap as IViewMapGeo;
            // Only geometry view maps can detect objects. Moves in any other view are ignored and
            // the tool goes on.
            if (viewMap == null) { return Result.GoOn; }
            ObjectDetectionArgs detectionInfo = new ObjectDetectionArgs();
            // The list of detectable types is rebuilt on every move. It holds the target type plus
            // every type in Application.InternalDict that implements IChildObject and maps to the
            // target type.
            detectionInfo.IncludeTypes.Add(targetType);
            foreach (System.Collections.Generic.KeyValuePair<Type, Type> entry in Application.InternalDict)
            {
                Type iface = entry.Key.GetInterface("IChildObject");
                if (iface != null)
                {
                    if (entry.Value == targetType)
                    {
                        detectionInfo.IncludeTypes.Add(entry.Key);
                    }
                }
            }
            IBaseObject detectedObj = viewMap.ObjectUnderCursor(currentPixPoint, detectionInfo);
            if (detectedObj != null)
            {
                // The object is taken out of the view managers and inserted again around the
                // highlight change, so its display is rebuilt with the new state.
                document.ViewManRemove(detectedObj as BaseObject, true);
                // Each hit toggles the object. A listed object is unhighlighted and removed, an
                // unlisted one is highlighted and added, so the list never holds it twice.
                if (targetObjects.Contains(detectedObj))
                {
                    // object is already in list -> set to unselected
                    detectedObj.IsHighlighted = false;
                    targetObjects.Remove(detectedObj);
                }
                else
                {
                    // object is not in list -> set to selected
                    detectedObj.IsHighlighted = true;
                    targetObjects.Add(detectedObj);
                }
                document.ViewManInsert(detectedObj as BaseObject, true);
            }
            return Result.GoOn;
        }
        /// <summary>
        /// Set the statusbar text.
        /// </summary>
        public override void SetStatusbarText()
        {
            Application.StatusbarText = String.Format("{0}  ({1})",
                ResourceHelper.GetString("strStatusToolSelectTarget"),
                ResourceHelper.GetString("strStatusToolDoneByEnter"));
        }
        /// <summary>
        /// Highlights the target objects.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            // View managers stay disabled while the highlights change. They are re-enabled with
            // one regeneration only if disabling reported that it is needed.
            bool doRegen = document.DisableAllViewMans(targetObjects.ViewManUpdateFlags);
            foreach (IBaseObject obj in targetObjects)
            {
                // Objects that are already highlighted are skipped, so they are not removed and
                // inserted again for nothing.
                if (!obj.IsHighlighted)
                {
                    document.ViewManRemove(obj as BaseObject, false);
                    obj.IsHighlighted = true;
                    document.ViewManInsert(obj as BaseObject, false);
                }
            }
            if (doRegen)
            {
                document.EnableAllViewMans(true);
            }
        }
        /// <summary>
        /// Resets the highlighting of the target objects.
        /// </summary>
        public override void OnDeactivate(Result result)
        {
            base.OnDeactivate(result);
            // Only the highlighting is reset. The picked objects stay in TargetObjects for the
            // caller to read after the tool ends.
            bool doRegen = document.DisableAllViewMans(targetObjects.ViewManUpdateFlags);
            foreach (IBaseObject obj in targetObjects)
            {
                if (obj.IsHighlighted)
                {
                    document.ViewManRemove(obj as BaseObject, false);
                    obj.IsHighlighted = false;
                    document.ViewManInsert(obj as BaseObject, false);
                }
            }
            if (doRegen)
            {
                document.EnableAllViewMans(true);
            }
        }
    }
}
