/*
 * A polyline-drawing tool that turns a traced path into a stair object. The constructor loads the
 * shared default stair properties, or creates new ones, and sets up a stair cursor. Points are
 * collected by the ToolPolygon base class. A finished trace of two or more points goes to
 * CreateObject, which runs the stair dialog and inserts the stair. A trace can be finished by
 * Finish, by a key that makes the base return Finish, or by a left mouse-up in TwoPoints mode. The
 * points are cleared after each stair, so the next trace starts empty.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyCore.Text;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;
using CyUtil = Brivelin.PrilaZo;
using Point3 = Brivelin.CyMath.Vector3;

namespace Brivelin.PlugIns.StairConstruction
{
    [Serializable]
    public class StairTool : ToolPolygon
    {
        /// <summary>
        /// In TwoPoints mode a non-right mouse-up creates the stair once two points exist. In
        /// TapeWorm mode only Finish or a finishing key does.
        /// </summary>
        public enum CursorType
        {
            TwoPoints = 0,
            TapeWorm = 1
        }

        /// <summary>
        /// Default properties shared by every stair this tool makes. Each stair gets a clone, so
        /// edits in its dialog leave these unchanged.
        /// </summary>
        readonly BaseStairProperties properties;
        readonly CursorType cursorType;
        
        /// <summary>
        /// Cycles through 0, 1 and 2 via ToggleInputMode and is copied into each new stair's
        /// InputMode.
        /// </summary>
        eStairSide stairMode;

        public StairTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, CursorType cursorType)
          : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polyline)
        {
            // The `as` cast yields null when no entry is found or it has another type. In that
            // case a fresh default object is built below.
            this.properties = Application.BaseProps.FindBaseProperties(typeof(BaseStair), 0) as BaseStairProperties;

            if (this.properties == null)
            {
                this.properties = new BaseStairProperties(typeof(BaseStair), 0);
            }

            this.properties.Materials.InstantiateVisuMaterials(true);
            this.properties.LevelChangeable = true;
            this.cursorType = cursorType;
            
            // Without a caller-supplied cursor, the tool builds its own CursorStair bound to this
            // instance.
            if (cursor == null)
            {
                this.InitCursor();
            }
        }

        /// <summary>
        /// Each call returns a new list holding the one shared properties object, so edits made
        /// through it change the tool's defaults.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                BasePropertiesCollList ret = new BasePropertiesCollList();
                ret.Add(this.properties);

                return ret;
            }
        }

        /// <summary>
        /// Acts only for a CursorStair in the current view. The 3D preview is cleared, the views
        /// are redrawn, and the cursor is moved to the current point. The views are then
        /// regenerated and the preview is drawn again with no offset.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            CursorStair cursor = this.cursor as CursorStair;

            if (cursor == null)
            {
                return;
            }

            if (!ReferenceEquals(viewMap, this.currentViewMap))
            {
                return;
            }

            cursor.Clear3D(viewMap);

            this.UpdateAllViews(ViewUpdateReason.Redraw);
            cursor.UpdateCursor(this.currentPoint);
            this.UpdateAllViews(ViewUpdateReason.Regenerate);

            cursor.Draw3D(viewMap, Vector3.zeroVector);
        }

        /// <summary>
        /// With no points placed, the base text is shown. Otherwise the text shows the last point
        /// and the planar distance and angle to the cursor, rounded to two decimals. For example, a
        /// last point at (0,0) and a cursor at (3,4) give length 5; z plays no part in it.
        /// </summary>
        public override void SetStatusbarText()
        {
            if (this.Poly.PointCount == 0)
            {
                base.SetStatusbarText();
            }
            else
            {
                Vector2 vCurrent = new Vector2(this.CurrentPoint.x, this.CurrentPoint.y);
                Vector2 vStart = new Vector2(this.Poly.Points[this.Poly.PointCount - 1].x, this.Poly.Points[this.Poly.PointCount - 1].y);

                double distance = vStart.Subtracted(vCurrent).Length;
                // The distance is symmetric, but the angle is taken from the last point toward the
                // cursor.
                double angle = vCurrent.Subtracted(vStart).Angle;

                string text = String.Format("{0}  x: {1}, y: {2}, z: {3}; {4}: {5}; {6}: {7}",
                                            ResourceHelper.GetString("CursorStart"),
                                            Util.Round(this.Poly.Points[this.Poly.PointCount - 1].x, 2),
                                            Util.Round(this.Poly.Points[this.Poly.PointCount - 1].y, 2),
                                            Util.Round(this.Poly.Points[this.Poly.PointCount - 1].z, 2),
                                            ResourceHelper.GetString("CursorLength"),
                                            Util.Round(distance, 2),
                                            ResourceHelper.GetString("CursorAngle"),
                                            Util.Round(Util.RadiansToDegrees(angle), 2));

                Application.StatusbarText = text;
            }
        }

        /// <summary>
        /// The mode goes up by one on each call and wraps after 2, so 0→1→2→0.
        /// </summary>
        public override void ToggleInputMode()
        {
            this.UpdateAllViews(ViewUpdateReason.Redraw);
            this.stairMode = this.stairMode + 1;

            if ((int)this.stairMode > 2)
            {
                this.stairMode = 0;
            }
        }

        public eStairSide Mode
        {
            get
            {
                return this.stairMode;
            }
        }

        /// <summary>
        /// Points are cleared in both branches.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            Result ret = base.Finish(aborted);

            // A completed trace of at least two points creates the stair and reports Finish
            // whatever the base class returned. In both branches the points are cleared so the
            // next trace starts empty.
            if (!aborted && this.Poly.Points.Count >= 2)
            {
                this.CreateObject();

                this.Poly.Points.Clear();

                return Result.Finish;
            }
            else
            {
                this.Poly.Points.Clear();

                return ret;
            }
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // A finish request with fewer than two points is turned into Active, so the tool keeps
            // collecting points. An abort drops the partial trace.
            Result ret = base.OnKeyDown(sender, e, viewMap);

            if (ret == Result.Finish)
            {
                if (this.Poly.Points.Count >= 2)
                {
                    this.CreateObject();

                    this.Poly.Points.Clear();
                    return Result.Finish;
                }

                return Result.Active;
            }
            else if (ret == Result.Abort)
            {
                this.Poly.Points.Clear();
            }

            return ret;
        }

        public override void Menu_PropertiesClick(object sender, DialogEventArgs e)
        {
            base.Menu_PropertiesClick(sender, e);
        }

        public override Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            // Right-clicks go to the base, for example for a context menu. Its result is ignored,
            // because this method always returns Active and keeps the tool running.
            if (e.Button == MouseButtons.Right)
            {
                base.OnMouseUp(sender, e, viewMap, contextMenu);
            }
            else if (this.cursorType == CursorType.TwoPoints)
            {
                if (this.Poly.Points.Count >= 2)
                {
                    this.CreateObject();

                    this.Poly.Points.Clear();
                }
            }
            
            return Result.Active;
        }

        void InitCursor()
        {
            this.cursor = new CursorStair(this);
        }

        /// <summary>
        /// Builds a stair from the current trace, shows its dialog, and inserts it only when the
        /// dialog returns OK. Any exception is logged and not rethrown.
        /// </summary>
        void CreateObject()
        {
            // View managers stay disabled during the build. They are re-enabled in finally only if
            // this call reported them as enabled before.
            bool viewManWasEnabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Back3D);
            BaseStair gObj = null;
            bool inserted = false;

            try
            {
                BaseStairProperties stairProps = (BaseStairProperties)this.properties.Clone();

                // The polygon is copied because the caller clears the tool's points right after
                // this returns.
                stairProps.InputPolygon = new Poly3(this.Poly);
                stairProps.InputMode = this.stairMode;

                BStory story = AECManager.GetStoryFromFoil(this.document, this.foil);
                gObj = new BaseStair(document, story, stairProps);

                BEnvironment env = AECManager.GetEnvironment(this.document);
                BBuilding building = env.CurrentBuilding;

                building.Stories.IndexOf(story);

                Point3 p = gObj.Transformation.Matrix.Origin;

                StaircaseBase stairBase = new StaircaseBase(stairProps);
                // When the curves can be built, the walking-line length becomes the stair length.
                // Steps, going and riser are then computed from the height. If either step fails,
                // the cloned defaults stay in place.
                if (stairBase.CreateCurves(true, false))
                {
                    double riser = 0d;
                    int steps = 0;
                    double going = 0d;
                    stairProps.StairLength = stairBase.CurveWalkingLine.Lenght;
                    if (StaircaseBase.ComputeOptimumRiseToRunRatio(stairProps.StairHeight, stairProps.StairLength, ref steps, ref riser, ref going))
                    {
                        stairProps.StairSteps = steps;
                        stairProps.Going = going;
                        stairProps.StepHeight = riser;
                    }
                }

                // On OK, a stair label is made from default text properties for the current view.
                // The stair is inserted under the tool's undo text, and its aperture is created
                // only after that insertion.
                if (DialogResult.OK == gObj.ShowDialog(Application.MDIParent as IWin32Window))
                {
                    TextProperties textProps = new TextProperties(typeof(BStairText), 0);
                    textProps.ReadDefaults(new CyDialogDefaultsEventArgs(textProps, false));
                    new BStairText(this.document, gObj, this.currentViewMap.View, textProps);

                    this.document.Insert(gObj, foil, this.undoText);
                    inserted = true;
                    gObj.CreateAndInsertAperture();
                }
                else
                {
                    // On Cancel the unused stair is disposed, because it was never handed to the
                    // document.
                    gObj.Dispose();
                }
            }
            catch (Exception e)
            {
                CyUtil.Logging.Log(this, e);

                // The stair is disposed only if not yet inserted, because after insertion it
                // belongs to the document.
                if (gObj != null && !inserted)
                {
                    gObj.Dispose();
                }
            }
            finally
            {
                if (viewManWasEnabled)
                {
                    this.document.EnableAllViewMans(true);
                }
            }
        }
    }
}
