/*
 * Shows a side view of one stair border curve in a sketch control whenever the page is about to be
 * activated, and holds no editable data. OnPageActivating finds the stair behind the page's
 * BaseStairProperties, picks the left or right border curve from the page Tag, and passes it to
 * UpdateCurve. UpdateCurve sizes the sketch world from the curve length and stair height and then
 * adds non-selectable lines: reference and element-boundary lines, a step outline traced from the
 * curve's step points, and splines produced by the curve. The four Draw helpers differ only in
 * line color and pen style.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;



namespace Brivelin.PlugIns.StairConstruction
{
    public class StairInvolutePage : CyUserDialogPage
    {
        private SketchDynamic sketchDynamic;
        private RichTextBox richTextLog;

        private System.ComponentModel.Container components = null;

        public StairInvolutePage()
        {

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The page only displays data, so loading or saving never changes anything and always
        /// reports NoUpdate.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            return UpdateDialogDataResult.NoUpdate;
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StairInvolutePage));
            this.sketchDynamic = new SketchDynamic();
            this.richTextLog = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // sketchDynamic
            // 
            this.sketchDynamic.AccessibleDescription = resources.GetString("sketchDynamic.AccessibleDescription");
            this.sketchDynamic.AccessibleName = resources.GetString("sketchDynamic.AccessibleName");
            this.sketchDynamic.Anchor = ((AnchorStyles)(resources.GetObject("sketchDynamic.Anchor")));
            this.sketchDynamic.AutoScroll = ((bool)(resources.GetObject("sketchDynamic.AutoScroll")));
            this.sketchDynamic.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sketchDynamic.AutoScrollMargin")));
            this.sketchDynamic.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sketchDynamic.AutoScrollMinSize")));
            this.sketchDynamic.BackColor = Color.White;
            this.sketchDynamic.BackgroundImage = ((Image)(resources.GetObject("sketchDynamic.BackgroundImage")));
            this.sketchDynamic.DecimalPlaces = 0;
            this.sketchDynamic.Dock = ((DockStyle)(resources.GetObject("sketchDynamic.Dock")));
            this.sketchDynamic.Enabled = ((bool)(resources.GetObject("sketchDynamic.Enabled")));
            this.sketchDynamic.Font = ((Font)(resources.GetObject("sketchDynamic.Font")));
            this.sketchDynamic.ImeMode = ((ImeMode)(resources.GetObject("sketchDynamic.ImeMode")));
            this.sketchDynamic.Location = ((Point)(resources.GetObject("sketchDynamic.Location")));
            this.sketchDynamic.Name = "sketchDynamic";
            this.sketchDynamic.RightToLeft = ((RightToLeft)(resources.GetObject("sketchDynamic.RightToLeft")));
            this.sketchDynamic.Size = ((System.Drawing.Size)(resources.GetObject("sketchDynamic.Size")));
            this.sketchDynamic.TabIndex = ((int)(resources.GetObject("sketchDynamic.TabIndex")));
            this.sketchDynamic.Text = resources.GetString("sketchDynamic.Text");
            this.sketchDynamic.VirtualSize = new System.Drawing.Size(536, 416);
            this.sketchDynamic.Visible = ((bool)(resources.GetObject("sketchDynamic.Visible")));
            this.sketchDynamic.WorldHeight = 1D;
            this.sketchDynamic.WorldOrigin = null;
            this.sketchDynamic.WorldWidth = 1D;
            // 
            // richTextLog
            // 
            this.richTextLog.AccessibleDescription = resources.GetString("richTextLog.AccessibleDescription");
            this.richTextLog.AccessibleName = resources.GetString("richTextLog.AccessibleName");
            this.richTextLog.Anchor = ((AnchorStyles)(resources.GetObject("richTextLog.Anchor")));
            this.richTextLog.AutoSize = ((bool)(resources.GetObject("richTextLog.AutoSize")));
            this.richTextLog.BackgroundImage = ((Image)(resources.GetObject("richTextLog.BackgroundImage")));
            this.richTextLog.BorderStyle = BorderStyle.None;
            this.richTextLog.BulletIndent = ((int)(resources.GetObject("richTextLog.BulletIndent")));
            this.richTextLog.Dock = ((DockStyle)(resources.GetObject("richTextLog.Dock")));
            this.richTextLog.Enabled = ((bool)(resources.GetObject("richTextLog.Enabled")));
            this.richTextLog.Font = ((Font)(resources.GetObject("richTextLog.Font")));
            this.richTextLog.ImeMode = ((ImeMode)(resources.GetObject("richTextLog.ImeMode")));
            this.richTextLog.Location = ((Point)(resources.GetObject("richTextLog.Location")));
            this.richTextLog.MaxLength = ((int)(resources.GetObject("richTextLog.MaxLength")));
            this.richTextLog.Multiline = ((bool)(resources.GetObject("richTextLog.Multiline")));
            this.richTextLog.Name = "richTextLog";
            this.richTextLog.RightMargin = ((int)(resources.GetObject("richTextLog.RightMargin")));
            this.richTextLog.RightToLeft = ((RightToLeft)(resources.GetObject("richTextLog.RightToLeft")));
            this.richTextLog.ScrollBars = ((RichTextBoxScrollBars)(resources.GetObject("richTextLog.ScrollBars")));
            this.richTextLog.Size = ((System.Drawing.Size)(resources.GetObject("richTextLog.Size")));
            this.richTextLog.TabIndex = ((int)(resources.GetObject("richTextLog.TabIndex")));
            this.richTextLog.Text = resources.GetString("richTextLog.Text");
            this.richTextLog.Visible = ((bool)(resources.GetObject("richTextLog.Visible")));
            this.richTextLog.WordWrap = ((bool)(resources.GetObject("richTextLog.WordWrap")));
            this.richTextLog.ZoomFactor = ((float)(resources.GetObject("richTextLog.ZoomFactor")));
            // 
            // StairInvolutePage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.richTextLog);
            this.Controls.Add(this.sketchDynamic);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((Point)(resources.GetObject("$this.Location")));
            this.Name = "StairInvolutePage";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Event-Handling
        public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivated(sender, psea);
        }

        public override void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            try
            {
                
                // BaseSketch is reset before any check, so it is also cleared when the method
                // returns early because there is no stair data.
                this.sketchDynamic.BaseSketch = null;
                // get stair with its current modified stuff.
                BaseStairProperties properties = Data as BaseStairProperties;
                if (properties == null)
                {
                    return;
                }
                // find curve object
                BaseStair stair = properties.Parent as BaseStair;
                if (stair == null)
                {
                    return;
                }
                StairCurve stairCurve = stair.StairModel.CurveBorderRight;

                // A Tag whose text is exactly "L" selects the left border curve; any other Tag
                // text keeps the right one.
                if (this.Tag.ToString() == "L")
                    stairCurve = stair.StairModel.CurveBorderLeft;

                UpdateCurve(stairCurve, properties);
            }
            catch (Exception ex)
            {
                // Any exception from reading the data or drawing is logged with its stack trace
                // only, and activation still goes on to the base call.
                Logging.Log(this, ex.StackTrace, LoggingType.Exception);
            }
            base.OnPageActivating(sender, psea);
        }

        private void UpdateCurve(StairCurve sc, BaseStairProperties properties)
        {
            try
            {

                Trace.WriteLine("Höhe (Treppe): " + properties.StairHeight);
                Trace.WriteLine("Höhe (Stufe): " + properties.StepHeight);
                Trace.WriteLine("Höhe: " + sc.Stairs[0].Z);

                StepPointCollection stairs = sc.Stairs;

                // The world is 1.5 times the curve length and stair height, and the origin is
                // shifted half a unit in from the centre. Example: Lenght 4 and StairHeight 2.8
                // give a 6 by 4.2 world with origin (2.5, 1.6).
                this.sketchDynamic.WorldWidth = sc.Lenght * 1.5;
                this.sketchDynamic.WorldHeight = properties.StairHeight * 1.5;
                this.sketchDynamic.WorldOrigin = new Vector2(
                    (this.sketchDynamic.WorldWidth / 2d) - 0.5,
                    (this.sketchDynamic.WorldHeight / 2d) - 0.5
                    );
                #region Draw curve elements
                // lastX/lastY follow the corner of the step outline; lastDist2/lastDist hold the
                // previous step point's distance and height for the dashed line. All start at (0,
                // 0).
                double lastX = 0;
                double lastY = 0;

                double lastDist = 0;
                double lastDist2 = 0;

                // Gray dotted base line at height 0, reaching half a unit past each end of the
                // curve.
                Line2 horLine = new Line2(-0.5, 0, sc.Lenght + 0.5, 0);
                DrawReferenceLine(sketchDynamic, horLine);
                #region Draw steps
                foreach (CurveBaseEle baseEle in sc.Elements)
                {
                    // A red line runs from StairHeight down to -1 at the end of each curve
                    // element, marking where one element meets the next.
                    double x = baseEle.StartX + baseEle.GetElemLenght();
                    Line2 fillWall = new Line2(x, properties.StairHeight, x, -1);
                    DrawFillWall(sketchDynamic, fillWall);
                }
                #endregion

                // Each step point gets a dashed green line from the previous point, which is (0,
                // 0) for the first point. Points with a positive mGoing also draw a black riser at
                // lastX up to their height and then a tread to mDistance + mGoing. Example:
                // mDistance 0, mGoing 0.28, z 0.18 gives a riser from (0, 0) to (0, 0.18) and a
                // tread to (0.28, 0.18).
                foreach (StepPoint sp in stairs)
                {
                    // Zeichne lower
                    Line2 lower = new Line2(lastDist2, lastDist, sp.mDistance, sp.mKoord.z);
                    DrawStair(sketchDynamic, lower);
                    lastDist2 = sp.mDistance;
                    lastDist = sp.mKoord.z;

                    

                    // Zeichne den letzten Abschlusspunkt. (Estrich oben... bzw. Oberkante Treppe)

                    if (sp.mGoing > 0)
                    {
                        // Zeichne die Wand oben von Estrich zu Estrich
                        if (sp.mStepNum == 0)
                        {
                            // For step number 0 a red line is drawn at x = 0, from StairHeight
                            // down to -1.
                            Line2 fillWall = new Line2(0, properties.StairHeight, 0, -1);
                            DrawFillWall(sketchDynamic, fillWall);
                        }

                        // Zeichne die Linie in der Höhe der Stufe
                        Line2 stepM = new Line2(lastX, lastY, lastX, sp.mKoord.z);
                        DrawEbene(sketchDynamic, stepM);
                        lastY = sp.mKoord.z;

                        Line2 step = new Line2(lastX, lastY, sp.mDistance + sp.mGoing, lastY);
                        DrawEbene(sketchDynamic, step);
                        lastX = sp.mDistance + sp.mGoing;
                    }
                }
                #endregion

                #region Draw polyline
                Vector2List points = new Vector2List();
                // Builds one point per step point. The loop runs to Count - 2, and on its last
                // pass it also adds the end of that step's going at the next point's height.
                // Example: 3 step points give (d0, z0), (d1, z1), (d1 + g1, z2). Fewer than 2 step
                // points give an empty list.
                for (int i = 0; i < stairs.Count - 1; i++)
                {
                    StepPoint p = stairs[i];
                    points.Add(new Vector2(p.mDistance, p.mKoord.z));
                    if (i == stairs.Count - 2)
                    {
                        StepPoint p2 = stairs[i + 1];
                        points.Add(new Vector2(p.mDistance + p.mGoing, p2.mKoord.z));
                    }
                }
                
                #endregion
                #region Darstellung involute
                // The spline the curve returns for a first argument of 0 is drawn as consecutive
                // powder blue segments; a null result draws nothing.
                Vector2List splineInvolute = sc.CreateSpline(0, true);

                if (splineInvolute != null)
                    for (int i = 1; i < splineInvolute.Count; i++)
                    {
                        // Linie vom alten Punkt zum aktuellen.
                        Line2 l = new Line2(splineInvolute[i - 1], splineInvolute[i]);
                        SketchLine sl = new SketchLine(sketchDynamic, l);
                        sl.LineProps.LineColor = Color.PowderBlue;
                        sl.Selectable = false;
                        sl.Selected = false;
                        sketchDynamic.AddPrimitive(sl);
                    }
                #endregion

                #region Läufer
                double Zo = 0;
                points = new Vector2List();
                for (int i = 0; i < stairs.Count - 1; i++)
                {
                    StepPoint p = stairs[i];
                    // Z-Versatz damit nacher alles paßt.
                    Zo = stairs[0].mKoord.z;
                    points.Add(new Vector2(p.mDistance, p.mKoord.z - Zo));
                    if (i == stairs.Count - 2)
                    {
                        StepPoint p2 = stairs[i + 1];
                        points.Add(new Vector2(p.mDistance + p.mGoing, p2.mKoord.z - Zo));
                    }
                }

                #region ist linie 
                // Same spline call and drawing as above, with a first argument of 0.
                Vector2List polySpline = sc.CreateSpline(0, true);
                if (polySpline != null)
                    for (int i = 1; i < polySpline.Count; i++)
                    {
                        // Linie vom alten Punkt zum aktuellen.
                        Line2 l = new Line2(polySpline[i - 1], polySpline[i]);
                        SketchLine sl = new SketchLine(sketchDynamic, l);
                        sl.LineProps.LineColor = Color.PowderBlue;
                        sl.Selectable = false;
                        sl.Selected = false;
                        sketchDynamic.AddPrimitive(sl);
                    }
                #endregion

                #region soll, parallele involute
                points = new Vector2List();
                for (int i = 0; i < stairs.Count - 1; i++)
                {
                    StepPoint p = stairs[i];
                    Zo = stairs[0].mKoord.z;
                    points.Add(new Vector2(p.mDistance, p.mKoord.z - Zo));
                    if (i == stairs.Count - 2)
                    {
                        StepPoint p2 = stairs[i + 1];
                        points.Add(new Vector2(p.mDistance + p.mGoing, p2.mKoord.z - Zo));
                    }
                }
                if (points != null)
                {
                    Vector2List l = new Vector2List();
                    // Collects the start of each segment, plus both ends of the last one, so l
                    // ends with as many points as points holds. Example: 4 points give 3 segments
                    // and 2 + 2 = 4 entries.
                    for (int i = 1; i < points.Count; i++)
                    {
                        // Linie vom alten Punkt zum aktuellen.
                        Line2 l2 = new Line2(points[i - 1], points[i]);

                        // nach rechts...
                        l2.CreateParallel(0.2, l2);

                        // letzten Punkt hinzufügen
                        if (i == points.Count - 1)
                        {
                            l.Add(l2.p1);
                            l.Add(l2.p2);
                        }
                        else
                            l.Add(l2.p1);
                    }

                    #region Solllinie/-läufer, involute-like 
                    // Draws the spline returned for a first argument of 0.2 in the same way as the
                    // unshifted one.
                    Vector2List solI = sc.CreateSpline(0.2, true);
                    if (solI != null)
                        for (int i = 1; i < solI.Count; i++)
                        {
                            // Linie vom alten Punkt zum aktuellen.
                            Line2 solILine = new Line2(solI[i - 1], solI[i]);
                            SketchLine sl = new SketchLine(sketchDynamic, solILine);
                            sl.LineProps.LineColor = Color.PowderBlue;
                            sl.Selectable = false;
                            sl.Selected = false;
                            sketchDynamic.AddPrimitive(sl);
                        }
                    #endregion


                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Exception);
            }
        }

        /// <summary>
        /// Black line, used for the risers and treads traced from the step points.
        /// </summary>
        private void DrawEbene(SketchDynamic sDynamic, Line2 l)
        {
            SketchLine sl = new SketchLine(sDynamic, l);
            sl.LineProps.LineColor = Color.Black;
            sl.Selectable = false;
            sl.Selected = false;
            sketchDynamic.AddPrimitive(sl);
        }

        /// <summary>
        /// Solid red line, used for the vertical lines at element ends and at step 0.
        /// </summary>
        private void DrawFillWall(SketchDynamic sDynamic, Line2 l)
        {
            SketchLine sl = new SketchLine(sDynamic, l);
            sl.LineProps.LineColor = Color.Red;
            sl.Selectable = false;
            sl.Selected = false;
            sl.LineProps.PenStyle = PenStyle.Solid;
            sketchDynamic.AddPrimitive(sl);
        }

        /// <summary>
        /// Dashed green line, used for the segments that join successive step points.
        /// </summary>
        private void DrawStair(SketchDynamic sDynamic, Line2 l)
        {
            SketchLine sl = new SketchLine(sDynamic, l);
            sl.LineProps.LineColor = Color.Green;
            sl.Selectable = false;
            sl.Selected = false;
            sl.LineProps.PenStyle = PenStyle.Dash;
            sketchDynamic.AddPrimitive(sl);
        }
        /// <summary>
        /// Dotted gray line, used for the horizontal base line at height 0.
        /// </summary>
        private void DrawReferenceLine(SketchDynamic sDynamic, Line2 l)
        {
            SketchLine sl = new SketchLine(sDynamic, l);
            sl.LineProps.LineColor = Color.Gray;
            sl.Selectable = false;
            sl.Selected = false;
            sl.LineProps.PenStyle = PenStyle.Dot;
            sketchDynamic.AddPrimitive(sl);
        }

        #endregion
    }
}
