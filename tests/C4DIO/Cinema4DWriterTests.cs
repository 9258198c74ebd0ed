using System;
using System.IO;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.Plugins.C4DIO;
using Xunit;

namespace Tests.C4DIO
{
    public class Cinema4DWriterTests
    {
        // The file is one big-endian chunk "MC50" whose length word covers the whole file.
        [Fact]
        public void WriteSceneListWritesFileChunkCoveringTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".c4d");
            try
            {
                Assert.True(((ISceneNodeWriter)new Cinema4DWriter()).Write(new SceneNodeList(), file));
                byte[] bytes = File.ReadAllBytes(file);
                Assert.Equal(new byte[] { 0x4D, 0x43, 0x35, 0x30 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
                Assert.Equal(bytes.Length, (bytes[4] << 24) | (bytes[5] << 16) | (bytes[6] << 8) | bytes[7]);
            }
            finally { File.Delete(file); }
        }
    }
}
