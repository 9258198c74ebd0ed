/*
 * A dialog that lets the user pick sections of a roof and copy one section's shape onto the
 * others, working on the roof object returned by CloneWithChildren. The constructor seeds the
 * selection with one section, then BuildSurfaces turns the clone into polygons in mSurfaces and
 * DrawSurfaces fits the sketch to them and colors each by its place in mSections. Clicks on the
 * sketch go through FindSurfaceAt to add or remove sections, and the button copies the first
 * section's data onto the rest and rebuilds. Callers then read RoofBuffer or TheChangedRoof,
 * IsRoofChanged and GetSectionIndexList.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using Infragistics.Win.Misc;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
    public class RoofsideCopyDlg : CyDialog
    {
        /// <summary>
        /// Polygons shown in the sketch and hit-tested by FindSurfaceAt; each BuildSurfaces run
        /// replaces the list.
        /// </summary>
        protected Poly3List mSurfaces = new Poly3List();
        public bool mSaveShowSchematically;

        /// <summary>
        /// The cloned roof; rebuilds, section lookups and both roof properties all use this object.
        /// </summary>
        private BaseRoofShape mRoofBuffer;
        /// <summary>
        /// Ordered selection: entry 0 is the copy source set by the constructor and clicks never
        /// remove it; later entries are the copy targets.
        /// </summary>
        private BaseObjectCollList mSections;
        /// <summary>
        /// Set by the first button press and never reset here.
        /// </summary>
        private bool mRoofChanged;
        private SketchDynamic sketchDynamic;
        private UltraButton btnChangeRoofside;
        private Container components;

        /// <summary>
        /// Konstruktor der Klasse RoofsideCopyDlg.
        /// Er legt eine Kopie des Dachobjektes an und fügt den angezeigten Schnitt der Liste von Schnitten hinzu.
        /// </summary>
        /// <param name="secIndex">Der Index, des in der Dialogmaske angezeigten Schnittes.</param>
        /// <param name="roof">Das Dachobjekt, dessen Kopie in der Dialogmaske bearbeitet wird.</param>
        public RoofsideCopyDlg(int secIndex, BaseRoofShape roof)
        {
            InitializeComponent();
            base.Text = (ResourceHelper.GetString("RoofsideCopyDlg"));
            // The clone, not the roof passed in, is what every later step reads and changes.
            mRoofBuffer = ((AECElement)roof).CloneWithChildren(null, true, null, true) as BaseRoofShape;
            BaseObjectCollList list = ((AECElement)mRoofBuffer).FindChildren(typeof(BaseRoofSection), false);
            mSections = new BaseObjectCollList();
            // secIndex must be a valid index into this child list; that section becomes entry 0,
            // the source.
            mSections.Add(list[secIndex]);
            // If building fails, nothing is drawn and the sketch stays empty.
            if (BuildSurfaces())
            {
                DrawSurfaces();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and texts come from the form's resources; the mouse and click handlers are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofsideCopyDlg));
            sketchDynamic = new SketchDynamic();
            btnChangeRoofside = new Infragistics.Win.Misc.UltraButton();
            SuspendLayout();
            resources.ApplyResources(sketchDynamic, "sketchDynamic");
            sketchDynamic.BackColor = System.Drawing.Color.White;
            sketchDynamic.DecimalPlaces = 0;
            sketchDynamic.Name = "sketchDynamic";
            sketchDynamic.VirtualSize = new System.Drawing.Size(680, 432);
            sketchDynamic.WorldHeight = 1D;
            sketchDynamic.WorldOrigin = null;
            sketchDynamic.WorldWidth = 1D;
            sketchDynamic.MouseDown += new System.Windows.Forms.MouseEventHandler(sketchDynamic_MouseDown);
            btnChangeRoofside.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            resources.ApplyResources(btnChangeRoofside, "btnChangeRoofside");
            btnChangeRoofside.Name = "btnChangeRoofside";
            btnChangeRoofside.Click += new System.EventHandler(btnChangeRoofside_Click);
            resources.ApplyResources(this, "$this");
            Controls.Add(btnChangeRoofside);
            Controls.Add(sketchDynamic);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Name = "RoofsideCopyDlg";
            Controls.SetChildIndex(sketchDynamic, 0);
            Controls.SetChildIndex(btnChangeRoofside, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Diese interne Methode ermittelt den Index des in der Sektionenliste der Dachschräge
        /// gesuchten Schnittes, wenn dieser in der Liste enthalten ist. Wenn nicht liefert die
        /// Methode den Wert -1 zurück.
        /// </summary>
        /// <param name="sec">Der gesuchte Schnitt.</param>
        /// <returns>Der Index des in der Sektionenliste der Dachschräge gesuchten Schnittes, wenn dieser in der Liste enthalten ist.
        /// Wenn nicht liefert die Methode den Wert -1 zurück.</returns>
        private int GetSectionIndex(Section sec)
        {
            // Compares each selected section's SectionProperties.Data with sec, so the result is a
            // position in mSections: 0 means the source, above 0 a target, -1 not selected.
            int index = 0;
            foreach (IBaseObject item in mSections)
            {
                BaseRoofSection section = (BaseRoofSection)item;
                if (((object)section.SectionProperties.Data).Equals(sec))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Erstellt der Liste mit den Dachflächenobjecten (.mSurfaces).
        /// </summary>
        /// <returns>Liefert true, wenn die Erstellung der Dachflächenobjecte erfolgreich war.
        /// Andernfalls liefert die Methode false.</returns>
        private bool BuildSurfaces()
        {
            bool showSchematically;
            try
            {
                if (mRoofBuffer == null)
                {
                    return false;
                }
                // The flag is saved, forced to true for the rebuild and restored, so the polygons
                // are built schematically while the roof keeps its own setting.
                showSchematically = ((AECRoofElement)mRoofBuffer).RoofProps.ShowSchematically;
                ((AECRoofElement)mRoofBuffer).RoofProps.ShowSchematically = true;
                ((AECRoofElement)mRoofBuffer).RebuildSurfaces(false);
                ((AECRoofElement)mRoofBuffer).RoofProps.ShowSchematically = showSchematically;
                // Replaces the list wholesale; marker polygons for some sections are appended
                // below.
                mSurfaces = ((AECRoofElement)mRoofBuffer).Roof.GetRoofPolygons();
                foreach (CyRoofSection sec in ((AECRoofElement)mRoofBuffer).Roof.Sections)
                {
                    // Counts creases that are not verges; items that are not CyRoofCrease are
                    // still counted. Example: 3 creases, all verges, gives 0.
                    int creaseCount = sec.RoofCreases.Count;
                    foreach (object item in sec.RoofCreases)
                    {
                        CyRoofCrease crease = item as CyRoofCrease;
                        if ((crease != null) && crease.IsVerge)
                        {
                            creaseCount--;
                        }
                    }
                    // A section with no non-verge crease gets an extra marker polygon with a
                    // tooltip so it can still be picked and colored.
                    if (creaseCount <= 0)
                    {
                        CyRoofSurface gableSurface = new CyRoofSurface();
                        Line2 line = new Line2(sec.BaseLine);
                        // The base line is offset by 0.7, and the matrix maps local x along p1 to
                        // p2, so the marker is laid out in that line's frame with all points at
                        // local z 100.
                        line = line.CreateParallel(0.7);
                        Vector2 p1 = line.p1;
                        Vector2 p2 = line.p2;
                        double distanceTo = p1.GetDistanceTo(p2);
                        Matrix34 matrix = Matrix34.FromTwoPoints(new Vector3(p1), new Vector3(p2));
                        double height = 100.0;
                        // A line of length 2.0 gives an eight-point outline with x values 0, 0.3,
                        // 0.6, 1.4, 1.7 and 2.0; shorter lines get a five-point shape 0.6 wide
                        // centred on the midpoint, e.g. length 0.4 spans x -0.1 to 0.5.
                        if (distanceTo >= 0.6)
                        {
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(0.3, 0.0, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(0.0, -0.5, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(0.0, -0.7, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(distanceTo, -0.7, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(distanceTo, -0.5, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(distanceTo - 0.3, 0.0, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(distanceTo - 0.6, -0.5, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(0.6, -0.5, height)));
                        }
                        else
                        {
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3(distanceTo / 2.0, 0.0, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3((distanceTo / 2.0) - 0.3, -0.5, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3((distanceTo / 2.0) - 0.3, -0.7, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3((distanceTo / 2.0) + 0.3, -0.7, height)));
                            gableSurface.Points.Add(matrix.MultPoint(new Vector3((distanceTo / 2.0) + 0.3, -0.5, height)));
                        }
                        // The first crease links the marker back to its section, which
                        // DrawSurfaces and the click handler follow through CreaseDataReference.
                        gableSurface.Crease = sec.RoofCreases[0] as CyRoofCrease;
                        gableSurface.Tag = ResourceHelper.GetString("strRoofSideCopyGableToolTip");
                        mSurfaces.Add(gableSurface);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                // Any failure is logged and reported as false, so callers skip drawing.
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        private void DrawSurfaces()
        {
            sketchDynamic.BaseSketch = null;
            sketchDynamic.Clear(false);
            // Seeds are extreme values so the first point sets both corners of the bounding box.
            Vector2 min = new Vector2(1E+99, 1E+99);
            Vector2 max = new Vector2(-1E+99, -1E+99);
            foreach (CyRoofSurface surface in mSurfaces)
            {
                foreach (Vector3 point in surface.Points)
                {
                    min.x = Util.Min(min.x, point.x);
                    min.y = Util.Min(min.y, point.y);
                    max.x = Util.Max(max.x, point.x);
                    max.y = Util.Max(max.y, point.y);
                }
            }
            // The view is centred on the box with a 10% margin: x from 0 to 10 gives origin 5 and
            // width 11.
            double x = (min.x + max.x) * 0.5;
            double y = (min.y + max.y) * 0.5;
            sketchDynamic.WorldOrigin = new Vector2(x, y);
            sketchDynamic.WorldWidth = (max.x - min.x) * 1.1;
            sketchDynamic.WorldHeight = (max.y - min.y) * 1.1;
            foreach (CyRoofSurface surface2 in mSurfaces)
            {
                SketchPolygon sketch = new SketchPolygon(sketchDynamic, surface2);
                // In the shown code only marker polygons carry a string tag.
                if (surface2.Tag is string)
                {
                    sketch.ToolTipText = surface2.Tag as string;
                }
                try
                {
                    // Grey marks unselected sections, firebrick the source (index 0) and lime
                    // green the targets. If resolving the crease fails, the error is logged and
                    // that polygon is never added to the sketch.
                    RoofCrease creaseDataReference = surface2.Crease.CreaseDataReference as RoofCrease;
                    int index = GetSectionIndex(creaseDataReference.ParentSection as Section);
                    if (index < 0)
                    {
                        sketchDynamic.AddPrimitive(sketch);
                        sketch.Filling.FillColor = Color.LightGray;
                        sketch.Filling.BackColor = Color.LightGray;
                    }
                    else if (index == 0)
                    {
                        sketchDynamic.AddPrimitive(sketch);
                        sketch.Filling.FillColor = Color.Firebrick;
                        sketch.Filling.BackColor = Color.Firebrick;
                    }
                    else
                    {
                        sketchDynamic.AddPrimitive(sketch);
                        sketch.Filling.FillColor = Color.LimeGreen;
                        sketch.Filling.BackColor = Color.LimeGreen;
                    }
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                }
            }
        }

        /// <summary>
        /// Ermittelt die Dachfläche, die ein vom übergebenen Punkt aus in Richtung (0, 0, -1) gesendeter Strahl zuerst trifft.
        /// </summary>
        /// <param name="point">Eintrittspunkt für die Richtung (0, 0, -1).</param>
        /// <returns>Die vom Strahl zuerst getroffene Dachfläche.
        /// Für den Fall, dass der Strahl nicht auf Dachflächen trifft liefert die Funktion null.</returns>
        private CyRoofSurface FindSurfaceAt(Vector3 point)
        {
            // Casts a ray straight down from point, intersects it with each surface's plane and
            // keeps surfaces whose XY outline contains the hit point.
            Vector3 dir = new Vector3(0.0, 0.0, -1.0);
            RayXYZ rxyz = new RayXYZ(false, point, dir);
            DoubleCollection values = new DoubleCollection();
            Poly3List list = new Poly3List();
            foreach (CyRoofSurface surface2 in mSurfaces)
            {
                PlanePN planePn = new PlanePN(surface2.Points[0], surface2.GetPolygonPlane().Normal);
                double lambdaInterSection = rxyz.GetLambdaInterSection(planePn);
                // A lambda of 1E+100 or more is treated as no intersection with that plane.
                if (lambdaInterSection < 1E+100)
                {
                    Vector3 hitPoint = rxyz.Org + (rxyz.Dir * lambdaInterSection);
                    Poly2 poly = new Poly2();
                    foreach (Vector3 outlinePoint in surface2.Points)
                    {
                        poly.Points.Add(new Vector2(outlinePoint.x, outlinePoint.y));
                    }
                    if (poly.IsPointInside(new Vector2(hitPoint.x, hitPoint.y), true, false) && (surface2 != null))
                    {
                        values.Add(lambdaInterSection);
                        list.Add(surface2);
                    }
                }
            }
            // With several hits the smallest lambda wins, i.e. the surface met first: lambdas 3.0
            // and 1.5 pick the second.
            if (list.Count == 1)
            {
                return list[0] as CyRoofSurface;
            }
            if (list.Count > 1)
            {
                CyRoofSurface surface3 = null;
                double minLambda = 1E+100;
                for (int i = 0; i < list.Count; i++)
                {
                    if (values[i].Value < minLambda)
                    {
                        minLambda = values[i].Value;
                        surface3 = list[i] as CyRoofSurface;
                    }
                }
                return surface3;
            }
            return null;
        }

        /// <summary>
        /// Get-Methode für den aktuellen Zustand der Schnitte.
        /// </summary>
        /// <returns>Der aktuelle Zustandsarray der Schnitte.</returns>
        public int[] GetSectionIndexList()
        {
            try
            {
                // Entry 0 is skipped; each target is reported as its index among the clone's roof
                // sections, in selection order. Example: selection [s2, s5, s0] gives [5, 0]. Any
                // exception, including an empty selection making the length -1, returns null.
                int[] numArray = new int[mSections.Count - 1];
                BaseObjectCollList list = ((AECElement)mRoofBuffer).FindChildren(typeof(BaseRoofSection), false);
                for (int i = 0; i < numArray.Length; i++)
                {
                    numArray[i] = list.IndexOf(mSections[i + 1]);
                }
                return numArray;
            }
            catch
            {
                return null;
            }
        }

        public bool IsRoofChanged()
        {
            return mRoofChanged;
        }

        private void btnChangeRoofside_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before copying, so IsRoofChanged is true even if the copy below fails.
                mRoofChanged = true;
                Section sec = null;
                BaseRoofSection section = mSections[0] as BaseRoofSection;
                // Fills sec from the source section, then reshapes every target with it; the
                // geometry changes, so surfaces are rebuilt before redrawing.
                section.CreateAndFillSectionData(ref sec);
                for (int i = 1; i < mSections.Count; i++)
                {
                    ((BaseRoofSection)mSections[i]).ChangeSectionShapeStructure(sec);
                }
                if (BuildSurfaces())
                {
                    DrawSurfaces();
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        private void sketchDynamic_MouseDown(object sender, MouseEventArgs e)
        {
            // Converts the pixel position to view coordinates; the ray then starts at z 0.
            Vector2 pickPoint = sketchDynamic.BaseSketch.Transformation.DCtoViewManC(new Point(e.X, e.Y));
            if (pickPoint != null)
            {
                CyRoofSurface surface = FindSurfaceAt(new Vector3(pickPoint, 0.0));
                if (surface != null)
                {
                    try
                    {
                        RoofCrease creaseDataReference = surface.Crease.CreaseDataReference as RoofCrease;
                        Section sec = creaseDataReference.ParentSection as Section;
                        // Sections belonging to dormers cannot be selected.
                        if (sec.ParentObject is BaseDormer)
                        {
                            return;
                        }
                        // Toggles selection: an unselected section is added as a target, a target
                        // is removed, and clicking the source does nothing. The section is looked
                        // up in the clone by reference, and only a redraw is needed since geometry
                        // is unchanged.
                        int index = GetSectionIndex(sec);
                        if (index < 0)
                        {
                            BaseRoofSection section = mRoofBuffer.FindRoofSection(sec.BaseObjectReference);
                            if (section == null)
                            {
                                // These exceptions are caught below and only logged.
                                throw new Exception("RscDlg-Error01");
                            }
                            mSections.Add(section);
                            DrawSurfaces();
                        }
                        else if (index > 0)
                        {
                            BaseRoofSection section2 = mRoofBuffer.FindRoofSection(sec.BaseObjectReference);
                            if (section2 == null)
                            {
                                throw new Exception("RscDlg-Error02");
                            }
                            mSections.Remove(section2);
                            DrawSurfaces();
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
        /// Returns the same object as TheChangedRoof.
        /// </summary>
        public BaseRoofShape RoofBuffer
        {
            get
            {
                return mRoofBuffer;
            }
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // The inherited updatingDialogData flag blocks re-entrant calls.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }
            updatingDialogData = true;
            // No data is transferred; the argument only selects between shown and canceled.
            UpdateDialogDataResult result = updateDialogData ? UpdateDialogDataResult.ThisDialogIsShown : UpdateDialogDataResult.WasCanceled;
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Get-Methode für das geänterte Dachobjekt, wenn der Benutzer einen Schnitt über diese Maske ausgewählt hat.
        /// </summary>
        public BaseRoofShape TheChangedRoof
        {
            get
            {
                return mRoofBuffer;
            }
        }
    }
}
