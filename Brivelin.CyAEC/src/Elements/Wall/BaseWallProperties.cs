using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Type, thickness and height of a wall, and how its faces are drawn. A wall's build-up is held
	/// apart in its <see cref="Layer.BaseLayoutProperties"/>.
	/// </summary>
	[Serializable]
	public class BaseWallProperties : AECProperties, ICyDialogDefaultsProvider
	{
		/// <summary>Height of a wall that does not take its story's height.</summary>
		public const double DefaultHeight = 2.5;

		private WallType wallType;
		private double thickness;
		private double height = DefaultHeight;
		private bool autoHeight = true;
		private double bearingDepth;
		private bool useLayoutBearing;
		private List<double> panelingThickness = new List<double>(new double[] { 0.0 });
		private Vector3 centerLineAdjustment = new Vector3();
		private IntersectionMode intersectionMode = IntersectionMode.Layout;
		private List<LineProperties> wallFaceLineProps;
		private double length;
		private LineProperties revealLineProps;
		private bool instance;

		/// <summary>
		/// Properties of a wall of the given type, with the type's default thickness.
		/// </summary>
		/// <param name="baseObjectType">The wall class, e.g. BaseWall or DivideRoomWall.</param>
		/// <param name="subType">The <see cref="WallType"/>.</param>
		/// <param name="instance">True for the properties of one wall or tool, false for the
		/// defaults registered with the program.</param>
		public BaseWallProperties(Type baseObjectType, int subType, bool instance)
			: base(baseObjectType, subType)
		{
			this.instance = instance;
			wallType = (WallType)subType;
			thickness = DefaultThickness(wallType);
			wallFaceLineProps = new List<LineProperties>();
			wallFaceLineProps.Add(new LineProperties(LineStyle.Solid, 0.35f, Color.Black));
			wallFaceLineProps.Add(new LineProperties(LineStyle.Solid, 0.35f, Color.Black));
			revealLineProps = new LineProperties(LineStyle.Solid, 0.18f, Color.Black);
			CreateDefaultMaterials();
		}

		public BaseWallProperties(BaseWallProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			wallFaceLineProps = new List<LineProperties>();
			revealLineProps = new LineProperties();
			source.CopyValuesTo(this);
			instance = source.instance;
		}

		protected BaseWallProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			wallType = (WallType)info.GetInt32("WallType");
			thickness = info.GetDouble("Thickness");
			height = info.GetDouble("Height");
			autoHeight = info.GetBoolean("AutoHeight");
			bearingDepth = info.GetDouble("BearingDepth");
			useLayoutBearing = info.GetBoolean("UseLayoutBearing");
			panelingThickness = (List<double>)info.GetValue("PanelingThickness", typeof(List<double>));
			centerLineAdjustment = (Vector3)info.GetValue("CenterLineAdjustment", typeof(Vector3));
			intersectionMode = (IntersectionMode)info.GetInt32("IntersectionMode");
			wallFaceLineProps = (List<LineProperties>)info.GetValue("WallFaceLineProps", typeof(List<LineProperties>));
			revealLineProps = (LineProperties)info.GetValue("RevealLineProps", typeof(LineProperties));
			instance = info.GetBoolean("Instance");
			length = info.GetDouble("Length");
		}

		public WallType WallType
		{
			get { return wallType; }
			set { wallType = value; }
		}

		/// <summary>
		/// The wall's thickness across its axis.
		/// </summary>
		public double Thickness
		{
			get { return thickness; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A wall must be thicker than zero.");
				thickness = value;
			}
		}

		/// <summary>
		/// The wall's height above its story's level.
		/// </summary>
		public double Height
		{
			get { return height; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A wall must be higher than zero.");
				height = value;
			}
		}

		/// <summary>
		/// True: a new wall takes its story's height.
		/// </summary>
		public bool AutoHeight
		{
			get { return autoHeight; }
			set { autoHeight = value; }
		}

		public double BearingDepth
		{
			get { return bearingDepth; }
			set { bearingDepth = value; }
		}

		public bool UseLayoutBearing
		{
			get { return useLayoutBearing; }
			set { useLayoutBearing = value; }
		}

		/// <summary>
		/// Thickness of the paneling, one entry per paneled face; the wall's properties page edits the
		/// entry of the face whose material it shows, else the first.
		/// </summary>
		public List<double> PanelingThickness
		{
			get { return panelingThickness; }
		}

		/// <summary>
		/// Shift of the wall's middle from its axis in the plan; only its part across the wall
		/// counts.
		/// </summary>
		public Vector3 CenterLineAdjustment
		{
			get { return centerLineAdjustment; }
		}

		public IntersectionMode IntersectionMode
		{
			get { return intersectionMode; }
			set { intersectionMode = value; }
		}

		/// <summary>
		/// The lines of the wall's faces in the plan, one per face.
		/// </summary>
		public List<LineProperties> WallFaceLineProps
		{
			get { return wallFaceLineProps; }
		}

		public LineProperties RevealLineProps
		{
			get { return revealLineProps; }
		}

		/// <summary>
		/// Follows the thickness of the wall's build-up.
		/// </summary>
		public void OnThicknessChanged(double newThickness)
		{
			if (newThickness > 0.0)
				thickness = newThickness;
		}

		/// <summary>
		/// The name of the wall type, for lists and dialog titles.
		/// </summary>
		public string GetTypeDescription()
		{
			return ResourceHelper.GetString("strWallType" + wallType.ToString());
		}

		/// <summary>
		/// The thickness a new wall of the type gets.
		/// </summary>
		public static double DefaultThickness(WallType type)
		{
			switch (type)
			{
				case WallType.Outer:
					return 0.365;
				case WallType.CarryingInner:
					return 0.24;
				case WallType.NotCarryingInner:
					return 0.115;
				case WallType.LightWeight:
				case WallType.Moveable:
					return 0.1;
				case WallType.DivideRoom:
					return 0.01;
				default:
					return 0.24;
			}
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			double t = cat.GetValue<double>("Thickness", thickness);
			if (t > 0.0)
				thickness = t;
			double h = cat.GetValue<double>("Height", height);
			if (h > 0.0)
				height = h;
			autoHeight = cat.GetValue<bool>("AutoHeight", autoHeight);
			bearingDepth = cat.GetValue<double>("BearingDepth", bearingDepth);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Thickness", thickness);
			cat.SetValue("Height", height);
			cat.SetValue("AutoHeight", autoHeight);
			cat.SetValue("BearingDepth", bearingDepth);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseWallProperties props = destination as BaseWallProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseWallProperties'.");
			props.objectName = objectName;
			props.wallType = wallType;
			props.thickness = thickness;
			props.height = height;
			props.autoHeight = autoHeight;
			props.bearingDepth = bearingDepth;
			props.useLayoutBearing = useLayoutBearing;
			props.panelingThickness = new List<double>(panelingThickness);
			props.centerLineAdjustment.CopyValuesFrom(centerLineAdjustment);
			props.intersectionMode = intersectionMode;
			props.length = length;
			props.wallFaceLineProps = wallFaceLineProps.ConvertAll(l => new LineProperties(l));
			props.revealLineProps.CopyValuesFrom(revealLineProps);
		}

		public override object Clone()
		{
			return new BaseWallProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("WallType", (int)wallType);
			info.AddValue("Thickness", thickness);
			info.AddValue("Height", height);
			info.AddValue("AutoHeight", autoHeight);
			info.AddValue("BearingDepth", bearingDepth);
			info.AddValue("UseLayoutBearing", useLayoutBearing);
			info.AddValue("PanelingThickness", panelingThickness);
			info.AddValue("CenterLineAdjustment", centerLineAdjustment);
			info.AddValue("IntersectionMode", (int)intersectionMode);
			info.AddValue("WallFaceLineProps", wallFaceLineProps);
			info.AddValue("Length", length);
			info.AddValue("RevealLineProps", revealLineProps);
			info.AddValue("Instance", instance);
		}

		/// <summary>
		/// The wall's length: kept with the wall's axis, and a new value set on the wall's page
		/// moves the wall's end.
		/// </summary>
		public double Length
		{
			get { return length; }
			set { length = value; }
		}

		/// <summary>
		/// The name of a wall type, for the list of types.
		/// </summary>
		public string GetTypeDescription(int type)
		{
			return ResourceHelper.GetString("strWallType" + ((WallType)type).ToString());
		}

		/// <summary>
		/// The name of the wall's material at the index: its left face, its right face, its core
		/// (isCoreMaterial set) or one of its layers.
		/// </summary>
		public string GetMatWallFaceDescription(int index, ref bool isCoreMaterial)
		{
			isCoreMaterial = index == 2;
			switch (index)
			{
				case 0:
					return ResourceHelper.GetString("strWallFaceLeft");
				case 1:
					return ResourceHelper.GetString("strWallFaceRight");
				case 2:
					return ResourceHelper.GetString("strWallCore");
				default:
					return String.Format(ResourceHelper.GetString("strWallLayer"), index - 2);
			}
		}

		/// <summary>
		/// The materials of the wall's left face, right face and core (see
		/// <see cref="GetMatWallFaceDescription"/>), copies of the database's defaults.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			Materials.Clear();
			Brivelin.CyAEC.Materials.AECMaterialDatabase database = AECManager.MaterialDatabase;
			string face = database.GetDefaultMaterialName("aecMatWallFace");
			Materials.Add(database.CreateMaterial(face, false, true));
			Materials.Add(database.CreateMaterial(face, false, true));
			Materials.Add(database.CreateMaterial(database.GetDefaultMaterialName("aecMatWallCore"), false, true));
		}
	}
}
