/*
 * Spreads one tool input point over every item of a multi-selection, running each item's own
 * constraint stack so each item ends with its own constrained current and last point.
 * ConstrainPoint first lets a multi-selection tool initialize from the raw point. It then swaps
 * the tool's LastCurrentPoint for each item's last point before constraining that item. Tool
 * activation and deactivation are passed on to every item's constraint stack after the base
 * handling.
 */
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.MultiSelection
{
    public class ToolConstraintMultiSelection : ToolConstraint
    {
        /// <summary>
        /// Held by reference, so items added to or removed from this list elsewhere are seen on the
        /// next call.
        /// </summary>
        private readonly MultiSelectionModificationList _modificationList;

        public ToolConstraintMultiSelection(
            MultiSelectionModificationList modificationList)
        {
            _modificationList = modificationList;
        }

        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            var multiSelectionTool = tool as IMultiSelectionTool;
            if (multiSelectionTool != null)
            {
                // Runs before any item is touched, so the tool prepares from the unconstrained
                // point; tools without this interface skip the step.
                multiSelectionTool.InitializeConstrainPoint(point);
            }

            // Only the single-item path without a reference point returns true, and only that path
            // can change the caller's point through ref.
            bool result = true;

            // The tool's LastCurrentPoint is saved here because each item temporarily overwrites it with its
            // own last point; it is restored before returning.
            var toolLastPoint = new Vector3(tool.LastCurrentPoint);
            if (_modificationList.Count == 1)
            {
                // LastCurrentPoint is set to the item's last constrained point, so its constraints work
                // relative to where that item currently is.
                tool.LastCurrentPoint.CopyValuesFrom(_modificationList[0].LastCurrentPoint);
                if (multiSelectionTool != null &&
                    multiSelectionTool.WithReferencePoint)
                {
                    ConstrainPointStep(multiSelectionTool, _modificationList[0], 
                        tool, point);
                    result = false;
                }
                else
                {
                    _modificationList[0].CurrentPoint.CopyValuesFrom(point);
                    // In the single-item case without a reference point, the tool's own LastCurrentPoint is put
                    // back before constraining, and the constrained point is written back through
                    // ref.
                    tool.LastCurrentPoint.CopyValuesFrom(toolLastPoint);
                    // When the item's stack reports a change, the constrained point becomes both
                    // the item's current and last point; otherwise only the raw point copied above
                    // stays as current.
                    if (_modificationList[0].ToolConstraintStack.ConstrainPoint(tool, ref point))
                    {
                        _modificationList[0].CurrentPoint.CopyValuesFrom(point);
                        _modificationList[0].LastCurrentPoint.CopyValuesFrom(point);
                    }
                }
            }
            else
            {
                // With an empty list this loop does nothing and false is returned. Each item
                // starts from its own last point, so no item sees another item's result.
                foreach (MultiSelectionModification modification in _modificationList)
                {
                    tool.LastCurrentPoint.CopyValuesFrom(modification.LastCurrentPoint);
                    ConstrainPointStep(multiSelectionTool, modification, tool, point);
                }

                result = false;
            }

            // LastCurrentPoint is restored on every path, so the tool's own state ends as it began.
            tool.LastCurrentPoint.CopyValuesFrom(toolLastPoint);

            return result;
        }

        /// <summary>
        /// point is passed by value and the stack only works on a copy, so an item step never
        /// changes the caller's point.
        /// </summary>
        private static void ConstrainPointStep(IMultiSelectionTool multiSelectionTool,
                                               MultiSelectionModification modification, Tool tool,
                                               Vector3 point)
        {
            Vector3 referencePoint = null;
            if (multiSelectionTool != null)
            {
                // A non-null reference point from the tool replaces the input point for this item;
                // a null result falls back to the input point.
                referencePoint = multiSelectionTool
                                     .GetCurrentPoint(modification);
            }
            modification.CurrentPoint
                .CopyValuesFrom(referencePoint ?? point);
            var pointDummy = new Vector3(referencePoint ?? point);
            if (modification.ToolConstraintStack.ConstrainPoint(tool,
                                                                ref pointDummy))
            {
                modification.CurrentPoint.CopyValuesFrom(pointDummy);
                modification.LastCurrentPoint.CopyValuesFrom(pointDummy);
            }
        }

        public override void OnToolActivate(Tool tool)
        {
            base.OnToolActivate(tool);

            // Base activation runs first, then each item's stack in list order.
            foreach (MultiSelectionModification modification in _modificationList)
            {
                modification.ToolConstraintStack.OnToolActivate(tool);
            }
        }

        public override void OnToolDeactivate(Tool tool)
        {
            base.OnToolDeactivate(tool);

            foreach (MultiSelectionModification modification in _modificationList)
            {
                modification.ToolConstraintStack.OnToolDeactivate(tool);
            }
        }
    }
}
