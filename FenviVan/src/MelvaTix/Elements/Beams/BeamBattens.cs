/*
 * Builds the battens of a roof crease as solids in the crease's coordinate frame. Lath positions
 * come from the battens' local profile polygons. The first polygon serves as the eaves lath
 * profile, and each later one becomes a regular lath axis. The axes are clipped against the crease
 * surfaces, or against the double-roof crease surfaces when there is a double roof, and the
 * clipped pieces become boxes. An eaves lath is swept along an eaves axis that is clipped with the
 * crease's drag boxes. When drag boxes exist, extra lath rows are generated down to the lowest
 * drag box, and verge foot pieces are swept along roof edges that a horizontal drag-box edge lies
 * on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;

using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;

using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Lattenlage
    /// </summary>
    [Serializable]
    public class BeamBattens : AECRoofPartialElement
    {
        /// <summary>
        /// Registers the properties with this element and pushes their visualization materials into
        /// this element's visualizationMaterials.
        /// </summary>
        public BeamBattens(Document doc, BaseNcBeamProperties properties) : base(doc)
        {
            this.objectProps.Add(properties);
            properties.Materials.CloneOrInstantiateVisuMaterials();
            properties.Material.UpdateVisuMaterials(this.visualizationMaterials);
        }

        public BeamBattens(BeamBattens src) : base(src)
        {
        }

        public BeamBattens(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            // Clone gets a new Guid, while CloneUndo keeps the source's identity for undo.
            BeamBattens result = new BeamBattens(this);
            result.objectGuid = Guid.NewGuid();
            return result;
        }
        public override object CloneUndo()
        {
            return new BeamBattens(this);
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            // PluralLower returns the plural string, and every other case, including unknown
            // values, returns the singular string.
            switch (nameCase)
            {
                case TypeNameCase.PluralLower:
                    return ResourceHelper.GetString("strBeamBattens");
                default:
                case TypeNameCase.Singular:
                case TypeNameCase.SingularLower:
                    return ResourceHelper.GetString("strBeamBatten");
            }
        }

        #region Create & Descript
        public static void CreateAndInsert(ToolMulti3D theTool, BeamValleyBoardProperties properties, CyRoofEdge edge)
        {
            try
            {
                Document doc = theTool.Document;
                BFoil foilRef = theTool.FoilRef;
                string undoText = theTool.UndoTextRef;
            }
            catch (Exception exc)
            {
                Logging.Log(null, exc.StackTrace, LoggingType.Error);
            }
        }
        #endregion

        public override void ConstructSolidGeometry()
        {
            try
            {
                // Existing visuals and solids are cleared first. Each early return below therefore
                // leaves the element with no solids.
                if (this.visualizationObject != null)
                    this.DisposeVisualizationObject(false);
                this.ClearSolidGeometry();

                BaseRoofCrease creaseBase = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (creaseBase == null)
                    return;
                Crease crease = creaseBase.CreaseProperties.Data;
                Battens battens = crease.Battens;
                // No battens are built when the crease disables them or when the crease is a
                // verge.
                if (!battens.CreateBattens)
                    return;
                if (crease.IsVerge)
                    return;

                Matrix34 ourGlobal = creaseBase.GetGlobalMatrix();
                // With a double roof, the frame is raised in local Z by the vertical wood offset
                // of the double roof's height plus its distance.
                if (crease.WithDoubleRoof)
                {
                    double Z_Zugabe = crease.GetVertWood(crease.DoubleRoofHeight + crease.DoubleRoofDistance);
                    ourGlobal = ourGlobal * Matrix34.Translation(0, 0, Z_Zugabe);
                }
                this.Transformation.Matrix = new Matrix4(ourGlobal);
                Matrix34 ourInv = this.Transformation.InverseMatrix.GetMatrix34();

                //distance from Eavespoint to 2. Lathing
                double distX = battens.GetDistanceEavespointToSecendBatten();

                Poly2List axisPolyList = new Poly2List();
                // CreateLocal fills axisPolyList from the lath width and height. The first point
                // of each polygon marks a lath position. Index 0 is used for the eaves lath and
                // the rest for regular laths.
                battens.CreateLocal(battens.LathWidth, battens.LathHeight, axisPolyList);

                // The start in X is pulled back by the overhang measured along the slope. With an
                // overhang of 0.5 and a pitch whose cosine is 0.5, roofX becomes -1.0 before the
                // first-lath correction is added.
                double roofX = -crease.Overhang / Util.Cos(crease.Pitch);
                //corection from offset firstLat
                roofX += (distX - battens.FirstLathingDistance);
                double roofZ = battens.RoofDistance;

                RayXYZArray axisList = new RayXYZArray();
                // Each profile from index 1 onward yields one ray. The profile point, shifted by
                // roofX and roofZ, sets the origin, and the direction is the unit X vector before
                // clipping.
                for (int iAxX = 1; iAxX < axisPolyList.Count; iAxX++)
                {
                    Vector2 p = axisPolyList[iAxX].Points[0];
                    axisList.Add(new RayXYZ(0, p.x + roofX, p.y + roofZ, 1, 0, 0));
                }
                //clipp to roof clips
                Poly3List surfaceList = creaseBase.GetCreaseSurfaces();
                if (crease.WithDoubleRoof)
                {
                    Elements.Roof.BaseRoofDoubleCrease sub = creaseBase.DoubleRoofCrease;
                    if (sub != null)
                        surfaceList = sub.GetCreaseSurfaces();
                }
                // With no surfaces, the axes stay unclipped. Otherwise every surface clips the
                // whole list and the results are concatenated, so an axis crossing two surfaces
                // yields a piece for each.
                if (surfaceList.Count > 0)
                {
                    RayXYZArray axisListCli = new RayXYZArray();
                    foreach (Poly3 srf in surfaceList)
                    {
                        CyRoofSurface roofSrf = (CyRoofSurface)srf;
                        RayXYZArray aList = AxisClipping.ClippAxisList(axisList, roofSrf);
                        if (aList != null)
                            axisListCli.AddRange(aList);
                    }
                    axisList = axisListCli;
                }

                //eavesline
                EavesBoard eavesBoard = crease.EavesBoard;
                double eavesWidth = eavesBoard.Width;
                Vector2 lat0 = axisPolyList[0].Points[0];
                // The eaves axis is offset by eavesWidth here. The sweep below subtracts
                // eavesWidth again in Y when it places the solid.
                RayXYZ eavesAxis = new RayXYZ(0, lat0.x + roofX + eavesWidth, lat0.y, 1, 0, 0);

                Poly3List dragBoxList = new Poly3List();
                // Each drag box child with a contour becomes a polygon tagged with its drag
                // element. These polygons feed the eaves clipping, the row range and the verge
                // foot matching.
                Brivelin.CyCore.Collections.BaseObjectCollList dragBoxes = creaseBase.FindChildren(typeof(BaseRoofDragg), false);
                foreach (Brivelin.CyCore.IBaseObject o in dragBoxes)
                {
                    BaseRoofDragg roofDragg = (BaseRoofDragg)o;
                    Poly2 polyBase = BaseRoofDragg.GetContourPoly(roofDragg.DraggProps, creaseBase, true);
                    if (polyBase != null)
                    {
                        Poly3 poly = new Poly3(polyBase);
                        poly.Tag = roofDragg;
                        dragBoxList.Add(poly);
                    }
                }

                RayXYZArray axisVerge = new RayXYZArray();
                axisVerge.Add(eavesAxis);
                if (surfaceList.Count > 0)
                {
                    RayXYZArray axisListCli = new RayXYZArray();
                    foreach (Poly3 srf in surfaceList)
                    {
                        CyRoofSurface roofSrf = (CyRoofSurface)srf;
                        // Unlike the regular laths, the eaves axis is also clipped with the
                        // drag-box polygons.
                        RayXYZArray aList = AxisClipping.ClippAxisList(axisVerge, roofSrf, dragBoxList);
                        if (aList != null)
                            axisListCli.AddRange(aList);
                    }
                    axisVerge = axisListCli;
                }

                //create
                double firstZ = roofZ;
                // The eaves and verge foot pieces sit at roofZ, or at 0 when an eaves board is
                // created.
                if (eavesBoard.WithCreateEavesBoard)
                    firstZ = 0;

                // The eaves profile is placed in the YZ plane at X = 0, so each sweep extrudes it
                // along a ray's direction.
                Poly3 battFoot = new Poly3();
                foreach (Vector2 v2 in axisPolyList[0].Points)
                    battFoot.Points.Add(new Vector3(0, v2.x, v2.y));

                foreach (RayXYZ ray in axisVerge.Rays)
                {
                    Solid cySolid = new Solid();
                    cySolid.Sweep(battFoot, ray.Dir);
                    Matrix4 m4t = new Matrix4(Matrix34.Translation(ray.Org.x,
                                                                   ray.Org.y - eavesWidth,
                                                                   ray.Org.z + firstZ) * ourGlobal);
                    cySolid.Transform(m4t);
                    cySolid.Tag = ray;
                    solids.Add(cySolid);
                }

                // Y and Z of the box are the lath height and width. X is reset for each ray to its
                // clipped length, and pieces shorter than 0.001 are skipped.
                Vector3 boxSize = new Vector3(1, battens.LathHeight, battens.LathWidth);
                {
                    for (int iRay = 0; iRay < axisList.Count; iRay++)
                    {
                        RayXYZ ray = axisList.Item(iRay);
                        Solid cySolid = new Solid();
                        boxSize.x = ray.Dir.Length;
                        if (boxSize.x >= 0.001)
                        {
                            cySolid.Box(boxSize);
                            Matrix4 m4t = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y,
                                ray.Org.z + roofZ) * ourGlobal);
                            cySolid.Transform(m4t);
                            cySolid.Tag = ray;
                            solids.Add(cySolid);
                        }
                    }
                }
                {
                    //verge
                    if (dragBoxList.Count > 0)
                    {
                        // The search starts at 1e99, so the first bounding box always sets the
                        // minimum Y over all drag boxes.
                        double dragbxMinY = 1e99;
                        foreach (Poly3 p3 in dragBoxList)
                        {
                            BBox3 bb = p3.GetBBox();
                            dragbxMinY = Util.Min(dragbxMinY, bb.min.y);
                        }
                        // The first extra row sits one spacing and one lath height below the eaves
                        // axis plus the first lathing distance. For example, with an eaves y of
                        // 1.0, a first distance of 0.4, a spacing of 0.3 and a height of 0.03,
                        // yPos is 1.07.
                        double yPos = eavesAxis.Org.y + battens.FirstLathingDistance - battens.LathingDistance - battens.LathHeight;
                        // The row count runs down to the lowest y of any drag box. For example,
                        // yPos = 2.0, min y = 0.5 and spacing 0.3 give (1.5/0.3)+1 = 6 rows. If
                        // the count is not positive, no rows are built here.
                        int iAmm = (int)((yPos - dragbxMinY) / battens.LathingDistance) + 1;
                        // The regular laths are already solids at this point, so the list can be
                        // replaced by the new rows.
                        axisList = new RayXYZArray();
                        if (iAmm > 0)
                        {
                            double posY = yPos;
                            for (int iL = 0; iL < iAmm; iL++)
                            {
                                // The new rows start at X = 0 and Z = 0, spaced downward in Y, and
                                // are then clipped against the surfaces like the regular laths.
                                axisList.Add(new RayXYZ(0, posY, 0, 1, 0, 0));
                                posY -= battens.LathingDistance;
                            }
                        }
                        if (surfaceList.Count > 0)
                        {
                            RayXYZArray axisListCli = new RayXYZArray();
                            foreach (Poly3 srf in surfaceList)
                            {
                                CyRoofSurface roofSrf = (CyRoofSurface)srf;
                                RayXYZArray aList = AxisClipping.ClippAxisList(axisList, roofSrf);
                                if (aList != null)
                                    axisListCli.AddRange(aList);
                            }
                            axisList = axisListCli;
                        }
                        for (int iRay = 0; iRay < axisList.Count; iRay++)
                        {
                            RayXYZ ray = axisList.Item(iRay);
                            Solid cySolid = new Solid();
                            boxSize.x = ray.Dir.Length;
                            if (boxSize.x >= 0.001)
                            {
                                cySolid.Box(boxSize);
                                Matrix4 m4t = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y,
                                    ray.Org.z + roofZ) * ourGlobal);
                                cySolid.Transform(m4t);
                                cySolid.Tag = ray;
                                solids.Add(cySolid);
                            }
                        }
                        //vergefoot
                        RayXYZArray vrgFootList = new RayXYZArray();
                        // Only roof edges whose Info.TypeID is 1 are collected as candidate rays
                        // for verge foot pieces.
                        foreach (Poly3 srf in surfaceList)
                        {
                            CyRoofSurface roofSrf = (CyRoofSurface)srf;
                            Vector3List edgeList = roofSrf.GetEdgeList(false);
                            foreach (Vector3 v3 in edgeList)
                            {
                                CyRoofEdge edge = (CyRoofEdge)v3;
                                if (edge.Info.TypeID == 1)
                                    vrgFootList.Add(new RayXYZ(true, edge, edge.P2, edge));
                            }
                        }
                        double eps = 0.0001;
                        double distVert = 0;
                        foreach (Poly3 poly in dragBoxList)
                        {
                            for (int ipa = 0; ipa < poly.Points.Count; ipa++)
                            {
                                // ipe wraps to 0, so the closing edge from the last point back to
                                // the first is checked too.
                                int ipe = ipa + 1;
                                if (ipe >= poly.Points.Count)
                                    ipe = 0;
                                // Only drag-box edges whose two endpoints share Y within eps are
                                // tested against the candidate edges.
                                if (Util.Abs(poly.Points[ipa].y - poly.Points[ipe].y) < eps)
                                {
                                    RayXYZ transRay = new RayXYZ(true, poly.Points[ipa], poly.Points[ipe]);
                                    foreach (RayXYZ r in vrgFootList.Rays)
                                    {
                                        // Each candidate edge that a horizontal drag-box edge lies
                                        // on gets the eaves profile swept along it. Several
                                        // matching drag-box edges can sweep the same edge more
                                        // than once.
                                        if (r.Dir.Length > 0.0001 && RayXYZ.LineAboutLine(transRay, r, eps, ref distVert))
                                        {
                                            Solid cySolid = new Solid();
                                            cySolid.Sweep(battFoot, r.Dir);
                                            Matrix4 m4t = new Matrix4(Matrix34.Translation(r.Org.x,
                                                                                           r.Org.y,
                                                                                           r.Org.z + firstZ) * ourGlobal);
                                            cySolid.Transform(m4t);
                                            cySolid.Tag = r;
                                            solids.Add(cySolid);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Top views and a null view manager get no 2D representation.
            if (viewMan != null && !(viewMan is ViewManTopView))
                base.Insert2DRep(viewMan);
        }
    }
}
