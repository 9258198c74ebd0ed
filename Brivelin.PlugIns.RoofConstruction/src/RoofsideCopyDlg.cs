/*
 * A dialog that picks the roof sections to be changed to match one source section. It works on a
 * separate roof built from a clone of the given style, drawn schematically without cladding
 * details or roof structure. The section list holds the source at index 0, and clicking a drawn
 * surface adds or removes that surface's section as a target. The change button applies the source
 * to every target, rebuilds the surfaces and redraws them. Afterwards the caller reads
 * IsRoofChanged, GetSectionIndexList and mSaveShowSchematically.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Sketches;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.PrilaZo;

    public class RoofsideCopyDlg : CyDialog
    {
        /// <summary>
        /// The roof built from the cloned style; section changes made in the dialog are applied to
        /// it.
        /// </summary>
        private AECRoofElement mRoof;
        private RoofStyleBaseProperties mTheRoofStyle;
        /// <summary>
        /// The surfaces that are drawn and hit-tested; each successful InitSurfaces replaces the
        /// list.
        /// </summary>
        protected Poly3List mSurfaces = new Poly3List();
        /// <summary>
        /// Index 0 is the source section, and later entries are the targets in click order. The
        /// mouse handler adds a section only when it is absent, so it holds no duplicates.
        /// </summary>
        private RoofSectionList mSections;
        /// <summary>
        /// The ShowSchematically value of the passed style, kept here because the copy is forced to
        /// schematic display.
        /// </summary>
        public bool mSaveShowSchematically;
        /// <summary>
        /// Set by the change button and reported by IsRoofChanged.
        /// </summary>
        private bool mChanged;
        private SketchDynamic sketchDynamic;
        private UltraButton btnChangeRoofside;
        private System.ComponentModel.Container components;

        public RoofsideCopyDlg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// If roofStyle.Parent is not an AECRoofElement, mRoof and mSections stay null and the
        /// sketch is not set up.
        /// </summary>
        public RoofsideCopyDlg(int curSectionIndex, RoofStyleBaseProperties roofStyle) : this()
        {
            this.Text = ResourceHelper.GetString("RoofsideCopyDlg");
            AECRoofElement element = roofStyle.Parent as AECRoofElement;
            if (element != null)
            {
                this.mRoof = element.NewRoof((RoofStyleBaseProperties) (roofStyle.Clone() as RoofStyleProperties), false);
                this.mSaveShowSchematically = roofStyle.ShowSchematically;
                this.mRoof.RoofProps.ShowSchematically = true;
                this.mRoof.WithCladdingDetails = false;
                this.mRoof.WithRoofStructure = false;
                this.mRoof.RebuildSurfaces(false);
                this.mTheRoofStyle = this.mRoof.RoofProps;
                this.mSections = new RoofSectionList();
                // curSectionIndex must be a valid index into the copy's RoofSections, because that
                // section becomes the source.
                this.mSections.Add(this.mRoof.RoofProps.RoofSections[curSectionIndex]);
                // The sketch is only filled when the surfaces could be computed.
                if (this.InitSurfaces())
                {
                    this.InitSketchDynamic();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(RoofsideCopyDlg));
            this.sketchDynamic = new SketchDynamic();
            this.btnChangeRoofside = new UltraButton();
            base.SuspendLayout();
            manager.ApplyResources(this.sketchDynamic, "sketchDynamic");
            this.sketchDynamic.BackColor = Color.White;
            this.sketchDynamic.DecimalPlaces = 0;
            this.sketchDynamic.Name = "sketchDynamic";
            this.sketchDynamic.VirtualSize = new Size(680, 0x1b0);
            this.sketchDynamic.WorldHeight = 1.0;
            this.sketchDynamic.WorldOrigin = null;
            this.sketchDynamic.WorldWidth = 1.0;
            this.sketchDynamic.MouseDown += new MouseEventHandler(this.sketchDynamic_MouseDown);
            this.btnChangeRoofside.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            manager.ApplyResources(this.btnChangeRoofside, "btnChangeRoofside");
            this.btnChangeRoofside.Name = "btnChangeRoofside";
            this.btnChangeRoofside.Click += new EventHandler(this.btnChangeRoofside_Click);
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.btnChangeRoofside);
            base.Controls.Add(this.sketchDynamic);
            base.FormBorderStyle = FormBorderStyle.Sizable;
            base.Name = "RoofsideCopyDlg";
            base.Controls.SetChildIndex(this.sketchDynamic, 0);
            base.Controls.SetChildIndex(this.btnChangeRoofside, 0);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// A linear search by Equals that returns the position, or -1 if the section is absent.
        /// Position 0 means the source section.
        /// </summary>
        private int IndexOf(RoofSection allSection)
        {
            int index = 0;
            foreach (RoofSection section in this.mSections)
            {
                if (section.Equals(allSection))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// On an exception, logs the stack trace and returns false, and mSurfaces keeps its
        /// previous list.
        /// </summary>
        private bool InitSurfaces()
        {
            try
            {
                this.mSurfaces = this.mTheRoofStyle.GetSurfaces();
                return true;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Clears the sketch, fits the view to the XY bounding box of all surface points plus a 10%
        /// margin, and adds one coloured polygon per surface.
        /// </summary>
        private void InitSketchDynamic()
        {
            this.sketchDynamic.BaseSketch = null;
            this.sketchDynamic.Clear(false);
            // Large sentinels so that the first point sets both corners.
            Vector2 minPoint = new Vector2(1E+99, 1E+99);
            Vector2 maxPoint = new Vector2(-1E+99, -1E+99);
            foreach (CyRoofSurface surface in this.mSurfaces)
            {
                foreach (Vector3 surfacePoint in surface.Points)
                {
                    minPoint.x = Util.Min(minPoint.x, surfacePoint.x);
                    minPoint.y = Util.Min(minPoint.y, surfacePoint.y);
                    maxPoint.x = Util.Max(maxPoint.x, surfacePoint.x);
                    maxPoint.y = Util.Max(maxPoint.y, surfacePoint.y);
                }
            }
            // For example, x from 0 to 10 gives an origin x of 5 and a world width of 11.
            double x = (minPoint.x + maxPoint.x) * 0.5;
            double y = (minPoint.y + maxPoint.y) * 0.5;
            double worldWidth = 1.1 * (maxPoint.x - minPoint.x);
            double worldHeight = 1.1 * (maxPoint.y - minPoint.y);
            Vector2 centerPoint = new Vector2(x, y);
            this.sketchDynamic.WorldOrigin = centerPoint;
            this.sketchDynamic.WorldWidth = worldWidth;
            this.sketchDynamic.WorldHeight = worldHeight;
            foreach (Poly3 poly in this.mSurfaces)
            {
                CyRoofSurface surface2 = (CyRoofSurface) poly;
                SketchPolygon base2 = new SketchPolygon(this.sketchDynamic, surface2);
                try
                {
                    // A surface whose crease reference is not a RoofCrease makes ParentSection
                    // throw. The exception is caught and logged, and that surface is not added to
                    // the sketch.
                    RoofCrease creaseDataReference = surface2.Crease.CreaseDataReference as RoofCrease;
                    int index = this.IndexOf(creaseDataReference.ParentSection);
                    // Grey marks a section not in the list, red the source at index 0, and green a
                    // selected target.
                    if (index < 0)
                    {
                        this.sketchDynamic.AddPrimitive(base2);
                        base2.Filling.FillColor = Color.LightGray;
                        base2.Filling.BackColor = Color.LightGray;
                    }
                    else if (index == 0)
                    {
                        this.sketchDynamic.AddPrimitive(base2);
                        base2.Filling.FillColor = Color.Red;
                        base2.Filling.BackColor = Color.Red;
                    }
                    else
                    {
                        this.sketchDynamic.AddPrimitive(base2);
                        base2.Filling.FillColor = Color.Green;
                        base2.Filling.BackColor = Color.Green;
                    }
                    continue;
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                    continue;
                }
            }
        }

        /// <summary>
        /// Casts a ray in the -z direction from the click point and intersects it with each surface
        /// plane. It keeps the hits whose XY position lies inside the surface outline, and returns
        /// the surface with the smallest lambda, or null if none is hit.
        /// </summary>
        private CyRoofSurface SelectRoofSurface(Vector3 clickPoint)
        {
            Vector3 dir = new Vector3(0.0, 0.0, -1.0);
            RayXYZ ray = new RayXYZ(false, clickPoint, dir);
            DoubleCollection hitLambdas = new DoubleCollection();
            Poly3List hitSurfaces = new Poly3List();
            foreach (Poly3 poly in this.mSurfaces)
            {
                CyRoofSurface surface = (CyRoofSurface) poly;
                PlanePN apn = new PlanePN(surface.Points[0], surface.GetPolygonPlane().Normal);
                double lambdaInterSection = ray.GetLambdaInterSection(apn);
                // A lambda of 1E+100 or more is treated as no intersection.
                if (lambdaInterSection >= 1E+100)
                {
                    continue;
                }
                Vector3 hitPoint = ray.Org + (ray.Dir * lambdaInterSection);
                Poly2 outline = new Poly2();
                // The ray is vertical, so testing the hit point against the outline projected onto
                // XY is enough.
                foreach (Vector3 surfacePoint in surface.Points)
                {
                    outline.Points.Add(new Vector2(surfacePoint.x, surfacePoint.y));
                }
                if (!outline.IsPointInside(new Vector2(hitPoint.x, hitPoint.y), true, false))
                {
                    continue;
                }
                hitLambdas.Add(lambdaInterSection);
                hitSurfaces.Add(surface);
            }
            // A single hit is returned directly. With several hits, the smallest lambda wins.
            if (hitSurfaces.Count == 1)
            {
                return (hitSurfaces[0] as CyRoofSurface);
            }
            // Reached only with no hits.
            if (hitSurfaces.Count <= 1)
            {
                return null;
            }
            CyRoofSurface returnValue = null;
            double nearestLambda = 1E+100;
            for (int i = 0; i < hitSurfaces.Count; i++)
            {
                if (hitLambdas[i].Value < nearestLambda)
                {
                    nearestLambda = hitLambdas[i].Value;
                    returnValue = hitSurfaces[i] as CyRoofSurface;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns, in click order, the positions of the target sections (mSections from index 1)
        /// in the copy's RoofSections. For example, a list of S3, S1 and S5 gives 1 and 5. It
        /// returns null if anything throws, as with a null mSections or an empty list whose array
        /// length would be -1.
        /// </summary>
        public int[] GetSectionIndexList()
        {
            try
            {
                int[] sectionIndices = new int[this.mSections.Count - 1];
                for (int i = 0; i < sectionIndices.Length; i++)
                {
                    sectionIndices[i] = this.mRoof.RoofProps.RoofSections.IndexOf(this.mSections[i + 1]);
                }
                return sectionIndices;
            }
            catch
            {
                return null;
            }
        }

        public bool IsRoofChanged()
        {
            return this.mChanged;
        }

        private void sketchDynamic_MouseDown(object sender, MouseEventArgs e)
        {
            // Converts the click from pixels into sketch coordinates; nothing happens if the
            // result is null.
            Vector2 biP = this.sketchDynamic.BaseSketch.Transformation.DCtoViewManC(new Point(e.X, e.Y));
            if (biP != null)
            {
                CyRoofSurface surface = this.SelectRoofSurface(new Vector3(biP, 0.0));
                if (surface != null)
                {
                    try
                    {
                        RoofCrease creaseDataReference = surface.Crease.CreaseDataReference as RoofCrease;
                        RoofSection item = creaseDataReference.ParentSection;
                        // Index 0 is ignored, so the source cannot be deselected. Clicking an
                        // absent section adds it, and clicking a target again removes it.
                        int index = this.IndexOf(item);
                        if (index < 0)
                        {
                            this.mSections.Add(item);
                            this.InitSketchDynamic();
                        }
                        else if (index > 0)
                        {
                            this.mSections.Remove(item);
                            this.InitSketchDynamic();
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Log(this, exception.StackTrace, LoggingType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Sets mChanged before the loop, so it is true even if a later call throws.
        /// ChangeRoofSection is called for each target with the source, then the roof is rebuilt
        /// and redrawn once.
        /// </summary>
        private void btnChangeRoofside_Click(object sender, EventArgs e)
        {
            try
            {
                this.mChanged = true;
                for (int i = 1; i < this.mSections.Count; i++)
                {
                    this.mRoof.ChangeRoofSection(this.mSections[i], this.mSections[0]);
                }
                this.mRoof.RebuildSurfaces(false);
                if (this.InitSurfaces())
                {
                    this.InitSketchDynamic();
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// The updatingDialogData flag guards against re-entry. True maps to RefreshGuiData and
        /// false to DataChanged, and no data is moved either way.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.NoChange;
            }
            UpdateDialogDataResult result;
            this.updatingDialogData = true;
            if (updateDialogData)
            {
                result = UpdateDialogDataResult.RefreshGuiData;
            }
            else
            {
                result = UpdateDialogDataResult.DataChanged;
            }
            this.updatingDialogData = false;
            return result;
        }
    }
}
