/*
 * Models a standing seam roof sheet on top of SheetBaseElement, which builds, clips and draws it;
 * unlike the corrugated sheet it keeps the base top-view drawing, so its collected top faces are
 * drawn in plan. It keeps every upward-facing face as a top face and supplies dimension lines
 * along profile edges that lie at half the cross-section height.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;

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


using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.Elements.Beams
{

    //Metalldach.20110627.begin.versionRC27
    [Serializable()]
    public class StandingSeamElement : SheetBaseElement, ICloneable
    {
        //New Element Contructor
        //======================
        //Metalldach.20110524.begin
        public StandingSeamElement(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties)
        {
        }

        //Constructor used for RVA and KVA import
        //=======================================
        public StandingSeamElement(Document doc, Matrix34 globalMatrix, double axisLen, StandingSeamProperties properties, Poly2 polyCrossSection)
            : base(doc, globalMatrix, axisLen, properties, polyCrossSection)
        {
        }

        public StandingSeamElement(StandingSeamElement src)
            : base(src)
        {
        }

        /// <summary>
        /// Every face of every solid whose plane normal has a z component above 0.00001 is kept,
        /// sloped faces included, instead of only faces on the single plane the base version tests;
        /// exceptions are swallowed and leave the list as filled so far.
        /// </summary>
        internal override void CollectTopFaces()
        {
            try
            {
                if (topFaces == null)
                    topFaces = new Poly3ExList();
                else
                    topFaces.Clear();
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
        //Metalldach.20110524.end

        //Serialization Support
        //=====================
        //Metalldach.20110623.begin
        public StandingSeamElement(SerializationInfo info, StreamingContext context) : base(info, context) { }

        //Metalldach.20110623.end

        //Simulation
        //==========
        //Metalldach.20110524.begin
        internal override void DimClippingPolys(Line3List al)
        {
            // Only standing seam properties carry the profile used here; other property types, or
            // a first solid not swept along a spline, end the method without adding lines.
            StandingSeamProperties ssp = NcBeamProperties as StandingSeamProperties;
            if (ssp == null) return;
            SolidPolyAlongSpline sd = ssp.Bough.Solids[0] as SolidPolyAlongSpline;
            if (sd == null) return;
            // The reference height is half the cross-section height, for example 0.15 for a height
            // of 0.3, instead of the crease ledge height used by the corrugated sheet.
            double z =  CrossSectionHeight/2.0;
            Vector3List ol = new Vector3List();
            Poly3 p3 = sd.CreatePolyYZ(0.0);
            for (int k = 0; k < p3.Points.Count; k++)
            {
                int kp1 = (k + 1) % p3.Points.Count;
                // As in the corrugated version, both ends of the edge must lie at ridge height,
                // so only flat ridge edges give a line.
                if (Math.Abs(p3.Points[k].z - z) < 0.00001 && Math.Abs(p3.Points[kp1].z - z) < 0.00001)
                    ol.Add((p3.Points[k] + p3.Points[kp1]) * 0.5);
            }
            Matrix34 lm = null; Vector3 bl = null;
            if (GetBoxParameter(out lm, out bl))
            {
                // Each midpoint is extended along local x over the box length bl.x and mapped to
                // global by lm before the line is appended to al; nothing is added if
                // GetBoxParameter fails.
                Vector3 v3h = new Vector3(bl.x, 0.0, 0.0);
                foreach (Vector3 v3 in ol)
                {
                    Vector3 v31 = lm.MultPoint(v3), v32 = lm.MultPoint(v3 + v3h);
                    al.Add(new Line3(v31, v32));
                }
            }
        }
        //Metalldach.20110524.end
    }
    //Metalldach.20110627.end
}
