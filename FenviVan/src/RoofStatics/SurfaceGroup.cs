using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Gruppe von Dachabschnitten, deren Sparren gemeinsam geachsert werden
    /// (ein Abschnitt allein oder ein Paar gegenueberliegender Abschnitte).
    /// Die Sparren laufen senkrecht zur Referenzkante (Traufe) des ersten Abschnitts.
    /// </summary>
    abstract class SurfaceGroup
    {
        // die beiden Dachseiten; mSec2 ist null bei einer Einzelseite
        public BaseRoofSection mSec1;
        public BaseRoofSection mSec2;

        protected SurfaceGroup(BaseRoofSection s1, BaseRoofSection s2)
        {
            this.mSec1 = s1;
            this.mSec2 = s2;
        }

        /// <summary>
        /// Sparrenpaare aus allen Sparrenachsen der Gruppe: die Achsen beider Seiten,
        /// die in derselben Ebene quer zur Traufe liegen, bilden ein Paar.
        /// </summary>
        public virtual SparrenPairArray CreateRafterPairs()
        {
            SparrenPairArray pairs = new SparrenPairArray();
            RayXYZArray rafters = new RayXYZArray();
            RafterComputeAxisArrayOneSection(mSec1, ref rafters);
            Line3 refEdge = mSec1.SectionProperties.Data.ReferenceEdge;
            Vector3 refEdgeVec = Vector3.Normalize(refEdge.p2 - refEdge.p1);
            foreach (RayXYZ ray in rafters.Rays)
            {
                SparrenPair pair = pairs.Find(ray.Org, 0.001);
                if (pair == null)
                {
                    pair = new SparrenPair(this, ray.Org, refEdgeVec);
                    Vector3 ekP = refEdge.PerpendicularPoint(ray.Org);
                    pair.mBaseAxis = new RayXYZ(true, ekP, ray.End);
                    pairs.Add(pair);
                }
                pair.mRafters1.Add(ray);
            }
            return pairs;
        }

        /// <summary>
        /// Die Aussparungen, die Schornsteine in die Dachflaechen der Gruppe schneiden
        /// (mit ReplacementHoleTag: Schornstein und Falz), in Dachkoordinaten.
        /// </summary>
        public Poly3List GetChimneyReplacementHoles()
        {
            Poly3List result = new Poly3List();
            foreach (BaseRoofSection sec in new BaseRoofSection[] { mSec1, mSec2 })
            {
                if (sec == null)
                    continue;
                foreach (Poly3 hole in sec.ChimneyHoles)
                {
                    if (hole.Tag is ReplacementHoleTag)
                        result.Add(hole);
                }
            }
            return result;
        }

        /// <summary>
        /// Sparrenpaare aus einer fuer alle Seiten gemeinsamen Sparrenteilung.
        /// </summary>
        public abstract SparrenPairArray RafterComputeAxisArray();

        /// <summary>
        /// Die Dachflaechen aller Falze eines Abschnitts, mit mat transformiert.
        /// </summary>
        protected void GetRoofSurfaces(Matrix34 mat, BaseRoofSection sec, Poly3List result)
        {
            foreach (IBaseObject obj in sec.RoofCreases)
            {
                BaseRoofCrease crease = obj as BaseRoofCrease;
                crease.CollectSurfaces();
                foreach (Poly3 surface in crease.globalSurfaces)
                {
                    Poly3 p = TransformPoly(surface, mat);
                    p.Tag = crease;
                    result.Add(p);
                }
            }
        }

        /// <summary>
        /// Sparrenteilung ueber die Breite aller Flaechen (im Abschnittsystem gegeben):
        /// der erste und letzte Sparren buendig mit den Raendern, dazwischen gleiche Abstaende
        /// nicht groesser als der groesste Sparrenabstand des ersten Abschnitts.
        /// Null, wenn keine Flaeche vorliegt.
        /// </summary>
        protected SparrenVektorArray CreateSeperateVectors(Matrix34 mat, Poly3List surfaces)
        {
            if (surfaces == null || surfaces.Count < 1)
                return null;
            double minX = double.MaxValue, maxX = double.MinValue;
            foreach (Poly3 surface in surfaces)
            {
                foreach (Vector3 pt in surface.Points)
                {
                    minX = Math.Min(minX, pt.x);
                    maxX = Math.Max(maxX, pt.x);
                }
            }
            double width, maxDist;
            GetRafterDivision(mSec1, out width, out maxDist);
            SparrenVektorArray result = new SparrenVektorArray();
            foreach (double x in DivideRafters(minX, maxX, width, maxDist))
                result.Add(new SparrenVektor(x, mat));
            return result;
        }

        /// <summary>
        /// Achserung einer Dachseite: die von ihren Falzen gelegten Sparren, sonst die eigene
        /// Sparrenteilung ihrer Falze. Die Achsen laufen in der Dachflaeche von der Traufe zum First.
        /// </summary>
        protected void RafterComputeAxisArrayOneSection(BaseRoofSection sec, ref RayXYZArray rafterRays)
        {
            // the rafters the creases have laid (with their beams) where there are any, the
            // division of the section's surfaces otherwise
            bool laid = false;
            foreach (IBaseObject obj in sec.RoofCreases)
            {
                BaseRoofCrease crease = obj as BaseRoofCrease;
                if (crease.rafterRays != null && crease.rafterRays.Count > 0)
                {
                    rafterRays.AddRange(crease.rafterRays);
                    laid = true;
                }
            }
            if (laid)
                return;
            Line3 refEdge = sec.SectionProperties.Data.ReferenceEdge;
            Matrix34 secMat = Matrix34.FromTwoPoints(new Vector3(refEdge.p1), new Vector3(refEdge.p2));
            Matrix34 secMatInv = Matrix34.Invert(secMat);
            Poly3List surfaces = new Poly3List();
            GetRoofSurfaces(secMatInv, sec, surfaces);
            SparrenVektorArray svArray = CreateSeperateVectors(secMat, surfaces);
            if (svArray == null)
                return;
            foreach (SparrenVektor sv in svArray)
            {
                foreach (Poly3 surface in surfaces)
                    AddRafterRays(surface, sv, null, ref rafterRays);
            }
        }

        /// <summary>
        /// Achserung der Dachseite sec an den gemeinsamen Sparrenstellen svArray (im System des
        /// Abschnitts refSec). Jeder Sparrenvektor bekommt sein Sparrenpaar; die Achsen von Seiten
        /// in Richtung der Referenzkante von refSec gehen auf die erste Seite, die anderen auf die zweite.
        /// </summary>
        protected void RafterComputeAxisArrayOneSection(BaseRoofSection refSec, BaseRoofSection sec,
            SparrenVektorArray svArray, ref RayXYZArray rafterRays)
        {
            Line3 refEdge = refSec.SectionProperties.Data.ReferenceEdge;
            Vector3 refEdgeVec = Vector3.Normalize(refEdge.p2 - refEdge.p1);
            Line3 secEdge = sec.SectionProperties.Data.ReferenceEdge;
            bool firstSide = Vector3.DotProduct(refEdgeVec, Vector3.Normalize(secEdge.p2 - secEdge.p1)) >= -0.1;
            Matrix34 secMatInv = Matrix34.Invert(Matrix34.FromTwoPoints(new Vector3(refEdge.p1), new Vector3(refEdge.p2)));
            Poly3List surfaces = new Poly3List();
            GetRoofSurfaces(secMatInv, sec, surfaces);
            foreach (SparrenVektor sv in svArray)
            {
                RayXYZArray rays = new RayXYZArray();
                foreach (Poly3 surface in surfaces)
                    AddRafterRays(surface, sv, null, ref rays);
                if (rays.Count < 1)
                    continue;
                if (sv.mPair == null)
                    sv.mPair = new SparrenPair(this, sv.mMatrix.MultPoint(sv.mX, 0.0, 0.0), refEdgeVec);
                foreach (RayXYZ ray in rays.Rays)
                {
                    if (firstSide)
                        sv.mPair.mRafters1.Add(ray);
                    else
                        sv.mPair.mRafters2.Add(ray);
                    rafterRays.Add(ray);
                }
            }
        }

        /// <summary>
        /// Schnitt der Flaeche (Abschnittsystem) mit der Ebene x = sv.mX: jede Strecke im Innern
        /// wird eine Sparrenachse in Weltkoordinaten, von unten nach oben gerichtet.
        /// </summary>
        private static void AddRafterRays(Poly3 surface, SparrenVektor sv, object tag, ref RayXYZArray rays)
        {
            List<Vector3> hits = new List<Vector3>();
            Vector3List pts = surface.Points;
            int n = pts.Count;
            for (int i = 0; i < n; i++)
            {
                Vector3 a = pts[i];
                Vector3 b = pts[(i + 1) % n];
                double da = a.x - sv.mX, db = b.x - sv.mX;
                // an edge lying on the plane gives no crossing; its end points are met by the
                // neighbouring edges
                if ((da < 0.0 && db >= 0.0) || (da >= 0.0 && db < 0.0))
                {
                    double t = da / (da - db);
                    hits.Add(new Vector3(sv.mX, a.y + t * (b.y - a.y), a.z + t * (b.z - a.z)));
                }
            }
            hits.Sort(delegate(Vector3 p, Vector3 q) { return p.y.CompareTo(q.y); });
            BaseRoofCrease crease = surface.Tag as BaseRoofCrease;
            for (int i = 0; i + 1 < hits.Count; i += 2)
            {
                Vector3 p1 = sv.mMatrix.MultPoint(hits[i]);
                Vector3 p2 = sv.mMatrix.MultPoint(hits[i + 1]);
                if (p1.GetDistanceTo(p2) < 0.0001)
                    continue;
                if (p1.z > p2.z)
                {
                    Vector3 h = p1;
                    p1 = p2;
                    p2 = h;
                }
                RafterCutInfo info = new RafterCutInfo();
                info.parentCrease = crease;
                rays.Add(new RayXYZ(true, p1, p2, tag != null ? tag : info));
            }
        }

        /// <summary>
        /// Sparrenbreite und groesster Sparrenabstand aus den Falzdaten des Abschnitts.
        /// </summary>
        private static void GetRafterDivision(BaseRoofSection sec, out double width, out double maxDist)
        {
            width = 0.0;
            maxDist = 0.0;
            foreach (IBaseObject obj in sec.RoofCreases)
            {
                BaseRoofCrease crease = obj as BaseRoofCrease;
                width = crease.CreaseProperties.Data.Rafter.Width;
                maxDist = crease.CreaseProperties.Data.Rafter.MaxDistance;
                break;
            }
        }

        /// <summary>
        /// Sparrenstellen (Achsen) zwischen minX und maxX: aeussere Sparren buendig mit den
        /// Raendern, gleiche Achsabstaende, keiner groesser als maxDist.
        /// </summary>
        internal static List<double> DivideRafters(double minX, double maxX, double width, double maxDist)
        {
            List<double> result = new List<double>();
            double first = minX + 0.5 * width;
            double last = maxX - 0.5 * width;
            if (last < first)
            {
                result.Add(0.5 * (minX + maxX));
                return result;
            }
            int fields = maxDist > Util.EpsDefault ? (int)Math.Ceiling((last - first) / maxDist - 1e-9) : 1;
            if (fields < 1)
                fields = 1;
            double step = (last - first) / fields;
            for (int i = 0; i <= fields; i++)
                result.Add(first + i * step);
            return result;
        }

        private static Poly3 TransformPoly(Poly3 surface, Matrix34 mat)
        {
            Vector3List pts = new Vector3List();
            foreach (Vector3 pt in surface.Points)
                pts.Add(mat.MultPoint(pt));
            return new Poly3(pts, true);
        }
    }
}
