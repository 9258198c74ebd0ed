/*
 * Builds tie-piece axes for a roof's static model, cuts them back at chimney replacement holes,
 * and creates trimmer and packing-piece beam nodes around those holes. TiePiecesCreateAxisArray
 * walks the surface groups, optionally limited to one roof section, and creates axes per rafter
 * pair and tie-piece template. TiePieceCreateHoleVisibility then groups the axes by template and
 * hands each group to transform. transform clips the group in a plane at the tie piece's top
 * height and, except for ridge straps, calls TiePieceCreateTrimmerNC once per hole to add trimmer
 * rays whose TrimmerCutInfo tags point back to their NC nodes. TiePieceGetNcNode turns one clipped
 * axis into a beam node with end saw cuts, and TiePiecesInsertIntoRoof first collects the
 * existing, non-copied tie pieces for removal.
 */
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct.NcNodeTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary> RoofStaticalStructure </summary>
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// Ncknoten auf Abbundposition transformieren
        /// </summary>
        /// <param name="world2stat"></param>
        /// <param name="axis"></param>
        /// <param name="node"></param>
        private Brivelin.CyNcStruct.NcNode trans2abbund(Brivelin.CyMath.Matrix34 world2stat, Brivelin.CyNcStruct.Lib3D.RayXYZ axis, Brivelin.CyNcStruct.NcNode node)
        {
            // Applies node.Matrix * world2stat to the given node itself and returns that same
            // instance, so the caller's trimmer joint Bough is changed rather than copied. The
            // axis argument takes no part in the result. Any exception yields null, which the
            // caller treats as no trimmer on that side. In TiePieceCreateTrimmerNC this is called
            // with stat2world, and the node then passes through the world2stat loop near the end
            // of that method.
            try
            {
                node.TransformCoordinates(true, node.Matrix * world2stat);
                return node;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Erstelle alle TiePieceTrimmer NC für die Achsen (die in der Liste überbleiben)
        /// </summary>
        private void TiePieceCreateTrimmerNC(
            Brivelin.CyMath.Matrix34 world2stat,
            Brivelin.CyMath.Geo3D.Poly3 clipPoly,
            int tpNo,
            Brivelin.CyNcStruct.Lib3D.RayXYZArray tpAxisList /* lokal Statik (Dachhaut auf 0) */,
            ref Brivelin.CyNcStruct.Lib3D.RayXYZArray tpTrimmerAxList /* global */
        )
        {
            // Works out the section sizes and the four edge rays (top, bottom, left, right) around
            // one hole polygon for tie-piece layer tpNo. It then either creates new beam nodes on
            // those rays or reuses manually placed trimmer joints, brings them into the static
            // frame, and appends their tagged rays to tpTrimmerAxList. Any exception is logged and
            // swallowed, so tpTrimmerAxList keeps whatever was already appended.
            try
            {
                // The inverse is used only for manually placed trimmers, which go through
                // trans2abbund.
                Brivelin.CyMath.Matrix34 stat2world = Brivelin.CyMath.Matrix34.Invert(world2stat);
                //// vom clip Poly Tag holen
                // Information von der Aufhängefirstschiene
                var creaToClip = clipPoly.Tag as FenviVan.MelvaTix.Elements.Roof.ReplacementHoleTag;
                // clipPoly.Tag must be a ReplacementHoleTag. If it is not, creaToClip is null, the
                // property loop throws, and the outer catch logs the error. If several TiePiece
                // replacement property sets exist, the last one in the collection wins.
                FenviVan.MelvaTix.Elements.Roof.TimberReplacementProperties replParam = null;
                foreach (BaseProperties p in creaToClip.chimney.Properties)
                {
                    var replParam1 = p as FenviVan.MelvaTix.Elements.Roof.TimberReplacementProperties;
                    if (replParam1 != null && replParam1.Type == FenviVan.MelvaTix.Elements.Roof.eReplacementTypes.TiePiece)
                    {
                        replParam = replParam1;
                    }
                }

                // Information wie bei der "normalen" Aufhängefirstschiene
                Crease tpParam = creaToClip.crease.CreaseProperties.Data;
                //// Trimmerbreite/Trimmerhöhe
                double trimmerWidth = tpParam.Rafter.Width;
                double trimmerHeight = tpParam.Rafter.Height;
                double packingPieceWidth = tpParam.Rafter.Width;
                double packingPieceHeight = tpParam.Rafter.Height;
                // Sizes start from the crease's rafter section. Replacement settings override the
                // widths, and override the heights only when the matching "rafter height" flag is
                // false. Without TiePiece replacement properties the hole gets no trimmers at all.
                if (replParam != null)
                {
                    trimmerWidth = replParam.TrimmerJoistWidth;
                    if (replParam.TrimmerJoistRafterHeight == false)
                    {
                        trimmerHeight = replParam.TrimmerJoistHeight;
                    }
                    packingPieceWidth = replParam.PackedPieceWidth;
                    if (replParam.PackedPieceRafterHeight == false)
                    {
                        packingPieceHeight = replParam.PackedPieceHeight;
                    }
                }
                else
                {
                    return;
                }

                // replParam can only be a TiePiece-type entry at this point, so this branch
                // depends on the crease having tie pieces. When it does, layer tpNo's width and
                // height replace all four sizes set above. tpNo must be a valid index into
                // TiePieces; otherwise the exception is caught and logged.
                if (replParam.Type == FenviVan.MelvaTix.Elements.Roof.eReplacementTypes.TiePiece  && 
                    tpParam.TiePieces.Count > 0)
                {
                    trimmerWidth = tpParam.TiePieces[tpNo].Width;
                    trimmerHeight = tpParam.TiePieces[tpNo].Height;
                    packingPieceWidth = tpParam.TiePieces[tpNo].Width;
                    packingPieceHeight = tpParam.TiePieces[tpNo].Height;
                }
                //// Trimmer einfügen
                var chimney = creaToClip.chimney;
                var crease = creaToClip.crease;
                // Searches all descendant trimmer joints of the crease. Only those that refer to
                // this chimney, are tie-piece trimmers, and lie on layer tpNo are kept, sorted by
                // their Bough's "Position" attribute. A later match for the same position
                // overwrites an earlier one, and any other position value is ignored.
                BaseObjectCollList trimmerChildren = crease.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), true);
                FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint trimmerTop = null;
                FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint trimmerBtm = null;
                FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint trimmerLeft = null;
                FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint trimmerRight = null;
                foreach (IBaseObject childObj in trimmerChildren)
                {
                    var trimmerJoint = (FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint)childObj;
                    if (trimmerJoint.HasReferenceToReplacement(chimney))
                    {
                        if (trimmerJoint.IsTiePieceTrimmer && trimmerJoint.TiePieceLayerIndex == tpNo)
                        {
                            if (trimmerJoint.Bough.Attributes.Find("Position").mVal == "Top")
                            {
                                trimmerTop = trimmerJoint;
                            }
                            else if (trimmerJoint.Bough.Attributes.Find("Position").mVal == "Btm")
                            {
                                trimmerBtm = trimmerJoint;
                            }
                            else if (trimmerJoint.Bough.Attributes.Find("Position").mVal == "Lft")
                            {
                                trimmerLeft = trimmerJoint;
                            }
                            else if (trimmerJoint.Bough.Attributes.Find("Position").mVal == "Rgt")
                            {
                                trimmerRight = trimmerJoint;
                            }
                        }
                    }
                }
                // Newly created beams hang under this temporary tree's "replacement" logical node,
                // and their names come from the localized resource strings.
                var tmpNcTree = new Brivelin.CyNcStruct.NcTree();
                var replNcNode = tmpNcTree.Root.CreateLogicalNode("replacement");
                string trimmerJoistString = Brivelin.CyAEC.ResourceHelper.GetString("strTrimmerJoist");
                string packingPieceString = Brivelin.CyAEC.ResourceHelper.GetString("strPackingPiece");
                var trJoProf = new Brivelin.CyMath.Vector2(trimmerWidth, trimmerHeight);
                var ppProf = new Brivelin.CyMath.Vector2(packingPieceWidth, packingPieceHeight);

                // isolate the bbox
                Brivelin.CyMath.Geo3D.BBox3 poly2DBx = clipPoly.GetBBox();
                Brivelin.CyNcStruct.Lib3D.RayXYZ minRe;
                Brivelin.CyNcStruct.Lib3D.RayXYZ maxRe;
                double minReW;
                double maxReW;

                // Uses the hole's x range and the trimmer width to find the bordering axes on each
                // side and the distances minReW and maxReW. The top and bottom trimmers are
                // extended by these distances beyond the hole.
                FindBorderRafters(trimmerWidth, tpAxisList, poly2DBx.min.x, poly2DBx.max.x, out minRe, out maxRe, out minReW, out maxReW);

                Brivelin.CyNcStruct.Lib3D.RayXYZ ray2DTop = null;
                Brivelin.CyNcStruct.Lib3D.RayXYZ ray2DBtm = null;
                double w2DMinX = poly2DBx.min.x;
                double w2DWidth = poly2DBx.Width;

                // Near-zero distances are ignored. Example: hole x 1000..1800 with minReW 40 and
                // maxReW 60 gives a ray start of 960 and a length of 800 + 40 + 60 = 900, so the
                // ray ends at 1860.
                if (minRe != null && minReW > 0.00001)
                {
                    w2DMinX -= minReW;
                    w2DWidth += minReW;
                }
                if (maxRe != null && maxReW > 0.00001)
                {
                    w2DWidth += maxReW;
                }
                var trimmerTopEdge = new RoofStatics.TrimmerCutInfo(FenviVan.MelvaTix.Elements.Beams.eTrimmerLocation.top, creaToClip.crease, creaToClip.chimney, trimmerTop, tpNo);
                var trimmerBtmEdge = new RoofStatics.TrimmerCutInfo(FenviVan.MelvaTix.Elements.Beams.eTrimmerLocation.bottom, creaToClip.crease, creaToClip.chimney, trimmerBtm, tpNo);
                var trimmerLeftEdge = new RoofStatics.TrimmerCutInfo(FenviVan.MelvaTix.Elements.Beams.eTrimmerLocation.left, creaToClip.crease, creaToClip.chimney, trimmerLeft, tpNo);
                var trimmerRightEdge = new RoofStatics.TrimmerCutInfo(FenviVan.MelvaTix.Elements.Beams.eTrimmerLocation.right, creaToClip.crease, creaToClip.chimney, trimmerRight, tpNo);
                // The top and bottom rays run along x, half a trimmer width inside the hole's y
                // edges, so the beam lies flush inside the opening. Example: hole y 500..1300 with
                // a width of 80 puts the top ray at y 1260 and the bottom ray at y 540. Each ray's
                // tag is the TrimmerCutInfo for that side.
                ray2DTop = new Brivelin.CyNcStruct.Lib3D.RayXYZ(false, new Brivelin.CyMath.Vector3(w2DMinX, poly2DBx.max.y - (0.5 * trimmerWidth), 0), new Brivelin.CyMath.Vector3(w2DWidth, 0, 0), trimmerTopEdge);
                ray2DBtm = new Brivelin.CyNcStruct.Lib3D.RayXYZ(false, new Brivelin.CyMath.Vector3(w2DMinX, poly2DBx.min.y + (0.5 * trimmerWidth), 0), new Brivelin.CyMath.Vector3(w2DWidth, 0, 0), trimmerBtmEdge);
                Brivelin.CyNcStruct.Lib3D.RayXYZ ray2DLft = null;
                Brivelin.CyNcStruct.Lib3D.RayXYZ ray2DRgt = null;
                // The side packing pieces fit between top and bottom, shortened by one packing
                // width at each end. Example: depth 800 with width 80 gives start y = min.y + 80
                // and length 640. A side ray exists only if that length exceeds 0.1 and the border
                // distance on that side is larger than the packing width. It sits half a packing
                // width outside the hole in x.
                double w3DMinY = poly2DBx.min.y + packingPieceWidth;
                double w3DHeight = poly2DBx.Depth - 2.0 * packingPieceWidth;
                if (w3DHeight > 0.1)
                {
                    if (minReW > packingPieceWidth)
                    {
                        ray2DLft = new Brivelin.CyNcStruct.Lib3D.RayXYZ(false, new Brivelin.CyMath.Vector3(poly2DBx.min.x - (0.5 * packingPieceWidth), w3DMinY, 0), new Brivelin.CyMath.Vector3(0, w3DHeight, 0), trimmerLeftEdge);
                    }
                    if (maxReW > packingPieceWidth)
                    {
                        ray2DRgt = new Brivelin.CyNcStruct.Lib3D.RayXYZ(false, new Brivelin.CyMath.Vector3(poly2DBx.max.x + (0.5 * packingPieceWidth), w3DMinY, 0), new Brivelin.CyMath.Vector3(0, w3DHeight, 0), trimmerRightEdge);
                    }
                }

                Brivelin.CyNcStruct.NcNode tpTrimmerTop = null;
                Brivelin.CyNcStruct.NcNode tpTrimmerBtm = null;
                Brivelin.CyNcStruct.NcNode tpTrimmerLeft = null;
                Brivelin.CyNcStruct.NcNode tpTrimmerRight = null;

                // Each side is chosen in the same way. In automatic mode (manual flag false and
                // IsAutomaticJoint accepts the found joint, which may be null), a new beam is
                // built on the ray. In manual mode the existing joint's Bough is reused, but only
                // if that joint exists; otherwise the side stays null. Top and bottom use the
                // trimmer-joist profile, while left and right use the packing-piece profile.
                if (replParam.GeometricManuelTop == false && IsAutomaticJoint(trimmerTop))
                {
                    tpTrimmerTop = CreateBeamNodeOnRay(trimmerJoistString, replNcNode, ray2DTop, trJoProf, AxisTyp.Timber.eTRIMMERJOINT);
                    if (tpTrimmerTop != null)
                    {
                        // The "Position" and "TiePieceLayer" attributes written here are what the
                        // joint search above reads back from a Bough, so generated trimmers can be
                        // matched to their side and layer later.
                        supplementAttributes(tpTrimmerTop, tpNo, "Top");
                    }
                }
                else if (replParam.GeometricManuelTop == true && trimmerTop != null)
                {
                    tpTrimmerTop = trans2abbund(stat2world, ray2DTop, trimmerTop.Bough);
                }

                if (replParam.GeometricManuelBtm == false && IsAutomaticJoint(trimmerBtm))
                {
                    tpTrimmerBtm = CreateBeamNodeOnRay(trimmerJoistString, replNcNode, ray2DBtm, trJoProf, AxisTyp.Timber.eTRIMMERJOINT);
                    if (tpTrimmerBtm != null)
                    {
                        supplementAttributes(tpTrimmerBtm, tpNo, "Btm");
                    }
                }
                else if (replParam.GeometricManuelBtm == true && trimmerBtm != null)
                {
                    tpTrimmerBtm = trans2abbund(stat2world, ray2DBtm, trimmerBtm.Bough);
                }

                if (replParam.GeometricManuelLft == false && IsAutomaticJoint(trimmerLeft))
                {
                    tpTrimmerLeft = CreateBeamNodeOnRay(packingPieceString, replNcNode, ray2DLft, ppProf, AxisTyp.Timber.ePACKINGPIECE);
                    if (tpTrimmerLeft != null)
                    {
                        supplementAttributes(tpTrimmerLeft, tpNo, "Lft");
                    }
                }
                else if (replParam.GeometricManuelLft == true && trimmerLeft != null)
                {
                    tpTrimmerLeft = trans2abbund(stat2world, ray2DLft, trimmerLeft.Bough);
                }

                if (replParam.GeometricManuelRgt == false && IsAutomaticJoint(trimmerRight))
                {
                    tpTrimmerRight = CreateBeamNodeOnRay(packingPieceString, replNcNode, ray2DRgt, ppProf, AxisTyp.Timber.ePACKINGPIECE);
                    if (tpTrimmerRight != null)
                    {
                        supplementAttributes(tpTrimmerRight, tpNo, "Rgt");
                    }
                }
                else if (replParam.GeometricManuelRgt == true && trimmerRight != null)
                {
                    tpTrimmerRight = trans2abbund(stat2world, ray2DRgt, trimmerRight.Bough);
                }

                var tpTrimmerList = new Brivelin.CyNcStruct.NcBaseObjCollection();
                //// Achtung: Trimmer-Reihenfolge ist wichtig (Oben, Unten, Links, Rechts)
                if (tpTrimmerTop != null)
                {
                    tpTrimmerList.Add(tpTrimmerTop);
                }
                if (tpTrimmerBtm != null)
                {
                    tpTrimmerList.Add(tpTrimmerBtm);
                }
                if (tpTrimmerLeft != null)
                {
                    tpTrimmerList.Add(tpTrimmerLeft);
                }
                if (tpTrimmerRight != null)
                {
                    tpTrimmerList.Add(tpTrimmerRight);
                }

                // Every collected node, new or reused, is transformed by its matrix times
                // world2stat. Its ray tag is replaced by a transformed ray, and the original user
                // tag (the TrimmerCutInfo) is set again explicitly on the new ray.
                foreach (Brivelin.CyNcStruct.NcNode node in tpTrimmerList)
                {
                    var st = node.Matrix * world2stat;
                    node.TransformCoordinates(true, st);
                    //// local ray trans
                    var ray = ((Brivelin.CyNcStruct.NcBaseNode)node).Tag as Brivelin.CyNcStruct.Lib3D.RayXYZ;
                    if (ray != null)
                    {
                        var userTag = ray.Tag;
                        var cr = Brivelin.CyNcStruct.Lib3D.RayXYZ.TransCoordinates(ray, world2stat);
                        cr.Tag = userTag;
                        ((Brivelin.CyNcStruct.NcBaseNode)node).Tag = cr;
                    }
                }

                // Each node's Tag is expected to be a RayXYZ carrying a TrimmerCutInfo. The cut
                // info gets a back-reference to its node before the ray is published to the
                // caller's trimmer list. A node without such a tag throws here, and the nodes
                // after it are not added.
                foreach (Brivelin.CyNcStruct.NcNode node in tpTrimmerList)
                {
                    var tmpR = ((Brivelin.CyNcStruct.NcBaseNode)node).Tag as Brivelin.CyNcStruct.Lib3D.RayXYZ;
                    var loctag = tmpR.Tag as RoofStatics.TrimmerCutInfo;
                    loctag.ncNode = node;
                    tpTrimmerAxList.Add(tmpR);
                }
            }
            catch (Exception ex)
            {
                Brivelin.PrilaZo.Logging.Log(this, ex);
            }
        }    

        /// <summary>
        /// Füge die Attribute aus der Aufhängefirstschiene in die Trimmer ein.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="layer"></param>
        /// <param name="pos"></param>
        private void supplementAttributes(Brivelin.CyNcStruct.NcNode node, int layer, string pos)
        {
            // Adds the layer number as text (for example layer 2 becomes "2") and the side code
            // under the "Position" attribute name. Errors are logged, not rethrown.
            try
            {
                node.Attributes.Add(new Brivelin.CyNcStruct.NcAttribute("TiePieceLayer", layer.ToString(), false));
                node.Attributes.Add(new Brivelin.CyNcStruct.NcAttribute("Position", pos, false));
            }
            catch (Exception ex)
            {
                Brivelin.PrilaZo.Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Calculate if there are holes at the chimney location.
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="tpAxisList"></param>
        /// <param name="tpLocAxisList"></param>
        private void TiePieceCreateHoleVisibility(
                RoofStatics.SurfaceGroup s1,
            ref Brivelin.CyNcStruct.Lib3D.RayXYZArray tpAxisList /* lokal Statik (Dachhaut auf 0) */,
            ref Brivelin.CyNcStruct.Lib3D.RayXYZArray tpLocAxisList /* lokal Statik (Dachhaut auf 0) */
        )
        {
            // Without chimney replacement holes the axes are left exactly as they are.
            var chimReplHoles = s1.GetChimneyReplacementHoles();
            if (chimReplHoles.Count < 1)
            {
                return;
            }

            // Groups the axes by their tie-piece template, so tiePieces[i] and cloneAxisList[i]
            // always belong together. Example: axes A(t1), B(t2), C(t1) give the groups t1: A, C
            // and t2: B. Axes without a TiePieceInfo tag belong to no group and so are missing
            // from the list that replaces tpAxisList.
            var cloneAxisList = new List<Brivelin.CyNcStruct.Lib3D.RayXYZArray>();
            var tiePieces = new TiePieceCollection();
            foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ advLine in tpAxisList.Rays)
            {
                var cd = advLine.Tag as RoofStatics.TiePieceInfo;
                if (cd == null)
                {
                    continue;
                }
                int index = tiePieces.IndexOf(cd.tiePieceTemplate);
                if (index >= 0)
                {
                    cloneAxisList[index].Add(advLine);
                }
                else
                {
                    tiePieces.Add(cd.tiePieceTemplate);
                    var tmp = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
                    tmp.Add(advLine);
                    cloneAxisList.Add(tmp);
                }
            }

            Brivelin.CyNcStruct.Lib3D.RayXYZArray tmpAL = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            for (int i = 0; i < cloneAxisList.Count; i++)
            {
                // The cut plane lies at the top of the tie piece: level Z plus support height plus
                // piece height. Example: 3000 + 2400 + 200 = 5600. Ridge straps are only clipped
                // and get no trimmers. The group index i is passed as the tie-piece layer number.
                var levelZ = this.roof.GetLevelZ();
                var cutLinemin = tiePieces[i].SupportHeight + levelZ;
                var cutLinemax = cutLinemin + tiePieces[i].Height;
                var yesOrNo = true;
                if (tiePieces[i].Type == eTiePieceType.eRidgeStraps)
                {
                    yesOrNo = false;
                }
                transform(yesOrNo, chimReplHoles, s1, cutLinemax, i, cloneAxisList[i], ref tpLocAxisList);
                // Groups left empty by clipping are skipped. The result is the groups concatenated
                // in order of their first appearance, not in the original axis order.
                if (cloneAxisList[i].Count > 0)
                {
                    tmpAL.AddRange(cloneAxisList[i]);
                }
            }
            // Replaces the caller's list reference with the clipped, regrouped axes.
            tpAxisList = tmpAL;
        }

        /// <summary>
        /// Clips the tie piece axes at the chimney replacement holes and creates the trimmers around the holes.
        /// </summary>
        /// <param name="rb">create the trimmers</param>
        /// <param name="chimReplHoles"></param>
        /// <param name="s1"></param>
        /// <param name="cutLine"></param>
        /// <param name="i">tie piece layer</param>
        /// <param name="cloneAxisList"></param>
        /// <param name="tpLocAxisList"></param>
        private void transform(bool rb, Brivelin.CyMath.Collections.Poly3List chimReplHoles, RoofStatics.SurfaceGroup s1, double cutLine, int i, Brivelin.CyNcStruct.Lib3D.RayXYZArray cloneAxisList, ref Brivelin.CyNcStruct.Lib3D.RayXYZArray tpLocAxisList)
        {
            // The frame lies on the first section's reference edge and is raised to cutLine. Axes
            // and hole polygons are moved into it with the inverse so that clipping happens in
            // that local plane, and the clipped rays are moved back with appMatrix.
            Brivelin.CyMath.Geo3D.Line3 referenceEdge = s1.mSec1.SectionProperties.Data.ReferenceEdge;
            var appMatrix = Brivelin.CyMath.Matrix34.Translation(0, 0, cutLine) *
                        Brivelin.CyMath.Matrix34.FromTwoPoints(referenceEdge.p1, referenceEdge.p2) *
                                Brivelin.CyMath.Matrix34.RotationZ(0, -1);
            var appMatrixInvert = Brivelin.CyMath.Matrix34.Invert(appMatrix);
            var chimReplHolesXYPlanes = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ varRayXYZ in cloneAxisList.Rays)
            {
                // Only transformed copies are clipped, so the caller's rays are untouched until
                // the list is replaced below.
                chimReplHolesXYPlanes.Add(Brivelin.CyNcStruct.Lib3D.RayXYZ.TransCoordinates(varRayXYZ, appMatrixInvert));
            }
           
            var chimReplHolesXY = new Brivelin.CyMath.Collections.Poly3List();
            foreach (Brivelin.CyMath.Geo3D.Poly3 poly in chimReplHoles)
            {
                var tr = new Brivelin.CyMath.Geo3D.Poly3(poly);
                tr.Transform(new Brivelin.CyMath.Matrix4(appMatrixInvert));
                chimReplHolesXY.Add(tr);
            }
            // Einen weiteren Clip 
            var clippedRayXYZ = GeoTools.AxisClipping.ClippAxisList(chimReplHolesXYPlanes, chimReplHolesXY, true);
            if ((clippedRayXYZ != null) && (clippedRayXYZ.Count > 0))
            {
                cloneAxisList.Rays.Clear();
                foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ varRayXYZ in clippedRayXYZ.Rays)
                {
                    cloneAxisList.Add(Brivelin.CyNcStruct.Lib3D.RayXYZ.TransCoordinates(varRayXYZ, appMatrix));
                }

                // Builds the closed 2D outline of every hole from the original polygon
                // coordinates, dropping z. The last point wraps back to index 0, so a four-point
                // polygon gives four edges, including 3→0.
                var lst = new Brivelin.CyMath.Collections.Line2List();
                foreach (Brivelin.CyMath.Geo3D.Poly3 poly in chimReplHoles)
                {
                    for (int j = 0; j < poly.Points.Count; j++)
                    {
                        int j1 = j + 1;
                        if (j1 >= poly.Points.Count)
                        {
                            j1 = 0;
                        }
                        lst.Add(new Brivelin.CyMath.Geo2D.Line2(new Brivelin.CyMath.Vector2(poly.Points[j]), new Brivelin.CyMath.Vector2(poly.Points[j1])));
                    }
                }

                // The cut planes below are written into the ray's tag, so each clipped ray first
                // gets its own TiePieceInfo copy rather than sharing it with other rays that carry
                // the same tag.
                foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ tmpR in cloneAxisList.Rays)
                {
                    var r = tmpR.Tag as RoofStatics.TiePieceInfo;
                    if (r != null)
                    {
                        tmpR.Tag = r.CloneSpecial();
                    }
                }

                // For each ray end lying on a non-parallel hole edge (endpoints included), the
                // first such edge supplies that end's cut. The plane point is the ray end, and the
                // normal is the edge direction (dx, dy) turned to (-dy, dx). Example: edge
                // (0,0)→(100,0) gives normal (0,1,0). An end that lies on no edge keeps its
                // existing plane. TiePieceGetNcNode turns these planes into saw cuts.
                foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ ray in cloneAxisList.Rays)
                {
                    var cd = ray.Tag as RoofStatics.TiePieceInfo;
                    var line2 = new Brivelin.CyMath.Geo2D.Line2(new Brivelin.CyMath.Vector2(ray.Org), new Brivelin.CyMath.Vector2(ray.End));
                    foreach (Brivelin.CyMath.Geo2D.Line2 line in lst)
                    {
                        if (line.IsParallelTo(line2))
                        {
                            continue;
                        }
                        if (!line2.p1.OnLineSegment(line.p1, line.p2, true))
                        {
                            continue;
                        }
                        var perp = line.p2 - line.p1;
                        cd.cutInfo.mPlane1.Point = ray.Org.Clone() as Brivelin.CyMath.Vector3;
                        cd.cutInfo.mPlane1.Normal = Brivelin.CyMath.Vector3.Normalize(new Brivelin.CyMath.Vector3(-perp.y, perp.x, 0));
                        cd.cutInfo.mClippObj1 = line;
                        break;
                    }
                    foreach (Brivelin.CyMath.Geo2D.Line2 line in lst)
                    {
                        if (line.IsParallelTo(line2))
                        {
                            continue;
                        }
                        if (!line2.p2.OnLineSegment(line.p1, line.p2, true))
                        {
                            continue;
                        }
                        var perp = line.p2 - line.p1;
                        cd.cutInfo.mPlane2.Point = ray.End;
                        cd.cutInfo.mPlane2.Normal = Brivelin.CyMath.Vector3.Normalize(new Brivelin.CyMath.Vector3(-perp.y, perp.x, 0));
                        cd.cutInfo.mClippObj2 = line;
                        break;
                    }
                }
            }
            
            // Trimmers use a second frame on the reference edge with no height offset or rotation.
            // The group's axes, clipped or not, are moved into it and sorted by x for the border
            // search. The holes are moved into the same frame, and the frame is then raised to
            // cutLine before being passed as world2stat. TiePieceCreateTrimmerNC runs once per
            // hole, each call appending to tpLocAxisList.
            if (rb)
            {
                appMatrix = Brivelin.CyMath.Matrix34.FromTwoPoints(referenceEdge.p1, referenceEdge.p2);
                appMatrixInvert = Brivelin.CyMath.Matrix34.Invert(appMatrix);
                var raysList2 = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
                foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ varRayXYZ in cloneAxisList.Rays)
                {
                    raysList2.Add(Brivelin.CyNcStruct.Lib3D.RayXYZ.TransCoordinates(varRayXYZ, appMatrixInvert));
                }

                SortAxisByX(raysList2);
                var chimReplHolesRef = new Brivelin.CyMath.Collections.Poly3List();
                foreach (Brivelin.CyMath.Geo3D.Poly3 poly in chimReplHoles)
                {
                    var tr = new Brivelin.CyMath.Geo3D.Poly3(poly);
                    tr.Transform(new Brivelin.CyMath.Matrix4(appMatrixInvert));
                    chimReplHolesRef.Add(tr);
                }
                appMatrix = Brivelin.CyMath.Matrix34.Translation(0, 0, cutLine) * appMatrix;
                foreach (Brivelin.CyMath.Geo3D.Poly3 poly in chimReplHolesRef)
                {
                    TiePieceCreateTrimmerNC(appMatrix, poly, i, raysList2, ref tpLocAxisList);
                }
            }
        }

        #region Dachstatik

        /// <summary>
        /// Aufhängefirstschienen-Achsen im Koordinatensystem des Dachs erstellen
        /// </summary>
        /// <returns>true im Erfolgsfall</returns>
        public bool TiePiecesCreateAxisArray(out Brivelin.CyNcStruct.Lib3D.RayXYZArray tiePieceAxList, out Brivelin.CyNcStruct.Lib3D.RayXYZArray trimmerAxList)
        {
            // A null section means every surface group of the roof is processed.
            return TiePiecesCreateAxisArray(null, out tiePieceAxList, out trimmerAxList);
        } // TiePiecesCreateAxisArray()

        public bool TiePiecesCreateAxisArray(
            FenviVan.MelvaTix.Elements.Roof.BaseRoofSection baseSection,
            out Brivelin.CyNcStruct.Lib3D.RayXYZArray tiePieceAxList,
            out Brivelin.CyNcStruct.Lib3D.RayXYZArray trimmerAxList
            )
        {            
            // Both outputs are created before any work starts, so even when the method returns
            // false they are non-null and may already be partly filled.
            tiePieceAxList = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            trimmerAxList = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            try
            {
                // Liste der Sparenpaare
                var surfaceGroups = CollectSectionPairs();
                // Groups that yield no rafter pairs are skipped. When a section is given, only
                // pair groups whose mSec1 or mSec2 equals it, or whose extension sections contain
                // it, are processed.
                foreach (RoofStatics.SurfaceGroup surfaceGroup in surfaceGroups)
                {
                    var rafterPairs = surfaceGroup.CreateRafterPairs();
                    if (rafterPairs == null)
                    {
                        continue;
                    }
                    if (baseSection != null)
                    {
                        var pairGroup = surfaceGroup as RoofStatics.PairSurfaceGroup;
                        if (pairGroup == null)
                        {
                            continue;
                        }
                        bool inExtSections = false;
                        foreach (IBaseObject extSection in pairGroup.mExtSections)
                        {
                            var extRoofSection = (FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)extSection;
                            if (extRoofSection != null && extRoofSection.Equals(baseSection))
                            {
                                inExtSections = true;
                                break;
                            }
                        }
                        if (!pairGroup.mSec1.Equals(baseSection) && !pairGroup.mSec2.Equals(baseSection) && !inExtSections)
                        {
                            continue;
                        }
                    }
                    var tpAxisListLocal = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
                    {
                        // CreateTieAxis appends one set of axes per rafter pair and template.
                        // TiePieceCreateHoleVisibility then clips them at holes, replaces the
                        // local list, and adds trimmer rays for this group to trimmerAxList.
                        foreach (RoofStatics.SparrenPair currRpair in rafterPairs)
                        {
                            // Aufhängefirstschienen
                            var tpTplatList = currRpair.GetTiePieceTemplates();
                            foreach (TiePiece tiePieceTempl in tpTplatList)
                            {
                                // erstelle Achsen
                                CreateTieAxis(currRpair, tiePieceTempl, ref tpAxisListLocal);
                            }
                        } // foreach rafterPairs
                        // erzeuge TiePieceTrimmer am Rand von z.B. Kamineinfassungen
                        TiePieceCreateHoleVisibility(surfaceGroup, ref tpAxisListLocal, ref trimmerAxList);
                        if (tpAxisListLocal.Count > 0)
                        {
                            tiePieceAxList.AddRange(tpAxisListLocal);
                        }
                    }
                } // foreach rafter
            }
            catch (Exception ex)
            {
                // Any exception ends all remaining groups. It is logged and reported as false,
                // while the axes gathered so far stay in the outputs.
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Einen NcNode / StatikKnoten zu der Achse erzeuge (für Aufhängefristschienen)
        /// </summary>
        /// <param name="axis"></param>
        /// <returns></returns>
        public Brivelin.CyNcStruct.NcNode TiePieceGetNcNode(Brivelin.CyNcStruct.Lib3D.RayXYZ axis)
        {
            try
            {
                // Only axes tagged with TiePieceInfo become tie-piece nodes. Any other ray, such
                // as a trimmer ray tagged with TrimmerCutInfo, gives null.
                var tag = axis.Tag as RoofStatics.TiePieceInfo;
                if (tag == null)
                {
                    return null;
                }
                // The beam frame runs from Org to End, its length is the axis direction's length,
                // and its cross-section comes from the template's width and height.
                var mat4 = Brivelin.CyMath.Matrix34.FromTwoPoints(axis.Org, axis.End);
                var tmpNcTree = new Brivelin.CyNcStruct.NcTree();
                Brivelin.CyNcStruct.NcNode tpNode = tmpNcTree.Root.CreateBeamNode(true, ResourceHelper.GetString("strTiePiece"),
                                                    mat4, Brivelin.CyNcStruct.eAxisPosture.ePostureOfCutTopFace, axis.Dir.Length,
                                                    tag.tiePieceTemplate.Width, tag.tiePieceTemplate.Height, 0);
                if (tpNode != null)
                {
                    // Tag keeps the source axis so the node can be traced back to it. End saw cuts
                    // are placed only at ends where clipping set a cut plane.
                    tpNode.Typ = 10010;
                    tpNode.Tag = axis;
                    if (tag.cutInfo.mPlane1 != null)
                    {
                        Brivelin.CyNcStruct.CAM.CncSaws.CNC_PlaceSaw(tpNode, axis.Org, tag.cutInfo.mPlane1, null, 0, false);
                    }
                    if (tag.cutInfo.mPlane2 != null)
                    {
                        Brivelin.CyNcStruct.CAM.CncSaws.CNC_PlaceSaw(tpNode, axis.End, tag.cutInfo.mPlane2, null, 0, false);
                    }
                }
                return tpNode;
            }
            catch (Exception ex)
            {
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Fügt die Aufhängefristschienen in die Baugruppe des Dachs ein.
        /// </summary>
        /// <param name="axisList">die Liste der Achsen für die Aufhängefirstschienen</param>
        /// <returns>Liste der Aufhängefristschienen-Statik-Knoten</returns>
        public BaseObjectCollList TiePiecesInsertIntoRoof(Brivelin.CyNcStruct.Lib3D.RayXYZArray axisList)
        {
            // A null section means tie pieces are collected for removal from the whole roof.
            return TiePiecesInsertIntoRoof(null, axisList);
        } // TiePiecesInsertIntoRoof()

        internal static BaseObjectCollList TiePiecesRemove(
            Brivelin.CyAEC.Elements.Roof.AECRoofElement roofElement, 
            FenviVan.MelvaTix.Elements.Roof.BaseRoofSection baseSection)
        {
            // With a section, only tie pieces below that section are collected; without one, all
            // tie pieces below the roof element are collected, searching recursively in both
            // cases.
            BaseObjectCollList toBeRM = null;
            if (baseSection != null)
            {
                toBeRM = baseSection.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), true);
            }
            else
            {
                toBeRM = roofElement.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), true);
            }

            // Wenn eine Aufhängefirstschiene kopiert wurde, dann lösche sie nicht
            var hsList = new BaseObjectCollList();
            // Tie pieces flagged as copied are first gathered in a separate list and then dropped
            // from the removal list, which avoids changing the collection while it is being
            // enumerated. The method only builds the list and deletes nothing itself.
            foreach (IBaseObject rObj in toBeRM)
            {
                var rTie = (FenviVan.MelvaTix.Elements.Beams.BeamTiePiece)rObj;
                if (rTie.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.copied))
                {
                    hsList.Add(rTie);
                }
            }

            foreach (IBaseObject hObj in hsList)
            {
                var rTie = (FenviVan.MelvaTix.Elements.Beams.BeamTiePiece)hObj;
                toBeRM.Remove(rTie);
            }

            return toBeRM;
        } // TiePiecesRemove()

        /// <summary>
        /// Fügt die Aufhängefristschienen in die Baugruppe eines Dachabschnitts ein.
        /// </summary>
        /// <param name="rSection">Einbaudachabschnitt</param>
        /// <param name="axisList">die Liste der Achsen für die Aufhängefirstschienen</param>
        /// <returns>Liste der Aufhängefristschienen-Statik-Knoten</returns>
        public BaseObjectCollList TiePiecesInsertIntoRoof(
            FenviVan.MelvaTix.Elements.Roof.BaseRoofSection rSection,
            Brivelin.CyNcStruct.Lib3D.RayXYZArray axisList)
        {
            // The removal list and the new axes are handed together to the three-argument
            // overload.
            var toBeRM = TiePiecesRemove(roof, rSection);

            return TiePiecesInsertIntoRoof(axisList, toBeRM, true);
        } // TiePiecesInsertIntoRoof()

        #endregion Dachstatik
    } // class RoofStaticalStructure
} // namespace FenviVan.MelvaTix.IxreTia
