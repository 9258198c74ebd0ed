using System;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Specific file types supported by Brivelin applications.
	/// </summary>
	public enum CyFileType
	{
		/// <summary>
		/// Generic denotion an any file type
		/// </summary>
		Any = 0,
		/// <summary>
		/// A Brivelin document file.
		/// </summary>
		Document,

		/// <summary>
		/// A Brivelin object file.
		/// </summary>
		Object,

		/// <summary>
		/// Typically a bitmap file.
		/// </summary>
		Image,

		/// <summary>
		/// A CygMaterial file.
		/// </summary>
		Material,

		/// <summary>
		/// 2D Graphic file.
		/// </summary>
		Graphics2D,

		/// <summary>
		/// Tile image
		/// </summary>
		Pattern,

		/// <summary>
		/// Report file
		/// </summary>
		Report,

		/// <summary>
		/// Report template file
		/// </summary>
		ReportTemplate,

		/// <summary>
		/// Text file
		/// </summary>
		Text,

		/// <summary>
		/// Video file
		/// </summary>
		Video,

		/// <summary>
		/// Other names of the types above, as the 3D parts use them: a texture is an image file,
		/// a scene or 3D mesh an object file, a base material a material file (same registers).
		/// </summary>
		Texture = Image,
		TextureFile = Image,
		Scene = Object,
		Product = Object,
		Mesh = Object,
		Mesh3D = Object,
		BaseMaterial = Material,

		// Further names the callers use: symbols, drawings and profile contours are 2D symbol files,
		// scenes/standard parts/geometry object files, pictures images, movies videos, exports
		// reports, projects documents. CyNoType and Generic stand for any file,
		// CyUnknownType for a file of a type registered besides the built-in ones (Custom).
		Template = ReportTemplate,
		Symbol = Graphics2D, SymbolDocument = Graphics2D, Drawing = Graphics2D, ProfileContour = Graphics2D,
		System = Object, CyCygFile = Object, StandardPart = Object, VRML = Object, Object3D = Object, Geometry = Object,
		Picture = Image, RasterGraphicsImage = Image, CyTexture = Image,
		CyMaterial = Material,
		Movie = Video,
		// The catalog's fourth kind of droppable item beside objects, textures and materials: its 2D
		// symbols, which a plan view places (ViewMap2D.StartInsertionTool).
		CyTile = Graphics2D,
		Export = Report,
		Project = Document,
		CyNoType = Any, Generic = Any,
		CyUnknownType = Custom,
		// Disclosure templates are written as reports, FJL templates loaded as report templates.
		// Scripts are the files the application opens as documents (command line, drop).
		DisclosureTemplate = Report, FJLTemplate = ReportTemplate, Script = Document,

		/// <summary>
		/// A construction part.
		/// </summary>
		Part = 11,

		/// <summary>
		/// A file type that can not be operated on.
		/// </summary>
		Unknown = 98,

		/// <summary>
		/// A custom file operation
		/// </summary>
		Custom = 99,

		Mat = Material, CyModel = Object, Models = Object, BrivelinScene = Object, ImageFile = Image, CyGraphics2D = Graphics2D, kGraphics2D = Graphics2D, V2D = Graphics2D, Both = Object, Exporter = Object,
		// Name of the chimney page: a chimney symbol is a 2D symbol file.
		ChimneyFileType = Graphics2D,
		// Name of the plan file export: its plans go with the projects.
		Dpf = Document,
		// Names of the quantity survey (its report template beside the documents) and of the start
		// wizard (the sample projects of the landing page).
		AppDoc = Document, Start = Document
	}

	/// <summary>
	/// A file object can be imported and exported with the option to embed any references to this file.
	/// </summary>
	public enum FileEmbeddingType
	{
		/// <summary>
		/// Never embed a file.
		/// </summary>
		Never,

		/// <summary>
		/// Always embed a file.
		/// </summary>
		Always,

		/// <summary>
		/// Only embed a file if a valid path does not work.
		/// </summary>
		OnlyIfNotFound,

		/// <summary>
		/// Only embed a file if it does not reside on the machines local hard drive.
		/// </summary>
		OnlyIfNotLocal,

		// Names the callers use for the same choices.
		Embed = Always,
		CopyData = Always,
		CompleteFile = Always,
		ALWAYS = Always,
		External = Never,
		LinkData = Never,
		ABSOLUTE = Never,
		AutoUnknown = OnlyIfNotFound,
		MISSING = OnlyIfNotFound,
		AutoAll = OnlyIfNotLocal,
		RELATIVE = OnlyIfNotLocal
	}

	/// <summary>
	/// Basic flags for FileTypeCategory objects.
	/// </summary>
	[Flags]
	public enum FileTypeCategoryFlags
	{
		None = 0,

		/// <summary>
		/// Single bit so more flags can be added alongside it later.
		/// </summary>
		AllowUseObjectSize = 0x00000001,

		// The category offers the preview size options.
		SupportsPreviewSizeOptions = 0x00000002
	}

	/// <summary>
	/// Specific and general file type categories supported by Brivelin applications.
	/// </summary>
	public enum FileTypeCategoryType
	{
		// a background
		Backgrounds,

		// a normal map
		NormalMaps,

		/// <summary>
		/// Custom is fixed at 99 so new built-in categories can be inserted before it without
		/// shifting its value.
		/// </summary>
		Custom = 99,

		// Names the callers use for the categories above.
		Background = Backgrounds,
		NormalMap = NormalMaps,

		// Further categories.
		None = 100,
		Picture,
		Texture,
		Textures = Texture,
		TEXTURE = Texture,
		GlslShader,
		GeometryFile,
		MODEL,
		ANY,
		CyFishGroup,
		CyFoil,
		CyLine,
		CyMesh
	}

	/// <summary>
	/// The categories of the object files whose info chunk names their footprint (object type).
	/// </summary>
	public enum FootprintFileCategoryID
	{
		CyFishGroup = FileTypeCategoryType.CyFishGroup,
		CyFoil = FileTypeCategoryType.CyFoil,
		CyLine = FileTypeCategoryType.CyLine,
		CyMesh = FileTypeCategoryType.CyMesh,
		// The file categories of roof windows and roof panels, by the ids the building model gives
		// them (Brivelin.CyAEC.AECCategoryType.RoofWindow and RoofPanel).
		RoofWindow = 6,
		SolarPanel = 8
	}
}
