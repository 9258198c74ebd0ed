/*
 * Exercises the scene library, starting with camera orbiting and the projection between world and
 * pixels through a renderer. It also covers picking in parallel projection and finishing a frame
 * with a transparent node. File tests write and read .cyg object files, with textures embedded or
 * external, and encode material and texture chunks. The remaining tests cover reference cloning,
 * triangulation of faces with holes or with too few corners, reparenting under groups, and reading
 * indexed bitmaps into textures. Each test builds its own nodes, scene graph and camera. A
 * renderer is created by name, sized and rendered once before projection or picking is asked of
 * it, and it is disposed at the end.
 */
using System;
using System.IO;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.CyVisu
{
    public class SceneTests
    {
        public SceneTests()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
        }

        [Fact]
        public void CameraOrbitKeepsDistanceAndReadsBackItsAngles()
        {
            // Target is set before Position, so the start distance is 8 - 2 = 6 along y. SetPhiPsi
            // moves the camera to the given angles in degrees and keeps that distance from the
            // target.
            ICameraNode cam = SceneManager.CreateCameraNode();
            cam.Target = new Vector3(1, 2, 3);
            cam.Position = new Vector3(1, 8, 3);
            cam.SetPhiPsi(30, 20);
            Assert.Equal(6, cam.Position.GetDistanceTo(cam.Target), 9);
            Assert.Equal(30, cam.Phi, 6);
            Assert.Equal(20, cam.Psi, 6);
            // The camera looks up at 20 degrees: its direction climbs by sin(20).
            Assert.Equal(Math.Sin(20 * Math.PI / 180), cam.Direction.z, 9);
        }

        [Fact]
        public void ProjectionMapsTargetToViewCentreAndBack()
        {
            // With the view sized 2000 x 1000, the target must map to the centre pixel (1000,
            // 500).
            IRenderer renderer = SceneManager.CreateRenderer("BaseRenderer");
            renderer.Resize(2000, 1000);
            ICameraNode cam = SceneManager.CreateCameraNode();
            cam.Target = new Vector3(0, 0, 0);
            cam.Position = new Vector3(3, -4, 2);
            renderer.Render(SceneManager.CreateSceneGraph(), cam);

            Vector2 centre = renderer.WCtoDC(cam.Target);
            Assert.Equal(1000, centre.x, 6);
            Assert.Equal(500, centre.y, 6);

            Vector3 p = new Vector3(0.5, 0.25, -0.3);
            // The point goes to device coordinates with depth and back. The round trip must land
            // within 0.01 of where it started.
            Vector3 back = renderer.DCtoWC3(renderer.WCtoDC3(p));
            // Back from pixels to the world within a pixel (rows are counted from the top).
            Assert.True(back.GetDistanceTo(p) < 0.01, back.ToString());

            // The pick ray through the centre pixel runs along the view direction.
            Ray ray = renderer.GetRay(1000, 499, cam);
            // The pick ray is compared with the camera's own direction vector to within 1e-9.
            Assert.True(ray.direction.GetDistanceTo(cam.Direction) < 1e-9, ray.direction.ToString());
            SceneManager.DisposeRenderer(renderer);
        }

        // In parallel projection a pick on an upright plate in the middle of the view finds it, as in
        // perspective: the pick ray ran from the eye away from the scene.
        [Fact]
        public void PickInParallelProjectionFindsThePlateUnderTheCursor()
        {
            IRenderer renderer = SceneManager.CreateRenderer("BaseRenderer");
            renderer.Resize(400, 300);
            IGeometryNode plate = SceneManager.CreateGeometryNode();
            // The plate lies in the y = 0 plane, from x -1 to 1 and z 0 to 2. Its normals point
            // along -y, towards the camera at y = -8. The last two values of each vertex are its
            // texture coordinates.
            plate.AddVertex(-1, 0, 0, 0, -1, 0, 0, 0);
            plate.AddVertex(1, 0, 0, 0, -1, 0, 1, 0);
            plate.AddVertex(1, 0, 2, 0, -1, 0, 1, 1);
            plate.AddVertex(-1, 0, 2, 0, -1, 0, 0, 1);
            plate.AddFace();
            ISceneGraph scene = SceneManager.CreateSceneGraph();
            scene.AddObject(plate);
            ICameraNode cam = SceneManager.CreateCameraNode();
            cam.Target = new Vector3(0, 0, 1);
            cam.Position = new Vector3(3, -8, 4);
            // The target (0, 0, 1) is the plate's centre, so the middle of the 400 x 300 view
            // falls on the plate in parallel projection too.
            cam.Ortho = true;
            renderer.Render(scene, cam);

            ISceneNode node = null;
            Vector3 pos = new Vector3();
            // The pick is made at the centre of pixel (200, 150), with every snap kind allowed.
            // node receives the hit.
            Assert.True(renderer.PickObject(200.5, 150.5, scene, cam, ref node, pos, SnapFlags.All, 10.0));
            Assert.Same(plate, node);
            SceneManager.DisposeRenderer(renderer);
        }

        // A see-through node (a roof's timber in a 3D view) is put off to the blended pass and drawn
        // there: it was collected again into the list being drawn, and the paint never ended.
        [Fact]
        public void ATransparentNodeIsDrawnInTheBlendedPassAndTheFrameEnds()
        {
            // The GL renderer is given a window handle from a form that is never shown.
            System.Windows.Forms.Form view = new System.Windows.Forms.Form();
            IRenderer renderer = SceneManager.CreateRenderer("RendererGL");
            renderer.GotWindow(view.Handle);
            renderer.Resize(200, 100);
            renderer.DisplayMode = DisplayMode.Flat;
            IGeometryNode node = SceneManager.CreateGeometryNode();
            node.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            node.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            node.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            node.AddFace();
            // The transparent material has to report transparency, or the blended pass that the
            // test is about would not be used.
            node.DisplayList.Material = SceneManager.TransparentMaterial;
            Assert.True(node.DisplayList.Material.HasTransparency);
            ISceneGraph scene = SceneManager.CreateSceneGraph();
            scene.AddObject(node);
            ICameraNode cam = SceneManager.CreateCameraNode();
            cam.Position = new Vector3(1, -5, 3);

            // Render runs on a background thread, and the test waits at most 20 s for it. A frame
            // that never ends fails the assertion instead of hanging the run. Being a background
            // thread, it does not keep the process alive either.
            System.Threading.Thread paint = new System.Threading.Thread(() => renderer.Render(scene, cam));
            paint.IsBackground = true;
            paint.Start();
            Assert.True(paint.Join(20000));
            SceneManager.DisposeRenderer(renderer);
            view.Dispose();
        }

        [Fact]
        public void SceneFileIsWrittenAndReadBack()
        {
            IGeometryNode node = SceneManager.CreateGeometryNode();
            node.Name = "Plate";
            node.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            node.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            node.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            node.AddVertex(0, 1, 0, 0, 0, 1, 0, 1);
            node.AddFace();
            // The four corners of the quad are split into two triangles.
            Assert.Equal(2, node.DisplayList.FaceCount);
            // The local transform is written and read as 16 values.
            node.LocalTransform.Move(0, 0, 5);

            using (MemoryStream stream = new MemoryStream())
            {
                // The node is written to memory, then the stream is rewound so the loader reads
                // from the start.
                Assert.True(((ISceneNodeWriter)new CYGObjectWriter()).Write(node, stream, ".cyg"));
                stream.Position = 0;
                ISceneNode read = ((ISceneNodeLoader)new CygSceneNodeLoader()).Load(stream);

                Assert.NotNull(read);
                // The loader may return a node that wraps the plate. In that case the first node
                // below it that has a display list is used.
                ISceneNode plate = read.DisplayList != null ? read : FirstDrawable(read);
                Assert.Equal("Plate", plate.Name);
                Assert.Equal(2, plate.DisplayList.FaceCount);
                // The quad's max corner (2, 1, 0), lifted 5 by the local transform, gives (2, 1,
                // 5). This shows the transform came back from the file.
                Assert.True(plate.WorldBounds.BoxMax.GetDistanceTo(new Vector3(2, 1, 5)) < 1e-6, plate.WorldBounds.BoxMax.ToString());
            }
        }

        // An object file written with the writer's default options holds its texture's pixels; with
        // External it only names the texture file.
        [Fact]
        public void ATextureIsEmbeddedInTheObjectFileByDefault()
        {
            // A unique name in the temp folder, so runs do not collide. The file is deleted after
            // both writes.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            IGeometryNode node = SceneManager.CreateGeometryNode();
            node.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            node.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            node.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            node.AddFace();
            node.DisplayList.Material = SceneManager.CreateBaseMaterial();
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(16, 16))
            {
                // The seeded random colours give fixed but incompressible pixels, so an embedded
                // copy cannot shrink below the 16 x 16 = 256 bytes the final assertion asks for.
                Random random = new Random(1);
                for (int i = 0; i < 256; i++)
                    bmp.SetPixel(i % 16, i / 16, System.Drawing.Color.FromArgb(random.Next()));
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                node.DisplayList.Material.BaseTexture = SceneManager.CreateBaseTexture();
                node.DisplayList.Material.BaseTexture.CreateFromImage(bmp);
                // The texture is named by the path of the PNG just saved, so the External write
                // has a file to name.
                node.DisplayList.Material.BaseTexture.Name = file;
            }
            long[] lengths = new long[2];
            for (int i = 0; i < 2; i++)
                using (MemoryStream stream = new MemoryStream())
                {
                    CYGObjectWriter writer = new CYGObjectWriter();
                    ((IWriter)writer).WriterOptions["WithPreview"] = false;
                    if (i == 1)
                        ((IWriter)writer).WriterOptions["IncludeTextures"] = FileEmbeddingType.External;
                    Assert.True(((ISceneNodeWriter)writer).Write(node, stream, ".cyg"));
                    lengths[i] = stream.Length;
                }
            File.Delete(file);
            // The default write must be longer than the External one by more than 256 bytes.
            Assert.True(lengths[0] > lengths[1] + 16 * 16, lengths[0] + " " + lengths[1]);
        }

        // A copy of a reference shares its node: retargeting the original leaves the copy's node
        // alive.
        [Fact]
        public void RetargetingAReferenceKeepsTheNodeItsCopyUses()
        {
            IGeometryNode node = SceneManager.CreateGeometryNode();
            node.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            node.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            node.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            node.AddFace();
            ISceneNodeReference reference = SceneManager.CreateSceneNodeReference(node);
            // Clone copies the reference, and the copy points at the same node.
            ISceneNodeReference copy = (ISceneNodeReference)reference.Clone();
            // Pointing the original at a new node must neither change the copy's target nor drop
            // the node from the manager's lookup by GUID.
            reference.ReferencedNode = SceneManager.CreateGeometryNode();
            Assert.Same(node, copy.ReferencedNode);
            Assert.Same(node, SceneManager.FindSceneNode(node.GUID));
        }

        // A negative normal map gain (the bump turned inwards) reads back negative.
        [Fact]
        public void MaterialWithNegativeNormalMapGainReadsBackNegative()
        {
            IMaterial mat = SceneManager.CreateBaseMaterial();
            mat.NormalMapGain = -0.5;
            Guid matID, texID, nrmID, stringID;
            bool alreadyLoaded;
            // The material is encoded to a chunk and decoded again. The returned ids and the
            // alreadyLoaded flag are not checked here.
            IMaterial read = CygFile.DecodeMaterialChunk(CygFile.CreateMaterialChunk(mat),
                out matID, out texID, out nrmID, out stringID, false, out alreadyLoaded);
            Assert.Equal(-0.5, read.NormalMapGain, 2);
        }

        // A texture named by the absolute path of an existing file is linked when saved, not dropped.
        [Fact]
        public void TextureNamedByAnAbsolutePathIsLinked()
        {
            string file = Path.Combine(Path.GetTempPath(), "SceneTestsTexture.png");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(2, 2))
            {
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                ITexture tex = SceneManager.CreateBaseTexture();
                Assert.True(tex.CreateFromImage(bmp));
                tex.Name = file;
                // CreateTextureChunk is called while the file still exists, and it must return a
                // chunk.
                Assert.NotNull(CygFile.CreateTextureChunk(tex, FileEmbeddingType.ABSOLUTE));
            }
            File.Delete(file);
        }

        [Fact]
        public void FaceWithSixCornersAndAHoleIsSplitIntoTriangles()
        {
            IGeometryNode node = SceneManager.CreateGeometryNode();
            // An L-shaped outline (area 12) with a square hole (area 1).
            double[,] outline = { { 0, 0 }, { 4, 0 }, { 4, 2 }, { 2, 2 }, { 2, 4 }, { 0, 4 } };
            for (int i = 0; i < 6; i++)
                node.AddVertex(outline[i, 0], outline[i, 1], 0, 0, 0, 1, 0, 0);
            double[,] hole = { { 0.5, 0.5 }, { 1.5, 0.5 }, { 1.5, 1.5 }, { 0.5, 1.5 } };
            for (int i = 0; i < 4; i++)
                node.AddHoleVertex(0, hole[i, 0], hole[i, 1], 0, 0, 0, 1, 0, 0);
            node.AddFace();

            IDisplayList list = node.DisplayList;
            // A face with 10 corners and one hole is split into 10 + 2 x 1 - 2 = 10 triangles.
            Assert.Equal(10, list.FaceCount);
            double area = 0;
            int a = 0, b = 0, c = 0;
            Vector3 p1 = new Vector3(), p2 = new Vector3(), p3 = new Vector3();
            for (int f = 0; f < list.FaceCount; f++)
            {
                list.GetFace(f, ref a, ref b, ref c);
                list.GetVertex(a, p1);
                list.GetVertex(b, p2);
                list.GetVertex(c, p3);
                // Every triangle turns counter-clockwise seen from +z, like the face.
                double twice = (p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x - p1.x);
                Assert.True(twice > 0, "face " + f);
                area += twice / 2;
            }
            // 12 - 1 = 11, so the triangles cover the outline minus the hole, with no overlap and
            // no gap.
            Assert.Equal(11, area, 9);
        }

        // A face of two corners is dropped and leaves nothing behind: the next face, a pentagon,
        // was split together with the two stale corners.
        [Fact]
        public void AFaceOfTwoCornersLeavesTheNextPentagonWhole()
        {
            IGeometryNode node = SceneManager.CreateGeometryNode();
            // Only two corners, so AddFace has nothing to triangulate.
            node.AddVertex(5, 5, 0, 0, 0, 1, 0, 0);
            node.AddVertex(6, 5, 0, 0, 0, 1, 0, 0);
            node.AddFace();
            // The pentagon is a 2 x 2 square plus the triangle (2,0), (3,1), (2,2) of area 1, for
            // a total of 5.
            double[,] pentagon = { { 0, 0 }, { 2, 0 }, { 3, 1 }, { 2, 2 }, { 0, 2 } };
            for (int i = 0; i < 5; i++)
                node.AddVertex(pentagon[i, 0], pentagon[i, 1], 0, 0, 0, 1, 0, 0);
            node.AddFace();

            IDisplayList list = node.DisplayList;
            double area = 0;
            int a = 0, b = 0, c = 0;
            Vector3 p1 = new Vector3(), p2 = new Vector3(), p3 = new Vector3();
            for (int f = 0; f < list.FaceCount; f++)
            {
                list.GetFace(f, ref a, ref b, ref c);
                list.GetVertex(a, p1);
                list.GetVertex(b, p2);
                list.GetVertex(c, p3);
                // The absolute value is taken, so only the covered area is checked here, not the
                // winding.
                area += Math.Abs((p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x - p1.x)) / 2;
            }
            Assert.Equal(5, area, 9);
        }

        // A node moved under another group is placed by that group: it kept the world placement
        // it had under the first one.
        [Fact]
        public void ANodeMovedToAnotherGroupTakesThatGroupsPlace()
        {
            // upper is lifted 3 along z. lower is left at the origin.
            IGroupNode upper = SceneManager.CreateGroupNode();
            upper.LocalTransform.Move(0, 0, 3);
            IGroupNode lower = SceneManager.CreateGroupNode();
            IGeometryNode plate = SceneManager.CreateGeometryNode();
            plate.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            plate.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            plate.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            plate.AddFace();
            plate.Parent = upper;
            // Under upper, the plate's max z is 0 + 3.
            Assert.Equal(3, plate.WorldBounds.BoxMax.z, 9);

            plate.Parent = lower;
            Assert.Equal(0, plate.WorldBounds.BoxMax.z, 9);
            // The world matrix entry must be 0 as well, so the stored transform lost the lift of
            // 3, and not only the bounds.
            Assert.Equal(0, plate.WorldTransform.Matrix[3, 2], 9);
        }

        // An 8-bit texture (a GIF) 5 pixels wide has rows padded to 8 bytes: each row is read from
        // its own start, not from the padding of the row before.
        [Fact]
        public void IndexedTextureWithPaddedRowsIsReadRowByRow()
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(5, 2, System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
            {
                System.Drawing.Imaging.ColorPalette palette = bmp.Palette;
                palette.Entries[0] = System.Drawing.Color.Black;
                palette.Entries[1] = System.Drawing.Color.White;
                bmp.Palette = palette;
                System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, 5, 2),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);
                // The buffer is two padded rows of data.Stride bytes each. The white row starts at
                // Stride, and bytes 5 to Stride - 1 of each row stay as padding.
                byte[] rows = new byte[data.Stride * 2];
                for (int x = 0; x < 5; x++)
                    rows[data.Stride + x] = 1; // the second row is white
                System.Runtime.InteropServices.Marshal.Copy(rows, 0, data.Scan0, rows.Length);
                bmp.UnlockBits(data);

                ITexture tex = SceneManager.CreateBaseTexture();
                Assert.True(tex.CreateFromImage(bmp));
                // The ten pixels come out packed five per row, without padding. The first five
                // take palette entry 0 (opaque black) and the last five take entry 1 (opaque
                // white).
                for (int i = 0; i < 10; i++)
                    Assert.Equal(i < 5 ? 0xff000000u : 0xffffffffu, tex.Pixels[i]);
            }
        }

        /// <summary>
        /// The search is depth-first in child order. It returns the first child that has a display
        /// list, or else the first such node below that child. It returns null if the subtree has
        /// none. The node passed in is itself never tested.
        /// </summary>
        private static ISceneNode FirstDrawable(ISceneNode node)
        {
            for (int i = 0; i < node.ChildCount; i++)
            {
                ISceneNode child = node.GetChild(i);
                ISceneNode found = child.DisplayList != null ? child : FirstDrawable(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
