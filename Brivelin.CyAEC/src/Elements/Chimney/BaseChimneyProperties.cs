/*
 * Holds a chimney's settings: outline width and depth, height or ridge rise, rotation, flues, a
 * ventilation shaft, line style and an optional plan symbol file. Setters for sizes reject zero or
 * negative values, and the flue count rejects only negatives. The values travel three ways: binary
 * serialization, where the serialization constructor reads back every key that GetObjectData
 * writes; CopyValuesTo, which the copy constructor and Clone use; and the dialog defaults, which
 * carry only width, depth, height and flue count.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Chimney
{
	/// <summary>
	/// Size, height, rotation and flues of a chimney.
	/// </summary>
	[Serializable]
	public class BaseChimneyProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private bool useSymbol;
		private string symbolFile;
		private int defaultMaterialStoryID = -1;
		private double width = 0.5;
		private double depth = 0.5;
		private double height = 3.0;
		private bool fixedHeight;
		private double ridgeHeight = 0.8;
		private double rotation;
		private int fluesCount = 1;
		private double flueDimension = 0.2;
		private bool withVentilation;
		private double ventilationWidth = 0.05;
		/// <summary>
		/// Each instance owns its own LineProperties object, so copies never share it; CopyValuesTo
		/// copies values into the destination's existing object.
		/// </summary>
		private LineProperties lineProps;
		/// <summary>
		/// Set at construction and carried through copying and serialization; nothing else in this
		/// class reads it.
		/// </summary>
		private bool instance;

		public BaseChimneyProperties(bool instance)
			: base(typeof(BaseChimney), 0)
		{
			this.instance = instance;
			lineProps = new LineProperties(LineProperties.Default);
		}

		public BaseChimneyProperties(BaseChimneyProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			// Must exist before CopyValuesTo runs, because that method copies into props.lineProps
			// and would fail on null.
			lineProps = new LineProperties();
			source.CopyValuesTo(this);
			// CopyValuesTo does not copy this flag, so the copy constructor copies it itself.
			instance = source.instance;
		}

		protected BaseChimneyProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Each key here must match a key written in GetObjectData; renaming one on either side
			// makes stored data unreadable.
			useSymbol = info.GetBoolean("UseSymbol");
			symbolFile = info.GetString("SymbolFile");
			defaultMaterialStoryID = info.GetInt32("DefaultMaterialStoryID");
			width = info.GetDouble("Width");
			depth = info.GetDouble("Depth");
			height = info.GetDouble("Height");
			fixedHeight = info.GetBoolean("FixedHeight");
			ridgeHeight = info.GetDouble("RidgeHeight");
			rotation = info.GetDouble("Rotation");
			fluesCount = info.GetInt32("FluesCount");
			flueDimension = info.GetDouble("FlueDimension");
			withVentilation = info.GetBoolean("WithVentilation");
			ventilationWidth = info.GetDouble("VentilationWidth");
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			instance = info.GetBoolean("Instance");
		}

		public double Width
		{
			get { return width; }
			set
			{
				// Zero is rejected as well, so a chimney always keeps some width; Depth, Height,
				// FlueDimension and VentilationWidth guard the same way.
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A chimney must be wider than zero.");
				width = value;
			}
		}

		public double Depth
		{
			get { return depth; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A chimney must be deeper than zero.");
				depth = value;
			}
		}

		public double Height
		{
			get { return height; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A chimney must be higher than zero.");
				height = value;
			}
		}

		/// <summary>
		/// True: the chimney keeps its height; false: it rises RidgeHeight above the roof.
		/// </summary>
		public bool FixedHeight
		{
			get { return fixedHeight; }
			set { fixedHeight = value; }
		}

		public double RidgeHeight
		{
			get { return ridgeHeight; }
			set { ridgeHeight = value; }
		}

		/// <summary>
		/// Rotation of the chimney about its position (radians).
		/// </summary>
		public double Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		public int FluesCount
		{
			get { return fluesCount; }
			set
			{
				// Zero flues is allowed; only a negative count throws.
				if (value < 0)
					throw new BaseArgumentOutOfRangeException("value", value, "A chimney cannot have fewer than no flues.");
				fluesCount = value;
			}
		}

		/// <summary>
		/// Width and depth of a square flue.
		/// </summary>
		public double FlueDimension
		{
			get { return flueDimension; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A flue must be wider than zero.");
				flueDimension = value;
			}
		}

		public bool WithVentilation
		{
			get { return withVentilation; }
			set { withVentilation = value; }
		}

		public double VentilationWidth
		{
			get { return ventilationWidth; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A ventilation shaft must be wider than zero.");
				ventilationWidth = value;
			}
		}

		public LineProperties LineProps
		{
			get { return lineProps; }
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			// Writes the fields directly, bypassing the setters, so each value is clamped instead:
			// a stored width of 0 or -0.3 becomes 0.01. The current field value is passed as the
			// fallback for GetValue.
			width = Math.Max(cat.GetValue<double>("Width", width), 0.01);
			depth = Math.Max(cat.GetValue<double>("Depth", depth), 0.01);
			height = Math.Max(cat.GetValue<double>("Height", height), 0.01);
			// Clamped at 0, matching the FluesCount setter, so a stored -2 becomes 0.
			fluesCount = Math.Max(cat.GetValue<int>("FluesCount", fluesCount), 0);
			return true;
		}

		/// <summary>
		/// Only these four values are written to the category; the other settings are not kept as
		/// dialog defaults. Returns false without writing when there is no category.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Width", width);
			cat.SetValue("Depth", depth);
			cat.SetValue("Height", height);
			cat.SetValue("FluesCount", fluesCount);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			// Copying onto itself is a no-op; without this check the method would just rewrite
			// every field with its own value.
			if (ReferenceEquals(destination, this))
				return;
			BaseChimneyProperties props = destination as BaseChimneyProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseChimneyProperties'.");
			props.useSymbol = useSymbol;
			props.symbolFile = symbolFile;
			props.defaultMaterialStoryID = defaultMaterialStoryID;
			// objectName comes from the base class but is copied here too; the instance flag is
			// deliberately left out of this copy.
			props.objectName = objectName;
			props.width = width;
			props.depth = depth;
			props.height = height;
			props.fixedHeight = fixedHeight;
			props.ridgeHeight = ridgeHeight;
			props.rotation = rotation;
			props.fluesCount = fluesCount;
			props.flueDimension = flueDimension;
			props.withVentilation = withVentilation;
			props.ventilationWidth = ventilationWidth;
			// Copies line values into the destination's own object instead of assigning the
			// reference, keeping the two line styles independent.
			props.lineProps.CopyValuesFrom(lineProps);
		}

		public override object Clone()
		{
			// Goes through the copy constructor, so the clone gets its own LineProperties object
			// and the same instance flag.
			return new BaseChimneyProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base values are added first, and the serialization constructor calls the base
			// constructor before reading its own keys.
			base.GetObjectData(info, context);
			info.AddValue("UseSymbol", useSymbol);
			info.AddValue("SymbolFile", symbolFile);
			info.AddValue("DefaultMaterialStoryID", defaultMaterialStoryID);
			info.AddValue("Width", width);
			info.AddValue("Depth", depth);
			info.AddValue("Height", height);
			info.AddValue("FixedHeight", fixedHeight);
			info.AddValue("RidgeHeight", ridgeHeight);
			info.AddValue("Rotation", rotation);
			info.AddValue("FluesCount", fluesCount);
			info.AddValue("FlueDimension", flueDimension);
			info.AddValue("WithVentilation", withVentilation);
			info.AddValue("VentilationWidth", ventilationWidth);
			info.AddValue("LineProps", lineProps);
			info.AddValue("Instance", instance);
		}

		/// <summary>
		/// True to draw the chimney in the plan by its symbol file instead of its outline.
		/// </summary>
		public bool UseSymbol
		{
			get { return useSymbol; }
			set { useSymbol = value; }
		}

		/// <summary>
		/// The 2D symbol file of the chimney's plan symbol.
		/// </summary>
		public string SymbolFile
		{
			get { return symbolFile; }
			set { symbolFile = value; }
		}

		/// <summary>
		/// The story whose material slot the page edits, -1 for all stories.
		/// </summary>
		public int DefaultMaterialStoryID
		{
			get { return defaultMaterialStoryID; }
			set { defaultMaterialStoryID = value; }
		}

		/// <summary>
		/// The plan symbol read from the symbol file, or null when there is none or it cannot be
		/// read.
		/// </summary>
		public BSymbol Symbol
		{
			get
			{
				// The symbol is built anew on every read and is never cached; a null or empty path
				// gives null without trying to load anything.
				if (String.IsNullOrEmpty(symbolFile))
					return null;
				try
				{
					return new BSymbol(null, null, symbolFile);
				}
				catch (BaseException)
				{
					// Only a BaseException while loading becomes null; any other exception reaches
					// the caller.
					return null;
				}
			}
		}
	}
}
