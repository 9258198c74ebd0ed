/*
 * Dialog page that edits the cornice settings of a roof style's default crease and draws a small
 * sketch of the chosen eaves detail. UpdateDialogData works in two directions. With false, it
 * loads the cornice type, the angle mode and the numeric values into the controls, and keeps a
 * clone of the default crease's rafter. With true, it derives rafter cut types from the selected
 * options and writes the cornice and rafter values to every crease of every roof section. Both
 * directions then set which controls are enabled and call DrawCorniceSketch, which also writes the
 * cornice type and right-angled flag. The updatingDialogData flag stops events raised while
 * controls are being set from re-entering the update.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;


namespace Brivelin.PlugIns.RoofConstruction
{
    /// <summary>
    ///<para>Represents a Roof EavesDetailsDlg <see cref="CyUserDialogPage">Dialog Page</see>.</para> 
    /// </summary>
    public partial class EavesDetails : CyUserDialogPage
    {
        #region members
        /// <summary>
        /// Working copy of the rafter settings. Loading replaces it with a clone of the default
        /// crease's rafter, and storing hands out clones of it, so the data never holds this
        /// instance itself.
        /// </summary>
        private RafterProperties rafter = new RafterProperties();
        #endregion members

        #region constructor and dispose / preInitialize (private vars for VCF generator)
        /// <summary>
        /// <para>Initializes a new instance of the <see cref="EavesDetails"/> class.</para>
        /// </summary>
        public EavesDetails() 
            : this(false)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EavesDetails"/> class.
        /// </summary>
        /// <param name="preInitialize">if set to <c>true</c> [pre initialize].</param>
        public EavesDetails(bool preInitialize)
        {
            // With preInitialize set, no controls are created; only the page size and text are
            // read from this class's resources.
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(EavesDetails));
                preInitSize = ((System.Drawing.Size)(manager.GetObject("$this.Size")));
                preInitText = manager.GetString("$this.Text");
            }
            else
            {
                InitializeComponents();
            }
        }

        
        /// <summary>
        ///<para>Releases the resources used by the user control</para>
        /// </summary>
        /// <param name="disposing">indicates the state of disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion //end constructor and dispose / preInitialize (private vars for VCF generator)

        #region manual Code

        /// <summary>
        /// Resets the base sketch and a 1 by 1 world extent, then adds a light-gray board and a
        /// yellow strip. It never clears the sketch, so the callers decide what is already drawn
        /// before it.
        /// </summary>
        private void DrawFrontBoardSketch()
        {
            sketchDynamic.BaseSketch = null;
            sketchDynamic.WorldHeight = 1;
            sketchDynamic.WorldWidth = 1;

            //outer polygon
            Vector2List poly =  new Vector2List();
            poly.Add(new Vector2(1.1, 0.98));
            poly.Add(new Vector2(1.1, 0));
            poly.Add(new Vector2(0.9, 0));
            poly.Add(new Vector2(0.9, 0.85));

            Poly2 layout = new Poly2(poly);
            SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, layout);
            sketchDynamic.AddPrimitive(sketchPoly);
            sketchPoly.Filling.FillColor = Color.LightGray;
            sketchPoly.Filling.BackColor = Color.LightGray;

            //Inner Yellow Polygon
            poly = new Vector2List();
            poly.Add(new Vector2(1.0, 1.0));
            poly.Add(new Vector2(0.4, 0.4));
            poly.Add(new Vector2(0.45, 0.35));
            poly.Add(new Vector2(1.10, 1.00));

            layout = new Poly2(poly);
            sketchPoly = new SketchPolygon(sketchDynamic, layout);
            sketchPoly.Filling.FillColor = Color.Yellow;
            sketchPoly.Filling.BackColor = Color.Yellow;
            sketchDynamic.AddPrimitive(sketchPoly);
        }

        /// <summary>
        /// Adds the rafter outline, filled with a bitmap, and then the front board on top of the
        /// same sketch.
        /// </summary>
        private void DrawEavesSketch()
        {
            //Rafter
            Vector2List poly = new Vector2List();
            poly.Add(new Vector2(0.95, 0.85));
            poly.Add(new Vector2(0.46, 0.36));
            poly.Add(new Vector2(0.51, 0.31));
            poly.Add(new Vector2(0.56, 0.31));
            poly.Add(new Vector2(0.95, 0.7));
            Poly2 layout = new Poly2(poly);
            SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, layout);
            sketchPoly.Filling.Image = ResourceHelper.LoadBitmap("Sparren.bmp");

            sketchDynamic.AddPrimitive(sketchPoly);
			
            DrawFrontBoardSketch();
        }

        /// <summary>
        /// Rebuilds the sketch from the checked options and, as a side effect, writes the matching
        /// cornice type and right-angled flag into the given cornice. The option checks are
        /// independent ifs, so if several were checked the last matching type would win.
        /// </summary>
        private void DrawCorniceSketch(PrincipalCorniceProperties cornice)
        {
            // Clearing first keeps each redraw from stacking on the shapes of the previous one.
            sketchDynamic.Clear(false);

            if (optHeadVisible.Checked)
            {
                DrawEavesSketch();
                cornice.Typ = ePrincipalCorniceType.NoDetail;
            }
            if (optCornice1.Checked)
            {
                cornice.Typ = ePrincipalCorniceType.Simple;
                //create cornice
                Vector2List poly = new Vector2List();
                poly.Add(new Vector2(0.45, 0.35));
                poly.Add(new Vector2(0.45, 0.20));
                poly.Add(new Vector2(0.95, 0.20));
                poly.Add(new Vector2(0.95, 0.85));

                Poly2 layout = new Poly2(poly);
                SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, layout);
                sketchPoly.Filling.Image = ResourceHelper.LoadBitmap("Gesims.gif");
                sketchPoly.ImageTiled = true;
               
                sketchDynamic.AddPrimitive(sketchPoly);
                
                DrawFrontBoardSketch();
            }
            
            // Unlike the simple cornice, the front board is added before the cornice shape here.
            if (optCornice2.Checked)
            {
                cornice.Typ = ePrincipalCorniceType.DoubleWithoutAngle;
                DrawFrontBoardSketch();
                Vector2List poly = new Vector2List();
                poly.Add(new Vector2(1.10, 1.00));
                poly.Add(new Vector2(0.45, 0.35));
                poly.Add(new Vector2(0.55, 0.25));
                poly.Add(new Vector2(1.30, 1.00));

                Poly2 layout = new Poly2(poly);
                SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, layout);
                sketchPoly.Filling.Image = ResourceHelper.LoadBitmap("Gesims.gif");
                sketchPoly.ImageTiled = true;

                sketchDynamic.AddPrimitive(sketchPoly);
            }
            
            // Adds a triangle plus the same slanted shape used by the double cornice without
            // angle.
            if (optCornice3.Checked)
            {
                cornice.Typ = ePrincipalCorniceType.Double;

                DrawFrontBoardSketch();

                //first polygon
                Vector2List poly = new Vector2List();
                poly.Add(new Vector2(0.55, 0.3));
                poly.Add(new Vector2(0.9, 0.3));
                poly.Add(new Vector2(0.9, 0.8));
                Poly2 layout = new Poly2(poly);
                SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, layout);
                sketchPoly.Filling.Image = ResourceHelper.LoadBitmap("Gesims.gif");
                sketchPoly.ImageTiled = true;

                sketchDynamic.AddPrimitive(sketchPoly);

                //second polygon
                poly = new Vector2List();
                poly.Add(new Vector2(1.10, 1.00));
                poly.Add(new Vector2(0.45, 0.35));
                poly.Add(new Vector2(0.55, 0.25));
                poly.Add(new Vector2(1.30, 1.00));
                layout = new Poly2(poly);
                sketchPoly = new SketchPolygon(sketchDynamic, layout);
                sketchPoly.Filling.Image = ResourceHelper.LoadBitmap("Gesims.gif");
                sketchPoly.ImageTiled = true;

                sketchDynamic.AddPrimitive(sketchPoly);
            }
            
            // If neither angle option is checked, RightAngled keeps its previous value.
            if (optRightAngled.Checked)
            {
                cornice.RightAngled = true;
            }

            if (optAngle.Checked)
            {
                cornice.RightAngled = false;
            }
        }

        #region UpdateDialogData
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            //to avoid recursion (events during update process!)
            if (updatingDialogData == true)
            {
                // A nested call made while controls are being set changes nothing and returns at
                // once.
                return UpdateDialogDataResult.NothingChanged;
            }
            updatingDialogData = true;

            RoofStyleBaseProperties data = Data as RoofStyleBaseProperties;
            if (data == null)
            {
                // The flag must be cleared before this early return, or every later update would
                // be ignored.
                updatingDialogData = false;
                return UpdateDialogDataResult.DataAreNull;
            }
            PrincipalCorniceProperties cornice = data.DefaultCrease.Cornice;

            UpdateDialogDataResult result;
            if (updateDialogData == false)
            {
                RoofCrease crease = data.DefaultCrease;
                // A clone lets the page edit rafter values without changing the crease until the
                // values are stored.
                rafter = (RafterProperties)(crease.Rafter.Clone());

                // A type not listed here leaves the option buttons as they were.
                switch (cornice.Typ)
                {
                    case ePrincipalCorniceType.NoDetail: optHeadVisible.Checked = true; break;
                    case ePrincipalCorniceType.Simple: optCornice1.Checked = true; break;
                    case ePrincipalCorniceType.DoubleWithoutAngle: optCornice2.Checked = true; break;
                    case ePrincipalCorniceType.Double: optCornice3.Checked = true; break;
                }

                if (cornice.RightAngled)
                {
                    optRightAngled.Checked = true;
                }
                else
                {
                    optAngle.Checked = true;
                }

                // The options are set before these values. Any height that a CheckedChanged
                // handler computes while the options change is therefore overwritten by the stored
                // cornice height.
                numBoardWidth.Value = cornice.BoardWidth;
                numHeight.Value = cornice.Height;
                numSectionAngle.Value = cornice.Angle;
                
                result = UpdateDialogDataResult.DataAreUpdated;
            }
            else
            {
                // Store direction. When only the head is visible, no rafter cut types are changed;
                // only the numeric cornice values are written.
                if (optCornice1.Checked)
                {
                    // Head distance is cornice height minus board width, read from the edited
                    // values. For example, 0.19 - 0.02 gives 0.17.
                    rafter.HeadDistance = numHeight.Value - numBoardWidth.Value;
                    rafter.CutType1 = eRafterCutType.HorizontalPlane;
                    rafter.CutType2 = eRafterCutType.FullyHorizontalPlane;
                }
                if (optCornice2.Checked)
                {
                    // The section angle is used only with the angled cut; the right-angled choice
                    // uses a vertical cut instead.
                    if (optAngle.Checked)
                    {
                        rafter.CutType1 = eRafterCutType.FullyAnglePlane;
                        rafter.CutAngle1 = numSectionAngle.Value;
                    }
                    else
                    {
                        rafter.CutType1 = eRafterCutType.FullyVerticalPlane;
                    }
                    rafter.CutType2 = eRafterCutType.VerticalPlane; 
                }
                // The double cornice always uses vertical cuts and ignores the angle options.
                if (optCornice3.Checked)
                {
                    rafter.CutType1 = eRafterCutType.FullyVerticalPlane;
                    rafter.CutType2 = eRafterCutType.VerticalPlane; 
                }

                cornice.Height = numHeight.Value;
                cornice.BoardWidth = numBoardWidth.Value;
                cornice.Angle = numSectionAngle.Value;

                // The default crease receives its own clone, so later edits to the working copy do
                // not reach it.
                data.DefaultCrease.Rafter = (RafterProperties)(rafter.Clone());
                           
                data.StartFireUpdateDialog();
                foreach (RoofSection rs in data.RoofSections)
                {
                    foreach (RoofCrease rc in rs.RoofCreases)
                    {
                        // Each crease gets the cornice values and a separate rafter clone. The
                        // creases end up with equal settings but do not share one rafter object.
                        rc.Cornice.CopyValuesFrom(cornice);
                        rc.Rafter = (RafterProperties)(rafter.Clone());
                    }
                }
                result = UpdateDialogDataResult.UIAreUpdated;
            }

            // This runs in both directions and reads the Enabled state left by the previous pass,
            // because enabling is updated below. It writes to the default crease's rafter, not to
            // the working copy or the per-crease clones.
            if (numSectionAngle.Enabled)
            {
                data.DefaultCrease.Rafter.Angle = numSectionAngle.Value;
            }

            //enabled/disabled groups and controls
            if (optHeadVisible.Checked)
            {
                // Only the group is disabled; the inner controls keep the enabled state they had
                // before.
                grpFrontBoard.Enabled = false;
            }
            else
            {
                grpFrontBoard.Enabled = true;
                // The simple cornice has no angle choice, so both angle options and the angle
                // value are disabled.
                optAngle.Enabled = !(optCornice1.Checked);
                optRightAngled.Enabled = !(optCornice1.Checked);
                numSectionAngle.Enabled = !(optCornice1.Checked);
            }
            // Drawing after the enable step also writes the cornice type and flag from the current
            // options.
            DrawCorniceSketch(cornice);

            // Cleared only at the end, so events raised by the steps above return early.
            updatingDialogData = false;
            return result;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Only signals that the page changed; the data are updated elsewhere.
        /// </summary>
        private void optHeadVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        private void optCornice1_CheckedChanged(object sender, System.EventArgs e)
        {
            RoofStyleBaseProperties data = Data as RoofStyleBaseProperties;
            if (data != null)
            {
                // Suggests a cornice height from the default crease's rafter height plus the board
                // width, for example 0.17 + 0.02 = 0.19. This is the reverse of the head distance
                // calculation used when storing.
                this.numHeight.Value = data.DefaultCrease.Rafter.Height + this.numBoardWidth.Value;
            }

            OnDialogPageChanged(sender, e);
        }

        private void optCornice2_CheckedChanged(object sender, System.EventArgs e)
        {
            RoofStyleBaseProperties data = Data as RoofStyleBaseProperties;
            if (data != null)
            {
                // Same height suggestion as for the simple cornice.
                this.numHeight.Value = data.DefaultCrease.Rafter.Height + this.numBoardWidth.Value;
            }

            OnDialogPageChanged(sender, e);
        }

        private void optCornice3_CheckedChanged(object sender, System.EventArgs e)
        {
            RoofStyleBaseProperties data = Data as RoofStyleBaseProperties;
            if (data != null)
            {
                // Same height suggestion as for the other cornice types.
                this.numHeight.Value = data.DefaultCrease.Rafter.Height + this.numBoardWidth.Value;
            }

            OnDialogPageChanged(sender, e);
        }

        private void optRightAngled_CheckedChanged(object sender, System.EventArgs e)
        {
            // The right-angled flag itself is written by DrawCorniceSketch during the update, not
            // here.
            OnDialogPageChanged(sender, e);
        }

        private void optAngle_CheckedChanged(object sender, System.EventArgs e)
        {
            // Like the right-angled handler, this only signals the change.
            OnDialogPageChanged(sender, e);
        }
        #endregion
		#endregion //end manual code
	}	//end class EavesDetails

}	//end namespace Brivelin.PlugIns.RoofConstruction
