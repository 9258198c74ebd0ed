/*
 * Collects points in a view and turns each pair into a BaseWall on the story of the active foil,
 * either one wall per two clicks or as a chain where each end point starts the next wall.
 * TransferPoint receives every point from the two-point base tool and, once two points exist,
 * passes them to OnPointCreated. That method offsets the points for the left and right input
 * modes, builds the wall from the shared wall and layout property sets, and inserts it into the
 * document. In parallel mode, the first click picks a snapped reference line and
 * AskParallelDistance moves that line by a distance the user enters. Later points are then
 * projected so the wall runs along the reference direction. With numeric refinish, walls go in as
 * interim objects without undo and are handed to a nested NumInputWallTool when the chain ends;
 * CancelAll removes them again.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore.Cursors;
using Application = Brivelin.CyCore.Application;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// Count is the number of points held for the current wall. At 0 the tool waits for a start
    /// point and at 1 for an end point; after each wall it is set back to 0 or 1 depending on the
    /// cursor type.
    /// </summary>
    public class WallTool : ToolTwoPoints
    {
        #region Enums

        /// <summary>
        /// Chooses between one wall per two clicks and a chain of walls. The constructor also sets
        /// the Sequenced tool flag for the chained form.
        /// </summary>
        public enum CursorType
        {
            TwoPoints,
            TwoPointsSequenced,
            // Name of the bearer tool: one bearer from a start and an end point, then anew.
            OneStartOneEndPointSequenced = TwoPoints
        }

        /// <summary>
        /// Picks which line the clicked points describe. Axis uses the points as given; Left and
        /// Right shift both points sideways by half the wall thickness before the wall is built.
        /// </summary>
        public enum InputMode
        {
            Axis,
            Left,
            Right
        }

        #endregion

        #region Data members

        /// <summary>
        /// Holds the parallel distance shown and edited in the distance dialog.
        /// </summary>
        private readonly WallToolData toolData;
        protected CursorType theCursorType;
        protected BaseWallProperties wallProps;
        protected BaseLayoutProperties layoutProps;
        /// <summary>
        /// When true, walls are inserted as interim objects without undo and later refined by the
        /// numeric input tool.
        /// </summary>
        protected bool numericRefinish;
        protected InputMode mode;
        /// <summary>
        /// Set to Layout in both constructors and exposed through ISMode.
        /// </summary>
        protected IntersectionMode intersectionMode;
        /// <summary>
        /// Starts as StandardLeft; the public setter lets other code change it.
        /// </summary>
        protected WallSideNumInput theWallSide;
        /// <summary>
        /// Walls created by this tool. In chain mode it collects the whole chain; otherwise it is
        /// cleared before each new wall, so it holds only the latest one.
        /// </summary>
        protected BaseWallList walls;
        /// <summary>
        /// Stays Finished until CancelAll sets it to Cancelled, which keeps Finish from opening the
        /// numeric dialog for a discarded chain.
        /// </summary>
        protected Tool.Result finishResult;

        /// <summary>
        /// Only shown in the status bar here; it is changed from outside through DistanceToRefLine.
        /// </summary>
        protected double distanceToRefLine;

        //Additional data for default wall, if created with numeric input/d-key.
        protected double storyLevel;
        protected double storyHeight;

        //If wall is created via "Create Parallel" button this member is set.
        protected bool parallel;
        /// <summary>
        /// Clicked point, in view coordinates, that picked the reference line; the parallel offset
        /// is measured from it.
        /// </summary>
        private Vector2 referencePoint;
        /// <summary>
        /// Starts as the snapped reference line and is moved by AskParallelDistance to the offset
        /// line that start points are projected onto.
        /// </summary>
        private Line2 snapLine;
        /// <summary>
        /// True between an accepted distance dialog and the next click, which then projects its
        /// point onto the offset line.
        /// </summary>
        private bool distanceSet;

        //Direction of the reference line for parallel input
        private Vector2 inputDirection;

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Builds the tool with default tool data and the story values of the given foil. The wall
        /// and layout property sets, the parallel flag and the cursor are not assigned here.
        /// </summary>
        public WallTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            this.toolData = new WallToolData();
            this.toolData.ReadDefaults(new CyDialogDefaultsEventArgs(this.toolData, false));
            this.intersectionMode = IntersectionMode.Layout;
            this.finishResult = Tool.Result.Finished;
            this.walls = new BaseWallList();
            this.theWallSide = WallSideNumInput.StandardLeft;
            this.theCursorType = CursorType.TwoPoints;
            this.mode = InputMode.Axis;
            this.numericRefinish = false;

            // Story level and height are captured once, from the foil the tool was created on.
            BStory story = AECManager.GetStoryFromFoil(this.document, this.foil);
            this.storyLevel = story.Level;
            this.storyHeight = story.Height;
        }

        public WallTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode,
                        CursorType cursorType, WallType wallType, bool numericRefinish, bool parallel)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // The chained cursor type needs the base tool's Sequenced flag so points keep coming
            // after the first wall.
            if (cursorType == CursorType.TwoPointsSequenced)
            {
                this.flags |= ToolFlags.Sequenced;
            }

            this.toolData = new WallToolData();
            this.toolData.ReadDefaults(new CyDialogDefaultsEventArgs(this.toolData, false));

            // Looks up the shared property list for walls of this type. An empty list is seeded
            // with a wall set and a layout set, so later lookups of the same type find the same
            // objects.
            BasePropertiesCollList pc =
                Application.BaseProps.FindBasePropertiesList(typeof (BaseWall), (int) wallType);

            if (pc.Count == 0)
            {
                pc.Add(new BaseWallProperties(typeof (BaseWall), (int) wallType, false));
                pc.Add(new BaseLayoutProperties(typeof (BaseWall), (int) wallType, false));
            }

            // A missing set is created below and filled from stored defaults, but it is not added
            // to the shared list.
            this.wallProps = (pc.GetTypedObject(typeof (BaseWallProperties))) as BaseWallProperties;
            this.layoutProps = (pc.GetTypedObject(typeof (BaseLayoutProperties))) as BaseLayoutProperties;

            if (this.wallProps == null)
            {
                this.wallProps = new BaseWallProperties(typeof (BaseWall), (int) wallType, true);
                this.wallProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.wallProps, false));
            }

            // Walls need at least one material, so an empty material list gets the default
            // materials before the visual materials are built.
            if (this.wallProps.Materials.Count == 0)
            {
                this.wallProps.CreateDefaultMaterials();
            }
            wallProps.Materials.InstantiateVisuMaterials(true);

            if (this.layoutProps == null)
            {
                this.layoutProps = new BaseLayoutProperties(typeof (BaseWall), (int) wallType, true);
                this.layoutProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.layoutProps, false));
            }
            this.layoutProps.Materials.InstantiateVisuMaterials(true);

            this.intersectionMode = IntersectionMode.Layout;
            this.finishResult = Tool.Result.Finished;
            this.walls = new BaseWallList();
            this.theWallSide = WallSideNumInput.StandardLeft;
            this.theCursorType = cursorType;
            this.mode = InputMode.Axis;
            this.numericRefinish = numericRefinish;

            BStory story = AECManager.GetStoryFromFoil(this.document, this.foil);
            this.storyLevel = story.Level;
            this.storyHeight = story.Height;
            this.parallel = parallel;

            this.cursor = new WallCursor(this);
        }

        #endregion

        #region Methods

        #region Methods of Tool

        public override Tool.Result Finish(bool aborted)
        {
            // Opens the numeric dialog only for a chain still in progress with one pending point
            // and not cancelled, so a finished chain of walls can be refined before the base tool
            // finishes.
            if (this.numericRefinish == true && this.finishResult == Tool.Result.Finished && this.Count == 1)
            {
                this.OpenNumericDialog();
            }
            return base.Finish(aborted);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // The base tool records the point first; everything below reads Count and StartPoint
            // as updated by that call.
            Tool.Result res = base.TransferPoint(point);

            // Torso and shape walls get the base result directly and are not built here.
            if (this.wallProps.WallType == WallType.Torso ||
                this.wallProps.WallType == WallType.Shape)
            {
                return res;
            }

            // In parallel mode the first point of a wall is either the click that picks the
            // reference line or the start point that needs a distance.
            if (this.Count == 1 && this.parallel == true)
            {
                ViewMap2D viewMap2D = this.currentViewMap as ViewMap2D;

                // Parallel input works in 2D view coordinates only, so in any other view the point
                // is dropped.
                if (viewMap2D == null)
                {
                    //Close this as this tool is designed for 2D.
                    this.Count = 0;
                    return res;
                }

                ViewMan2D viewMan2D = viewMap2D.ViewMan2D;

                if (null == this.inputDirection)
                {
                    //inputDirection is the direction for the parallel tool; it is null if the tool is called the first time.
                    if (this.LastSnapInfo != null)
                    {
                        // Takes the first snap entry that carries a line. Its direction, from p1
                        // to p2 and normalized, becomes the reference direction, and the guide
                        // line cursor is shown.
                        for (int i = 0; i < this.LastSnapInfo.Count; i++)
                        {
                            if (this.LastSnapInfo[i].SnapLine != null)
                            {
                                this.referencePoint = new Vector2(viewMan2D.WCtoViewManC(point));
                                this.snapLine = this.snapInfo[i].SnapLine;

                                this.inputDirection = this.snapLine.p2.SubtractNormalized(this.snapLine.p1);

                                this.CreateCursor(true);
                                break;
                            }
                        }
                    }
                    // Runs whether or not a line was found. If none was found, inputDirection
                    // stays null and the next click tries again.
                    this.Count = 0; // Delete last point as it was only for specifying direction.
                }
                else
                {
                    // After an accepted distance, the next click is moved onto the offset line by
                    // taking its perpendicular foot on that line.
                    if (this.distanceSet)
                    {
                        this.startPoint = (new Line3(this.snapLine)).PerpendicularPoint(point);
                        this.distanceSet = false;
                    }
                    else
                    {
                        Vector2 ws = new Vector2(viewMan2D.WCtoViewManC(this.StartPoint));
                        // Without a distance yet, this click only places the dialog's first guess.
                        // Accepting resets Count and startPoint inside AskParallelDistance, so the
                        // wall starts with the next click.
                        bool accepted = this.AskParallelDistance(ws);

                        if (accepted == false)
                        {
                            this.count = 0;
                            return Tool.Result.Wait;
                        }
                    }
                    this.CreateCursor(false);
                }
                return res;
            }
            else if (this.Count == 2)
            {
                if (this.parallel == true && this.inputDirection != null)
                {
                    // Uses the view map where the start point was given, so both points are
                    // converted in the same view.
                    ViewMan2D viewMan2D = this.StartViewMap.ViewMan as ViewMan2D;

                    if (viewMan2D == null)
                    {
                        return res;
                    }

                    Vector3 ws = point;
                    Vector2 wsStart = new Vector2(viewMan2D.WCtoViewManC(this.StartPoint));
                    // Intersects the line through the start along the reference direction with the
                    // line through the clicked end across it. The result is the end point
                    // projected onto the parallel line; the factor 10 only supplies a second point
                    // for each line. For example, a start at (0,0), direction (1,0) and a click at
                    // (4,3) give an end at (4,0).
                    Vector2 wsExtendedStart = wsStart.AddedToPoint(10.0, this.inputDirection); // arbitrary factor 10
                    Vector2 wsEnd = new Vector2(viewMan2D.WCtoViewManC(point));
                    Vector2 wsExtendedEnd = wsEnd.AddedToPoint(10.0, this.inputDirection.Perpendiculared());

                    Intersection2.LineIntersectionResult li =
                        Intersection2.IntersectionTwoLines(wsStart, wsExtendedStart, wsEnd, wsExtendedEnd);

                    // If the lines do not intersect, the clicked point is used unchanged.
                    if (li.Hit)
                    {
                        ws = viewMan2D.ViewManCtoWC(new Vector3(li.IntersectionPoint));
                    }

                    this.OnPointCreated(ws);
                }
                else
                {
                    this.OnPointCreated(point);
                }

                // One-wall mode starts over with a fresh start point; chain mode keeps one point
                // and makes the clicked end the next start.
                if (this.theCursorType == CursorType.TwoPoints)
                {
                    this.count = 0;
                }

                if (this.theCursorType == CursorType.TwoPointsSequenced)
                {
                    this.count = 1;
                    this.startPoint = new Vector3(point);
                }

                // Cleared after every wall, so in parallel mode each wall begins by picking a
                // reference line again.
                this.inputDirection = null;
            }
            // Every other path reports Wait, so the tool keeps taking points until it is finished
            // from outside.
            return Tool.Result.Wait;
        }

        public override void ToggleInputMode()
        {
            // Cycles Axis, Left, Right and back. For example, Right (2) plus 1 gives 3, which is
            // over 2 and wraps to Axis.
            this.mode = (InputMode) (((int) this.mode) + 1);

            if (((int) this.mode) > 2)
            {
                this.mode = InputMode.Axis;
            }
            UpdateAllViews(ViewUpdateReason.RECALCULATEOBJECT);
        }

        public override void SetStatusbarText()
        {
            Unit lengthUnit = Application.DefaultLengthUnit;
            double dist;

            // With no point yet, the prompt depends on the mode: chain start, reference line
            // choice, or start point with the current distance to the reference line.
            if (this.Count == 0)
            {
                if (this.theCursorType == CursorType.TwoPointsSequenced)
                {
                    if (this.numericRefinish == true)
                    {
                        Application.StatusbarText = string.Format("{0}: {1}, {2}.",
                                                                  ResourceHelper.GetString("strStatusTwoPointsSequenced"),
                                                                  Brivelin.CyCore.ResourceHelper.GetString(
                                                                      "strStatusHintStartPoint"),
                                                                  ResourceHelper.GetString("strStatusHintEndRefinish"));
                    }
                    else
                    {
                        Application.StatusbarText = string.Format("{0}: {1}.",
                                                                  ResourceHelper.GetString("strStatusTwoPointsSequenced"),
                                                                  Brivelin.CyCore.ResourceHelper.GetString(
                                                                      "strStatusHintStartPoint"));
                    }
                }
                else if (this.parallel == true && this.inputDirection == null)
                {
                    Application.StatusbarText = string.Format("{0}.", ResourceHelper.GetString("strStatusParallelChooseLine"));
                }
                else if (this.parallel == true && this.inputDirection != null)
                {
                    Application.StatusbarText = string.Format("{0}: {1}. {2}: {3}",
                                                              Brivelin.CyCore.ResourceHelper.GetString(
                                                                  "strStatusToolTwoPoints"),
                                                              Brivelin.CyCore.ResourceHelper.GetString(
                                                                  "strStatusHintStartPoint"),
                                                              ResourceHelper.GetString("strDistanceToRefLine"),
                                                              lengthUnit.FormatValue(this.distanceToRefLine, false));
                }
                else
                {
                    base.SetStatusbarText();
                }
            }
            else
            {
                // While waiting for an end point, chain mode shows the start coordinates and the
                // current length from start to cursor. Numeric refinish adds the hint for ending
                // the chain.
                switch (this.theCursorType)
                {
                    case CursorType.TwoPoints:
                        base.SetStatusbarText();
                        break;

                    case CursorType.TwoPointsSequenced:
                        if (this.numericRefinish == true)
                        {
                            dist = this.StartPoint.GetDistanceTo(this.CurrentPoint);

                            Application.StatusbarText = string.Format("{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7}; {8})",
                                                                      ResourceHelper.GetString(
                                                                          "strStatusTwoPointsSequenced"),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusHintEndPoint"),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusToolStartPoint"),
                                                                      lengthUnit.FormatValue(this.StartPoint.x, false),
                                                                      lengthUnit.FormatValue(this.StartPoint.y, false),
                                                                      lengthUnit.FormatValue(this.StartPoint.z, false),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusToolLength"),
                                                                      lengthUnit.FormatValue(dist, false),
                                                                      ResourceHelper.GetString("strStatusHintEndRefinish"));
                        }
                        else
                        {
                            dist = this.StartPoint.GetDistanceTo(this.CurrentPoint);

                            Application.StatusbarText = string.Format("{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7})",
                                                                      ResourceHelper.GetString(
                                                                          "strStatusTwoPointsSequenced"),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusHintEndPoint"),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusToolStartPoint"),
                                                                      lengthUnit.FormatValue(this.StartPoint.x, false),
                                                                      lengthUnit.FormatValue(this.StartPoint.y, false),
                                                                      lengthUnit.FormatValue(this.StartPoint.z, false),
                                                                      Brivelin.CyCore.ResourceHelper.GetString(
                                                                          "strStatusToolLength"),
                                                                      lengthUnit.FormatValue(dist, false));
                        }
                        break;
                }
            }
        }

        protected override void CreateOptionsControl()
        {
            // The numeric refinish and parallel variants show no options window.
            if (this.numericRefinish == true || this.parallel == true)
            {
                return;
            }
            base.CreateOptionsControl();
        }

        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result res = base.OnKeyDown(sender, e, viewMap);

            // A Finished result from the base key handling is reported as Wait.
            if (res == Tool.Result.Finished)
            {
                return Tool.Result.Wait;
            }
            else if (res == Tool.Result.Wait && this.Count == 0)
            {
                if (this.optionsControl != null)
                {
                    Application.CloseToolOptionsWindow();
                }

                if (this.numericRefinish == true)
                {
                    this.OpenNumericDialog();
                }
            }
            return res;
        }

        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            // Only the right button is passed to the base handler; the result is always Wait.
            if (e.Button == MouseButtons.Right)
            {
                base.OnMouseUp(sender, e, viewMap, contextMenu);
            }
            return Tool.Result.Wait;
        }

        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
                // The layout thickness is copied to the wall properties so both agree, and the
                // cursor is rebuilt to show the new thickness.
                this.wallProps.Thickness = this.layoutProps.Thickness;
                this.CreateAndShowCursor();
            }
        }

        public override void OnDeactivate(Tool.Result result)
        {
            // A chain left with one pending point in refinish mode is cancelled, which removes its
            // interim walls before the tool goes away.
            if (this.numericRefinish == true && this.Count == 1)
            {
                this.CancelAll();
            }
            base.OnDeactivate(result);
        }

        #endregion

        #region Own methods

        private void OnPointCreated(Vector3 point)
        {
            BaseWall baseWall = null;
            // View updates are suspended while the wall is inserted and intersected. They are
            // re-enabled in finally only if this call was the one that disabled them.
            bool enabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.FoilUpdate);

            try
            {
                // Both wall points take the start point's height, so the end point's z is ignored.
                double level = this.StartPoint.z;
                Vector2 vector = new Vector2(this.StartPoint);
                Vector2 saPoint = new Vector2(point);
                switch (this.mode)
                {
                    case InputMode.Left:
                    {
                        // Both points move by the same half thickness along the same
                        // perpendicular, so the wall keeps its length and direction. For example,
                        // thickness 0.3 shifts each point by 0.15.
                        Vector2 v = saPoint.Subtracted(vector).Normalized().PerpendicularedRight();

                        vector.AddToPoint(this.wallProps.Thickness/2.0, v);
                        saPoint.AddToPoint(this.wallProps.Thickness/2.0, v);
                        break;
                    }

                    case InputMode.Right:
                    {
                        Vector2 v = saPoint.Subtracted(vector).Normalized().Perpendiculared();

                        vector.AddToPoint(this.wallProps.Thickness/2.0, v);
                        saPoint.AddToPoint(this.wallProps.Thickness/2.0, v);
                        break;
                    }
                }

                // The foil of the view where the start was given wins over the current view, so a
                // wall drawn across views lands on the start's story.
                BFoil foil = this.CurrentViewMap.ActiveFoil;
                if (this.StartViewMap != null)
                {
                    foil = this.StartViewMap.ActiveFoil;
                }

                BStory story = AECManager.GetStoryFromFoil(this.document, foil);

                // Thrown inside the try, so a missing story is logged and handled by the catch
                // below.
                if (story == null)
                {
                    throw new BaseNullReferenceException("No current story available!");
                }

                // With automatic height, the shared wall properties take the story height before
                // each wall is built.
                if (this.wallProps.AutoHeight)
                {
                    this.wallProps.Height = story.Height;
                }

                // A new list is built for each wall, holding the tool's own wall and layout
                // property objects.
                BasePropertiesCollList properties = new BasePropertiesCollList();
                properties.Add(this.wallProps);
                properties.Add(this.layoutProps);

                baseWall = new BaseWall(this.document, story, new Vector3(vector, level), new Vector3(saPoint, level),
                                        0.0, 0.0, properties);

                // Outside chain mode the list keeps only the wall being created.
                if (this.theCursorType != CursorType.TwoPointsSequenced)
                {
                    this.walls.Clear();
                }

                if (this.numericRefinish == true)
                {
                    baseWall.IsInterim = true;
                }

                // Interim walls go in without undo and are intersected at once. Each affected wall
                // is taken out of the views, rebuilt and put back so the display shows its new
                // shape.
                if (this.numericRefinish == true)
                {
                    this.document.Insert(baseWall, foil, Document.UndoMode.Off);
                    BaseObjectCollList list = new BaseObjectCollList();

                    WallIntersector.AddOneWall(baseWall, foil, IntersectionMode.Layout, true, false, list);

                    foreach (IBaseObject obj in list)
                    {
                        BaseWall wall = (BaseWall) obj;
                        this.document.ViewManRemove(wall, false);
                        wall.Rebuild(false);
                        this.document.ViewManInsert(wall, false);
                    }
                }
                else
                {
                    // Normal walls go in with the tool's undo text and so get an undo entry.
                    this.document.Insert(baseWall, foil, this.undoText);
                }
                this.walls.Add(baseWall);

                // In refinish mode the first wall of the chain is marked so it does not intersect
                // at its beginning; this runs after every added wall but always targets the first.
                if (this.numericRefinish == true)
                {
                    this.walls[0].intersectAtBeginning = false;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);

                // Delete in case of exception.
                if (baseWall != null)
                {
                    // Clean-up runs only if the wall actually reached the document. Any undo entry
                    // it created is dropped before it is removed, so no undo step points to a removed wall.
                    // In chain mode the failed end point becomes the next start point.
                    IBaseObject scr = this.document.FindBaseObjectByGuid(baseWall.ObjectGuid);

                    if (scr != null)
                    {
                        // Refinish walls were inserted with undo off, so only the normal path has
                        // an entry to drop.
                        if (this.numericRefinish == false)
                        {
                            this.document.DocUndoManager.RemoveOneEntry();
                        }
                        this.document.Remove(baseWall, Document.UndoMode.Off);

                        if (this.theCursorType == CursorType.TwoPointsSequenced)
                        {
                            this.count = 1;
                            this.startPoint = new Vector3(point);
                        }
                    }
                }
            }
            finally
            {
                if (enabled)
                {
                    this.document.EnableAllViewMans(true);
                }
            }
        }

        private void OpenNumericDialog()
        {
            // Without walls there is nothing to refine.
            if (this.walls.Count == 0)
            {
                return;
            }

            // The value tool runs on top of this tool, which holds the walls it refines (an
            // exclusive tool would abort this one, and its deactivation removes those walls).
            NumInputWallTool wallTool = new NumInputWallTool(this.document, this.foil, null, null, ExclusiveMode.Nestable, this);
            ToolStack toolStack = this.document.ToolStack;

            if (toolStack != null)
            {
                toolStack.Push(wallTool, true);
            }
        }

        private void CreateAndShowCursor()
        {
            // A current WallCursor is re-initialised; any other cursor, such as the guide line
            // cursor, is replaced by a new wall cursor.
            this.UpdateAllViews(ViewUpdateReason.ANYTHING);

            WallCursor cur = this.cursor as WallCursor;
            if (cur != null)
            {
                cur.Initialize();
            }
            else
            {
                CreateCursor(false);
            }

            UpdateAllViews(ViewUpdateReason.RECALCULATEOBJECT);
        }

        private bool AskParallelDistance(Vector2 ws)
        {
            ViewMap2D viewMap2D = this.CurrentViewMap as ViewMap2D;
            // Fails without a 2D view or a reference line, which makes the caller reset Count.
            if (viewMap2D == null || snapLine == null)
            {
                return false;
            }

            // The dialog opens with the current absolute distance from the start point to the
            // reference line as its value.
            this.toolData.ParallelDistance = Util.Abs(snapLine.GetDistanceTo(ws));
            DialogResult ds = this.toolData.ShowDialog();

            // Cleared first, so a cancelled dialog leaves no stale offset line in use.
            this.distanceSet = false;

            if (ds == DialogResult.OK)
            {
                double d = this.toolData.ParallelDistance;
                // The offset goes to the side of the reference line where the start point was
                // clicked: the right perpendicular by default, the other one when the point is on
                // the left of p1 to p2.
                Vector2 lineStart = this.referencePoint.AddedToPoint(d, this.inputDirection.PerpendicularedRight());

                if (ws.OnLeftSide(this.snapLine.p1, this.snapLine.p2))
                {
                    lineStart = this.referencePoint.AddedToPoint(d, this.inputDirection.Perpendiculared());
                }
                // Replaces the reference line with a line through the offset point, 10 units each
                // way along the direction. For example, with reference (0,0), direction (1,0),
                // distance 2 and a perpendicular of (0,1), the new line runs from (10,2) to
                // (-10,2).
                this.snapLine.p1 = lineStart.AddedToPoint(10d, this.inputDirection);
                this.snapLine.p2 = lineStart.AddedToPoint(10d, this.inputDirection.Inverted());
                this.distanceSet = true;

                // The start point and Count are reset so the next click becomes the projected
                // start point.
                this.startPoint = null;
                this.count = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The guide line cursor shows while the parallel start point is awaited; the wall cursor
        /// shows otherwise.
        /// </summary>
        protected virtual void CreateCursor(bool guideLine)
        {
            if (guideLine == true)
            {
                this.cursor = new WallGuideLineCursor(this);
            }
            else
            {
                this.cursor = new WallCursor(this);
            }
        }

        public void CancelAll()
        {
            // Only chained refinish walls are removed. They were inserted without undo, so they
            // are taken out the same way and the view is redrawn.
            if (this.theCursorType == CursorType.TwoPointsSequenced && this.numericRefinish == true)
            {
                // Marks the run as cancelled so Finish does not open the numeric dialog.
                this.finishResult = Tool.Result.Cancelled;

                foreach (BaseWall wall in this.walls)
                {
                    this.document.Remove(wall, Document.UndoMode.Off);
                }

                Form form = this.currentViewMap.View as Form;
                if (form != null)
                {
                    form.Invalidate();
                }
            }
            // Clears the list and pending point in every mode.
            this.walls.Clear();
            this.Count = 0;

            ToolStack stack = this.Document.ToolStack;
            if (stack != null)
            {
                // A numeric input tool still on top of the stack is closed too, since the walls it
                // was refining are gone.
                Tool lastTool = stack.Peek();
                if (lastTool is NumInputWallTool)
                {
                    stack.Pop(Tool.Result.Finished);
                }
            }
        }

        #endregion

        #endregion

        #region Properties

        public WallToolData ToolData
        {
            get { return this.toolData; }
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Built anew on each read; it holds the same two property objects the tool uses
                // for its walls.
                BasePropertiesCollList c = new BasePropertiesCollList();
                c.Add(this.wallProps);
                c.Add(this.layoutProps);
                return c;
            }
        }

        public BaseWallProperties WallProps
        {
            get { return this.wallProps; }
        }

        public BaseLayoutProperties LayoutProps
        {
            get { return this.layoutProps; }
        }

        public CursorType TheCursorType
        {
            get { return this.theCursorType; }
        }

        public InputMode Mode
        {
            get { return this.mode; }
        }

        public IntersectionMode ISMode
        {
            get { return this.intersectionMode; }
        }

        public bool NumericRefinish
        {
            get { return this.numericRefinish; }
        }

        public WallSideNumInput TheWallSide
        {
            get { return this.theWallSide; }
            set { this.theWallSide = value; }
        }

        /// <summary>
        /// Same list the numeric input tool refines; in chain mode it holds the walls created so
        /// far.
        /// </summary>
        public BaseWallList Walls
        {
            get { return this.walls; }
        }

        public double StoryLevel
        {
            get { return this.storyLevel; }
        }

        public double StoryHeight
        {
            get { return this.storyHeight; }
        }

        public bool Parallel
        {
            get { return this.parallel; }
        }

        /// <summary>
        /// Null until a reference line has been picked, and set back to null after each wall.
        /// </summary>
        public Vector2 InputDirection
        {
            get { return this.inputDirection; }
        }

        /// <summary>
        /// True from an accepted distance dialog until the next click uses the offset line.
        /// </summary>
        public bool DistanceSet
        {
            get { return this.distanceSet; }
        }

        /// <summary>
        /// After an accepted distance this is the offset line, not the snapped original.
        /// </summary>
        public Line2 SnapLine
        {
            get { return this.snapLine; }
        }

        /// <summary>
        /// Read by the status bar while a parallel start point is awaited.
        /// </summary>
        public double DistanceToRefLine
        {
            get { return this.distanceToRefLine; }
            set { this.distanceToRefLine = value; }
        }

        #endregion
    }
}
