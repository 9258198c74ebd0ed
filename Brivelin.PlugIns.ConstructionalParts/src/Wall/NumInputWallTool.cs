/*
 * Lets the user edit, one wall at a time, the chain of walls held by the owning WallTool by typing
 * a length or an angle, choosing which face to measure, stepping through the chain, or closing it.
 * The current wall, its index in the chain and the measured side are state shared by every method.
 * Each edit follows the same order: suspend the view managers, take every wall out of them, change
 * the geometry, redo the current wall's intersections, then rebuild and reinsert every wall.
 * Finish turns the interim walls into ordinary document objects in one undo step.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements.Wall;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class NumInputWallTool : Tool
    {
        /// <summary>
        /// Supplies the Walls list that every method reads and reorders; list order is chain order,
        /// so a wall's index decides which walls move when an earlier one changes.
        /// </summary>
        private readonly WallTool _ownerTool;
        /// <summary>
        /// Must index the same wall that _currentWall holds; the CurrentIndex and CurrentWall
        /// setters each change only one of the two.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Chooses what GetSideLength measures (center line, WallSides[2] or WallSides[0]) and
        /// which top-view edges the angle and closing edits pivot on.
        /// </summary>
        private WallSideNumInput _currentWallSide;
        private BaseWall _currentWall;

        /// <summary>
        /// The owner's Walls list must hold at least one wall, since wall 0 becomes current; an
        /// owner mode other than Left or Right starts on InsertLine.
        /// </summary>
        public NumInputWallTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, WallTool tool)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            _ownerTool = tool;
            _currentIndex = 0;
            _currentWall = _ownerTool.Walls[0];
            _currentWallSide = WallSideNumInput.InsertLine;

            if (_ownerTool.Mode == WallTool.InputMode.Left)
            {
                _currentWallSide = WallSideNumInput.Left;
            }

            if (_ownerTool.Mode == WallTool.InputMode.Right)
            {
                _currentWallSide = WallSideNumInput.Right;
            }

            // Overwrites the undoText given to the base constructor; Finish passes this string
            // when it reinserts the walls.
            this.undoText = ResourceHelper.GetString("strWalls");
            optionsControl = new ToolNumericInputControl(this);
        }

        public void CancelAll()
        {
            _ownerTool.CancelAll();
        }

        public void SetCurrentLength(double newLength)
        {
            // A near-zero length, or one nearly equal to the current measured length, leaves
            // everything as it is and skips the view manager work.
            if (Util.NearZero(newLength) || Util.NearEqual(GetSideLength(), newLength))
            {
                return;
            }

            // View managers are re-enabled in finally only when this call disabled them, so a
            // caller that already suspended them keeps them suspended.
            var disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.WindowManager);
            try
            {
                int i;
                for (i = 0; i < _ownerTool.Walls.Count; i++)
                {
                    Document.ViewManRemove(_ownerTool.Walls[i], false);
                }

                // Example: a measured side of 4 and a new length of 5 give distToMove 1, so the
                // end point slides 1 unit along the wall direction and Length is recomputed from
                // the moved line.
                var distToMove = newLength - GetSideLength();
                _currentWall.CenterLine.p2 = _currentWall.CenterLine.p2 + (distToMove*_currentWall.Direction);
                _currentWall.Length = _currentWall.CenterLine.p1.GetDistanceTo(_currentWall.CenterLine.p2);
                _currentWall.BuildPrimalGeometry(true);

                // The loop starts at the current index but skips the current wall, so only the
                // walls after it are shifted by the same vector and stay attached to its moved
                // end.
                for (i = _currentIndex; i < _ownerTool.Walls.Count; i++)
                {
                    if (_ownerTool.Walls[i] != _currentWall)
                    {
                        _ownerTool.Walls[i].Move(_currentWall.Direction*distToMove, false);
                    }
                }

                // redo the intersection, otherwise the neighbour never gets shortened, when
                // we change the length
                var newObjs = new BaseObjectCollList();
                // newObjs gathers whatever the remove and add calls report and is not used again
                // in this method.
                WallIntersector.RemoveOneWallEx(_currentWall, _currentWall.Foil, _currentWall.ParentStory,false,  newObjs);
                WallIntersector.AddOneWall(_currentWall, _currentWall.Foil, IntersectionMode.Layout, false, false,  newObjs);

                // Every wall in the chain is rebuilt and put back into the view managers, not just
                // the ones that moved.
                for (int iwall = 0; iwall < _ownerTool.Walls.Count; iwall++)
                {
                    _ownerTool.Walls[iwall].Rebuild(false);
                    Document.ViewManInsert(_ownerTool.Walls[iwall], false);
                }
            }
            finally
            {
                if (disabled)
                {
                    Document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Rotates the current wall about its start while keeping its measured side length, then
        /// shifts every later wall by the distance the wall's end moved.
        /// </summary>
        public void SetCurrentAngle(double angle)
        {
            var disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.WindowManager);
            try
            {
                int i;
                for (i = 0; i < _ownerTool.Walls.Count; i++)
                {
                    Document.ViewManRemove(_ownerTool.Walls[i], false);
                }

                // Read before any point changes, so the length that was measured stays the same
                // after the rotation.
                var length = GetSideLength();
                Vector3 offset = new Vector3(_currentWall.CenterLine.p2);
                Vector3 moveVector3 = null;

                var pL1 = new Vector2(_currentWall.CenterLine.p1);
                Vector2 probp;
                // Example: an angle whose unit vector is (0,1) with p1 at (0,0) and length 5 puts
                // the new end at (0,5).
                var newDir = Vector2.Vector2FromAngle(angle).Normalized();
                switch (_currentWallSide)
                {
                    case WallSideNumInput.InsertLine:
                        var pL2 = new Vector2(_currentWall.CenterLine.p2);
                        // With the old end at (5,0) and the new end at (0,5), moveVector is
                        // (-5,5), which the later walls are then moved by.
                        probp = pL1.AddedToPoint(length, newDir);
                        moveVector3 = new Vector3(probp.Subtracted(pL2));
                        _currentWall.CenterLine.p2.x = probp.x;
                        _currentWall.CenterLine.p2.y = probp.y;
                       
                        break;
                    case WallSideNumInput.Left:

                        // offset is filled here but is not read later in this method.
                        offset.x = _currentWall.TopViewEdgesIntersected[2].x;
                        offset.y = _currentWall.TopViewEdgesIntersected[2].y ;

                        // The left face is rotated about TopViewEdgesIntersected[3]; its new end
                        // probp lies length units along newDir.
                        pL1 = _currentWall.TopViewEdgesIntersected[3];

                        probp = pL1.AddedToPoint(length, newDir);
                        // The center line lies half a thickness to the right of the left face, so
                        // both of its points are shifted by Thickness/2 along the right
                        // perpendicular of newDir.
                        var p2 = probp.AddedToPoint(_currentWall.Thickness/ 2, newDir.PerpendicularedRight());

                        var p1 = pL1.AddedToPoint(_currentWall.Thickness / 2, newDir.PerpendicularedRight());
                        _currentWall.CenterLine.p1.x = p1.x;
                        _currentWall.CenterLine.p1.y = p1.y;

                        _currentWall.CenterLine.p2.x = p2.x;
                        _currentWall.CenterLine.p2.y = p2.y;

                        // Later walls follow the left face's end, moving from its old position
                        // TopViewEdgesIntersected[2] to probp.
                        moveVector3 = new Vector3(probp.Subtracted(_currentWall.TopViewEdgesIntersected[2]));
                        break;
                    case WallSideNumInput.Right:

                        // Mirrors the Left case on edges [0] and [1], shifting the center line
                        // along the left perpendicular instead.
                        offset.x = _currentWall.TopViewEdgesIntersected[1].x;
                        offset.y = _currentWall.TopViewEdgesIntersected[1].y;

                        pL1 = _currentWall.TopViewEdgesIntersected[0];

                        probp = pL1.AddedToPoint(length, newDir);
                        p2 = probp.AddedToPoint(_currentWall.Thickness / 2, newDir.Perpendiculared());

                        p1 = pL1.AddedToPoint(_currentWall.Thickness / 2, newDir.Perpendiculared());
                        _currentWall.CenterLine.p1.x = p1.x;
                        _currentWall.CenterLine.p1.y = p1.y;

                        _currentWall.CenterLine.p2.x = p2.x;
                        _currentWall.CenterLine.p2.y = p2.y;


                        moveVector3 = new Vector3(probp.Subtracted(_currentWall.TopViewEdgesIntersected[1]));

                        break;
                }

                BaseWall nextWall = null;
                // The walls after the current one are moved only when one exists; for the last
                // wall in the chain, nothing else moves.
                if (_currentIndex < _ownerTool.Walls.Count - 1)
                {
                    nextWall = _ownerTool.Walls[_currentIndex + 1];
                }

                if (nextWall != null)
                {
                    for (i = _currentIndex + 1; i < _ownerTool.Walls.Count; i++)
                    {
                        var w = _ownerTool.Walls[i];
                        w.Move(moveVector3, false);
                    }
                }

                var objs = new BaseObjectCollList();
                WallIntersector.RemoveOneWallEx(_currentWall, _currentWall.Foil, _currentWall.ParentStory,false,  objs);
                // Reset runs between removing the old intersections and adding new ones, clearing
                // geometry built for the old position.
                _currentWall.Reset();

                WallIntersector.AddOneWall(_currentWall, _currentWall.Foil, IntersectionMode.Layout, false, false, objs);

                for (int iwall = 0; iwall < _ownerTool.Walls.Count; iwall++)
                {
                    _ownerTool.Walls[iwall].Rebuild(false);
                    Document.ViewManInsert(_ownerTool.Walls[iwall], false);
                }
            }
            finally
            {
                if (disabled)
                {
                    Document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Closes the chain by joining the first and last walls. This works only when the chain has
        /// at least two walls and the current wall is one of the two ends; otherwise the call does
        /// nothing.
        /// </summary>
        public void ConnectLastWithFirst()
        {
            // Returns unless the chain has at least two walls and the current wall is its first or
            // last one.
            if ((_currentIndex != 0
                && (_currentIndex != OwnerTool.Walls.Count - 1))
                || OwnerTool.Walls.Count < 2)
            {
                return;
            }

            var firstW = OwnerTool.Walls[0];
            var lastW = OwnerTool.Walls[OwnerTool.Walls.Count - 1];

            var disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.WindowManager);
            try
            {
                int i;
                for (i = 0; i < _ownerTool.Walls.Count; i++)
                {
                    Document.ViewManRemove(_ownerTool.Walls[i], false);
                }

                var changedW = firstW;

                // When the first wall is current, the first wall is reshaped to start at the last
                // wall; otherwise the last wall is reshaped to end at the first wall.
                if (_currentIndex == 0)
                {
                    switch (_currentWallSide)
                    {
                        case WallSideNumInput.InsertLine:
                            // On the center line, the first wall's start is simply set to the last
                            // wall's end point.
                            firstW.CenterLine.p1.CopyValuesFrom(lastW.CenterLine.p2);
                            break;
                        case WallSideNumInput.Left:
                            // The new left face runs from the last wall's edge [2] to the first
                            // wall's edge [2]; the center line is shifted half the first wall's
                            // thickness to its right.
                            var pL1 = new Vector2(lastW.TopViewEdges[2]);
                            var pL2 = new Vector2(firstW.TopViewEdges[2]);
                            var newDir = pL2.SubtractNormalized(pL1);

                            var p2 = pL2.AddedToPoint(firstW.Thickness / 2, newDir.PerpendicularedRight());
                            var p1 = pL1.AddedToPoint(firstW.Thickness / 2, newDir.PerpendicularedRight());
                            firstW.CenterLine.p1.x = p1.x;
                            firstW.CenterLine.p1.y = p1.y;

                            firstW.CenterLine.p2.x = p2.x;
                            firstW.CenterLine.p2.y = p2.y;

                            break;
                        case WallSideNumInput.Right:
                            pL1 = new Vector2( lastW.TopViewEdges[1]);
                            pL2 = new Vector2(firstW.TopViewEdges[1]);
                            newDir = pL2.SubtractNormalized(pL1);

                            p2 = pL2.AddedToPoint(firstW.Thickness / 2, newDir.Perpendiculared());
                            p1 = pL1.AddedToPoint(firstW.Thickness / 2, newDir.Perpendiculared());
                            firstW.CenterLine.p1.x = p1.x;
                            firstW.CenterLine.p1.y = p1.y;

                            firstW.CenterLine.p2.x = p2.x;
                            firstW.CenterLine.p2.y = p2.y;
                            break;
                    }

                    // After the edit, the first wall takes the intersection at its start and the
                    // wall after it does not.
                    firstW.intersectAtBeginning = true;
                    OwnerTool.Walls[1].intersectAtBeginning = false;
                }
                else
                {
                    switch (_currentWallSide)
                    {
                        case WallSideNumInput.InsertLine:
                            // Mirrors the first-wall case: the last wall's end is set to the first
                            // wall's start, and the sides use edges [3] (left) or [0] (right).
                            lastW.CenterLine.p2.CopyValuesFrom(firstW.CenterLine.p1);
                            break;
                        case WallSideNumInput.Left:
                            var pL1 = new Vector2(lastW.TopViewEdges[3]);
                            var pL2 = new Vector2(firstW.TopViewEdges[3]);
                            var newDir = pL2.SubtractNormalized(pL1);

                            var p2 = pL2.AddedToPoint(lastW.Thickness / 2, newDir.PerpendicularedRight());
                            var p1 = pL1.AddedToPoint(lastW.Thickness / 2, newDir.PerpendicularedRight());
                            lastW.CenterLine.p1.x = p1.x;
                            lastW.CenterLine.p1.y = p1.y;

                            lastW.CenterLine.p2.x = p2.x;
                            lastW.CenterLine.p2.y = p2.y;

                            break;
                        case WallSideNumInput.Right:
                            pL1 = new Vector2(lastW.TopViewEdges[0]);
                            pL2 = new Vector2(firstW.TopViewEdges[0]);
                            newDir = pL2.SubtractNormalized(pL1);

                            p2 = pL2.AddedToPoint(lastW.Thickness / 2, newDir.Perpendiculared());
                            p1 = pL1.AddedToPoint(lastW.Thickness / 2, newDir.Perpendiculared());
                            lastW.CenterLine.p1.x = p1.x;
                            lastW.CenterLine.p1.y = p1.y;

                            lastW.CenterLine.p2.x = p2.x;
                            lastW.CenterLine.p2.y = p2.y;
                            break;
                    }

                   
                    firstW.intersectAtBeginning = true;
                    lastW.intersectAtBeginning = false;
                    changedW = lastW;
                }


                // Only the reshaped wall gets new primal geometry and new intersections; the other
                // walls are just rebuilt in the loop below.
                changedW.BuildPrimalGeometry(true);

                var newObjs = new BaseObjectCollList();
                WallIntersector.RemoveOneWallEx(changedW, changedW.Foil, changedW.ParentStory,false,  newObjs);
                WallIntersector.AddOneWall(changedW, changedW.Foil, IntersectionMode.Layout, false, false, newObjs);

                // newObjs is cleared and reused as a temporary list to rotate the chain so that
                // the reshaped wall becomes the opposite end.
                newObjs.Clear();
                if (_currentIndex == 0)
                {
                    // Example with walls A,B,C and A current: the list becomes B,C,A, and the
                    // index becomes 2, so A stays current.
                    for (i = 1; i < _ownerTool.Walls.Count; i++)
                    {
                        newObjs.Add(_ownerTool.Walls[i]);
                    }
                    newObjs.Add(_ownerTool.Walls[0]);
                    _ownerTool.Walls.Clear();

                    for (i = 0; i < newObjs.Count; i++)
                    {
                        _ownerTool.Walls.Add((BaseWall)newObjs[i]);
                    }
                    _currentIndex = _ownerTool.Walls.Count - 1;
                }
                else
                {
                    // Example with walls A,B,C and C current: the list becomes C,A,B, and the
                    // index becomes 0, so C stays current.
                    newObjs.Add(_ownerTool.Walls[_ownerTool.Walls.Count - 1]);
                    for (i = 0; i < _ownerTool.Walls.Count - 1; i++)
                    {
                        newObjs.Add(_ownerTool.Walls[i]);
                    }
                    _ownerTool.Walls.Clear();

                    for (i = 0; i < newObjs.Count; i++)
                    {
                        _ownerTool.Walls.Add((BaseWall)newObjs[i]);
                    }
                    _currentIndex = 0;
                }

                for (int iwall = 0; iwall < _ownerTool.Walls.Count; iwall++)
                {
                    _ownerTool.Walls[iwall].Rebuild(false);
                    Document.ViewManInsert(_ownerTool.Walls[iwall], false);
                }
            }
            finally
            {
                if (disabled)
                {
                    Document.EnableAllViewMans(true);
                }
            }

            // Runs after the view managers are enabled again, so the input fields show the
            // reshaped wall's length and angle.
            ToolNumericInputControl inputControl = optionsControl as ToolNumericInputControl;
            if (inputControl != null)
            {
                inputControl.CurrentLength = GetSideLength();
                inputControl.CurrentAngle = GetWallAngle();
            }
        }

        /// <summary>
        /// Only the length field is refreshed, because GetWallAngle uses the center line whatever
        /// side is chosen.
        /// </summary>
        public void SetCurrentWallSide(WallSideNumInput wallSide)
        {
            _currentWallSide = wallSide;

            _currentWall.AddWallSideLine(_currentWallSide, true);

            var inputControl = optionsControl as ToolNumericInputControl;
            if (inputControl != null)
            {
                inputControl.CurrentLength = GetSideLength();
            }
        }
         

        /// <summary>
        /// Moves to the neighbouring wall and wraps around at either end of the chain.
        /// </summary>
        public void SetCurrentIndex(bool forward)
        {
            // reset the last line to invisible
            _currentWall.AddWallSideLine(WallSideNumInput.Deactivated, true);

            if (forward)
            {
                // Example with three walls: forward from index 2 wraps to 0, and backward from 0
                // wraps to 2.
                _currentIndex++;

                if (_currentIndex >= _ownerTool.Walls.Count)
                {
                    _currentIndex = 0;
                }
            }
            else
            {
                _currentIndex--;

                if ((_currentIndex < 0))
                {
                    _currentIndex = _ownerTool.Walls.Count - 1;
                }
            }

            _currentWall = _ownerTool.Walls[_currentIndex];

            // The new current wall shows the side line for the side that was already chosen; the
            // side does not change when stepping.
            _currentWall.AddWallSideLine(_currentWallSide, true);

            var inputControl = optionsControl as ToolNumericInputControl;
            if (inputControl != null)
            {
                inputControl.CurrentLength = GetSideLength();
                inputControl.CurrentAngle = GetWallAngle();
            }
        }

        /// <summary>
        /// An aborted run first asks the owner to cancel; any walls still in the list afterwards
        /// are committed either way.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            if (aborted)
            {
                CancelAll();
            }

            if (_ownerTool.Walls.Count > 0)
            {
                // Disabled before the try, so re-enabling in finally also covers an exception
                // thrown by AddWallSideLine.
                var disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.WindowManager);

                _currentWall.AddWallSideLine(WallSideNumInput.Deactivated, true);

                try
                {
                    var objs = new BaseObjectCollList();
                    foreach (var w in _ownerTool.Walls)
                    {
                        // Each wall is made non-interim and set to intersect at both ends before
                        // it is re-inserted.
                        w.IsInterim = false;
                        w.intersectAtBeginning = true;
                        w.intersectAtEnd = true;
                        objs.Add(w);
                    }

                    // The walls are removed without an undo entry, reset, and inserted again with
                    // undoText, so the whole edit is recorded as one insertion.
                    document.Remove(objs, Document.UndoMode.DontIncludeInUndo);

                    foreach (BaseWall w in objs)
                    {
                        w.Reset();
                    }

                    document.Insert(objs, foil, undoText);

                    // Emptying the owner's list keeps the committed walls from being edited or
                    // cancelled through this tool afterwards.
                    _ownerTool.Walls.Clear();
                }
                finally
                {
                    if (disabled)
                    {
                        Document.EnableAllViewMans(true);
                    }
                }
            }

            return base.Finish(aborted);
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Whatever the base returns, every point is reported as accepted.
            base.TransferPoint(point);

            return Result.OK;
        }

        /// <summary>
        /// Undo and redo stay disabled while the tool is active; OnDeactivate enables each that has a step.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // The fields are filled and the side line shown only when the options control is a
            // ToolNumericInputControl.
            ToolNumericInputControl inputControl = optionsControl as ToolNumericInputControl;
            if (inputControl != null)
            {
                inputControl.CurrentLength = GetSideLength();
                inputControl.CurrentAngle = GetWallAngle();

                _currentWall.AddWallSideLine(_currentWallSide, true);
            }

            CyCore.Application.EnableUndoButton(false);
            CyCore.Application.EnableRedoButton(false);
        }

        public override void OnDeactivate(Result result)
        {
            base.OnDeactivate(result);
            CyCore.Application.EnableUndoButton(document.DocUndoManager.CanDoUndo());
            CyCore.Application.EnableRedoButton(document.DocUndoManager.CanDoRedo());
        }

        /// <summary>
        /// Gives the straight distance from the first segment's start to the last segment's end of
        /// the chosen face, not the sum of the segment lengths; every segment of the face is cast
        /// to Line2.
        /// </summary>
        private double GetSideLength()    
        {
            double length = _currentWall.Length;
            switch (_currentWallSide)
            {
                case WallSideNumInput.Left:
                    length = ((Line2)_currentWall.WallSides[2].Segments[0]).p1.GetDistanceTo(((Line2)_currentWall.WallSides[2].Segments[_currentWall.WallSides[2].Segments.Count - 1]).p2);
                    break;
                case WallSideNumInput.Right:
                    length = ((Line2) _currentWall.WallSides[0].Segments[0]).p1.GetDistanceTo(((Line2)_currentWall.WallSides[0].Segments[_currentWall.WallSides[0].Segments.Count - 1]).p2);
                    break;
            }

            return length;
        }

        private double GetWallAngle()
        {
            // The angle always comes from the center line, whatever side is selected.
            return (_currentWall.CenterLine.p2 - _currentWall.CenterLine.p1).Angle;
        }

        public BaseWall CurrentWall
        {
            get { return _currentWall; }
            set { _currentWall = value; }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        public WallSideNumInput CurrentWallSide
        {
            get { return _currentWallSide; }
            set { _currentWallSide = value; }
        }

        public WallTool OwnerTool
        {
            get { return _ownerTool; }
        }
    }



}
