using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// The free timber work of the roof laid out before its sections are built: the purlins
        /// of all sections with their joints, then the hip and valley rafters with the valley
        /// boards, so that the creases' rafters built afterwards are cut against them.
        /// </summary>
        internal void InitRoofStaticalStructure(CyProgressDialog progressDialog)
        {
            CreatePurlinStructure();
            ConstructStaticConstruction(progressDialog);
        }

        /// <summary>
        /// The rafters of the crease laid anew: the axes of its automatic rafters clipped to the
        /// crease's surfaces and cut at their edges, leaving out those on the given beams (manual
        /// rafters, hangers), each with its NC node; the trimmers that roof windows and chimneys
        /// need between them are added to trimmerRays, reusing the given trimmer joints. Null when
        /// the crease has no rafters to lay.
        /// </summary>
        internal RayXYZArray ComputeRafterRays(BaseRoofCrease crease, BaseObjectCollList autoRafters,
                                               BaseObjectCollList manualBeams, BaseObjectCollList trimmers, RayXYZArray trimmerRays)
        {
            RayXYZArray rays = this.CreateRafterAxis(crease, autoRafters, manualBeams, null, null);
            if (rays == null || trimmerRays == null)
                return rays;
            // the trimmers are laid in the crease's plane, where the rafter axes lie before the
            // beams were moved onto the roof
            Matrix34 toLocal = Matrix34.Invert(crease.CreaseProperties.Data.GetMatrix());
            RayXYZArray localRays = new RayXYZArray();
            foreach (RayXYZ ray in rays.Rays)
            {
                RayXYZ local = RayXYZ.TransCoordinates(ray, toLocal);
                local.Tag = ray.Tag;
                localRays.Add(local);
            }
            SortAxisByX(localRays);
            this.CreateReplacementTrimmers(crease, localRays, trimmers, trimmerRays);
            return rays;
        }

        /// <summary>
        /// The axes of the double rafters (rafters laid beside another one) added to the axes to
        /// be built, each once and in order of x; with axis given they are collected there too.
        /// </summary>
        internal void AddDoubleRafters(BaseRoofCrease crease, RayXYZArray axes, BaseObjectCollList doubleRafterList, RayXYZArray axis)
        {
            if (doubleRafterList == null || doubleRafterList.Count < 1)
                return;
            RayXYZArray doubleAxes = this.GetRafterAxisRays(crease, doubleRafterList);
            foreach (RayXYZ item in doubleAxes.Rays)
            {
                if (FindRay(item, axes) != null)
                    continue;
                axes.Add(item);
                if (axis != null)
                    axis.Add(item);
            }
            SortAxisByX(axes);
        }

        /// <summary>
        /// The rafter axes of the given beams as CreateRafterAxis makes them, without double
        /// rafters.
        /// </summary>
        internal RayXYZArray CreateAxis(BaseRoofCrease crease, BaseObjectCollList axisList, BaseObjectCollList interRafterList, RayXYZArray axis)
        {
            return this.CreateRafterAxis(crease, axisList, interRafterList, null, axis);
        }

        /// <summary>
        /// The first ray of rays that is the same axis as ray: both ends within 0.001 (in either
        /// direction); null when there is none.
        /// </summary>
        internal RayXYZ FindRay(RayXYZ ray, RayXYZArray rays)
        {
            return FindRay(ray, rays, false, 0.001);
        }

        /// <summary>
        /// The first ray of rays that matches ray within tolerance: with onLine any ray on the
        /// same line, otherwise only a ray with the same ends (in either direction); null when
        /// there is none or rays is null.
        /// </summary>
        internal RayXYZ FindRay(RayXYZ ray, RayXYZArray rays, bool onLine, double tolerance)
        {
            if (ray == null || rays == null)
                return null;
            foreach (RayXYZ item in rays.Rays)
            {
                if (onLine)
                {
                    if (RayXYZ.LineAboutLine(ray, item, tolerance))
                        return item;
                    continue;
                }
                Vector3 end = ray.End;
                Vector3 itemEnd = item.End;
                if ((ray.Org.GetDistanceTo(item.Org) < tolerance && end.GetDistanceTo(itemEnd) < tolerance) ||
                    (ray.Org.GetDistanceTo(itemEnd) < tolerance && end.GetDistanceTo(item.Org) < tolerance))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The other ray of rays that runs nearest to ray: of the rays parallel to it (within
        /// tolerance), the one whose line passes closest to the middle of ray; null when there
        /// is none.
        /// </summary>
        internal RayXYZ FindNearestRay(RayXYZ ray, RayXYZArray rays, double tolerance)
        {
            if (ray == null || rays == null)
                return null;
            RayXYZ nearest = null;
            double nearestDistance = double.MaxValue;
            Vector3 dir = Vector3.Normalize(ray.Dir);
            Vector3 middle = ray.Org + ray.Dir * 0.5;
            foreach (RayXYZ item in rays.Rays)
            {
                if (ReferenceEquals(item, ray) || item.Dir.Length < Util.EpsDefault)
                    continue;
                if (Vector3.CrossProduct(dir, Vector3.Normalize(item.Dir)).Length > tolerance)
                    continue;
                Vector3 foot = item.GetPlumbPoint(middle);
                if (foot == null)
                    continue;
                double distance = foot.GetDistanceTo(middle);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = item;
                }
            }
            return nearest;
        }
    }
}
