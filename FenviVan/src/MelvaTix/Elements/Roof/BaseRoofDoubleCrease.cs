/*
 * Specializes the base roof crease for double-ridge dormers by substituting BaseRoofDoubleSurface
 * and BeamDoubleRafter wherever the base class creates or searches for surface and rafter
 * children. It also overrides axis clipping so that rafter axes are cut by the surface holes plus
 * an extra horizontal strip. The strip is derived from the crease's ground distance and pitch. The
 * class adds no fields of its own.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using FenviVan.MelvaTix;
using Brivelin.CyAEC;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.GeoTools;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Infragistics.Win;

namespace FenviVan.MelvaTix.Elements.Roof
{
    [Serializable]
    class BaseRoofDoubleCrease : BaseRoofCrease
    {
        public BaseRoofDoubleCrease(Document doc, RoofCreaseProperties props)
            : base(doc, props) { }
        public BaseRoofDoubleCrease(BaseRoofDoubleCrease src)
            : base(src) { }
        public BaseRoofDoubleCrease(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        /// <summary>
        /// Only the base data is written, matching the serialization constructor above, because
        /// this class holds no extra state.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
        public override object Clone() {
            BaseRoofDoubleCrease newObj = new BaseRoofDoubleCrease(this);
            // The copy gets a new identity here, so it does not share objectGuid with its source.
            newObj.objectGuid = Guid.NewGuid();
            return newObj;
        }
        public override Object CloneUndo() {
            return CloneWithChildren(null, true, null, true) as BaseRoofDoubleCrease;
        }
        /// <summary>
        /// Clips rafter axes against the surface holes plus one extra rectangle laid across the
        /// whole reference edge.
        /// </summary>
        internal override RayXYZArray ClipAxes(RayXYZArray axisList, CyRoofSurface roofSurface) {
            Poly3List holePolyList;
            RayXYZArray rayXYZArray;
            try {
                holePolyList = new Poly3List();
                if (roofSurface.Holes != null)
                    foreach (Poly3 poly3 in roofSurface.Holes)
                        holePolyList.Add(poly3);

                // Add external contour for clipping
                BaseRoofSection roofSection = FindParent(typeof(BaseRoofSection))
                    as BaseRoofSection;
                // The cast above yields null when no BaseRoofSection parent exists. The resulting
                // exception falls into the catch block below.
                Line3 ls = roofSection.SectionProperties.Data.ReferenceEdge;
                double baseLen = ls.Length;
                // Calcular la distancia mínima necesaria para cubrir horizontalmente la
                // superficie de la cubierta
                double creaseHeight = CreaseProperties.Data.DoubleRoofGroundDistance /
                    (Math.Cos(CreaseProperties.Data.Pitch));
                // Contorno de las buhardillas de cumbrera doble
                Poly3 creaseContour = new Poly3();
                // The strip runs from x = 0 to the reference edge length and from creaseHeight to
                // creaseHeight + 250. For example, a distance of 1000 with a pitch of 0.5236 rad
                // (cos ≈ 0.866) gives creaseHeight ≈ 1154.7, so the strip spans y from about
                // 1154.7 to 1404.7.
                creaseContour.Points.Add(new Vector3(0, creaseHeight, 0));
                creaseContour.Points.Add(new Vector3(baseLen, creaseHeight, 0));
                creaseContour.Points.Add(new Vector3(baseLen, creaseHeight + 250, 0));
                creaseContour.Points.Add(new Vector3(0, creaseHeight + 250, 0));
                holePolyList.Add(creaseContour);
                rayXYZArray = AxisClipping.ClippAxisList(axisList, roofSurface, holePolyList);
            }
            catch (Exception e) {
                Logging.Log(this, "RafterAxisClipping", e, LoggingType.Error);
                // On any failure, axes are clipped against the surface alone, without holes or the
                // strip.
                rayXYZArray = AxisClipping.ClippAxisList(axisList, roofSurface);
            }

            return rayXYZArray;
        }
        internal override void BuildRoofSurfaces() {
            // The surface type used here must match the one used by CreateRoofSurfaceElement and
            // FindRoofSurfaces, so that created surfaces are found later.
            BuildRoofSurfaces(typeof(BaseRoofDoubleSurface));
        }
        internal override BaseRoofSurface CreateRoofSurfaceElement(
            CyRoofSurface roofSurface) {
            return new BaseRoofDoubleSurface(Document, new RoofSurfaceProperties(
                typeof(BaseRoofDoubleSurface), 0), roofSurface);
        }
        internal override BeamRafter CreateRafter(Document doc, Matrix34 axisMat,
            double size, BaseNcBeamProperties axisProps) {
            return new BeamDoubleRafter(doc, axisMat, size, axisProps);
        }
        internal override BeamRafter CreateRafter(
            Document doc, BaseNcBeamProperties beamProps) {
            return new BeamDoubleRafter(doc, beamProps);
        }
        internal override Poly3List GetCreaseSurfaces() {
            // The double surfaces come from the parent crease's properties, not from this object's
            // own properties.
            BaseRoofCrease roofCrease = Parent as BaseRoofCrease;
            return roofCrease.CreaseProperties.Data.GetDoubleSurfaces();
        }
        internal override BaseObjectCollList FindRoofSurfaces(bool deep) {
            return FindChildren(typeof(BaseRoofDoubleSurface), deep);
        }
        internal override BaseObjectCollList FindRafters(bool deep, Type type) {
            // Rafters are looked up as BeamDoubleRafter, which is the type both CreateRafter
            // overloads produce.
            return FindChildren(typeof(BeamDoubleRafter), deep, type);
        }
    }
}
