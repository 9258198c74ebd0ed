using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// The terrain block: its plan size and offset, the thickness below its surface (or the
	/// automatic thickness), the number of grid segments of its surface, the texture placement
	/// of its top and base and the line style of its outline.
	/// </summary>
	[Serializable]
	public class BaseTerrainProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		private double width = 50.0;
		private double depth = 50.0;
		private double height = 1.0;
		private double translationX = -25.0;
		private double translationY = -25.0;
		private bool autoHeight = true;
		private int segments = 50;
		private readonly LineProperties lineProps;
		private Transform3D textureTransformTop = new Transform3D();
		private Transform3D textureTransformBase = new Transform3D();

		/// <summary>
		/// Properties of a terrain of 50 m by 50 m around the origin.
		/// </summary>
		/// <param name="createDefaultMaterials">True to give the terrain its default materials:
		/// soil for its base, grass for its top.</param>
		public BaseTerrainProperties(bool createDefaultMaterials)
			: base(typeof(BTerrain), 0)
		{
			lineProps = new LineProperties();
			objectName = ResourceHelper.GetString("strTerrainName");
			if (createDefaultMaterials)
			{
				materials.Add(AECMaterial.Standard[1]);
				materials.Add(AECMaterial.Standard[0]);
			}
		}

		public BaseTerrainProperties(BaseTerrainProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			lineProps = new LineProperties();
			source.CopyValuesTo(this);
		}

		protected BaseTerrainProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			width = info.GetDouble("Width");
			depth = info.GetDouble("Depth");
			height = info.GetDouble("Height");
			translationX = info.GetDouble("TranslationX");
			translationY = info.GetDouble("TranslationY");
			autoHeight = info.GetBoolean("AutoHeight");
			segments = info.GetInt32("Segments");
			lineProps = (LineProperties) info.GetValue("LineProps", typeof(LineProperties));
			textureTransformTop = (Transform3D) info.GetValue("TextureTransformTop", typeof(Transform3D));
			textureTransformBase = (Transform3D) info.GetValue("TextureTransformBase", typeof(Transform3D));
		}

		#region Properties

		/// <summary>Size of the terrain in x.</summary>
		public double Width
		{
			get { return width; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "The terrain width must be greater than zero.");
				width = value;
			}
		}

		/// <summary>Size of the terrain in y.</summary>
		public double Depth
		{
			get { return depth; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "The terrain depth must be greater than zero.");
				depth = value;
			}
		}

		/// <summary>Thickness of the terrain below its lowest surface point.</summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>x of the terrain's lower left corner.</summary>
		public double TranslationX
		{
			get { return translationX; }
			set { translationX = value; }
		}

		/// <summary>y of the terrain's lower left corner.</summary>
		public double TranslationY
		{
			get { return translationY; }
			set { translationY = value; }
		}

		/// <summary>True to make the terrain 1 m thick below its lowest surface point.</summary>
		public bool AutoHeight
		{
			get { return autoHeight; }
			set { autoHeight = value; }
		}

		/// <summary>Grid segments of the surface along each side.</summary>
		public int Segments
		{
			get { return segments; }
			set
			{
				if (value < 1)
					throw new BaseArgumentOutOfRangeException("value", value, "The terrain needs at least one segment.");
				segments = value;
			}
		}

		public LineProperties LineProps
		{
			get { return lineProps; }
		}

		public Transform3D TextureTransformTop
		{
			get { return textureTransformTop; }
		}

		public Transform3D TextureTransformBase
		{
			get { return textureTransformBase; }
		}

		#endregion

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseTerrainProperties props = destination as BaseTerrainProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseTerrainProperties'.");
			props.objectName = objectName;
			props.width = width;
			props.depth = depth;
			props.height = height;
			props.translationX = translationX;
			props.translationY = translationY;
			props.autoHeight = autoHeight;
			props.segments = segments;
			props.lineProps.CopyValuesFrom(lineProps);
			props.textureTransformTop = new Transform3D(textureTransformTop);
			props.textureTransformBase = new Transform3D(textureTransformBase);
			props.materials = materials.Copy();
		}

		public override object Clone()
		{
			return new BaseTerrainProperties(this);
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			if (config == null)
				return false;
			height = config.GetValue<double>("Height", height);
			autoHeight = config.GetValue<bool>("AutoHeight", autoHeight);
			segments = Math.Max(1, config.GetValue<int>("Segments", segments));
			lineProps.ReadDefaults(eventArgs);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			if (config == null)
				return false;
			config.SetValue("Height", height);
			config.SetValue("AutoHeight", autoHeight);
			config.SetValue("Segments", segments);
			lineProps.WriteDefaults(eventArgs);
			return config.Configuration.PersistChanges();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Width", width);
			info.AddValue("Depth", depth);
			info.AddValue("Height", height);
			info.AddValue("TranslationX", translationX);
			info.AddValue("TranslationY", translationY);
			info.AddValue("AutoHeight", autoHeight);
			info.AddValue("Segments", segments);
			info.AddValue("LineProps", lineProps);
			info.AddValue("TextureTransformTop", textureTransformTop);
			info.AddValue("TextureTransformBase", textureTransformBase);
		}
	}
}
