using System;
using System.IO;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Brivelin.Plugins.C4DIO;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.C4DIO
{
    public class Cinema4DWriterTests
    {
        // The file is one big-endian chunk "MC50" whose length word covers the whole file; an object becomes
        // an object chunk holding its placement (translation with y and z swapped, then its name), its
        // vertices (y and z swapped) and its faces.
        [Fact]
        public void WriteSceneListWritesTheObjectsPlacementNameAndMesh()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
            IGeometryNode node = Plate("Plate");
            node.LocalTransform.Move(1, 2, 3);
            SceneNodeList scene = new SceneNodeList();
            scene.Add(node);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".c4d");
            try
            {
                Assert.True(((ISceneNodeWriter)new Cinema4DWriter()).Write(scene, file));
                byte[] b = File.ReadAllBytes(file);
                Assert.Equal(0x4D433530, Long(b, 0));
                Assert.Equal(b.Length, Long(b, 4));

                // The file chunk's own payload is 8 bytes; its children follow.
                int obj = Find(b, 16, 0x139C);
                int place = Find(b, obj, 0x139D);
                Assert.Equal(new[] { 1f, 3f, 2f }, new[] { Real(b, place + 8), Real(b, place + 12), Real(b, place + 16) });
                Assert.Equal(5, (b[place + 92] << 8) | b[place + 93]);
                Assert.Equal("Plate", Encoding.ASCII.GetString(b, place + 94, 5));

                int vertices = Find(b, obj, 0x15E0);
                Assert.Equal(4, Long(b, vertices));
                Vector3 vertex = new Vector3();
                for (int i = 0; i < 4; i++)
                {
                    node.DisplayList.GetVertex(i, vertex);
                    Assert.Equal(new[] { (float)vertex.x, (float)vertex.z, (float)vertex.y },
                        new[] { Real(b, vertices + 8 + 12 * i), Real(b, vertices + 12 + 12 * i), Real(b, vertices + 16 + 12 * i) });
                }

                int faces = Find(b, obj, 0x15E1);
                Assert.Equal(2, Long(b, faces));
                for (int i = 0; i < 6; i++)
                {
                    Assert.Equal(node.DisplayList.Faces[i], (b[faces + 8 + 2 * i] << 8) | b[faces + 9 + 2 * i]);
                }
            }
            finally { File.Delete(file); }
        }

        // The plug-in registers one writer and every export of the session goes through it: an export
        // of the document group (foils on) after one of a node list (foils off) writes the group.
        [Fact]
        public void AnExportOfOneNodeAfterOneOfANodeListWritesThatNode()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
            ISceneNodeWriter writer = new Cinema4DWriter();
            SceneNodeList first = new SceneNodeList();
            first.Add(Plate("Plate"));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".c4d");
            try
            {
                Assert.True(writer.Write(first, file));
                Assert.True(writer.Write(Plate("Roofs"), file));
                byte[] b = File.ReadAllBytes(file);
                int place = Find(b, Find(b, 16, 0x139C), 0x139D);
                Assert.Equal("Roofs", Encoding.ASCII.GetString(b, place + 94, 5));
            }
            finally { File.Delete(file); }
        }

        private static IGeometryNode Plate(string name)
        {
            IGeometryNode node = SceneManager.CreateGeometryNode();
            node.Name = name;
            node.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
            node.AddVertex(2, 0, 0, 0, 0, 1, 1, 0);
            node.AddVertex(2, 1, 0, 0, 0, 1, 1, 1);
            node.AddVertex(0, 1, 0, 0, 0, 1, 0, 1);
            node.AddFace();
            return node;
        }

        private static int Long(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        private static float Real(byte[] b, int at)
        {
            return BitConverter.ToSingle(new[] { b[at + 3], b[at + 2], b[at + 1], b[at] }, 0);
        }

        // Walks the sibling chunks from 'at' to the one with the given ID and returns where its payload starts.
        private static int Find(byte[] b, int at, int id)
        {
            while (Long(b, at) != id)
            {
                Assert.NotEqual(0, Long(b, at));
                at += 8 + Long(b, at + 4);
            }
            return at + 8;
        }
    }
}
