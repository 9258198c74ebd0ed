using System;
using Brivelin.CyCore;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The shape of a roof: its sections, one on each edge of the outline, and the crease a new
	/// section starts with. The roof kernel (CyRoof) computes the roof surfaces from the sections.
	/// </summary>
	[Serializable]
	public class RoofStyleBaseProperties : AECProperties, ICyDialogPageProvider
	{
		private RoofSectionList roofSections = new RoofSectionList();
		private RoofCrease defaultCrease;
		private RoofSection defaultSection;
		private double defaultKerfDepth = 0.03;
		private bool showSchematically;
		private Vector2 sizeHipValleyRafter = new Vector2(0.1, 0.2);
		private Vector2 sizeValleyBoard = new Vector2(0.2, 0.03);
		private int defaultRafterDivideType = (int)RafterDivideType.FixedDist;
		private RoofCladdingProperties claddingProps = new RoofCladdingProperties();
		private VergeDetailsProperties defaultVergeProps = new VergeDetailsProperties();

		public RoofStyleBaseProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
			defaultCrease = new RoofCrease((RoofSection)null);
			defaultCrease.Height = Model.StoryProperties.DefaultHeight;
			defaultCrease.Overhang = 0.5;
			// the purlins the wood construction page shows ticked for a new roof: a common purlin
			// on each crease and the ridge purlin
			defaultCrease.SetComponentUsed(RoofComponentType.CommonPurlin, true);
			DefaultSection = new RoofSection(new Line3());
			defaultSection.RidgePurlin.ToCreate = defaultCrease.IsComponentUsed(RoofComponentType.RidgePurlin);
			RoofCrease crease = defaultSection.NewCrease();
			crease.CopyValuesFrom(defaultCrease);
			defaultSection.RoofCreases.Add(crease);
		}

		public RoofStyleBaseProperties(RoofStyleBaseProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected RoofStyleBaseProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			roofSections = (RoofSectionList)info.GetValue("RoofSections", typeof(RoofSectionList));
			defaultCrease = (RoofCrease)info.GetValue("DefaultCrease", typeof(RoofCrease));
			DefaultSection = (RoofSection)info.GetValue("DefaultSection", typeof(RoofSection));
			defaultKerfDepth = info.GetDouble("DefaultKerfDepth");
			showSchematically = info.GetBoolean("ShowSchematically");
			sizeHipValleyRafter = (Vector2)info.GetValue("SizeHipValleyRafter", typeof(Vector2));
			sizeValleyBoard = (Vector2)info.GetValue("SizeValleyBoard", typeof(Vector2));
			defaultRafterDivideType = info.GetInt32("DefaultRafterDivideType");
			claddingProps = (RoofCladdingProperties)info.GetValue("CladdingProps", typeof(RoofCladdingProperties));
			defaultVergeProps = (VergeDetailsProperties)info.GetValue("DefaultVergeProps", typeof(VergeDetailsProperties));
			foreach (RoofSection section in roofSections)
				section.ParentObject = this;
		}

		/// <summary>
		/// The sections in outline order.
		/// </summary>
		public virtual RoofSectionList RoofSections
		{
			get { return roofSections; }
		}

		/// <summary>
		/// The crease a new section starts with: the first crease of the default section (of the
		/// kind the roof's sections hold), else the one it was made of.
		/// </summary>
		public RoofCrease DefaultCrease
		{
			get
			{
				if (defaultSection != null && defaultSection.RoofCreases.Count > 0)
					return defaultSection.RoofCreases[0];
				return defaultCrease;
			}
		}

		/// <summary>
		/// Which surfaces a roof gives: only the visible ones, in world coordinates (not over the
		/// story level), with the dormers' surfaces, raised by the thickness of the roof's parts.
		/// </summary>
		[Flags]
		public enum RoofSurfaceFlags
		{
			None = 0,
			OnlyVisible = 1,
			converToGlobal = 2,
			IncludeDormerSurface = 4,
			IncludePlaneElementHeight = 8
		}

		/// <summary>
		/// True while the roof is drawn as a plain sketch of its surfaces (without its timber and
		/// cladding).
		/// </summary>
		public bool ShowSchematically
		{
			get { return showSchematically; }
			set { showSchematically = value; }
		}

		/// <summary>
		/// Cross section of the hip and valley rafters: x the width, y the height.
		/// </summary>
		public Vector2 SizeHipValleyRafter
		{
			get { return sizeHipValleyRafter; }
		}

		/// <summary>
		/// Cross section of the valley boards: x the width, y the thickness.
		/// </summary>
		public Vector2 SizeValleyBoard
		{
			get { return sizeValleyBoard; }
		}

		/// <summary>
		/// How the rafters of a new crease are divided (a RafterDivideType value).
		/// </summary>
		public int DefaultRafterDivideType
		{
			get { return defaultRafterDivideType; }
			set { defaultRafterDivideType = value; }
		}

		/// <summary>
		/// The cladding of the roof.
		/// </summary>
		public RoofCladdingProperties CladdingProps
		{
			get { return claddingProps; }
		}

		/// <summary>
		/// The verges of a new section.
		/// </summary>
		public VergeDetailsProperties DefaultVergeProps
		{
			get { return defaultVergeProps; }
		}

		/// <summary>
		/// The section (creases and purlins) that each edge of a new roof gets.
		/// </summary>
		public RoofSection DefaultSection
		{
			get { return defaultSection; }
			set
			{
				defaultSection = value;
				if (value != null)
					value.ParentObject = this;
			}
		}

		/// <summary>
		/// Depth of the notches the rafters get where they sit on the purlins.
		/// </summary>
		public double DefaultKerfDepth
		{
			get { return defaultKerfDepth; }
			set { defaultKerfDepth = value; }
		}

		/// <summary>
		/// Gives the rafters of every section (and of the default section) the notch depth on
		/// their purlins.
		/// </summary>
		public static void SetRafterKervDepth(RoofStyleBaseProperties props, double depth)
		{
			SetRafterKervDepth(props.DefaultSection, depth);
			foreach (RoofSection section in props.RoofSections)
				SetRafterKervDepth(section, depth);
		}

		/// <summary>
		/// Gives the rafters of the section the notch depth on its purlins: the inferior and the
		/// ridge purlin and those of its creases.
		/// </summary>
		public static void SetRafterKervDepth(RoofSection section, double depth)
		{
			if (section == null)
				return;
			if (section.InferiorPurlin != null)
				section.InferiorPurlin.PlumbDis = depth;
			if (section.RidgePurlin != null)
				section.RidgePurlin.PlumbDis = depth;
			foreach (RoofCrease crease in section.RoofCreases)
			{
				foreach (TemplatePurlin purlin in crease.Purlins)
					purlin.PlumbDis = depth;
			}
		}

		/// <summary>
		/// Tells the open pages of the properties to show their values again.
		/// </summary>
		public void StartFireUpdateDialog()
		{
			FireUpdateDialog(null);
		}

		/// <summary>
		/// The roof as the kernel takes it: a kernel section for each section, in the same order,
		/// with the opposite sections linked.
		/// </summary>
		public CyRoofStyle CreateRoofStyle()
		{
			CyRoofStyle style = new CyRoofStyle();
			foreach (RoofSection section in roofSections)
				style.AddSection(section.CreateCyRoofSection());
			for (int i = 0; i < roofSections.Count; i++)
			{
				int opposite = roofSections.IndexOf(roofSections[i].OppositeSection);
				if (opposite >= 0)
					style.GetSection(i).Opposide = style.GetSection(opposite);
			}
			return style;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			RoofStyleBaseProperties props = destination as RoofStyleBaseProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'RoofStyleBaseProperties'.");
			base.CopyValuesTo(destination);
			props.defaultCrease = (RoofCrease)defaultCrease.Clone();
			props.DefaultSection = (RoofSection)defaultSection.Clone();
			props.defaultKerfDepth = defaultKerfDepth;
			props.showSchematically = showSchematically;
			props.sizeHipValleyRafter = new Vector2(sizeHipValleyRafter);
			props.sizeValleyBoard = new Vector2(sizeValleyBoard);
			props.defaultRafterDivideType = defaultRafterDivideType;
			props.claddingProps = (RoofCladdingProperties)claddingProps.Clone();
			props.defaultVergeProps = (VergeDetailsProperties)defaultVergeProps.Clone();
			props.roofSections = new RoofSectionList();
			foreach (RoofSection section in roofSections)
			{
				RoofSection copy = (RoofSection)section.Clone();
				copy.ParentObject = props;
				props.roofSections.Add(copy);
			}
			for (int i = 0; i < roofSections.Count; i++)
			{
				int opposite = roofSections.IndexOf(roofSections[i].OppositeSection);
				if (opposite >= 0)
					props.roofSections[i].OppositeSection = props.roofSections[opposite];
			}
		}

		public override object Clone()
		{
			return new RoofStyleBaseProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("RoofSections", roofSections);
			info.AddValue("DefaultCrease", defaultCrease);
			info.AddValue("DefaultSection", defaultSection);
			info.AddValue("DefaultKerfDepth", defaultKerfDepth);
			info.AddValue("ShowSchematically", showSchematically);
			info.AddValue("SizeHipValleyRafter", sizeHipValleyRafter);
			info.AddValue("SizeValleyBoard", sizeValleyBoard);
			info.AddValue("DefaultRafterDivideType", defaultRafterDivideType);
			info.AddValue("CladdingProps", claddingProps);
			info.AddValue("DefaultVergeProps", defaultVergeProps);
		}

		[NonSerialized]
		private Brivelin.Preview.BrivelinPreview preview3D;
		[NonSerialized]
		private object previewObject;

		/// <summary>
		/// The 3D preview of the dialog that shows the properties, or null.
		/// </summary>
		public Brivelin.Preview.BrivelinPreview Preview3D
		{
			get { return preview3D; }
			set { preview3D = value; }
		}

		/// <summary>
		/// The element the preview shows.
		/// </summary>
		public object PreviewObject
		{
			get { return previewObject; }
			set { previewObject = value; }
		}

		/// <summary>
		/// Shows the section clicked in the dialog's preview: the preview's nodes of that section
		/// turn transparent, the others not.
		/// </summary>
		public virtual void SetRoofSectionTransparent(Brivelin.CyVisu.Public.ISceneNode parentNode, RoofSection clickedSection)
		{
			if (parentNode == null)
				return;
			for (int i = 0; i < parentNode.ChildCount; i++)
			{
				Brivelin.CyVisu.Public.ISceneNode child = parentNode.GetChild(i);
				if (child != null)
					child.Transparent = clickedSection != null && ReferenceEquals(child.Tag, clickedSection);
			}
		}

		/// <summary>
		/// Reads the defaults of a new roof: those of its default section.
		/// </summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			return DefaultSection.ReadDefaults(eventArgs);
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			return DefaultSection.WriteDefaults(eventArgs);
		}

		/// <summary>
		/// One material for each part of the roof (see <see cref="VisualMaterialIndex"/>), then the
		/// roof boarding (10) and the verge tiles and sheet claddings the cladding pages choose (11
		/// to 15, the corrugated sheet at 14, the standing seam at 15): the cladding's from the
		/// database, wood for the timber.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			Materials.Clear();
			Brivelin.CyAEC.Materials.AECMaterialDatabase database = AECManager.MaterialDatabase;
			for (int i = 0; i < MaterialCount; i++)
				Materials.Add(database.CreateMaterial(database.GetDefaultMaterialName(i == (int)VisualMaterialIndex.Cladding || i > RoofBoardingMaterialIndex ? "aecMatRoofCladding" : "aecMatWood"), false, true));
		}

		private const int RoofBoardingMaterialIndex = 10;
		private const int MaterialCount = 16;
	}
}
