/*
 * Writes and reads AVI files holding one video stream of uncompressed 24 bit, bottom-up DIB
 * frames. AviManager owns at most one VideoStream, got either by opening an existing file or by
 * AddVideoStream on a new one. For writing, VideoStream.Create writes the headers with zero
 * frames, AddFrame appends each frame chunk at the end of the file, and Close appends the idx1
 * index and rewrites the headers in place with the final counts. For reading, Open scans the
 * chunks for format, rate and frame positions, and GetBitmap needs GetFrameOpen before it and
 * GetFrameClose after.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Brivelin.PrilaZo.Drawing.AviFile
{
	/// <summary>
	/// An AVI video file with one stream of uncompressed 24 bit frames: written frame by frame, or
	/// opened to read its frames.
	/// </summary>
	public class AviManager
	{
		private readonly string fileName;
		/// <summary>
		/// Null until the constructor opens the file or AddVideoStream creates the stream.
		/// </summary>
		private VideoStream stream;

		/// <summary>
		/// With open, the existing file is read; otherwise a new file is written on AddVideoStream.
		/// </summary>
		public AviManager(string fileName, bool open)
		{
			this.fileName = fileName;
			if (open)
			{
				stream = VideoStream.Open(fileName);
			}
		}

		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Starts the file's video stream with its first frame; frames are stored uncompressed, so
		/// compress has no effect.
		/// </summary>
		public VideoStream AddVideoStream(bool compress, double frameRate, Bitmap firstFrame)
		{
			// An opened file also has a stream here, so AddVideoStream throws for it as well.
			if (stream != null)
			{
				throw new AviFileException("The file already has a video stream.");
			}
			stream = VideoStream.Create(fileName, frameRate, firstFrame);
			return stream;
		}

		/// <summary>
		/// Completes the headers and index of a written file.
		/// </summary>
		public void Close()
		{
			// For a read stream VideoStream.Close returns without touching the file; frame reading
			// is closed with GetFrameClose.
			if (stream != null)
			{
				stream.Close();
			}
		}
	}

	/// <summary>
	/// The video stream of an AviManager's file.
	/// </summary>
	public class VideoStream
	{
		/// <summary>
		/// Byte sizes of the avih, strh and strf chunk bodies; with them the header block has the
		/// same length for any frame count, so Close can rewrite it over the first bytes without
		/// reaching frame data.
		/// </summary>
		private const int MainHeaderSize = 56, StreamHeaderSize = 56, FormatSize = 40;

		private readonly string fileName;
		/// <summary>
		/// File position of each frame chunk's id, in order; GetBitmap reads 8 bytes past an entry.
		/// </summary>
		private readonly List<long> frameOffsets = new List<long>();
		private double frameRate;
		private int width;
		private int height;
		private int frameSize;
		private FileStream writer;
		/// <summary>
		/// Position of the movi LIST id; index offsets are counted from the movi type code 8 bytes
		/// after it.
		/// </summary>
		private long moviStart;
		private FileStream reader;

		private VideoStream(string fileName)
		{
			this.fileName = fileName;
		}

		public double FrameRate
		{
			get { return frameRate; }
		}

		public int FrameCount
		{
			get { return frameOffsets.Count; }
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		private int Stride
		{
			// One DIB row in bytes, rounded up to a multiple of 4: width 10 gives 30 + 3 = 33,
			// masked to 32; width 4 gives exactly 12.
			get { return (width * 3 + 3) & ~3; }
		}

		internal static VideoStream Create(string fileName, double frameRate, Bitmap firstFrame)
		{
			VideoStream stream = new VideoStream(fileName);
			stream.frameRate = frameRate;
			stream.width = firstFrame.Width;
			stream.height = firstFrame.Height;
			// A 10 x 5 first frame gives 32 * 5 = 160 bytes per frame, and every later frame is
			// scaled to 10 x 5.
			stream.frameSize = stream.Stride * stream.height;
			stream.writer = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
			// Headers go first with zero frames so that frame chunks land after them.
			stream.WriteHeaders();
			stream.AddFrame(firstFrame);
			return stream;
		}

		/// <summary>
		/// Appends a frame; it is scaled to the stream's frame size if it differs.
		/// </summary>
		public void AddFrame(Bitmap frame)
		{
			if (writer == null)
			{
				throw new AviFileException("The stream is not open for writing.");
			}
			// A scaled copy is made only when the size differs; the finally block disposes the
			// copy, never the caller's bitmap.
			Bitmap bitmap = frame.Width == width && frame.Height == height ? frame : new Bitmap(frame, width, height);
			byte[] data = new byte[frameSize];
			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				// With height 5, source row 0 lands at byte 4 * Stride; only width * 3 bytes per
				// row are copied, so padding bytes stay zero.
				for (int y = 0; y < height; y++)
				{
					// DIB rows are stored bottom-up.
					Marshal.Copy(new IntPtr(bits.Scan0.ToInt64() + (long)y * bits.Stride), data, (height - 1 - y) * Stride, width * 3);
				}
			}
			finally
			{
				bitmap.UnlockBits(bits);
				if (!object.ReferenceEquals(bitmap, frame))
				{
					bitmap.Dispose();
				}
			}
			// Not disposed, as that would close the shared FileStream.
			BinaryWriter bw = new BinaryWriter(writer, Encoding.ASCII);
			writer.Seek(0, SeekOrigin.End);
			frameOffsets.Add(writer.Position);
			bw.Write(Encoding.ASCII.GetBytes("00db"));
			// frameSize is a multiple of 4, hence even, so the chunk needs no pad byte.
			bw.Write(frameSize);
			bw.Write(data);
			bw.Flush();
		}

		private void WriteHeaders()
		{
			BinaryWriter bw = new BinaryWriter(writer, Encoding.ASCII);
			writer.Position = 0;
			int framesTotal = frameOffsets.Count;
			// hdrl body: 4 (type) + 64 (avih) + 124 (strl list) = 192 bytes.
			int hdrlSize = 4 + (8 + MainHeaderSize) + (8 + 4 + (8 + StreamHeaderSize) + (8 + FormatSize));
			long moviSize = 4 + framesTotal * (8L + frameSize);
			// For n frames the idx1 chunk adds 8 + 16 * n; with no frames the RIFF size is 4 + 200
			// + 12 = 216.
			long riffSize = 4 + (8 + hdrlSize) + (8 + moviSize) + (framesTotal > 0 ? 8 + 16 * framesTotal : 0);
			FourCC(bw, "RIFF"); bw.Write((int)riffSize); FourCC(bw, "AVI ");
			FourCC(bw, "LIST"); bw.Write(hdrlSize); FourCC(bw, "hdrl");
			FourCC(bw, "avih"); bw.Write(MainHeaderSize);
			// Microseconds per frame, 40000 at 25 fps; flag 0x10 marks the file as having an
			// index.
			bw.Write((int)(1000000 / frameRate)); bw.Write((int)(frameSize * frameRate)); bw.Write(0); bw.Write(0x10);
			bw.Write(framesTotal); bw.Write(0); bw.Write(1); bw.Write(frameSize); bw.Write(width); bw.Write(height);
			bw.Write(new byte[16]);
			FourCC(bw, "LIST"); bw.Write(4 + (8 + StreamHeaderSize) + (8 + FormatSize)); FourCC(bw, "strl");
			FourCC(bw, "strh"); bw.Write(StreamHeaderSize);
			FourCC(bw, "vids"); FourCC(bw, "DIB "); bw.Write(0); bw.Write((short)0); bw.Write((short)0); bw.Write(0);
			// Rate over scale 1000 keeps three decimals: 29.97 fps is written as 29970.
			bw.Write(1000); bw.Write((int)Math.Round(frameRate * 1000)); bw.Write(0); bw.Write(framesTotal); bw.Write(frameSize);
			bw.Write(-1); bw.Write(0); bw.Write((short)0); bw.Write((short)0); bw.Write((short)width); bw.Write((short)height);
			FourCC(bw, "strf"); bw.Write(FormatSize);
			bw.Write(FormatSize); bw.Write(width); bw.Write(height); bw.Write((short)1); bw.Write((short)24); bw.Write(0);
			bw.Write(frameSize); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
			FourCC(bw, "LIST"); bw.Write((int)moviSize);
			// The movi LIST id starts 8 bytes back, at 212 with this fixed header layout.
			moviStart = writer.Position - 8;
			FourCC(bw, "movi");
			bw.Flush();
		}

		internal void Close()
		{
			// Returns for a read stream or a second Close; after Close, AddFrame throws.
			if (writer == null)
			{
				return;
			}
			BinaryWriter bw = new BinaryWriter(writer, Encoding.ASCII);
			writer.Seek(0, SeekOrigin.End);
			FourCC(bw, "idx1");
			bw.Write(16 * frameOffsets.Count);
			foreach (long offset in frameOffsets)
			{
				// Each 16 byte entry holds id, key frame flag 0x10, offset and size; the first
				// frame, at 224, gets 224 - 212 - 8 = 4.
				FourCC(bw, "00db"); bw.Write(0x10); bw.Write((int)(offset - moviStart - 8)); bw.Write(frameSize);
			}
			bw.Flush();
			// Rewritten last, when frameOffsets holds the final count.
			WriteHeaders();
			writer.Close();
			writer = null;
		}

		private static void FourCC(BinaryWriter bw, string code)
		{
			bw.Write(Encoding.ASCII.GetBytes(code));
		}

		/// <summary>
		/// Reads the frame size, rate and frame positions of an uncompressed 24 bit AVI file.
		/// </summary>
		internal static VideoStream Open(string fileName)
		{
			VideoStream stream = new VideoStream(fileName);
			using (BinaryReader br = new BinaryReader(File.OpenRead(fileName), Encoding.ASCII))
			{
				if (ReadFourCC(br) != "RIFF")
				{
					throw new AviFileException("Not an AVI file: " + fileName);
				}
				br.ReadInt32();
				ReadFourCC(br);
				// Chunks are scanned up to the file length.
				stream.ReadChunks(br, br.BaseStream.Length);
			}
			// Width stays 0 when no strf chunk was found.
			if (stream.width == 0)
			{
				throw new AviFileException("The file has no uncompressed video stream: " + fileName);
			}
			stream.frameSize = stream.Stride * stream.height;
			return stream;
		}

		private void ReadChunks(BinaryReader br, long end)
		{
			// A chunk needs its 8 byte id and size inside end.
			while (br.BaseStream.Position + 8 <= end)
			{
				string id = ReadFourCC(br);
				int size = br.ReadInt32();
				// Bodies are padded to even length: a size of 7 moves next 8 bytes on.
				long next = br.BaseStream.Position + size + (size & 1);
				if (id == "LIST")
				{
					ReadFourCC(br);
					// A LIST size counts its 4 byte type, so inner chunks end size - 4 bytes after
					// it.
					ReadChunks(br, br.BaseStream.Position + size - 4);
				}
				else if (id == "strh")
				{
					// Skips type, handler, flags, priority, language and initial frames to reach
					// scale and rate.
					br.ReadBytes(20);
					int scale = br.ReadInt32();
					int rate = br.ReadInt32();
					frameRate = scale != 0 ? (double)rate / scale : 0;
				}
				else if (id == "strf")
				{
					br.ReadInt32();
					width = br.ReadInt32();
					height = br.ReadInt32();
					br.ReadInt16();
					if (br.ReadInt16() != 24 || br.ReadInt32() != 0)
					{
						throw new AviFileException("Only uncompressed 24 bit video is supported.");
					}
				}
				else if (id == "00db" || id == "00dc")
				{
					// Records the chunk id position, as AddFrame does; idx1 and other chunks are
					// passed over.
					frameOffsets.Add(br.BaseStream.Position - 8);
				}
				// Jumping to next skips whatever part of the body the branch left unread.
				br.BaseStream.Position = next;
			}
		}

		private static string ReadFourCC(BinaryReader br)
		{
			return Encoding.ASCII.GetString(br.ReadBytes(4));
		}

		public void GetFrameOpen()
		{
			reader = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}

		/// <summary>
		/// The frame at the position (0 based); GetFrameOpen must have been called.
		/// </summary>
		public Bitmap GetBitmap(int position)
		{
			if (reader == null)
			{
				throw new AviFileException("Call GetFrameOpen before GetBitmap.");
			}
			byte[] data = new byte[frameSize];
			// A position outside 0 to FrameCount - 1 throws from the list indexer.
			reader.Position = frameOffsets[position] + 8;
			reader.Read(data, 0, frameSize);
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(data, (height - 1 - y) * Stride, new IntPtr(bits.Scan0.ToInt64() + (long)y * bits.Stride), width * 3);
			}
			bitmap.UnlockBits(bits);
			// The caller owns the returned bitmap.
			return bitmap;
		}

		public void GetFrameClose()
		{
			if (reader != null)
			{
				reader.Close();
				reader = null;
			}
		}
	}
}
