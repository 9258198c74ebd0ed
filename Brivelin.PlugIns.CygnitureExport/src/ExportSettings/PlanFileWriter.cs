/*
 * Exports the selected storeys of the active building, writing one plan data file per storey.
 * Write walks each storey and turns its mesh objects into fitments and its walls into inside and
 * outside face contours with their openings as windows, then adds rooms and ceilings, all into a
 * ProjectData stream split into named sections. BaseWallExportXml supplies each wall face: it cuts
 * opening outlines into the face polygon in the wall's own plane and uses IsFakeOpening to leave
 * some holes in place. GetMaterialPaths and ToRoundedVector are shared helpers for catalog paths
 * and 5-place rounding. Visual view managers are switched off during the export, and a progress
 * dialog counts storeys and walls.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

using CygnitureCore.Geo;
using CygnitureCore.Project;
using CygnitureCore.SceneObjects;

using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.CygnitureExport.ResourceHelper;

#endregion

namespace ExportSettings {
/// <summary>
/// Writer that offers two file type descriptions and exports plan data for the storeys chosen in an
/// ExportData object.
/// </summary>
internal class PlanFileWriter: IWriter {

    #region Properties

    /// <summary>
    /// Filled in the constructor with the two file types this writer reports through
    /// SupportedFileTypes.
    /// </summary>
    private readonly FileTypeDescriptionList m_fileTypeDescriptionList = new FileTypeDescriptionList(2);

    private readonly WriterOptions m_writerOptions;

    #endregion

    #region Public Procedures

    /// <summary>
    /// The first description takes its extension from the core resources and the second uses the
    /// fixed ".dpo" extension, in that order.
    /// </summary>
    public PlanFileWriter() {
        m_fileTypeDescriptionList.Add(new FileTypeDescription(ResourceHelper.GetString("strPlnFileDescription"),
            CygnitureCore.ResourceHelper.GetString("strProjectExtensionWithDot")));
        m_fileTypeDescriptionList.Add(new FileTypeDescription(ResourceHelper.GetString("strPloFileDescription"),
            ".dpo"));
    }

    #endregion

    #region Public Procedures

    /// <summary>
    /// Each selected storey gets its own ProjectData, which is written to
    /// props.CreateOutputFile(storey name) and then replaced by a fresh one with the same header.
    /// An exception outside the per-wall handler ends the loop, so files already written for
    /// earlier storeys stay on disk.
    /// </summary>
    public void Write(ExportData props, string catalogPath) {
        ProjectData data = new ProjectData();
        // Storeys are read from the current building of this environment.
        BEnvironment env = AECManager.GetEnvironment(Application.ActiveDocument);

        bool resetBearingDepth = false;
        // The returned flag is kept so the finally block re-enables the view managers only when
        // this call reports it disabled them.
        bool visSave = Application.ActiveDocument.DisableAllViewMans(ViewManEnableToggleFlags.Visual);

        CyProgressDialog progressDialog = new CyProgressDialog();
        // tasks is reset for each storey, so each storey's sub-maximum counts only its own walls.
        int tasks = 0;
        // The overall maximum is the number of selected guids. A guid that matches no storey of
        // the current building never advances OverallValue, so the bar then stops short of its
        // maximum.
        int totalMax = props.StoryGuids.Count;
        int wsCounter = 0;

        progressDialog.OverallMaximum = totalMax;
        progressDialog.OverallText = ResourceHelper.GetString("strExporting");

        // The dialog is shown modeless, and DoEvents in the wall loop keeps it repainting.
        progressDialog.Show(Application.MDIParent);
        try {
            // Every output file starts with this header string followed by a closed PLAN section,
            // and the same pair is added again after each storey is written.
            data.AddData("BrivelinImport");
            data.FinishDataSection("PLAN");
            // Storeys are visited in building order, not in the order of the selection.
            foreach (BStory story in env.CurrentBuilding.Stories) {
                if (!props.StoryGuids.Contains(story.ObjectGuid)) {
                    continue;
                }
                progressDialog.SubText = story.Props.ObjectName;

                if (props.StoryGuids.Contains(story.ObjectGuid)) {
                    // A first pass counts the BaseWall items so the sub-progress maximum matches
                    // the one increment each wall makes in the second pass.
                    tasks = 0;
                    foreach (BFoil foil in story.Foils.BaseObjectList) {
                        for (int j = 0; j < foil.BaseObjectList.Count; j++) {
                            if (foil.BaseObjectList[j] is BaseWall) {
                                tasks++;
                            }
                        }
                    }

                    progressDialog.SubValue = 0;
                    progressDialog.SubMaximum = tasks;

                    // Export Building Objects
                    foreach (BFoil foil in story.Foils.BaseObjectList) {
                        for (int j = 0; j < foil.BaseObjectList.Count; j++) {
                            // Only BMeshObject items become fitments; the rest of the foil's
                            // objects are skipped here.
                            BMeshObject bMeshObject = foil.BaseObjectList[j] as BMeshObject;
                            if (bMeshObject != null) {
                                SceneFitment fitment = new SceneFitment();

                                // The "*" placeholder in the object file name is replaced by the
                                // objects subfolder from the exe config, which defaults to
                                // "Objects". For example "*\Chairs\a.cyg" becomes
                                // "Objects\Chairs\a.cyg", and Url is that path under the catalog
                                // root.
                                string relativeUrlObjects = GlobalConfig.GetExeConfigValue("Catalog-SubPathObjects", "Objects");
                                string relativePath = bMeshObject.Filename.Replace("*", relativeUrlObjects);
                                fitment.Url = Path.Combine(GlobalConfig.CatalogPath, relativePath);
                                fitment.RelativeUrl = relativePath;
                                fitment.Position = bMeshObject.GetVisualizationObject().GetWorldPosition();
                                fitment.Size = bMeshObject.GetVisualizationObject().GetWorldExtends();
                                // The fitment height is made relative to the storey: a world z of
                                // 3.0 on a storey at level 2.8 is stored as 0.2.
                                fitment.Position.z -= story.Level;

                                Vector3 position = new Vector3();
                                Vector3 rotation = new Vector3();
                                Vector3 scale = new Vector3();
                                Vector3 translate = new Vector3();
                                // Only the z rotation from the decomposed world matrix is used. It
                                // is converted to degrees and rounded to 4 places, so 1.5708 rad
                                // becomes 90.0002.
                                Matrix4.Decompose(bMeshObject.GetVisualizationObject().WorldTransform.Matrix, position, scale, rotation, translate);
                                fitment.Rotation = (float)Util.Round(Util.RadiansToDegrees(rotation.z), 4);

                                fitment.WriteData(data);
                            }
                        }
                    }
                    // FITMENTS is closed once per storey, after all of its fitments.
                    data.FinishDataSection("FITMENTS");

                    // Export Walls + Windows
                    List<BaseCeiling> ceilings = new List<BaseCeiling>();
                    foreach (BFoil foil in story.Foils.BaseObjectList) {
                        for (int j = 0; j < foil.BaseObjectList.Count; j++) {
                            if (foil.BaseObjectList[j] is BaseCeiling) {
                                ceilings.Add((BaseCeiling)foil.BaseObjectList[j]);
                                continue;
                            }

                            BaseWall wall = foil.BaseObjectList[j] as BaseWall;
                            if (wall == null) {
                                continue;
                            }
                            // Declared before the try so the finally block can see whether the
                            // wall was treated as flat and which bearing depth to restore.
                            bool flatOuterWall = false; double oldBearingDepth = 0;
                            try {
                                // Progress moves before any skip, so walls that are skipped later
                                // still count toward SubMaximum.
                                progressDialog.SubValue++;
                                progressDialog.BringToFront();
                                System.Windows.Forms.Application.DoEvents();

                                ContourPoly contourInside = new ContourPoly();
                                WallSide sideInsidePoly = wall.WallSides[WallSideType.Lower];
                                WallSide sideOutsidePoly;
                                if (!sideInsidePoly.IsOutside()) {
                                    sideOutsidePoly = wall.WallSides[WallSideType.Upper];
                                } else {
                                    sideInsidePoly = wall.WallSides[WallSideType.Upper];
                                    sideOutsidePoly = wall.WallSides[WallSideType.Lower];
                                }
                                WallFaceLocation location = sideInsidePoly.Location;

                                // The inside face is the one that is not marked as outside: Lower
                                // when Lower is not outside, otherwise Upper.
                                Poly3Ex p3Inside = BaseWallExportXml(wall, location, 0, false, false);
                                // A null face means the wall has no face polygons. The wall is
                                // skipped, and the finally block still runs.
                                if (p3Inside == null) {
                                    continue;
                                }
                                // The points are copied into new vectors so that cleaning up the
                                // contour leaves the returned polygon untouched.
                                foreach (Vector3 point in p3Inside[0].Points) {
                                    contourInside.Points.Add(new Vector3(point));
                                }
                                contourInside.Closed = true;
                                contourInside.RemoveUnnecessaryPoints();
                                // A contour with fewer than three points after cleanup has no area
                                // and the wall is dropped.
                                if (contourInside.PointCount < 3) {
                                    continue;
                                }

                                ContourPoly contourOutside = new ContourPoly();
                                location = sideOutsidePoly.Location;
                                // Height is the z extent of the inside contour, used both for the
                                // flat test and to level the outer top edge.
                                double height = contourInside.GetPointMax(Util.AxisType.Z).z - contourInside.GetPointMin(Util.AxisType.Z).z;
                                // A wall counts as flat only when its inside face spans the full
                                // storey height (rounded to 3 places) and is a plain
                                // rectangle; such walls get a rectangular outer face with the
                                // windows left out.
                                flatOuterWall = Util.Round(height, 3) == story.Height && PolyTools.IsRectangle(contourInside);
                                // The flat flag lets BaseWallExportXml replace a rectangular outer
                                // face with a plain rectangle built from the wall segment ends.
                                Poly3Ex p3Outside = BaseWallExportXml(wall, location, 0, flatOuterWall, false);
                                if (p3Outside == null) {
                                    continue;
                                }
                                // The lowest rounded outer point is the reference. For flat walls
                                // every point not at that z is moved to reference plus the inside
                                // height, for example from z 2.62 down to 2.5 when the reference
                                // is 0 and the height is 2.5.
                                Vector3 posReference = ToRoundedVector(p3Outside[0].GetPointMin(Util.AxisType.Z));
                                foreach (Vector3 point in p3Outside[0].Points) {
                                    Vector3 roundedPoint = new Vector3(ToRoundedVector(point));
                                    if (flatOuterWall) { // set to equal height
                                        if (roundedPoint.z != posReference.z) {
                                            roundedPoint.z = posReference.z + height;
                                        }
                                    }
                                    contourOutside.Points.Add(ToRoundedVector(roundedPoint));
                                }
                                contourOutside.Closed = true;
                                contourOutside.RemoveUnnecessaryPoints();
                                if (contourOutside.PointCount < 3) {
                                    continue;
                                }

                                // The bearing depth is zeroed and the wall rebuilt only when the
                                // outer top lies below the inner top. The finally block restores
                                // the old value.
                                if (resetBearingDepth && !flatOuterWall) {
                                    if (contourOutside.GetPointMax(Util.AxisType.Z).z < contourInside.GetPointMax(Util.AxisType.Z).z) {
                                        oldBearingDepth = wall.Props.BearingDepth;
                                        wall.Props.BearingDepth = 0;
                                        wall.Rebuild(true);
                                        AECManager.ChangeElement(wall, false);
                                    }
                                }

                                // Create Wall
                                string[] pathMaterial;
                                string[] pathTexture;
                                // Material 0 supplies the first side. The second side takes
                                // material 2 when there are more than two materials; otherwise
                                // pathMaterial and pathTexture still hold material 0's paths and
                                // are reused. With two materials, for example, both sides get
                                // material 0.
                                GetMaterialPaths(wall.Props.Materials[0], out pathMaterial, out pathTexture);

                                SceneWall wallSwift = new SceneWall();
                                wallSwift.MaterialPaths[0] = pathMaterial;
                                wallSwift.TexturePaths[0] = pathTexture;
                                if (wall.Props.Materials.Count > 2) {
                                    GetMaterialPaths(wall.Props.Materials[wall.Props.Materials.Count > 2 ? 2 : 0], out pathMaterial, out pathTexture);
                                }
                                wallSwift.MaterialPaths[1] = pathMaterial;
                                wallSwift.TexturePaths[1] = pathTexture;

                                // The direction angle is rounded to 2 places only to pick the
                                // axis. Values within about ±0.05 of 0 or between 3.135 and 3.145
                                // give Axis.Y, bands around ±1.57 give Axis.X, and anything else
                                // is Free. For example 1.5703 rounds to 1.57 and gives Axis.X.
                                double angle = Util.Round(wall.Direction.Angle, 2);
                                // The wall polygon and the stored rotation use the unrounded
                                // angle.
                                WallPoly wPoly = new WallPoly(contourInside, contourOutside, wall.Thickness, wall.Direction.Angle);
                                wallSwift.SetPolys(wPoly);
                                wallSwift.Rotation = (float)Util.RadiansToDegrees(wall.Direction.Angle);
                                if ((angle > -0.05 && angle < 0.05) || (angle > 3.135 && angle < 3.145)) {
                                    wallSwift.WallAxis = Axis.Y;
                                }
                                else if ((angle > 1.565 && angle < 1.575) || (angle > -1.575 && angle < -1.565)) {
                                    wallSwift.WallAxis = Axis.X;
                                } else {
                                    wallSwift.WallAxis = Axis.Free;
                                }

                                // Windows
                                foreach (BaseOpening baseOpening in wall.Openings) {
                                    // An opening without a glass outline produces no window at
                                    // all.
                                    Poly3 poly = baseOpening.GetOpeningPoly3(BaseOpening.OpeningContourType.Glass);
                                    if (poly != null) {
                                        // The rotate X, rotate Z, translate order matches
                                        // BaseWallExportXml, so this outline lines up with the
                                        // hole cut into the wall face.
                                        poly.Rotate(Vector3.zeroVector, Vector3.unitX, baseOpening.RefNormalRotationXY);
                                        poly.Rotate(Vector3.zeroVector, Vector3.unitZ, baseOpening.RefNormalRotationZ);
                                        Vector3 translation = baseOpening.Transformation.ExtractTranslate();
                                        poly.Translate(translation);

                                        // The glass outline is moved into the inside contour's
                                        // plane and its z is zeroed there, which projects it flat
                                        // onto that face before it is moved back. ToRoundedVector
                                        // rounds each point in place, so its return value is not
                                        // needed.
                                        Matrix4 world = contourInside.GetPolygonPlane().CreateInverseMatrix();
                                        poly.Transform(world);
                                        foreach (Vector3 point in poly.Points) {
                                            ToRoundedVector(point);
                                            point.z = 0;
                                        }
                                        poly.Transform(world.Inverse());


                                        // The frame outline gets the same placement but is
                                        // projected onto the outside contour's plane.
                                        Poly3 innerPoly = baseOpening.GetOpeningPoly3(BaseOpening.OpeningContourType.Frame);
                                        innerPoly.Rotate(Vector3.zeroVector, Vector3.unitX, baseOpening.RefNormalRotationXY);
                                        innerPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, baseOpening.RefNormalRotationZ);
                                        innerPoly.Translate(translation);

                                        world = contourOutside.GetPolygonPlane().CreateInverseMatrix();
                                        innerPoly.Transform(world);
                                        foreach (Vector3 point in innerPoly.Points) {
                                            ToRoundedVector(point);
                                            point.z = 0;
                                        }
                                        innerPoly.Transform(world.Inverse());

                                        SceneWindow window = new SceneWindow();

                                        // The window URL comes from the window file, the door
                                        // file, or, for a window construction, a scene file
                                        // written here. Other opening types leave Url unset.
                                        BaseWindow winCheck = baseOpening as BaseWindow; // normal window
                                        if (winCheck != null) {
                                            window.Url = winCheck.WindowProps.ObjectFile;
                                        } else {
                                            if (baseOpening is BaseDoor) {
                                                BaseDoor doorCheck = baseOpening as BaseDoor; // normal door
                                                window.Url = doorCheck.DoorProps.ObjectFile;
                                            }
                                            else if (baseOpening is BaseWindowConstruction) {
                                            BaseWindowConstruction constructionCheck = baseOpening as BaseWindowConstruction;
                                                // Construction scene files go into the target path's
                                                // subdirectory.
                                                string path = Path.Combine(props.TargetPath, props.SubDirectory);
                                                if (!System.IO.Directory.Exists(props.TargetPath)) {
                                                    System.IO.Directory.CreateDirectory(path);
                                                }

                                                // The construction's first visual child is treated
                                                // as its geometry group. Children whose material
                                                // GUID equals the sill's outside or inside material
                                                // are left out, and all other children are cloned
                                                // into a new group node.
                                                SillProperties sillProperties = constructionCheck.Properties.GetTypedObject(typeof(SillProperties)) as SillProperties;
                                                
                                                // Create CyVisu Scene Node for Sill
                                                ISceneNode visu = constructionCheck.GetVisualizationObject();
                                                IGroupNode wc = SceneManager.CreateGroupNode();

                                                ISceneNode con = visu.GetChild(0); //CyAEC.Construction Geometry Group
                                                for (int i = 0; i < con.ChildCount; i++) {
                                                    // Restore visu materials
                                                    sillProperties.Materials.UpdateVisuMaterials(constructionCheck.VisualizationMaterials);

                                                    ISceneNode child = con.GetChild(i);
                                                    if (sillProperties.OutsideMaterial.VisuMaterial.GUID != child.Material.GUID &&
                                                        sillProperties.InsideMaterial.VisuMaterial.GUID != child.Material.GUID) {
                                                        wc.AddChild((ISceneNode)((ICloneable)child).Clone());
                                                    }
                                                }
                                                // wsCounter runs across the whole export, so file
                                                // names stay unique across storeys:
                                                // WindowConstruction0.cyg, WindowConstruction1.cyg
                                                // and so on.
                                                string filePath = Path.Combine(path, "WindowConstruction" + wsCounter++ + ".cyg");
                                                if (!Directory.Exists(path)) {
                                                    System.IO.Directory.CreateDirectory(path);
                                                }
                                                SceneManager.WriteSceneNode(wc, filePath);

                                                window.Url = filePath;
                                            }
                                        }
                                        window.Size = new Vector3(baseOpening.Width, baseOpening.Depth, baseOpening.Height);
                                        if (!String.IsNullOrEmpty(window.Url)) {
                                            // The relative URL is the URL with the catalog root
                                            // removed and any leading backslash stripped. For
                                            // example "<catalog>\Windows\w.cyg" becomes
                                            // "Windows\w.cyg".
                                            window.RelativeUrl = window.Url.Replace(GlobalConfig.CatalogPath, String.Empty);
                                        }
                                        if (window.RelativeUrl.StartsWith("\\")) {
                                            window.RelativeUrl = window.RelativeUrl.Remove(0, 1);
                                        }

                                        // The hole outline gets the same rotation and translation.
                                        // Its center becomes the window position.
                                        Poly3 outerHolePoly = baseOpening.GetOpeningPoly3(BaseOpening.OpeningContourType.Hole);
                                        outerHolePoly.Rotate(Vector3.zeroVector, Vector3.unitX, baseOpening.RefNormalRotationXY);
                                        outerHolePoly.Rotate(Vector3.zeroVector, Vector3.unitZ, baseOpening.RefNormalRotationZ);
                                        outerHolePoly.Translate(translation);

                                        // Only when the wall has a lower level is the hole lowered
                                        // by that amount. The glass and frame outlines are then
                                        // lowered the same way and rounded.
                                        if (wall.LowerLevel != 0) {
                                            foreach (Vector3 point in outerHolePoly.Points) {
                                                point.z -= wall.LowerLevel;
                                            }
                                            foreach (Vector3 point in poly.Points) {
                                                point.z -= wall.LowerLevel;
                                                ToRoundedVector(point);
                                            }
                                            foreach (Vector3 point in innerPoly.Points) {
                                                point.z -= wall.LowerLevel;
                                                ToRoundedVector(point);
                                            }
                                        }

                                        // The glass outline is stored as OuterPoly and the frame
                                        // outline as InnerPoly. The window inherits the wall's
                                        // rotation and keeps a link to the wall.
                                        window.SetPosition(outerHolePoly.GetCenter());
                                        window.OuterPoly = new Poly3(poly);
                                        window.Rotation = wallSwift.Rotation;
                                        window.InnerPoly = new Poly3(innerPoly);
                                        window.Wall = wallSwift;
                                        // Size holds opening width and height, with depth 0.
                                        window.Size = new Vector3(baseOpening.OpeningWidth, 0, baseOpening.OpeningHeight);
                                        window.Size = new Vector3(baseOpening.OpeningWidth, 0, baseOpening.OpeningHeight);
                                        wallSwift.Windows.Add(window);
                                    }
                                }
                                // Wall data is written only after all of its windows are attached.
                                wallSwift.WriteData(data);
                            }
                            catch {
                                continue;
                            }
                            finally {
                                // Restoring takes the wall out of the view, resets its depth,
                                // updates its inner segments, rebuilds it, reports the change and
                                // inserts it again, in that order.
                                if (resetBearingDepth && wall != null && !flatOuterWall) {
                                    Application.ActiveDocument.ViewManRemove(wall, true);
                                    wall.Props.BearingDepth = oldBearingDepth;
                                    wall.UpdateInnerSegmentData();
                                    wall.Rebuild(true);
                                    AECManager.ChangeElement(wall, false);
                                    Application.ActiveDocument.ViewManInsert(wall, true);
                                }
                            }

                        }
                    }
                    // WALLS is closed once per storey, after all of its walls.
                    data.FinishDataSection("WALLS");

                    // No data is added between these calls, so FLOOR through GROUPS follow WALLS
                    // in this fixed order with nothing in them.
                    data.FinishDataSection("FLOOR");

                    data.FinishDataSection("MEASURES");

                    data.FinishDataSection("CEILING");

                    data.FinishDataSection("BITMAPS");

                    data.FinishDataSection("CUSTOMER");

                    data.FinishDataSection("GROUPS");

                    // Export Building Data
                    if (story.Rooms.Count > 0) {

                        List<SceneRoom> roomList = GetSceneRoom(story);
                        List<SceneCeiling> ceilList = new List<SceneCeiling>();
                        foreach (BaseCeiling ceil in ceilings) {
                            // Each ceiling contour is copied into a new 3D polygon for its scene
                            // ceiling.
                            Poly3 pCeiling = new Poly3(ceil.Contour);
                            ceilList.Add(new SceneCeiling(pCeiling));

                            Vector3 position = new Vector3();
                            Vector3 rotation = new Vector3();
                            Vector3 scale = new Vector3();
                            Vector3 translate = new Vector3();
                            Matrix4.Decompose(ceil.GetVisualizationObject().WorldTransform.Matrix, position, rotation, scale, translate);
                        }

                        // The storey record carries the rooms, the ceilings and the storey height.
                        SceneStory sStory = new SceneStory(roomList, ceilList, story.Height);
                        sStory.WriteData(data);
                    }

                    // PROJECT is closed whether or not rooms were written.
                    data.FinishDataSection("PROJECT");

                    // The trailer is the value 4 followed by the catalog root path.
                    data.AddData(4 /* End of Data */, true);
                    data.AddData(GlobalConfig.CatalogPath, false);

                    // The storey name is passed to CreateOutputFile to get the path, and a missing
                    // parent directory is created before writing.
                    string outputPath = props.CreateOutputFile(story.Props.ObjectName);

                    if (!Directory.Exists(Path.GetDirectoryName(outputPath))) {
                        Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
                    }

                    data.WriteData(outputPath);

                    // A new stream with the same header replaces the written one so the next
                    // storey's file does not repeat this storey's data.
                    data = new ProjectData();
                    data.AddData("BrivelinImport");
                    data.FinishDataSection("PLAN");

                    // Overall progress advances only after a storey's file has been written.
                    progressDialog.OverallValue++;
                }
            }
        }
        catch (Exception ex) {
            // The message is shown, the loop ends, and the finally block still runs.
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
        finally {
            // View managers are re-enabled only when they were disabled at the start.
            if (visSave) {
                Application.ActiveDocument.EnableAllViewMans(true);
            }

            // The dialog closes on both success and failure.
            progressDialog.Close();
        }
    }

    public string Name{
        get {
            return "CygnitureWriter";
        }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The same list instance is returned on every call.
    /// </summary>
    public FileTypeDescriptionList SupportedFileTypes {
        get {
            return m_fileTypeDescriptionList;
        }
    }

    public WriterOptions WriterOptions {
        get {
            return m_writerOptions;
        }
    }

    #endregion

    #region Private Procedures

    /// <summary>
    /// One scene room per storey room, in story.Rooms order. Each uses its floor's 2D contour
    /// lifted to 3D and rounded, the floor material paths, and the storey height.
    /// </summary>
    private List<SceneRoom> GetSceneRoom(BStory story) {
        List<SceneRoom> roomList = new List<SceneRoom>();

        foreach (BRoom room in story.Rooms) {
            BaseFloor floor = room.Floor;
            Poly2 poly2 = floor.Contour;
            Poly3 poly3 = new Poly3(poly2);

            foreach (Vector3 point in poly3.Points) {
                // Points are rounded in place, so the polygon passed to SceneFloor holds the
                // rounded values.
                ToRoundedVector(point);
            }

            SceneFloor floorCheck = new SceneFloor(poly3);

            string[] pathMaterial;
            string[] pathTexture;
            GetMaterialPaths(floor.FloorProps.Material, out pathMaterial, out pathTexture);

            floorCheck.MaterialPaths[0] = pathMaterial;
            floorCheck.TexturePaths[0] = pathTexture;

            SceneRoom myRoom = new SceneRoom(floorCheck, story.Height);
            roomList.Add(myRoom);
        }

        return roomList;
    }

    /// <summary>
    /// Fills two arrays of two elements each: [0] is the catalog-relative path and [1] the absolute
    /// path under the catalog root. An empty file name or missing texture leaves both entries null.
    /// For example "*\wood.mat" becomes "Materials\wood.mat" plus the catalog-rooted path.
    /// </summary>
    private void GetMaterialPaths(AECMaterial material, out string[] path, out string[] tex) {
        path = new string[2];
        string materialPath = material.VisuMaterialFile;
        // Only a "*\" prefix triggers the materials subfolder, which defaults to "Materials"; any
        // other file name is used unchanged.
        if (materialPath.StartsWith(@"*\")) {
            materialPath = materialPath.Remove(0, 2);
            materialPath = Path.Combine(GlobalConfig.GetExeConfigValue("Catalog-SubPathMaterials", "Materials"), materialPath);
        }
        if (materialPath != String.Empty) {
            path[0] = materialPath;
            path[1] = Path.Combine(GlobalConfig.CatalogPath, materialPath);
        }

        string texturePath = String.Empty;
        // The texture name comes from the visual material's base texture, and stays empty when
        // there is none.
        if(material.VisuMaterial.BaseTexture != null) {
            texturePath =  material.VisuMaterial.BaseTexture.Name;
        }
        // Unlike the material path, the "*\" prefix is only removed here, and the textures
        // subfolder is added below whether or not it was present.
        if (texturePath.StartsWith(@"*\")) {
            texturePath = texturePath.Remove(0, 2);
        }
        // The textures subfolder is put in front only when a texture name exists. A material
        // with no texture keeps an empty path.
        if (texturePath != String.Empty) {
            texturePath = Path.Combine(GlobalConfig.GetExeConfigValue("Catalog-SubPathTextures", "Textures"), texturePath);
        }

        tex = new string[2];
        if (texturePath != String.Empty) {
            tex[0] = texturePath;
            tex[1] = Path.Combine(GlobalConfig.CatalogPath, texturePath);
        }
    }

    /// <summary>
    /// Rounds each coordinate to 5 places by mutating p, then returns that same instance. Callers
    /// that ignore the return value rely on this, for example 1.234567 becomes 1.23457.
    /// </summary>
    private Vector3 ToRoundedVector(Vector3 p) {
        p.x = Util.Round(p.x, 5);
        p.y = Util.Round(p.y, 5);
        p.z = Util.Round(p.z, 5);

        return p;
    }

    /// <summary>
    /// Returns one face of the wall at the given side location as a single contour, or null when
    /// that side has no face polygons. Glass outlines of openings are added as extra polygons. If
    /// none are added and the face has one contour, it is only lowered by LowerLevel. Otherwise all
    /// contours are flattened into the first polygon's plane, the openings are cut out by 2D
    /// difference clipping, and the result is lifted back and lowered. The reference flag selects
    /// which of the two boolean modes is passed to GetWallSideFacePolys.
    /// </summary>
    private Poly3Ex BaseWallExportXml(BaseWall wall, WallFaceLocation location, int contourId 
        ,bool isOverridingBearingDepthOptionForFlatOuterWalls, bool reference) {

        Poly3ExList polyList = wall.GetWallSideFacePolys((int)location, contourId, reference, !reference);
        // Callers treat null as a reason to skip the wall.
        if (polyList.Count == 0) {
            return null;
        }

        // Create Hole Poly in Wall Polys
        foreach (BaseOpening bOpening in wall.Openings) {
            // BaseHole openings add no outline here; every other opening with a glass outline
            // does.
            if (bOpening is BaseHole) {
                continue;
            }
            Poly3 poly = bOpening.GetOpeningPoly3(BaseOpening.OpeningContourType.Glass);
            if (poly != null) {
                // The same rotate X, rotate Z, translate sequence as in Write places the outline
                // in world space.
                poly.Rotate(Vector3.zeroVector, Vector3.unitX, bOpening.RefNormalRotationXY);
                poly.Rotate(Vector3.zeroVector, Vector3.unitZ, bOpening.RefNormalRotationZ);
                Vector3 translation = bOpening.Transformation.ExtractTranslate();
                poly.Translate(translation);
                polyList.Add(new Poly3Ex(poly));
            }
        }

        // With a single contour and no opening outlines, the face is returned lowered but without
        // clipping or rounding.
        if (polyList.Count == 1 && polyList[0].Contours.Count == 1) {
            // Use 3D openings for flat walls, otherwise we cannot use the 2D logic
            foreach (Vector3 point in polyList[0][0].Points) {
                point.z -= wall.LowerLevel;                                        
            }
            return polyList[0];
        }

        {
            Poly2Ex p2Contour = new Poly2Ex();
            {
                // This matrix maps the first polygon's plane onto XY. Its inverse lifts the
                // clipped outline back into the wall plane.
                Matrix4 matrix = polyList[0].GetPolygonPlane().CreateInverseMatrix();
                {
                    Poly3 p3Contour = new Poly3(polyList[0].Contours[0]);
                    p3Contour.Transform(matrix);
                    p2Contour.Contours.Add(PolyTools.Poly3ToPoly2(p3Contour, Vector3.unitZ));
                    {
                        Poly2List finalWalls = new Poly2List();
                        {
                            Poly2Ex poly3D;
                            if (polyList.Count > 1 || polyList[0].Contours.Count > 1) {
                                matrix = polyList[0].GetPolygonPlane().CreateInverseMatrix();

                                poly3D = new Poly2Ex();
                                foreach (Poly3Ex p3contour in polyList) {
                                    Poly3Ex p3 = new Poly3Ex(p3contour);
                                    p3.Transform(matrix);
                                    for (int c = 0; c < p3.Contours.Count; c++) {
                                        Poly2 p2 = PolyTools.Poly3ToPoly2(p3[c], Vector3.unitZ);
                                        // Duplicate and collinear points are removed from every
                                        // flattened contour before clipping.
                                        p2.RemoveDuplicates();
                                        p2.RemoveUnnecessaryPoints();
                                        poly3D.AddContour(p2);
                                    }
                                }

                                // The first flattened contour is the wall outline that the later
                                // contours are cut from.
                                finalWalls.Add(poly3D[0]);

                                Poly2Ex remove = new Poly2Ex();
                                // Each later contour, except those IsFakeOpening accepts, is
                                // subtracted from the current outline. When a difference splits it
                                // into several polygons, all but the first go into remove and are
                                // cut from the first. Whatever that second cut leaves beyond its
                                // first result becomes the new remove set.
                                for (int i = 1; i < poly3D.Contours.Count; i++) { // remove holes of holes
                                    if (IsFakeOpening(poly3D[i], wall.ParentStory)) {
                                        continue;
                                    }
                                    finalWalls = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, finalWalls[0], poly3D.Contours[i]);

                                    if (finalWalls.Count > 1) {
                                        for (int j = 1; j < finalWalls.Count; j++) {
                                            remove.AddPoly(finalWalls[j]);
                                        }
                                    }

                                    if (remove.Contours.Count > 0) { // handle a hole (cut it out, so it will not removed)
                                        Poly2Ex temp = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, new Poly2Ex(finalWalls[0]), new Poly2Ex(remove.Contours));
                                        finalWalls[0] = temp[0];
                                        remove = new Poly2Ex();
                                        for (int j = 1; j < temp.Contours.Count; j++) {
                                            remove.AddPoly(temp.Contours[j]);
                                        }
                                    }
                                }

                                // Pieces still left in remove after the loop are subtracted once
                                // more from the outline.
                                if (remove.Contours.Count > 0) {
                                    Poly2Ex final = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, new Poly2Ex(finalWalls[0]), new Poly2Ex(remove.Contours));
                                    finalWalls[0] = final[0];
                                }

                                // Only the first clipped polygon is kept as the wall face.
                                finalWalls[0].RemoveUnnecessaryPoints();
                                finalWalls[0].Closed = true;
                            }

                            {
                                Poly3Ex p3wall = new Poly3Ex();
                                {
                                    {
                                        {
                                            // remove windows
                                            if (finalWalls[0].IsRectangle && isOverridingBearingDepthOptionForFlatOuterWalls) { // flat outer wall: plain rectangle without windows
                                                // The rectangle spans from the start of the side's
                                                // first segment to the end of its last segment, at z
                                                // 0 and at wall height, without the LowerLevel
                                                // shift. For example, segments from (0,0) to (4,0)
                                                // and height 2.5 give corners (0,0,0), (4,0,0),
                                                // (4,0,2.5) and (0,0,2.5).
                                                WallSegmentList wallSegL = wall.WallSides[(int)location].Segments;
                                                Line2 line2 = new Line2(wallSegL[0].p1, wallSegL[wallSegL.Count - 1].p2);
                                                Poly3 rect = new Poly3();
                                                p3wall = new Poly3Ex();
                                                rect.Points.Add(new Vector3(line2.p1.x, line2.p1.y, 0));
                                                rect.Points.Add(new Vector3(line2.p2.x, line2.p2.y, 0));
                                                rect.Points.Add(new Vector3(line2.p2.x, line2.p2.y, wall.Props.Height));
                                                rect.Points.Add(new Vector3(line2.p1.x, line2.p1.y, wall.Props.Height));
                                                p3wall.AddPoly(rect);
                                            }
                                            else { // normal wall with windows
                                                Poly3Ex p3final = new Poly3Ex();
                                                p3final.AddContour(new Poly3());

                                                // The clipped 2D outline is lifted to z 0, moved
                                                // back into the wall plane with the inverse matrix,
                                                // then lowered by LowerLevel and rounded.
                                                foreach (Vector2 point in finalWalls[0].Points) {
                                                    p3final[0].Points.Add(new Vector3(point.x, point.y, 0));
                                                }

                                                p3final[0].Transform(matrix.Inverse());

                                                foreach (Vector3 point in p3final[0].Points) {
                                                    point.z -= wall.LowerLevel;
                                                    ToRoundedVector(point);
                                                }

                                                p3wall.AddPoly(p3final[0]);
                                            }
                                        }
                                    }
                                }
                                // The returned polygon always holds exactly one contour, which
                                // callers read as index 0.
                                return p3wall;
                            }
                        }
                    }
                }
            }
        }
     }

    /// <summary>
    /// A hole counts as fake when, compared with PolyTools.IsEqual, its left edge is as tall as the
    /// ceiling height preset and its lower-left y lies the storey height minus that preset away
    /// from zero. For example, with storey height 2.75 and preset 2.5, a hole whose left edge runs
    /// from y 0.25 to 2.75 returns true.
    /// </summary>
    private static bool IsFakeOpening(Poly2 hole, BStory story) {
        /* Detects openings that were sliced/cut out on the upper level (fake openings);
         * these are not subtracted from the wall contour.
         */
        double height = story.Props.CeilingHeightPreset;
        // Both corner points come from PolyTools and are taken on the left side of the hole. The
        // upper one is looked up along the x axis.
        Vector2 leftLower = PolyTools.GetLowerLeftPoint(hole);
        Vector2 leftUpper = PolyTools.GetUpperLeftPoint(hole, Vector2.unitX);
        if (PolyTools.IsEqual(Math.Abs(leftUpper.y - leftLower.y), height)
            && PolyTools.IsEqual(Math.Abs(leftLower.y), story.Height - height)) {
            return true;
        }
        return false;
    }

    #endregion
}

}
