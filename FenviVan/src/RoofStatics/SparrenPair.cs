using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Ein Sparrenpaar: die Sparren beider Dachseiten, die in einer Ebene quer zur Traufe liegen
    /// (mRafters1 auf der ersten, mRafters2 auf der zweiten Seite), die Ebene selbst (Normale in
    /// Richtung der Referenzkante) und die Basisachse von Traufe zu Traufe, auf der die
    /// Aufhaengefirstschienen (Kehlbalken, Zangen) dieses Paars liegen.
    /// </summary>
    class SparrenPair
    {
        public SurfaceGroup mGroup;
        public PlanePN mPlane;
        public RayXYZ mBaseAxis;
        public RayXYZArray mRafters1 = new RayXYZArray();
        public RayXYZArray mRafters2 = new RayXYZArray();

        public SparrenPair(SurfaceGroup group, Vector3 basePoint, Vector3 refEdgeVec)
        {
            this.mGroup = group;
            this.mPlane = new PlanePN(new Vector3(basePoint), Vector3.Normalize(refEdgeVec));
        }

        /// <summary>
        /// Hoehe des Dachs ueber Null: die Sparrenachsen sind dachbezogen, die Hoehen der
        /// Aufhaengefirstschienen absolut.
        /// </summary>
        private double LevelZ
        {
            get
            {
                AECRoofElement roof = mGroup.mSec1.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                return roof != null ? roof.GetLevelZ() : 0.0;
            }
        }

        /// <summary>
        /// Die Vorlagen der Aufhaengefirstschienen aus den Falzen der Sparren dieses Paars
        /// (nur die zu erzeugenden, jede einmal).
        /// </summary>
        public List<TiePiece> GetTiePieceTemplates()
        {
            List<TiePiece> result = new List<TiePiece>();
            List<BaseRoofCrease> creases = new List<BaseRoofCrease>();
            foreach (RayXYZArray side in new RayXYZArray[] { mRafters1, mRafters2 })
            {
                foreach (RayXYZ ray in side.Rays)
                {
                    RafterCutInfo info = ray.Tag as RafterCutInfo;
                    if (info != null && info.parentCrease != null && !creases.Contains(info.parentCrease))
                        creases.Add(info.parentCrease);
                }
            }
            foreach (BaseRoofCrease crease in creases)
            {
                Crease data = crease.CreaseProperties.Data;
                if (data == null)
                    continue;
                foreach (TiePiece tie in data.TiePieces)
                {
                    if (tie.Create && !result.Contains(tie))
                        result.Add(tie);
                }
            }
            return result;
        }

        /// <summary>
        /// Die Ebene der Sparrenunterseite des ersten Sparrens aus rafters, der die Hoehe height
        /// (Oberkante der Aufhaengefirstschiene) kreuzt; null, wenn keiner sie kreuzt.
        /// Der Tag der Ebene ist der Tag des Sparrens.
        /// </summary>
        public PlanePN GetPlane(RayXYZArray rafters, double height, double supportHeight, TiePiece tie)
        {
            if (rafters == null)
                return null;
            double levelZ = LevelZ;
            foreach (RayXYZ ray in rafters.Rays)
            {
                double z1 = ray.Org.z + levelZ;
                double z2 = ray.Org.z + ray.Dir.z + levelZ;
                if (height < Math.Min(z1, z2) || height > Math.Max(z1, z2))
                    continue;
                Vector3 normal = Vector3.CrossProduct(ray.Dir, mPlane.Normal);
                if (normal.Length < Util.EpsDefault)
                    continue;
                normal.Normalize();
                if (normal.z < 0.0)
                    normal = normal * -1.0;
                double rafterHeight = 0.0;
                RafterCutInfo info = ray.Tag as RafterCutInfo;
                if (info != null && info.parentCrease != null && info.parentCrease.CreaseProperties.Data != null)
                    rafterHeight = info.parentCrease.CreaseProperties.Data.Rafter.Height;
                Vector3 point = new Vector3(ray.Org.x, ray.Org.y, ray.Org.z + levelZ) - normal * rafterHeight;
                return new PlanePN(point, normal, ray.Tag);
            }
            return null;
        }

        /// <summary>
        /// Ersatz, wenn eine Seite keinen Sparren hat: die Ebene der Dachflaeche dieser Seite
        /// (first: erster Abschnitt, sonst zweiter), die die Hoehe height ueber der Basisachse
        /// kreuzt; null, wenn es keine gibt.
        /// </summary>
        public PlanePN GetPlane(bool first, double height, double supportHeight, double levelZ)
        {
            BaseRoofSection sec = first ? mGroup.mSec1 : mGroup.mSec2;
            if (sec == null || mBaseAxis == null)
                return null;
            Vector3 p1 = new Vector3(mBaseAxis.Org.x, mBaseAxis.Org.y, height);
            Vector3 p2 = new Vector3(mBaseAxis.Org.x + mBaseAxis.Dir.x, mBaseAxis.Org.y + mBaseAxis.Dir.y, height);
            foreach (IBaseObject obj in sec.RoofCreases)
            {
                BaseRoofCrease crease = obj as BaseRoofCrease;
                crease.CollectSurfaces();
                foreach (Poly3 surface in crease.globalSurfaces)
                {
                    Vector3 normal = GetNormal(surface);
                    if (normal == null || Math.Abs(normal.z) > 1.0 - 1e-9)
                        continue;
                    Vector3 point = new Vector3(surface.Points[0].x, surface.Points[0].y, surface.Points[0].z + levelZ);
                    PlanePN plane = new PlanePN(point, normal);
                    Vector3 hit = plane.Intersection(p1, p2);
                    if ((hit as Vector3) == null)
                        continue;
                    BBox3 box = surface.GetBBox();
                    if (height < box.min.z + levelZ || height > box.max.z + levelZ)
                        continue;
                    return plane;
                }
            }
            return null;
        }

        /// <summary>
        /// Normale eines ebenen Polygons (Newell), nach oben gerichtet; null bei entartetem Polygon.
        /// </summary>
        private static Vector3 GetNormal(Poly3 poly)
        {
            double nx = 0.0, ny = 0.0, nz = 0.0;
            int n = poly.Points.Count;
            for (int i = 0; i < n; i++)
            {
                Vector3 a = poly.Points[i];
                Vector3 b = poly.Points[(i + 1) % n];
                nx += (a.y - b.y) * (a.z + b.z);
                ny += (a.z - b.z) * (a.x + b.x);
                nz += (a.x - b.x) * (a.y + b.y);
            }
            Vector3 normal = new Vector3(nx, ny, nz);
            if (normal.Length < Util.EpsDefault)
                return null;
            normal.Normalize();
            if (normal.z < 0.0)
                normal = normal * -1.0;
            return normal;
        }
    }

    /// <summary>
    /// Liste der Sparrenpaare.
    /// </summary>
    class SparrenPairArray : CollectionBase
    {
        public int Add(SparrenPair pair)
        {
            return this.List.Add(pair);
        }

        public SparrenPair this[int i]
        {
            get { return (SparrenPair)this.List[i]; }
            set { this.List[i] = value; }
        }

        /// <summary>
        /// Das Paar, dessen Ebene den Punkt pt (bis auf tol) enthaelt; null, wenn keines.
        /// </summary>
        public SparrenPair Find(Vector3 pt, double tol)
        {
            foreach (SparrenPair pair in this.List)
            {
                if (Math.Abs(pair.mPlane.DistanceToPoint(pt)) < tol)
                    return pair;
            }
            return null;
        }
    }
}
