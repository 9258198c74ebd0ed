/*
 * Holds a roof's cladding settings and those of its trimmings as plain values with no logic of
 * their own. The copy constructor copies them field by field, and Clone relies on it.
 * GetObjectData writes the values under named keys and the protected constructor reads them back
 * under the same names, with the cladding kind stored as an int.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The cladding of a roof and its trimmings: the kind and thickness of the cladding, the
	/// gutters at the eaves, the ridge tiles, the valley flashings and the verge tiles.
	/// </summary>
	[Serializable]
	public class RoofCladdingProperties : ICloneable, ISerializable
	{
		#region Members

		/// <summary>
		/// The initializers are the values a new instance starts with. The parameterless
		/// constructor keeps them as they are, and the deserializing constructor overwrites each
		/// value it reads.
		/// </summary>
		private RoofCladdingType claddingType = RoofCladdingType.None;
		private double claddingThickness = 0.05;
		private bool withGuttering = true;
		private double gutterDiameter = 0.15;
		private double gutterOffset = 0.0;
		private double gutterOverhang = 0.1;
		private bool withRidgeTiles = true;
		private double ridgeTilesDiameter = 0.2;
		private bool withValleyFlashing = true;
		private double valleyFlushingWidth = 0.4;
		private double valleyFlushingThickness = 0.001;
		private double valleyFlushingOffset = 0.0;
		private bool withVergeTiles = true;
		private double vergeTilesWidth = 0.15;
		private double vergeTilesHeight = 0.05;
		private double vergeOverhang = 0.05;
		private bool withInternal = true;

		#endregion

		#region Constructors

		public RoofCladdingProperties()
		{
		}

		/// <summary>
		/// The source is dereferenced at once, so a null source throws NullReferenceException.
		/// Every field is an enum, double or bool, so the copy shares no objects with the source.
		/// </summary>
		public RoofCladdingProperties(RoofCladdingProperties source)
		{
			claddingType = source.claddingType;
			claddingThickness = source.claddingThickness;
			withGuttering = source.withGuttering;
			gutterDiameter = source.gutterDiameter;
			gutterOffset = source.gutterOffset;
			gutterOverhang = source.gutterOverhang;
			withRidgeTiles = source.withRidgeTiles;
			ridgeTilesDiameter = source.ridgeTilesDiameter;
			withValleyFlashing = source.withValleyFlashing;
			valleyFlushingWidth = source.valleyFlushingWidth;
			valleyFlushingThickness = source.valleyFlushingThickness;
			valleyFlushingOffset = source.valleyFlushingOffset;
			withVergeTiles = source.withVergeTiles;
			vergeTilesWidth = source.vergeTilesWidth;
			vergeTilesHeight = source.vergeTilesHeight;
			vergeOverhang = source.vergeOverhang;
			withInternal = source.withInternal;
		}

		/// <summary>
		/// Each key read here must match, name for name, a key written by GetObjectData.
		/// SerializationInfo throws SerializationException when a requested name is absent, so
		/// renaming a key on one side only breaks reading stored data.
		/// </summary>
		protected RoofCladdingProperties(SerializationInfo info, StreamingContext context)
		{
			// The stored int is cast back without a range check, so a number that matches no
			// RoofCladdingType member still comes back as that number.
			claddingType = (RoofCladdingType)info.GetInt32("CladdingType");
			claddingThickness = info.GetDouble("CladdingThickness");
			withGuttering = info.GetBoolean("WithGuttering");
			gutterDiameter = info.GetDouble("GutterDiameter");
			gutterOffset = info.GetDouble("GutterOffset");
			gutterOverhang = info.GetDouble("GutterOverhang");
			withRidgeTiles = info.GetBoolean("WithRidgeTiles");
			ridgeTilesDiameter = info.GetDouble("RidgeTilesDiameter");
			withValleyFlashing = info.GetBoolean("WithValleyFlashing");
			valleyFlushingWidth = info.GetDouble("ValleyFlushingWidth");
			valleyFlushingThickness = info.GetDouble("ValleyFlushingThickness");
			valleyFlushingOffset = info.GetDouble("ValleyFlushingOffset");
			withVergeTiles = info.GetBoolean("WithVergeTiles");
			vergeTilesWidth = info.GetDouble("VergeTilesWidth");
			vergeTilesHeight = info.GetDouble("VergeTilesHeight");
			vergeOverhang = info.GetDouble("VergeOverhang");
		}

		#endregion

		#region Properties

		/// <summary>
		/// The kind of cladding.
		/// </summary>
		public RoofCladdingType CladdingType
		{
			get { return claddingType; }
			set { claddingType = value; }
		}

		/// <summary>
		/// Thickness of the cladding over the battens.
		/// </summary>
		public double CladdingThickness
		{
			get { return claddingThickness; }
			set { claddingThickness = value; }
		}

		/// <summary>
		/// True when the eaves get gutters.
		/// </summary>
		public bool WithGuttering
		{
			get { return withGuttering; }
			// Setting this to false keeps GutterDiameter, GutterOffset and GutterOverhang
			// unchanged, so setting it back to true brings back the earlier gutter values.
			set { withGuttering = value; }
		}

		public double GutterDiameter
		{
			get { return gutterDiameter; }
			set { gutterDiameter = value; }
		}

		public double GutterOffset
		{
			get { return gutterOffset; }
			set { gutterOffset = value; }
		}

		public double GutterOverhang
		{
			get { return gutterOverhang; }
			set { gutterOverhang = value; }
		}

		/// <summary>
		/// True when the ridges and hips get ridge tiles.
		/// </summary>
		public bool WithRidgeTiles
		{
			get { return withRidgeTiles; }
			set { withRidgeTiles = value; }
		}

		public double RidgeTilesDiameter
		{
			get { return ridgeTilesDiameter; }
			set { ridgeTilesDiameter = value; }
		}

		/// <summary>
		/// True when the valleys get a flashing.
		/// </summary>
		public bool WithValleyFlashing
		{
			get { return withValleyFlashing; }
			set { withValleyFlashing = value; }
		}

		public double ValleyFlushingWidth
		{
			get { return valleyFlushingWidth; }
			set { valleyFlushingWidth = value; }
		}

		public double ValleyFlushingThickness
		{
			get { return valleyFlushingThickness; }
			set { valleyFlushingThickness = value; }
		}

		public double ValleyFlushingOffset
		{
			get { return valleyFlushingOffset; }
			set { valleyFlushingOffset = value; }
		}

		/// <summary>
		/// True when the verges get verge tiles.
		/// </summary>
		public bool WithVergeTiles
		{
			get { return withVergeTiles; }
			set { withVergeTiles = value; }
		}

		public double VergeTilesWidth
		{
			get { return vergeTilesWidth; }
			set { vergeTilesWidth = value; }
		}

		public double VergeTilesHeight
		{
			get { return vergeTilesHeight; }
			set { vergeTilesHeight = value; }
		}

		public double VergeOverhang
		{
			get { return vergeOverhang; }
			set { vergeOverhang = value; }
		}

		/// <summary>
		/// True when the roof gets its internal cladding (the start wizard turns it off for an attika roof).
		/// </summary>
		public bool WithInternal
		{
			get { return withInternal; }
			set { withInternal = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Goes through the copy constructor, so later changes to the clone leave the original
		/// untouched and the reverse also holds.
		/// </summary>
		public object Clone()
		{
			return new RoofCladdingProperties(this);
		}

		/// <summary>
		/// Virtual, so a subclass can add values of its own after calling this one. It must then
		/// also read those values back in its own deserializing constructor.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The kind is written as its numeric value. Reordering or renumbering the
			// RoofCladdingType members changes what stored data reads back as.
			info.AddValue("CladdingType", (int)claddingType);
			info.AddValue("CladdingThickness", claddingThickness);
			info.AddValue("WithGuttering", withGuttering);
			info.AddValue("GutterDiameter", gutterDiameter);
			info.AddValue("GutterOffset", gutterOffset);
			info.AddValue("GutterOverhang", gutterOverhang);
			info.AddValue("WithRidgeTiles", withRidgeTiles);
			info.AddValue("RidgeTilesDiameter", ridgeTilesDiameter);
			info.AddValue("WithValleyFlashing", withValleyFlashing);
			info.AddValue("ValleyFlushingWidth", valleyFlushingWidth);
			info.AddValue("ValleyFlushingThickness", valleyFlushingThickness);
			info.AddValue("ValleyFlushingOffset", valleyFlushingOffset);
			info.AddValue("WithVergeTiles", withVergeTiles);
			info.AddValue("VergeTilesWidth", vergeTilesWidth);
			info.AddValue("VergeTilesHeight", vergeTilesHeight);
			info.AddValue("VergeOverhang", vergeOverhang);
		}

		#endregion
	}
}
