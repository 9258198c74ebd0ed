/*
 * Forms the shared base of roof cladding sheets: each sheet is built as a beam solid and then cut
 * to its cladding area and around roof windows and chimneys. ConstructSolidGeometry resets the
 * clipped flag, builds the solids through the base beam, clips them with ClipSolids and, only when
 * clipping took place, gathers upward faces into topFaces, which Insert2DRep draws in a top view.
 * The same rebuild runs after deserialization for sheets that were placed automatically and not
 * edited geometrically. Cross-section size and texture come from the beam properties, and
 * DimClippingPolys is empty for sheet types to override with dimension lines.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyNcStruct;

using Brivelin.CyGUI.Drawing;

using Brivelin.CyVisu.Public;

using Brivelin.CySolid;
using Brivelin.CySolid.Collections;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
    /// <summary>
    /// Summary description for SheetBaseElement.
    /// </summary>
    [Serializable()]
    public abstract partial class SheetBaseElement : BaseNcBeam
    {
        //Metalldach.20110507.begin
        protected Poly3ExList topFaces;
        //Metalldach.20110507.end
        //Metalldach.20110516.begin
        protected bool isClipped = false;
        /// <summary>
        /// Set by ClipSolids once a sheet qualifies for clipping and reset at the start of each
        /// ConstructSolidGeometry, so it reflects the latest build.
        /// </summary>
        internal bool IsClipped { get { return isClipped; } }
        //Metalldach.20110516.end
        //Construction
        //============
        public SheetBaseElement(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties, true)
        {
            // Runs the full build for a newly created sheet, including clipping and top-face
            // collection.
            ConstructSolidGeometry();
        }

        public SheetBaseElement(Document doc, Matrix34 globalMatrix, double axisLen, BaseNcBeamProperties properties, Poly2 polyCrossSection)
            : base(doc, properties, false)
        {
            // The axis polyline has two points, the global images of local x 0 and x axisLen; for
            // axisLen 4.0 these are the matrix origin and the point 4.0 along its x axis. The beam
            // node is then created in a new NcTree with this axis and the given cross section.
            Vector3List polyLine = new Vector3List();
            polyLine.Add(globalMatrix.MultPointX(0.0));
            polyLine.Add(globalMatrix.MultPointX(axisLen));

            //Name has to be set before creating the NcTree.
            BeamProperties.Name = ResourceHelper.GetString("strBeam");
            NcTree roofTree = new NcTree();
            Bough = roofTree.Root.CreateBeamNode(true, properties.Name, globalMatrix, axisLen, polyLine, polyCrossSection, 1);
        }

        public SheetBaseElement(SheetBaseElement src)
            : base(src)
        {
        }

        public override Boolean IsMutableBy(Modifications modification)
        {
            //Dont scale and dont scale the crosssection
            return false;
        }

        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();

            // Only sheets placed automatically on the roof and not changed by hand in their
            // geometry are rebuilt, which re-runs clipping and top-face collection; ClipSolids
            // uses the same condition.
            if (IsManuel(ComponentManuelFlags.roofAutoPlaced) &&
                !IsManuel(ComponentManuelFlags.geometrical))
            {
                ConstructSolidGeometry();
            }
        }
        //Metalldach.20110525.begin
        internal virtual void ClipSolids()
        {
            try
            {
                if (IsManuel(ComponentManuelFlags.roofAutoPlaced) &&
                    !IsManuel(ComponentManuelFlags.geometrical))
                {
                    // Without a cladding area parent or its DiffSolid the sheet is not cut, and
                    // isClipped stays false.
                    SheetCladdingAreaElement sceElement = FindParent(typeof(SheetCladdingAreaElement)) as SheetCladdingAreaElement;
                    if (sceElement != null && sceElement.DiffSolid != null)
                    {
                        // The flag is set before the Boolean operations, so a sheet still counts
                        // as clipped, and gets its top faces collected, even if a later step
                        // throws into the outer catch.
                        isClipped = true;
                        // Each beam solid is intersected with its own clone of the area solid,
                        // keeping only the part inside the cladding area.
                        foreach (Solid beamSolid in solids) beamSolid.Intersection(sceElement.DiffSolid.Clone() as Solid);
                        BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                        //Metalldach.20110527.begin
                        if (crease != null)
                        {
                            FenviVan.MelvaTix.IxreTia.Crease creaseData = crease.CreaseProperties.Data;
                            if (creaseData.RoofWindowList != null)
                            {
                                foreach (Brivelin.CyAEC.Elements.BaseRoofWindow fw in creaseData.RoofWindowList)
                                {
                                    if (fw != null)
                                    {
                                        // A window whose opening solid is missing is asked to
                                        // rebuild its geometry first; if it still has none, it is
                                        // skipped.
                                        if (fw.OpeningSolid == null) fw.OnReconstructSolidGeometry();
                                        if (fw.OpeningSolid != null)
                                        {
                                            Solid fwSolid = fw.OpeningSolid.Clone() as Solid;
                                            if (fwSolid != null)
                                            {
                                                // The opening clone is shifted by minus the crease
                                                // level Z, subtracted from every beam solid, and
                                                // then disposed.
                                                fwSolid.Translate(0.0, 0.0, -creaseData.GetLevelZ());
                                                foreach (Solid beamSolid in solids) beamSolid.Difference(fwSolid);
                                                fwSolid.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                            // Chimney cutting has its own try, so a failure there leaves the area
                            // and window cuts in place.
                            try
                            {
                                if (crease.ParentSectionElement.Faces.Count > 0)
                                {
                                    foreach (Brivelin.CyMath.Geo3D.Poly3 face in crease.ParentSectionElement.Faces)
                                    {
                                        Brivelin.CyRoof.CyRoofSurface roofSurface = face as Brivelin.CyRoof.CyRoofSurface;
                                        //Metalldach.20110604.begin
                                        if (roofSurface != null)
                                        {
                                            // Only roof surfaces whose Tag is a
                                            // SimpleRoofUnderground contribute a chimney clipping
                                            // solid; it is shifted by the crease level like the
                                            // windows and subtracted from every solid.
                                            object roofU = (roofSurface as Brivelin.CyRoof.Poly3W).Tag;
                                            SimpleRoofUnderground roofUnderground = roofU as SimpleRoofUnderground;
                                            if (roofUnderground != null)
                                            {
                                                Solid chimneySolid = roofUnderground.chimney.ClippingSolid.Clone() as Solid;
                                                if (chimneySolid != null)
                                                {
                                                    chimneySolid.Translate(0.0, 0.0, -creaseData.GetLevelZ());
                                                    foreach (Solid beamSolid in solids) beamSolid.Difference(chimneySolid);
                                                    chimneySolid.Dispose();
                                                }
                                            }
                                        }
                                        //Metalldach.20110604.end
                                    }
                                }
                            }
                            catch { }
                        }
                        //Metalldach.20110527.end
                    }
                }
            }
            catch { }
        }
        //Metalldach.20110525.end
        //Metalldach.20110507.begin
        internal virtual void CollectTopFaces()
        {
            try
            {
                if (topFaces == null)
                    topFaces = new Poly3ExList();
                else
                    topFaces.Clear();
                Matrix34 localMatrix = null; Vector3 boxSize = null;
                if (GetBoxParameter(out localMatrix, out boxSize))
                {
                    // The reference plane is local z = CrossSectionHeight / 2 mapped to global
                    // coordinates, for example local z 0.15 for a height of 0.3, with the local +z
                    // axis as its normal.
                    double zc = CrossSectionHeight / 2;
                    Vector3 checkPoint = localMatrix.MultPoint(new Vector3(0.0, 0.0, zc));
                    Vector3 checkNormal = localMatrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
                    double deltaTemp = 0.00001;
                    Plane checkPlane = new Plane(checkNormal, checkPoint);
                    foreach (Solid beamSolid in solids)
                    {
                        Poly3ExList solidPolys = beamSolid.FacesPolys();
                        foreach (Poly3Ex solidPoly in solidPolys)
                        {
                            Plane poly3Plane = solidPoly.GetPolygonPlane();
                            // A face is kept only if it faces upward and its plane coefficients A,
                            // B, C and D all match the reference plane within 0.00001, so only
                            // faces on the sheet's top plane are collected.
                            if (poly3Plane != null && poly3Plane.Normal.z > 0 &&
                                Math.Abs(checkPlane.D - poly3Plane.D) < deltaTemp &&
                                Math.Abs(checkPlane.A - poly3Plane.A) < deltaTemp &&
                                Math.Abs(checkPlane.B - poly3Plane.B) < deltaTemp &&
                                Math.Abs(checkPlane.C - poly3Plane.C) < deltaTemp)
                                topFaces.Add(solidPoly);
                        }
                    }
                }
            }
            catch { }
        }
        //Metalldach.20110507.end

        public override void ConstructSolidGeometry()
        {
            //Metalldach.20110516.begin
            isClipped = false;
            //Metalldach.20110516.end
            base.ConstructSolidGeometry();
            //Metalldach.20110516.begin
            ClipSolids();
            // Top faces are only gathered for clipped sheets, so an unclipped sheet drops its list
            // and draws nothing in plan.
            if (isClipped) CollectTopFaces();
            else topFaces = null;
            //Metalldach.20110516.end
        }


        public override ISceneNode CreateVisualizationObject()
        {
            ISceneNode visu = base.CreateVisualizationObject();
            //Metalldach.20110508.begin
            BaseRoofSection roofSection = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
            // The visual node is tagged with a SolidObj carrying the roof section's data only when
            // a roof section parent exists and at least one solid was built; otherwise Tag is left
            // as the base set it.
            if (roofSection != null && solids.Count > 0)
            {
                visu.Tag = new Brivelin.CyNcStruct.SolidObj(null, null, null, roofSection.SectionProperties.Data);
            }
            //Metalldach.20110508.end
            return visu;
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            if (viewMan is ViewManTopView)
            {
                // Without collected top faces, as for a sheet that was not clipped, nothing is
                // drawn in the top view.
                if (topFaces != null)
                {
                    LineProperties lp = null;
                    FillProperties fp = new FillProperties();
                    BaseRoofCrease roofCrease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (roofCrease != null)
                    {
                        // The line style comes from the crease's trapezoid cladding data for every
                        // sheet type drawn here; with no parent crease a default LineProperties is
                        // used, and the fill is always a new default FillProperties.
                        FenviVan.MelvaTix.IxreTia.TrapezProfileData tpfd = roofCrease.CreaseProperties.Data.TrapezCladding;
                        lp = tpfd.LineProps;

                    }
                    else
                    {
                        lp = new LineProperties();
                    }
                    foreach (Poly3Ex p3 in topFaces)
                    {
                        // Each top face is inserted as its own highlightable, selectable and
                        // visible polygon owned by this sheet.
                        viewMan.InsertPoly3Ex(this, p3, lp, fp, V2DObjectBehaviorFlags.Highlightable | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
                    }
                }
            }
            else base.Insert2DRep(viewMan);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }

        //Serialization Support
        //=====================
        public SheetBaseElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override eBeamDrawingType BeamDrawingType
        {
            get { return eBeamDrawingType.eBaseNcBeam; }
        }

        public override double CrossSectionHeight
        {
            // Height and width are read straight from the beam properties, so changing them there
            // also moves the reference height used by CollectTopFaces and by the standing seam
            // dimension lines.
            get { return BeamProperties.Height; }
        }

        public override double CrossSectionWidth
        {
            get { return BeamProperties.Width; }
        }

        public override Transform3D TextureTransform
        {
            get { return BeamProperties.TextureTransform; }
        }

        /// <summary>
        /// Empty here, so sheet types that do not override it add no lines to al.
        /// </summary>
        internal virtual void DimClippingPolys(Line3List al)
        {
        }
    }
}
