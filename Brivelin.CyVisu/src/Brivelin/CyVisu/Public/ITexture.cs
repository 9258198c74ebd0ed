/*
 * Declares a COM-visible texture: a named image tagged with a GUID, with a width, a height, an
 * optional alpha channel and UInt32 pixels. It can be built from a Bitmap, sampled, copied and
 * stored as chunks.
 */
using System;
using Brivelin.PrilaZo;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Description of ITexture.
	/// </summary>
	[ComVisible(true), Guid("737A2E37-979D-4497-9BC1-72BE590CD147"), InterfaceType( ComInterfaceType.InterfaceIsDual )]
	public interface ITexture : ICloneable
	{
		String Name
		{
			get;
			set;
		}
		
		Guid GUID
		{
			get;
			set;
		}
		ITextureFactory Factory
		{
			get;
		}
		Int32 Width
		{
			get;
		}
		Int32 Height
		{
			get;
		}
		bool AlphaChannel
		{
			get;
			set;
		}
		
		/// <summary>
		/// Pixels, Width and Height have no setters, so CreateNew and CreateFromImage are the
		/// members that take new dimensions.
		/// </summary>
		UInt32[] Pixels
		{
			get;
		}
		object Tag
		{
			get;
			set;
		}
		int ReferenceCount
		{
			get;
			set;
		}
		
		bool LockDispose
		{
			get;
			set;
		}
		void CreateNew(Int32 newWidth, Int32 newHeight);
		Boolean CreateFromImage(Bitmap image);
		void Clear(UInt32 value);
		
		Bitmap CreateBitmap();
		
		/// <summary>
		/// GetTexel returns nothing and writes its result into the Color4 passed as outColor.
		/// </summary>
		void GetTexel(Double u, Double v, Boolean filter, Color4 outColor);
		
		void CopyFrom(ITexture sourceTexture);
		
		void CopyTo(ITexture targetTexture);

		Int32 WriteChunk(Stream inStream);
		Boolean ReadChunk(Stream inStream, Int32 dataLen);
				
		double PhysicalWidth { get; set; }
		double PhysicalHeight { get; set; }
				
	}
}
