/*
 * Models a corrugated roof sheet as a sheet beam whose geometry, clipping and drawing come from
 * SheetBaseElement, with three changes: it draws nothing in a top view, it collects every
 * upward-facing solid face as a top face, and it supplies dimension lines along flat profile edges
 * at the ledge height held in the parent crease's corrugated cladding data. Clone gives the copy a
 * fresh object guid, CloneUndo does not, and type names are read from resource strings.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;

//Metalldach.20110930.versionRC27
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.CySolid;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;


//Metalldach.20110525.begin
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements;
//Metalldach.20110525.end

namespace FenviVan.MelvaTix.Elements.Beams
{
    //Metalldach.20110515.versionRC25.begin
    [Serializable()]
    public class CorrugatedSheetElement : SheetBaseElement, ICloneable
    {
        //New Element Contructor
        //======================
        public CorrugatedSheetElement(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties)
        {
            ConstructSolidGeometry();
        }

        //Constructor used for RVA and KVA import
        //=======================================
        public CorrugatedSheetElement(Document doc, Matrix34 globalMatrix, double axisLen, CorrugatedProperties properties, Poly2 polyCrossSection)
            : base(doc, globalMatrix, axisLen, properties, polyCrossSection)
        {
        }

        public CorrugatedSheetElement(CorrugatedSheetElement src) : base(src) { }

        public override void Insert2DRep(ViewMan2D viewMan)
        {           
            // In a top view this method draws nothing, so the collected top faces are not drawn by
            // it; every other view goes through the sheet base drawing.
            if (!(viewMan is ViewManTopView)) base.Insert2DRep(viewMan);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }

        //Serialization Support
        //=====================
        public CorrugatedSheetElement(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) { base.GetObjectData(info, context); }

        //ICloneable
        //==========
        public override object Clone()
        {
            CorrugatedSheetElement clone = new CorrugatedSheetElement(this);
            // Needed because of polybase export: there duplicates are marked by using the same guid!!!!
            clone.objectGuid = System.Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Unlike Clone, no new objectGuid is assigned here, so the undo copy keeps whatever the
        /// copy constructor carries over.
        /// </summary>
        public override object CloneUndo() { return new CorrugatedSheetElement(this); }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Singular: return ResourceHelper.GetString("strCorrugatedSheetElement");
                case TypeNameCase.Plural: return ResourceHelper.GetString("strCorrugatedSheetElements");
                case TypeNameCase.Dative: return ResourceHelper.GetString("strCorrugatedSheetElementGenitive");
            }
            // Cases not listed in the switch fall back to the singular name.
            return ResourceHelper.GetString("strCorrugatedSheetElement");
        }

        //Membervariables
        //===============
        public CorrugatedProperties CorrugatedProps
        {
            get
            {
                // Scans Properties in order and returns the first CorrugatedProperties found, or
                // null when none is present.
                foreach (object element in Properties)
                {
                    if (element is CorrugatedProperties) return element as CorrugatedProperties;
                }
                return null;
            }
        }

        //Metalldach.20110507.begin
        internal override void CollectTopFaces()
        {
            try
            {
                if (topFaces == null)
                    topFaces = new Poly3ExList();
                else
                    topFaces.Clear();
                // Unlike the base version, which keeps only faces lying on the plane at half the
                // cross-section height, this keeps every face of any solid whose normal has a z
                // component above 0.00001, so crests and sloped flanks all count; an exception
                // leaves the list as filled so far.
                foreach (Solid beamSol in solids)
                {
                    Poly3ExList solidPolys = beamSol.FacesPolys();
                    foreach (Poly3Ex solidPoly in solidPolys)
                    {
                        Plane poly3Plane = solidPoly.GetPolygonPlane();
                        if (poly3Plane != null && poly3Plane.Normal.z > 0.00001) topFaces.Add(solidPoly);
                    }
                }
            }
            catch { }
        }

        //Simulation
        //==========
        internal override void DimClippingPolys(Line3List al)
        {
            CorrugatedProperties cp = CorrugatedProps;
            // Only a cross section swept along a spline is used; any other first solid, or a sheet
            // without a parent crease, ends the method with nothing added to al.
            SolidPolyAlongSpline sd = (cp.Bough.Solids[0] as SolidPolyAlongSpline);
            if (sd == null) return;
            BaseRoofCrease brc = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (brc == null) return;
            IxreTia.CorrugatedSheetCladdingData ccd = brc.CreaseProperties.Data.CorrugatedSheetCladding;
            double ledgeHeight = ccd.LedgeHeight;
            Vector3List ol = new Vector3List();
            // The profile polygon is taken at sweep parameter 0.0, and kp1 wraps the last point
            // back to the first, so the closing edge is tested too.
            Poly3 p3 = sd.CreatePolyYZ(0.0);
            for (int k = 0; k < p3.Points.Count; k++)
            {
                int kp1 = (k + 1) % p3.Points.Count;
                // Both points of each edge are compared with the ledge height; the line is
                // placed at the edge's midpoint, e.g. points at y 0.10 and 0.14 give y 0.12.
                if (Math.Abs(p3.Points[k].z - ledgeHeight) < 0.00001 && Math.Abs(p3.Points[kp1].z - ledgeHeight) < 0.00001)
                    ol.Add((p3.Points[k] + p3.Points[kp1]) * 0.5);
            }
            Matrix34 lm = null; Vector3 bl = null;
            if (GetBoxParameter(out lm, out bl))
            {
                // Each edge midpoint is drawn out along local x by the box length bl.x and both
                // ends are mapped to global by lm; for bl.x 2.5 a midpoint m gives the line lm(m)
                // to lm(m + (2.5, 0, 0)). Lines are appended to al, and nothing is added if
                // GetBoxParameter fails.
                Vector3 v3h = new Vector3(bl.x, 0.0, 0.0);
                foreach (Vector3 v3 in ol)
                {
                    Vector3 v31 = lm.MultPoint(v3), v32 = lm.MultPoint(v3 + v3h);
                    al.Add(new Line3(v31, v32));
                }
            }
        }
    }
    //Metalldach.20110515.versionRC25.end
}
