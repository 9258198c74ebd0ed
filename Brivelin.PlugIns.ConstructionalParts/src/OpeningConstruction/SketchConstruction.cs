/*
 * Draws a flat front view of an opening construction as sketch primitives: the frame, casements,
 * fillings, bars, opening-type symbols and dimension lines. Setting ConstructionProps runs
 * BuildSketch, which computes geometry if needed, fits the world window to the bounds and adds the
 * primitives. Clickable primitives are tied by index to the element, casement and parameter combo
 * boxes of the parent ConstructionControl. Clicking a casement filling turns on a context menu
 * whose single entry passes the stored casement index back to the parent. If Parent is not a
 * ConstructionControl, drawing stops after the geometry step and the sketch stays empty.
 */
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using PlaneType = Brivelin.CyAEC.Elements.OpeningConstruction.PlaneType;
using Brivelin.PrilaZo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    public class SketchConstruction : SketchDynamic
    {
        /// <summary>
        /// These five colours are read only inside BuildSketch, so a change takes effect on the
        /// next rebuild.
        /// </summary>
        private Color colorBar = Color.Brown;

        private Color colorFrame = Color.DimGray;

        private Color colorCasement = Color.LightSteelBlue;

        private Color colorFilling = Color.PowderBlue;

        private Color colorOutline = Color.Black;

        /// <summary>
        /// Source of everything drawn; while it or its Construction is null, nothing is drawn.
        /// </summary>
        private Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstructionProperties constructionProps;

        /// <summary>
        /// Built once in the constructor and assigned to ContextMenu only while a casement item is
        /// the clicked item.
        /// </summary>
        private ContextMenu casementMenu;

        /// <summary>
        /// -1 means no casement is chosen, and OnEditBarsClick then does nothing.
        /// </summary>
        private int selectedCasementIndex = -1;

        public SketchConstruction()
        {
            this.InitializeComponent();
            this.casementMenu = new System.Windows.Forms.ContextMenu();
            this.casementMenu.MenuItems.Add(ResourceHelper.GetString("strEditBars"), new System.EventHandler(this.OnEditBarsClick));
        }

        protected override void OnItemClicked(SketchItem item)
        {
            base.OnItemClicked(item);
            // Only primitives tied to the control named "cboCasement" count; in BuildSketch those
            // are the filling polygons, added with control.cboCasement.
            if ((item.Control != null) && (item.Control.Name == "cboCasement"))
            {
                this.ContextMenu = this.casementMenu;
                this.selectedCasementIndex = item.ControlSelectedIndex;
            }
            else
            {
                // Any other click removes the menu and clears the index, so a casement chosen
                // earlier cannot be edited by mistake.
                this.ContextMenu = null;
                this.selectedCasementIndex = -1;
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstructionProperties ConstructionProps
        {
            get
            {
                return this.constructionProps;
            }
            set
            {
                // The value is stored even when null, but a rebuild runs only when a construction
                // is present, so setting null leaves the old primitives on screen.
                this.constructionProps = value;
                if (((this.constructionProps != null)) && ((this.constructionProps.Construction != null)))
                {
                    this.BuildSketch();
                }
            }
        }

        /// <summary>
        /// Setting a colour does not redraw; it is used the next time ConstructionProps is set.
        /// </summary>
        [Category("Sketch"), DefaultValue(typeof(Color), "Brown"), Browsable(true)]
        public Color ColorBar
        {
            get
            {
                return this.colorBar;
            }
            set
            {
                this.colorBar = value;
            }
        }

        [Browsable(true), DefaultValue(typeof(Color), "DimGray"), Category("Sketch")]
        public Color ColorFrame
        {
            get
            {
                return this.colorFrame;
            }
            set
            {
                this.colorFrame = value;
            }
        }

        [Category("Sketch"), Browsable(true), DefaultValue(typeof(Color), "LightSteelBlue")]
        public Color ColorCasement
        {
            get
            {
                return this.colorCasement;
            }
            set
            {
                this.colorCasement = value;
            }
        }

        [Category("Sketch"), DefaultValue(typeof(Color), "PowderBlue"), Browsable(true)]
        public Color ColorFilling
        {
            get
            {
                return this.colorFilling;
            }
            set
            {
                this.colorFilling = value;
            }
        }

        [Category("Sketch"), Browsable(true), DefaultValue(typeof(Color), "Black")]
        public Color ColorOutline
        {
            get
            {
                return this.colorOutline;
            }
            set
            {
                this.colorOutline = value;
            }
        }

        private void OnEditBarsClick(object sender, EventArgs e)
        {
            if ((this.selectedCasementIndex < 0))
            {
                return;
            }
            // The bar editor lives on the parent, so with any other parent the menu click is
            // ignored.
            ConstructionControl control = (this.Parent) as ConstructionControl;
            if ((control == null))
            {
                return;
            }
            control.EditBars(this.selectedCasementIndex);
        }

        /// <summary>
        /// Starts with a 200 by 240 client, virtual and scroll size, which holds until BuildSketch
        /// sets the world size.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 240);
            base.Size = new System.Drawing.Size(200, 240);
            base.VirtualSize = new System.Drawing.Size(200, 240);
            base.ResumeLayout(false);
        }

        private void BuildSketch()
        {
            // Clearing comes first, so every early return below leaves an empty sketch rather than
            // stale drawings.
            this.Clear(true);
            if ((((this.constructionProps == null)) || ((this.constructionProps.Construction == null))))
            {
                return;
            }
            // Only a construction not yet computed takes its width and height from the properties
            // before ComputeGeometry; one already computed keeps its own size.
            if ((!(this.constructionProps.Construction.IsComputed)))
            {
                this.constructionProps.Construction.Width = this.constructionProps.Width;
                this.constructionProps.Construction.Height = this.constructionProps.Height;
                this.constructionProps.Construction.ComputeGeometry();
            }
            // The parent supplies the combo boxes and element indices that primitives are tied to,
            // so without it nothing is added.
            ConstructionControl control = (this.Parent) as ConstructionControl;
            if ((control == null))
            {
                return;
            }
            try
            {
                // Adds a 10% margin and centres the view; for example bounds from (0,0) to
                // (1000,1200) give a world of 1100 by 1320 with its origin at (500,600).
                BBox2 bounds = this.GetSketchBounds();
                this.WorldWidth = (bounds.Width * 1.1);
                this.WorldHeight = (bounds.Height * 1.1);
                this.WorldOrigin = new Vector2((bounds.min.x + (0.5 * bounds.Width)), (bounds.min.y + (0.5 * bounds.Height)));
                Poly3List frameOutlines = ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)this.constructionProps.Construction.Frame).CreateSolidOutlines(PlaneType.XY);
                SketchPolygon framePolygon;
                SketchPolygon frameElementPolygon;
                if ((frameOutlines != null))
                {
                    foreach (Poly3 frameOutline in frameOutlines)
                    {
                        framePolygon = new SketchPolygon(this, frameOutline);
                        framePolygon.Filling.FillStyle = FillStyle.FillSolid;
                        framePolygon.Filling.FillColor = this.colorFrame;
                        framePolygon.LineProps.LineColor = this.colorOutline;
                        this.AddPrimitive(framePolygon);
                        // This loop sits inside the outline loop, so each frame element polygon is
                        // added once per frame outline, and none at all when frameOutlines is
                        // null.
                        foreach (Brivelin.CyAEC.Elements.OpeningConstruction.ElementBase frameElement in ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)this.constructionProps.Construction.Frame).Elements)
                        {
                            frameElementPolygon = new SketchPolygon(this, (frameElement.CreateOutlinePoly2(0.0)));
                            frameElementPolygon.Filling.FillStyle = FillStyle.FillSolid;
                            frameElementPolygon.Filling.FillColor = this.colorFrame;
                            frameElementPolygon.LineProps.LineColor = this.colorOutline;
                            // Tying the polygon to cboElements at the element's index lets a click
                            // on it select that element in the list.
                            this.AddPrimitive(frameElementPolygon, control.cboElements, control.GetElementIndex(frameElement));
                        }
                    }
                }
                int casementIndex;
                Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement;
                Poly3List casementOutlines;
                SketchPolygon casementPolygon;
                SketchPolygon casementElementPolygon;
                SketchPolygon fillingPolygon;
                SketchPolygon barPolygon;
                SketchLine barLine;
                Line2List typeSymbol;
                SketchLine symbolLine;
                // Null casements are skipped but the index still advances, so casementIndex always
                // matches the position in Casements, which the menu later passes to EditBars.
                for (casementIndex = 0; (casementIndex < this.constructionProps.Construction.Casements.Count); casementIndex = (casementIndex + 1))
                {
                    casement = this.constructionProps.Construction.Casements[casementIndex];
                    if ((casement != null))
                    {
                        // With CreateFrame false, no casement outline is drawn, yet the casement's
                        // elements below are still drawn.
                        if (casement.CreateFrame)
                        {
                            casementOutlines = ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)casement).CreateSolidOutlines(PlaneType.XY);
                            if ((casementOutlines != null))
                            {
                                foreach (Poly3 casementOutline in casementOutlines)
                                {
                                    casementPolygon = new SketchPolygon(this, casementOutline);
                                    casementPolygon.Filling.FillStyle = FillStyle.FillSolid;
                                    casementPolygon.Filling.FillColor = this.colorCasement;
                                    casementPolygon.LineProps.LineColor = this.colorOutline;
                                    this.AddPrimitive(casementPolygon);
                                }
                            }
                        }
                        foreach (Brivelin.CyAEC.Elements.OpeningConstruction.ElementBase casementElement in ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)casement).Elements)
                        {
                            casementElementPolygon = new SketchPolygon(this, (casementElement.CreateOutlinePoly2(0.0)));
                            casementElementPolygon.Filling.FillStyle = FillStyle.FillSolid;
                            casementElementPolygon.Filling.FillColor = this.colorCasement;
                            casementElementPolygon.LineProps.LineColor = this.colorOutline;
                            this.AddPrimitive(casementElementPolygon, control.cboElements, control.GetElementIndex(casementElement));
                        }
                        if ((casement.Filling != null))
                        {
                            // The filling shades diagonally from the sketch background to
                            // colorFilling and is the one casement primitive tied to cboCasement,
                            // which is what OnItemClicked looks for.
                            fillingPolygon = new SketchPolygon(this, casement.Filling.Shape.Contour);
                            fillingPolygon.Filling.FillStyle = FillStyle.FillGradient;
                            fillingPolygon.Filling.LinearGradientMode = LinearGradientMode.ForwardDiagonal;
                            fillingPolygon.Filling.FillColor = this.BackColor;
                            fillingPolygon.Filling.BackColor = this.colorFilling;
                            fillingPolygon.LineProps.LineColor = this.colorOutline;
                            this.AddPrimitive(fillingPolygon, control.cboCasement, casementIndex);
                            // Bars appear only when an arrangement exists and is computed: their
                            // contours are filled with no outline, and their edges are added as
                            // separate lines with default line settings.
                            if (((casement.Filling.BarArrangement != null)) && (casement.Filling.BarArrangement.IsComputed))
                            {
                                foreach (Poly2 barContour in casement.Filling.BarArrangement.BarContours)
                                {
                                    barPolygon = new SketchPolygon(this, barContour);
                                    barPolygon.Filling.FillStyle = FillStyle.FillSolid;
                                    barPolygon.Filling.FillColor = this.colorBar;
                                    barPolygon.LineProps.LineStyle = LineStyle.None;
                                    this.AddPrimitive(barPolygon);
                                }
                                foreach (Line2 barEdge in casement.Filling.BarArrangement.BarEdges)
                                {
                                    barLine = new SketchLine(this, barEdge);
                                    this.AddPrimitive(barLine);
                                }
                            }
                        }
                        // Type symbol lines are added without a combo link, so clicking them
                        // selects nothing.
                        typeSymbol = casement.CreateTypeSymbol();
                        if (((typeSymbol != null)) && ((typeSymbol.Count > 0)))
                        {
                            foreach (Line2 symbolEdge in typeSymbol)
                            {
                                symbolLine = new SketchLine(this, symbolEdge);
                                this.AddPrimitive(symbolLine);
                            }
                        }
                    }
                }
                int parameterIndex;
                Brivelin.CyAEC.Elements.OpeningConstruction.Parameter parameter;
                SketchMeasureLength measure;
                // Each non-null parameter becomes a length dimension over its base line, tied to
                // cboParameter at its list position.
                for (parameterIndex = 0; (parameterIndex < this.constructionProps.Construction.Parameters.Count); parameterIndex = (parameterIndex + 1))
                {
                    parameter = this.constructionProps.Construction.Parameters[parameterIndex];
                    if ((parameter != null))
                    {
                        measure = new SketchMeasureLength(this, (parameter.CreateBaseLine()), parameter.Distance);
                        this.AddPrimitive(measure, control.cboParameter, parameterIndex);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while drawing is only logged at debug level, and the primitives
                // added before the failure stay on screen.
                Logging.Log(this, "Redraw", e, LoggingType.Debug);
            }
        }

        /// <summary>
        /// Returns an empty box when there is nothing to draw. It repeats the compute step so it
        /// also works when called on its own. The box joins the frame shape's bounds with every
        /// parameter's bounds, so dimension lines outside the frame still fit in the view.
        /// </summary>
        private BBox2 GetSketchBounds()
        {
            if ((((this.constructionProps == null)) || ((this.constructionProps.Construction == null))))
            {
                return new BBox2();
            }
            if ((!(this.constructionProps.Construction.IsComputed)))
            {
                this.constructionProps.Construction.Width = this.constructionProps.Width;
                this.constructionProps.Construction.Height = this.constructionProps.Height;
                this.constructionProps.Construction.ComputeGeometry();
            }
            BBox2 bounds = ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)this.constructionProps.Construction.Frame).Shape.GetBBox();
            foreach (Brivelin.CyAEC.Elements.OpeningConstruction.Parameter parameter in this.constructionProps.Construction.Parameters)
            {
                bounds.AddBounds(parameter.GetBBox());
            }
            return bounds;
        }
    }
}
