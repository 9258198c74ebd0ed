/*
 * Round-trips chunked files through in-memory streams. CreateFile builds a file with a large,
 * repetitive data chunk and a 3-byte preview chunk, and Write serializes it. Each test then reads
 * the bytes back, either with BrivelinFile or with the lower-level ChunkedFile. Together they
 * check that the header and chunks survive, that compression packs the data chunk into a bzip2
 * container beside the preview, and that a flipped data byte or a removed chunk makes reading
 * fail.
 */
using System.IO;
using System.Text;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.PrilaZo
{
	public class ChunkedFileTests
	{
		private static readonly FourCC DataId = new FourCC("DATA");

		private static BrivelinFile CreateFile(bool compressed)
		{
			BrivelinFile file = new BrivelinFile();
			file.Compressed = compressed;
			file.Header.Signature = BrivelinChunkIDs.CYG_CHUNK_ID_FILEHEAD;
			file.Header.VersionHigh = 3;
			file.Header.VersionLow = 1;
			// The 500 repeated 'x' characters compress very well, so the container can be asserted
			// to be under 500 bytes. The "payload" suffix is a marker that later tests can find in
			// the uncompressed bytes.
			file.Chunks.Add(new FileChunk(DataId, Encoding.ASCII.GetBytes(new string('x', 500) + "payload")));
			file.Chunks.Add(new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW, new byte[] { 1, 2, 3 }));
			return file;
		}

		private static byte[] Write(BrivelinFile file)
		{
			MemoryStream stream = new MemoryStream();
			// The write result is asserted here so that a failed write shows up at the write and
			// not as a confusing read failure later.
			Assert.True(file.Write(stream));
			return stream.ToArray();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void BrivelinFileReadsBackWhatWasWritten(bool compressed)
		{
			byte[] bytes = Write(CreateFile(compressed));

			BrivelinFile read = new BrivelinFile();
			Assert.True(read.Read(new MemoryStream(bytes)));

			Assert.Equal(3, read.Header.VersionHigh);
			Assert.Equal(1, read.Header.VersionLow);
			// The header's FileLength is expected to equal the whole written byte count.
			Assert.Equal(bytes.Length, read.Header.FileLength);
			// Chunk order is not asserted: the IDs are collected and only checked for membership.
			string[] ids = new string[read.Chunks.Count];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = read.Chunks[i].ChunkID.CodeString;
			}
			Assert.Contains("DATA", ids);
			Assert.Contains(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW.CodeString, ids);
			// BrivelinFile.LocateChunk yields the DATA chunk's plain bytes in both the compressed
			// and the uncompressed case.
			Assert.EndsWith("payload", Encoding.ASCII.GetString(read.LocateChunk(DataId).ChunkData));
		}

		[Fact]
		public void CompressedFilePacksAllButThePreviewIntoOneBZip2Container()
		{
			byte[] bytes = Write(CreateFile(true));

			// ChunkedFile reads the chunks as stored and does not unpack the container, so DATA
			// must be absent at this level.
			ChunkedFile raw = new ChunkedFile();
			Assert.True(raw.Read(new MemoryStream(bytes)));

			FileChunk container = raw.LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER);
			Assert.NotNull(container);
			Assert.Null(raw.LocateChunk(DataId));
			Assert.NotNull(raw.LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW));
			Assert.Equal("BZh", Encoding.ASCII.GetString(container.ChunkData, 0, 3));
			Assert.True(container.ChunkData.Length < 500);
			// DecodeContainerChunk unpacks the container's bytes back into chunks, and DATA comes
			// first.
			Assert.Equal("DATA", BrivelinFile.DecodeContainerChunk(container)[0].ChunkID.CodeString);
		}

		[Fact]
		public void ChunkWithWrongChecksumIsNotRead()
		{
			byte[] bytes = Write(CreateFile(false));
			// In an uncompressed file "payload" appears verbatim. Flipping its first byte changes
			// the chunk's content but leaves every length intact.
			int dataPos = Encoding.ASCII.GetString(bytes).IndexOf("payload");
			bytes[dataPos] ^= 0xFF;

			ChunkedFile raw = new ChunkedFile();
			Assert.False(raw.Read(new MemoryStream(bytes)));
			Assert.False(new BrivelinFile().Read(new MemoryStream(bytes)));
		}

		[Fact]
		public void FileWithAChunkCutOutIsNotRead()
		{
			byte[] bytes = Write(CreateFile(false));
			// Finds where the preview chunk's ID occurs in the written bytes.
			int previewPos = Encoding.ASCII.GetString(bytes).IndexOf(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW.CodeString);
			MemoryStream cut = new MemoryStream();
			cut.Write(bytes, 0, previewPos);
			// Copies everything except the 15 bytes starting at the preview ID, so the rest of the
			// file is kept but its contents no longer match the header.
			cut.Write(bytes, previewPos + 15, bytes.Length - previewPos - 15);
			// Rewinds the stream so Read starts at offset 0.
			cut.Position = 0;

			Assert.False(new BrivelinFile().Read(cut));
		}
	}
}
