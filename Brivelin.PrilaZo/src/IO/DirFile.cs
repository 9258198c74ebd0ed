using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A set of utility methods that make it easy for clients to quickly read/write header
	/// info for files.
	/// </summary>
	public sealed class DirFile
	{
		private DirFile()
		{
		}
		#region CreatePreviewInfo method

		/// <summary>
		/// Reads the specified .dir file and returns preview info about it.
		/// </summary>
		/// <param name="dirFile">The .dir file to be read.</param>
		/// <returns>The preview info, or null if the file could not be read.</returns>
		public static PreviewInfo CreatePreviewInfo(string dirFile)
		{
			if (!File.Exists(dirFile))
			{
				return null;
			}

			Stream stream = null;
			Bitmap image = null;

			try
			{
				stream = new FileStream(dirFile, FileMode.Open, FileAccess.Read, FileShare.Read);

				// The whole file is also loaded as a Bitmap, so it must be an image format
				// System.Drawing can read. Otherwise the exception is logged and null is returned.
				image = new Bitmap(dirFile);

				// Bytes 2..5 hold a little-endian Int32 giving the title's offset.
				stream.Seek(2, SeekOrigin.Begin);

				BinaryReader binaryReader = new BinaryReader(stream, Encoding.Default);

				int fileInfo = binaryReader.ReadInt32();

				// A negative offset passes this check and makes Seek throw, which ends in null.
				if (fileInfo < binaryReader.BaseStream.Length)
				{
					StringBuilder builder = new StringBuilder();

					binaryReader.BaseStream.Seek(fileInfo, SeekOrigin.Begin);
					// The title ends at '#', '\0' or end of stream and is read in the system ANSI
					// code page (Encoding.Default).
					while (binaryReader.PeekChar() >= 0)
					{
						char ch = binaryReader.ReadChar();
						if (ch == '#' || ch == '\0')
						{
							break;
						}

						builder.Append(ch);
					}

					if (builder.Length > 0)
					{
						return new PreviewInfo(builder.ToString(), "", image);
					}
				}

				// An empty or out-of-range title falls back to the file name without its
				// extension.
				return new PreviewInfo(Path.GetFileNameWithoutExtension(dirFile), "", image);
			}
			catch (Exception e)
			{
				Logging.Log(null, "DirFile.CreatePreviewInfo", e.Message, LoggingType.ExceptionCaught);
				if (image != null)
				{
					image.Dispose();
				}
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}

			return null;
		}

		#endregion
	}
}
