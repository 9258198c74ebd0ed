using System;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Defines the valid Brivelin Binary File '4CC's.
	/// </summary>
	public sealed class BrivelinChunkIDs
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, so it is only a holder
		/// for the static identifiers and the check below.
		/// </summary>
		private BrivelinChunkIDs() { }

		/// <summary>
		/// Brivelin Object databases start with the chunk ID "CYGO"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_FILEHEAD = new FourCC("CYGO");
		/// <summary>
		/// Brivelin Material databases start with the chunk ID "CYGM"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_MAT_FILEHEAD = new FourCC("CYGM");
		/// <summary>
		/// Brivelin Project databases start with the chunk ID "CYGP"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_CYP_FILEHEAD = new FourCC("CYGP");
		/// <summary>
		/// Brivelin Viewport databases start with the chunk ID "CVPF"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_CVP_FILEHEAD = new FourCC("CVPF");
		/// <summary>
		/// Brivelin Session databases start with the chunk ID "CYGS"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_CYS_FILEHEAD = new FourCC("CYGS");
		/// <summary>
		/// Brivelin USER Materials Database start with the chunk ID "UMDB"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_UMDB_FILEHEAD = new FourCC("UMDB");
		/// <summary>
		/// Brivelin IMAGE Database start with the chunk ID "IDBF"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_IMDB_FILEHEAD = new FourCC("IDBF");
		/// <summary>
		/// Brivelin Path databases start with the chunk ID "PATH"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_PATH_FILEHEAD = new FourCC("PATH");
		/// <summary>
		/// Brivelin Model Package databases start with the chunk ID "CONT"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_CONTAINER = new FourCC("CONT");
		/// <summary>
		/// Brivelin Maha databases start with the chunk ID "MAHA"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_MAHA_FILEHEAD = new FourCC("MAHA");
		/// <summary>
		/// Document Object Chunk ID - "Doc "
		/// </summary>
		public static FourCC CYG_CHUNK_ID_DOC = new FourCC("Doc ");
		/// <summary>
		/// Base Folder Chunk ID - "BFol"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_BFOIL = new FourCC("BFol");
		/// <summary>
		/// Base Group Chunk ID - "BGrp"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_BGROUP = new FourCC("BGrp");
		/// <summary>
		/// Base Object Chunk ID - "BObj"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_BASEOBJECT = new FourCC("BObj");
		/// <summary>
		/// Base Properties Chunk ID - "BPrp"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_BASEPROPS = new FourCC("BPrp");
		/// <summary>
		/// Image Cache Chunk ID - "ImCa"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_IMAGECACHE = new FourCC("ImCa");
		/// <summary>
		/// Image Database Chunk ID - "IMDB"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_IMAGEDB = new FourCC("IMDB");
		/// <summary>
		/// User Material Chunk ID - "UMat"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_USERMATERIAL = new FourCC("UMat");
		/// <summary>
		/// Cached Geometry Headder Chunk ID - "GeHe"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_GEOHEAD = new FourCC("GeHe");
		/// <summary>
		/// Cached Geometry Data Chunk ID - "GeDa"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_GEODATA = new FourCC("GeDa");
		/// <summary>
		/// Light Definition Chunk ID - "Lite"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_LIGHT = new FourCC("Lite");
		/// <summary>
		/// Brivelin Material Chunk ID - "CMat"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_MATERIAL = new FourCC("CMat");
		/// <summary>
		/// Brivelin Texture Chunk ID - "CTex"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_TEXTURE = new FourCC("CTex");
		/// <summary>
		/// Animation Chunk ID - "Anim"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_ANIMATION = new FourCC("Anim");
		/// <summary>
		/// Strings Chunk ID - "Stri"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_STRINGS = new FourCC("Stri");
		/// <summary>
		/// Comment Chunk ID - "Comm"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_COMMENT = new FourCC("Comm");
		/// <summary>
		/// User Data Chunk ID - "User"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_USERDATA = new FourCC("User");
		/// <summary>
		/// File Tail Chunk ID - "FiTa"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_FILETAIL = new FourCC("FiTa");
		/// <summary>
		/// 2D View Chunk ID - "2DXF"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_2DVIEW = new FourCC("2DXF");
		/// <summary>
		/// Preview Chunk ID - "PrVi"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_PREVIEW = new FourCC("PrVi");
		/// <summary>
		/// Snap Points Chunk ID - "SnPt"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_SNAPPOINTS = new FourCC("SnPt");
		/// <summary>
		/// Symbol Chunk ID - "CSym"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_SYMBOL = new FourCC("CSym");
		/// <summary>
		/// PDF Chunk ID - "Pdf "
		/// </summary>
		public static FourCC CYG_CHUNK_ID_PDF = new FourCC("Pdf ");
		/// <summary>
		/// Brivelin Info Chunk ID - "Info"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_INFO = new FourCC("Info");
		/// <summary>
		/// MAHA Opening Chunk ID - "Open"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_OPENING = new FourCC("Open");
		/// <summary>
		/// MAHA Opening Element Chunk ID - "OpEl"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_OPENING_ELEMENT = new FourCC("OpEl");
		/// <summary>
		/// MAHA Roof Panel Chunk ID - "RoPa"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_ROOF_PANEL = new FourCC("RoPa");
		/// <summary>
		/// MAHA System Object Chunk ID - "SyOb"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_SYSTEM_OBJECT = new FourCC("SyOb");
		/// <summary>
		/// MAHA Opening Construction Chunk ID - "OpCo"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_OPENING_CONSTRUCTION = new FourCC("OpCo");
		/// <summary>
		/// MAHA Bar Arrangement Chunk ID - "BaAr"
		/// </summary>
		public static FourCC CYG_CHUNK_ID_BAR_ARRANGEMENT = new FourCC("BaAr");

		
		/// <summary>
		/// Tests to see if the passed FourCC is one of the known chunk IDs.
		/// Can be used to detect un-known chunks and ignore them.
		/// </summary>
		/// <param name="id">The FourCC to test.</param>
		/// <returns></returns>
		public static bool IsValidChunkID(FourCC id) 
		{
			// Each test uses the == operator of FourCC, so the result depends on how that operator
			// compares two identifiers. The first match returns true, and because every identifier
			// in this class is a distinct four-character string, the order of the tests does not
			// change the result.
			if(id == CYG_CHUNK_ID_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_MAT_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_CYP_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_CVP_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_CYS_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_UMDB_FILEHEAD) return true;
			// "IDBF" marks the start of an image database file and "IMDB" is a separate chunk ID
			// tested further down. Both must stay distinct so a reader can tell a file head from
			// an inner chunk.
			if(id == CYG_CHUNK_ID_IMDB_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_PATH_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_MAHA_FILEHEAD) return true;
			if(id == CYG_CHUNK_ID_CONTAINER) return true;
			// "Doc " and "Pdf " carry a trailing space so the identifier is exactly four
			// characters. Dropping the space would give a different identifier that this test
			// would not match.
			if(id == CYG_CHUNK_ID_DOC) return true;
			if(id == CYG_CHUNK_ID_BFOIL) return true;
			if(id == CYG_CHUNK_ID_BGROUP) return true;
			if(id == CYG_CHUNK_ID_BASEOBJECT) return true;
			if(id == CYG_CHUNK_ID_BASEPROPS) return true;
			if(id == CYG_CHUNK_ID_IMAGECACHE) return true;
			if(id == CYG_CHUNK_ID_IMAGEDB) return true;
			if(id == CYG_CHUNK_ID_USERMATERIAL) return true;
			if(id == CYG_CHUNK_ID_GEOHEAD) return true;
			if(id == CYG_CHUNK_ID_GEODATA) return true;
			if(id == CYG_CHUNK_ID_LIGHT) return true;
			if(id == CYG_CHUNK_ID_MATERIAL) return true;
			if(id == CYG_CHUNK_ID_TEXTURE) return true;
			if(id == CYG_CHUNK_ID_ANIMATION) return true;
			if(id == CYG_CHUNK_ID_STRINGS) return true;
			if(id == CYG_CHUNK_ID_COMMENT) return true;
			if(id == CYG_CHUNK_ID_USERDATA) return true;
			if(id == CYG_CHUNK_ID_FILETAIL) return true;
			if(id == CYG_CHUNK_ID_2DVIEW) return true;
			if(id == CYG_CHUNK_ID_PREVIEW) return true;
			if(id == CYG_CHUNK_ID_SNAPPOINTS) return true;
			if(id == CYG_CHUNK_ID_SYMBOL) return true;
			if(id == CYG_CHUNK_ID_PDF) return true;
			if(id == CYG_CHUNK_ID_INFO) return true;
			if(id == CYG_CHUNK_ID_OPENING) return true;
			if(id == CYG_CHUNK_ID_OPENING_ELEMENT) return true;
			if(id == CYG_CHUNK_ID_ROOF_PANEL) return true;
			if(id == CYG_CHUNK_ID_SYSTEM_OBJECT) return true;
			if(id == CYG_CHUNK_ID_OPENING_CONSTRUCTION) return true;
			if(id == CYG_CHUNK_ID_BAR_ARRANGEMENT) return true;
			// Anything not listed above is reported as unknown, and callers can use that to skip
			// the chunk. A new identifier added as a field is only treated as known once it also
			// gets a test here.
			return false;
		}
	}
}
