using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// What every terrain form and garden element keeps: how it combines with the terrain, its
	/// height, the segments of its outline and how its outline is drawn. A new element's
	/// properties come from the configuration (ReadDefaults).
	/// </summary>
	[Serializable]
	public abstract class BaseTerrainElementProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		private BTerrain.TerrainOp combineMode = BTerrain.TerrainOp.Add;
		private double height;
		private int segments = 16;
		private bool editInDialog;
		private readonly LineProperties lineProps;
		private readonly FillProperties fillProps;

		protected BaseTerrainElementProperties(Type baseObjectType, double height)
			: base(baseObjectType, 0)
		{
			this.height = height;
			lineProps = new LineProperties();
			fillProps = new FillProperties();
		}

		protected BaseTerrainElementProperties(BaseTerrainElementProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			lineProps = new LineProperties();
			fillProps = new FillProperties();
			source.CopyValuesTo(this);
		}

		protected BaseTerrainElementProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			combineMode = (BTerrain.TerrainOp) info.GetValue("CombineMode", typeof(BTerrain.TerrainOp));
			height = info.GetDouble("Height");
			segments = info.GetInt32("Segments");
			lineProps = (LineProperties) info.GetValue("LineProps", typeof(LineProperties));
			fillProps = (FillProperties) info.GetValue("FillProps", typeof(FillProperties));
		}

		#region Properties

		/// <summary>
		/// How the element changes the terrain: raises it, sets its height, or (Insert) is turned
		/// into height points when it is placed.
		/// </summary>
		public BTerrain.TerrainOp CombineMode
		{
			get { return combineMode; }
			set { combineMode = value; }
		}

		/// <summary>
		/// Height (or depth) of the element in metres.
		/// </summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Number of segments of the element's outline and of its height point grid (at least 3).
		/// </summary>
		public int Segments
		{
			get { return segments; }
			set
			{
				if (value < 3)
					throw new BaseArgumentOutOfRangeException("value", value, "A terrain element needs at least 3 segments.");
				segments = value;
			}
		}

		/// <summary>
		/// True while a tool shows a new element in its dialog; not stored.
		/// </summary>
		public bool EditInDialog
		{
			get { return editInDialog; }
			set { editInDialog = value; }
		}

		public LineProperties LineProps
		{
			get { return lineProps; }
		}

		public FillProperties FillProps
		{
			get { return fillProps; }
		}

		/// <summary>
		/// Gives the element its default materials in place of the ones it has.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			materials.Clear();
		}

		#endregion

		#region CyDialogData

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseTerrainElementProperties props = destination as BaseTerrainElementProperties;
			if (props == null || props.GetType() != GetType())
				throw new BaseArgumentException("Parameter 'destination' is not of type '" + GetType().Name + "'.");
			props.objectName = objectName;
			props.combineMode = combineMode;
			props.height = height;
			props.segments = segments;
			props.editInDialog = editInDialog;
			props.lineProps.CopyValuesFrom(lineProps);
			props.fillProps.CopyValuesFrom(fillProps);
			props.materials = materials.Copy();
			CopyElementValuesTo(props);
		}

		/// <summary>
		/// Copies the values of the element type to another instance of it.
		/// </summary>
		protected abstract void CopyElementValuesTo(BaseTerrainElementProperties destination);

		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			if (config == null)
				return false;
			combineMode = (BTerrain.TerrainOp) config.GetValue<int>("CombineMode", (int) combineMode);
			height = config.GetValue<double>("Height", height);
			segments = Math.Max(3, config.GetValue<int>("Segments", segments));
			lineProps.ReadDefaults(eventArgs);
			fillProps.ReadDefaults(eventArgs);
			if (materials.Count == 0)
				CreateDefaultMaterials();
			return true;
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			if (config == null)
				return false;
			config.SetValue("CombineMode", (int) combineMode);
			config.SetValue("Height", height);
			config.SetValue("Segments", segments);
			lineProps.WriteDefaults(eventArgs);
			fillProps.WriteDefaults(eventArgs);
			return config.Configuration.PersistChanges();
		}

		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("CombineMode", combineMode);
			info.AddValue("Height", height);
			info.AddValue("Segments", segments);
			info.AddValue("LineProps", lineProps);
			info.AddValue("FillProps", fillProps);
		}
	}
}
