/*
 * Interactive polygon tool that collects a line polyline and, when input ends with at least two
 * points, builds a stair from a copy of shared stair properties, shows the stair's dialog and
 * inserts the stair into the document. The constructor fetches or creates these shared properties
 * once. Finish and OnKeyDown both pass a completed polyline to CreateStair and then clear the
 * points so the next input starts empty. ToggleInputMode cycles the side mode that CreateStair
 * writes onto the copied properties.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Text;
using Brivelin.CyAEC.Model;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.StairConstruction
{
    /// <summary>
    /// Summary description for StairLandingTool.
    /// </summary>
    [Serializable()]
    public class StairLandingTool :
        ToolPolygon
    {
        #region member variables

        /// <summary>
        /// Stair properties shared by every stair this tool creates; CreateStair sets its per-stair
        /// values on a clone, never on this object.
        /// </summary>
        readonly BaseStairProperties _props = null;

        /// <summary>
        /// Side mode for the next stair; ToggleInputMode cycles its integer value through 0, 1 and
        /// 2.
        /// </summary>
        private eStairSide _mode = eStairSide.AllLeft;

        #endregion member variables

        #region constructions and destructions
        /// <summary>
        /// Constructor of StairLandingTool
        /// </summary>
        public StairLandingTool(Document doc, BFoil foil, string undoText,
                    Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, StairTool.CursorType cursorType)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Line)
        {
            // Looks up the registered properties for BaseStair at index 0; if none exist, a fresh
            // set is made so there is always something to clone.
            _props = Application.BaseProps.FindBaseProperties(typeof(BaseStair), 0) as BaseStairProperties;
            if (_props == null)
            {
                _props = new BaseStairProperties(typeof(BaseStair), 0);
            }
            _props.Materials.InstantiateVisuMaterials(true);

            _props.LevelChangeable = true;

            // The tool makes its own CursorStair only when the caller passes no cursor; a supplied
            // cursor is kept as is.
            if (cursor == null)
            {
                InitializeCursor();
            }
        }
        #endregion constructions and destructions

        #region public overriden methods

        /// <summary>
        /// A new list is built on each call, but it holds the shared properties object itself, so
        /// edits made through it reach later stairs.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                BasePropertiesCollList propsCol = new BasePropertiesCollList();
                propsCol.Add(this._props);
                return propsCol;
            }
        }

        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            // Only a CursorStair can draw the landing preview; with any other cursor only the base
            // behaviour runs.
            CursorStair cursorStairs = cursor as CursorStair;
            if (cursorStairs == null)
            {
                return;
            }

            // The old 3D preview is cleared and the views redrawn before the landing cursor moves
            // to the current point, and it is drawn again only after the second update.
            cursorStairs.Clear3D(viewMap);
            UpdateAllViews(ViewUpdateReason.Draw);
            cursorStairs.UpdateLandingCursor(currentPoint);
            UpdateAllViews(ViewUpdateReason.Clipboard);
            cursorStairs.Draw3D(viewMap, Vector3.zeroVector);
        }

        /// <summary>
        /// On a normal finish with at least two points a stair is built and Finished is returned whatever the base reported;
        /// otherwise the points are still cleared so the next input starts empty.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            // The base Finish always runs first, even when a stair is then built and its result is
            // replaced by Finished.
            Result ret = base.Finish(aborted);
            if (aborted == false && Poly.Points.Count >= 2)
            {
                CreateStair();
                Poly.Points.Clear();
                return Result.Finished;
            }
            else
            {
                Poly.Points.Clear();
            }
            return ret;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.Finished)
            {
                // If the base reports Finished with fewer than two points, OK is returned and the
                // points are kept, so input continues.
                if (Poly.Points.Count >= 2)
                {
                    CreateStair();
                    Poly.Points.Clear();
                    return Result.Finished;
                }
                else
                {
                    return Result.OK;
                }
            }
            else if (result == Result.CanceledFinished)
            {
                // A cancelled finish throws away the collected points.
                Poly.Points.Clear();
            }
            return result;
        }

        public override void Menu_PropertiesClick(object sender, DialogEventArgs e)
        {
            base.Menu_PropertiesClick(sender, e);
        }


        public override void SetStatusbarText()
        {
            // With no fixed point yet there is no segment to measure, so the base text is shown.
            if (Poly.PointCount == 0)
            {
                base.SetStatusbarText();
                return;
            }

            Vector2 current = new Vector2(CurrentPoint.x, CurrentPoint.y);
            Vector2 previous = new Vector2(Poly.Points[Poly.PointCount - 1].x, Poly.Points[Poly.PointCount - 1].y);

            // Only x and y are used; for example, a last point (0,0) and a cursor at (3,4) give a
            // length of 5.
            double length = previous.Subtracted(current).Length;
            // The angle is taken from the last point towards the cursor and shown in degrees,
            // rounded to two places.
            double angle = current.Subtracted(previous).Angle;

            string text = string.Format("{0}  x: {1}, y: {2}, z: {3}; {4}: {5}; {6}: {7}", Brivelin.CyCore.ResourceHelper.GetString("CursorStart"), Util.Round(Poly.Points[Poly.PointCount - 1].x, 2),
                Util.Round(Poly.Points[Poly.PointCount - 1].y, 2), Util.Round(Poly.Points[Poly.PointCount - 1].z, 2), Brivelin.CyCore.ResourceHelper.GetString("CursorLength"), Util.Round(length, 2),
                Brivelin.CyCore.ResourceHelper.GetString("CursorAngle"), Util.Round(Util.RadiansToDegrees(angle), 2));

            Application.StatusbarText = text;
        }

        #endregion


        #region implementation of CAEC methods

        public override void ToggleInputMode()
        {
            UpdateAllViews(ViewUpdateReason.Draw);
            // Advances the mode by one and wraps any value above 2 back to 0, so 2 becomes 0.
            _mode = (eStairSide)((int)_mode + 1);
            if ((int)_mode > 2)
                _mode = (eStairSide)0;
        }

        #endregion implementation of CAEC methods

        #region protected methods
        private void InitializeCursor()
        {
            cursor = new CursorStair(this);
        }

        private void CreateStair()
        {
            // The finally block turns the view managers back on only if this call returned true.
            bool vmManEnableToggle = document.DisableAllViewMans((ViewManEnableToggleFlags.UpdateTool)
                | (ViewManEnableToggleFlags.SetCrosshair));
            BaseStair stair = null;
            bool inserted = false;

            try
            {

                // Working on a clone keeps the polygon, mode, type and step values of this stair
                // out of the shared properties.
                BaseStairProperties props = (BaseStairProperties)(((CyDialogData)_props).Clone());

                props.InputPolygon = new Poly3(this.Poly);
                props.InputMode = _mode;

                // Custom and WoodOak both become WoodOak; ReinforcedConcrete and any other value
                // become ReinforcedConcrete.
                switch (_props.StairType)
                {
                    case eStairType.Custom: // take custom wood oak as type at input stairs
                    case eStairType.WoodOak:
                        props.StairType = eStairType.WoodOak;
                        break;
                    case eStairType.ReinforcedConcrete:
                    default:
                        props.StairType = eStairType.ReinforcedConcrete;
                        break;
                }

                BStory Story = AECManager.GetStoryFromFoil(Document, Foil);

                props.StairSteps = 0;
                stair = new BaseStair(Document, Story, props);

                BEnvironment Env = AECManager.GetEnvironment(Document);
                BBuilding Building = Env.CurrentBuilding;
                int StoryID = Building.Stories.IndexOf(Story);

                Vector3 InsPt = stair.Transformation.Matrix.Origin;

                // Only an OK result inserts the stair; on cancel it is disposed because it never
                // entered the document.
                if (DialogResult.OK == stair.ShowDialog(Application.MDIParent))
                {
                    TextProperties textProps = new TextProperties(typeof(BStairText), 0);
                    textProps.ReadDefaults(new CyDialogDefaultsEventArgs(textProps, false));

                    BStairText text = new BStairText(Document, stair, currentViewMap.View, textProps);

                    Document.Insert(stair, Foil, undoText);
                    // Set right after insertion, so the catch disposes the stair only if the
                    // failure came before Insert; a later failure in CreateAndInsertAperture
                    // leaves it in the document.
                    inserted = true;

                    stair.CreateAndInsertAperture();
                }
                else
                {
                    stair.Dispose();
                }
                                
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown, so the callers still clear the points
                // and return Finished.
                Logging.Log(this, exc);

                if (stair != null && !inserted)
                {
                    stair.Dispose();
                }
            }
            finally
            {
                if (vmManEnableToggle)
                {
                    Document.EnableAllViewMans(true);
                }
            }
        }

        #endregion protected methods

        /// <summary>
        /// Read-only access to the side mode that ToggleInputMode cycles.
        /// </summary>
        public eStairSide Mode
        {
            get { return _mode; }
        }
    }
}
