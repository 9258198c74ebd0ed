namespace FenviVan.MelvaTix.IxreTia
{
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.Lib3D;
    using FenviVan.MelvaTix.Elements.Beams;
    using FenviVan.MelvaTix.Elements.Common;
    using FenviVan.MelvaTix.Elements.Roof;
    using System;

    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// The node types of the tie pieces and of the parts that carry them (the trimmer joists
        /// and packing pieces the tie piece construction lays).
        /// </summary>
        private static readonly int[] tieAndSupportTypes = { 10010, 10022, 10023 };

        /// <summary>
        /// True when the node is of one of the given types, with no types given a tie piece or a
        /// part that carries one.
        /// </summary>
        internal static bool IsTieOrSupport(NcNode node, int[] types)
        {
            if (node == null)
                return false;
            return Array.IndexOf(types ?? tieAndSupportTypes, node.Typ) >= 0;
        }

        /// <summary>
        /// Brings the axes to as few of the greatest length as they cover: each runs towards
        /// growing y (at equal y growing x), collinear axes that overlap or touch become one over
        /// their whole length, and the axes are sorted by the y of their origin.
        /// </summary>
        internal static void DecreaseAxisToMaxSize(RayXYZArray axis)
        {
            if (axis == null)
                return;
            double eps = 0.0001;
            foreach (RayXYZ ray in axis.Rays)
            {
                Vector3 end = ray.End;
                if (end.y < ray.Org.y - eps || (Math.Abs(end.y - ray.Org.y) <= eps && end.x < ray.Org.x))
                {
                    ray.Dir = ray.Org - end;
                    ray.Org = end;
                }
            }
            for (int i = 0; i < axis.Count; i++)
            {
                RayXYZ ray = axis.Item(i);
                for (int j = axis.Count - 1; j > i; j--)
                {
                    RayXYZ other = axis.Item(j);
                    double length = ray.Dir.Length;
                    if (length < eps || !Vector3.Collinear(ray.Org, ray.End, other.Org) || !Vector3.Collinear(ray.Org, ray.End, other.End))
                        continue;
                    double l1 = RayXYZ.GetLambdaPlumb(ray, other.Org);
                    double l2 = RayXYZ.GetLambdaPlumb(ray, other.End);
                    if (Math.Max(l1, l2) < -eps || Math.Min(l1, l2) > length + eps)
                        continue;
                    Vector3 unit = Vector3.Normalize(ray.Dir);
                    double from = Math.Min(0.0, Math.Min(l1, l2));
                    double to = Math.Max(length, Math.Max(l1, l2));
                    ray.Org = ray.Org + unit * from;
                    ray.Dir = unit * (to - from);
                    axis.Rays.RemoveAt(j);
                    j = axis.Count;
                }
            }
            SortAxisByY(axis);
        }

        /// <summary>
        /// The length, measured plumb, from the plane of the crease (the x-y plane of
        /// <paramref name="creaseMatrix"/>) to the middle of the axis moved half the width along
        /// the crease.
        /// </summary>
        internal double ComputeCenterLength(double width, Matrix34 creaseMatrix, RayXYZ axis)
        {
            Vector3 normal = creaseMatrix.MultNormal(new Vector3(0, 0, 1));
            if (Math.Abs(normal.z) < 1e-9)
                return 0.0;
            Vector3 center = axis.Org + axis.Dir * 0.5 + creaseMatrix.MultNormal(new Vector3(1, 0, 0)) * (0.5 * width);
            return Vector3.DotProduct(center - creaseMatrix.Origin, normal) / normal.z;
        }

        /// <summary>
        /// Builds the parts laid on the creases once the rafters are cut: the beam areas, the
        /// coupling purlin areas and the sheet cladding areas of each crease.
        /// </summary>
        internal void InsertCutParts()
        {
            foreach (IBaseObject obj in roof.FindChildren(typeof(BaseRoofCrease), true))
            {
                BaseRoofCrease crease = (BaseRoofCrease)obj;
                crease.ConstructBeamAreas();
                crease.ConstructCouplingPurlinAreas();
                crease.ConstructSheetCladdingAreas();
            }
        }

        /// <summary>
        /// Before the rafters of a converted roof are laid on those of the roof it was made from:
        /// the frames and surfaces of every crease are brought up to date, the rafter axes are
        /// clipped against them.
        /// </summary>
        internal void PrepareRafterConversion()
        {
            foreach (IBaseObject obj in roof.FindChildren(typeof(BaseRoofCrease), true))
            {
                BaseRoofCrease crease = (BaseRoofCrease)obj;
                crease.UpdateMatrices();
                crease.CollectSurfaces();
            }
        }

        /// <summary>
        /// Lays the rafters of the crease where the rafters of the roof it was converted from lay
        /// (<paramref name="rests"/>: their origins and directions): those that run in the crease's
        /// plane square to its eaves are built like its automatic rafters, clipped to its surfaces,
        /// and fixed by hand; the automatic rafters give way to them.
        /// </summary>
        internal void ApplyRestraints(BaseRoofCrease crease, RayXYZArray rests)
        {
            try
            {
                if (rests == null || rests.Count < 1 || crease.CreaseProperties.Data.IsVerge)
                    return;
                BaseObjectCollList rafters = crease.FindChildren(typeof(BeamRafter), true);
                BeamRafter template = null;
                foreach (IBaseObject obj in rafters)
                {
                    BeamRafter rafter = (BeamRafter)obj;
                    if (!rafter.IsManuel(ComponentManuelFlags.geometrical))
                    {
                        template = rafter;
                        break;
                    }
                }
                if (template == null)
                    return;

                Matrix34 mat = crease.GetGlobalMatrix();
                Matrix34 invMat = Matrix34.Invert(mat);
                Vector3 eaves = mat.MultNormal(new Vector3(1, 0, 0));
                Vector3 normal = mat.MultNormal(new Vector3(0, 0, 1));
                RayXYZ creaseRay = new RayXYZ(false, mat.Origin, eaves);
                double distance = 2.0 * template.NcBeamProperties.Height;
                RayXYZArray axes = new RayXYZArray();
                foreach (RayXYZ rest in rests.Rays)
                {
                    Vector3 dir = Vector3.Normalize(rest.Dir);
                    if (Math.Abs(Vector3.DotProduct(dir, normal)) > 0.01 || Math.Abs(Vector3.DotProduct(dir, eaves)) > 0.01
                        || Math.Abs(Vector3.DotProduct(rest.Org - mat.Origin, normal)) > distance)
                        continue;
                    RoofStatics.RafterCutInfo tag = new RoofStatics.RafterCutInfo();
                    tag.parentBeam = template;
                    RayXYZ line = new RayXYZ(false, rest.Org, new Vector3(dir.x, dir.y, 0), tag);
                    Vector3 p = RayXYZ.InterSectionTwoRays(creaseRay, line);
                    if (p == null)
                        continue;
                    RayXYZ axis = RayXYZ.TransCoordinates(new RayXYZ(false, p, line.Dir, tag), invMat);
                    // up the crease, as its own rafter axes run
                    axis.Dir = new Vector3(0, axis.Dir.y < 0 ? -axis.Dir.y : axis.Dir.y, 0);
                    axis.Dir.Normalize();
                    axis.Tag = tag;
                    if (FindRay(axis, axes) == null)
                        axes.Add(axis);
                }
                SortAxisByX(axes);
                RayXYZArray cutAxis = this.CreateBeamsFromAxis(crease, axes, null, crease.CrossSurfaces, true);
                if (cutAxis == null || cutAxis.Count < 1)
                    return;
                this.LevelBeams(cutAxis);

                foreach (IBaseObject obj in rafters)
                {
                    BeamRafter rafter = (BeamRafter)obj;
                    if (!rafter.IsManuel(ComponentManuelFlags.geometrical) && rafter.Parent is AECElement)
                        ((AECElement)rafter.Parent).RemoveChildElement(rafter, false);
                }
                foreach (RayXYZ item in cutAxis.Rays)
                {
                    RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                    BaseNcBeamProperties prop = new BaseNcBeamProperties(template.BeamProperties, tag.ncNode);
                    prop.SetManuelFlag(ComponentManuelFlags.geometrical);
                    BeamRafter beam = new BeamRafter(roof.Document, prop);
                    beam.Tag = item;
                    BaseRoofSurface surface = tag.parentSurface == null ? null : tag.parentSurface.Tag as BaseRoofSurface;
                    if (surface != null)
                        surface.AddChildElement(beam, false);
                    else
                        crease.AddChildElement(beam, false);
                }
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log((object)this, e);
            }
        }
    }
}
