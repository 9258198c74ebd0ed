using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// Properties of a stair: its kind, the polygon it was drawn along, its size and levels, the
	/// division into steps, the build-up of steps and stringboards, and the opening it cuts into
	/// the ceiling above.
	/// </summary>
	[Serializable]
	public class BaseStairProperties : AECProperties, ICyDialogPageProvider
	{
		#region Attributes

		private eStairType stairType = eStairType.StairType01;
		private eStairSide inputMode = eStairSide.AllLeft;
		private Poly3 inputPolygon = new Poly3();
		private double stairWidth = 1.0;
		private double stairHeight = 2.75;
		private double stairLength = 3.85;
		private int stairSteps = 15;
		private double stepHeight = 2.75 / 15;
		private double going = 0.275;
		private double levelStart;
		private double levelEnd = 2.75;
		private bool levelChangeable = true;
		private double stepThickness = 0.04;
		private double stepShoulder = 0.03;
		private double flightpanelThickness = 0.05;
		private double stringboardThickness = 0.05;
		private double distanceStepToStringboard = 0.02;
		private double minDistanceToNextLanding = 0.9;
		private bool stairAperture = true;
		private double headway = 2.0;
		private Transform3D[] textureTransformList = NewTextureTransforms();
		private HandrailProperties handrailLeft = new HandrailProperties();
		private HandrailProperties handrailRight = new HandrailProperties();
		private eReplacementViewType replacementViewType = eReplacementViewType.Default;

		#endregion

		#region Constructors

		public BaseStairProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
			// Slots: 0 handrail, 1 newel, 2 staves, 3 covering, 4 step, 5 stringboard, 6 flight panel.
			for (int i = 0; i < MaterialSlots; i++)
				materials.Add(AECMaterial.Standard[i == 6 ? 3 : 4]);
		}

		public BaseStairProperties(BaseStairProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected BaseStairProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			stairType = (eStairType)info.GetValue("StairType", typeof(eStairType));
			inputMode = (eStairSide)info.GetValue("InputMode", typeof(eStairSide));
			inputPolygon = (Poly3)info.GetValue("InputPolygon", typeof(Poly3));
			stairWidth = info.GetDouble("StairWidth");
			stairHeight = info.GetDouble("StairHeight");
			stairLength = info.GetDouble("StairLength");
			stairSteps = info.GetInt32("StairSteps");
			stepHeight = info.GetDouble("StepHeight");
			going = info.GetDouble("Going");
			levelStart = info.GetDouble("LevelStart");
			levelEnd = info.GetDouble("LevelEnd");
			levelChangeable = info.GetBoolean("LevelChangeable");
			stepThickness = info.GetDouble("StepThickness");
			stepShoulder = info.GetDouble("StepShoulder");
			flightpanelThickness = info.GetDouble("FlightpanelThickness");
			stringboardThickness = info.GetDouble("StringboardThickness");
			distanceStepToStringboard = info.GetDouble("DistanceStepToStringboard");
			minDistanceToNextLanding = info.GetDouble("MinDistanceToNextLanding");
			stairAperture = info.GetBoolean("StairAperture");
			headway = info.GetDouble("Headway");
			textureTransformList = (Transform3D[])info.GetValue("TextureTransformList", typeof(Transform3D[]));
			handrailLeft = (HandrailProperties)info.GetValue("HandrailLeft", typeof(HandrailProperties));
			handrailRight = (HandrailProperties)info.GetValue("HandrailRight", typeof(HandrailProperties));
			replacementViewType = (eReplacementViewType)info.GetValue("ReplacementViewType", typeof(eReplacementViewType));
		}

		#endregion

		#region Properties

		public eStairType StairType
		{
			get { return stairType; }
			set { stairType = value; }
		}

		/// <summary>
		/// Which line of the stair the input polygon gives.
		/// </summary>
		public eStairSide InputMode
		{
			get { return inputMode; }
			set { inputMode = value; }
		}

		/// <summary>
		/// The polygon the stair was drawn along.
		/// </summary>
		public Poly3 InputPolygon
		{
			get { return inputPolygon; }
			set { inputPolygon = value ?? new Poly3(); }
		}

		public double StairWidth
		{
			get { return stairWidth; }
			set { stairWidth = value; }
		}

		/// <summary>
		/// The height the stair climbs.
		/// </summary>
		public double StairHeight
		{
			get { return stairHeight; }
			set { stairHeight = value; }
		}

		/// <summary>
		/// The length of the walking line.
		/// </summary>
		public double StairLength
		{
			get { return stairLength; }
			set { stairLength = value; }
		}

		/// <summary>
		/// The number of risers.
		/// </summary>
		public int StairSteps
		{
			get { return stairSteps; }
			set { stairSteps = value; }
		}

		/// <summary>
		/// The height of a riser.
		/// </summary>
		public double StepHeight
		{
			get { return stepHeight; }
			set { stepHeight = value; }
		}

		/// <summary>
		/// The going of a tread on the walking line.
		/// </summary>
		public double Going
		{
			get { return going; }
			set { going = value; }
		}

		public double LevelStart
		{
			get { return levelStart; }
			set { levelStart = value; }
		}

		public double LevelEnd
		{
			get { return levelEnd; }
			set { levelEnd = value; }
		}

		/// <summary>
		/// True when the levels may be changed apart from the story's.
		/// </summary>
		public bool LevelChangeable
		{
			get { return levelChangeable; }
			set { levelChangeable = value; }
		}

		public double StepThickness
		{
			get { return stepThickness; }
			set { stepThickness = value; }
		}

		/// <summary>
		/// How far a step juts over the one below it.
		/// </summary>
		public double StepShoulder
		{
			get { return stepShoulder; }
			set { stepShoulder = value; }
		}

		public double FlightpanelThickness
		{
			get { return flightpanelThickness; }
			set { flightpanelThickness = value; }
		}

		public double StringboardThickness
		{
			get { return stringboardThickness; }
			set { stringboardThickness = value; }
		}

		public double DistanceStepToStringboard
		{
			get { return distanceStepToStringboard; }
			set { distanceStepToStringboard = value; }
		}

		/// <summary>
		/// The shortest flight between two landings.
		/// </summary>
		public double MinDistanceToNextLanding
		{
			get { return minDistanceToNextLanding; }
			set { minDistanceToNextLanding = value; }
		}

		/// <summary>
		/// True when the stair cuts its opening into the ceiling above.
		/// </summary>
		public bool StairAperture
		{
			get { return stairAperture; }
			set { stairAperture = value; }
		}

		/// <summary>
		/// The clear height over the steps the ceiling opening keeps.
		/// </summary>
		public double Headway
		{
			get { return headway; }
			set { headway = value; }
		}

		/// <summary>
		/// Number of the stair's material slots; the materials (the base's list) are kept by slot:
		/// 0 handrail, 1 newel, 2 staves, 3 covering, 4 step, 5 stringboard, 6 flight panel.
		/// </summary>
		public const int MaterialSlots = 7;

		/// <summary>The texture placement of each material slot.</summary>
		public Transform3D[] TextureTransformList
		{
			get { return textureTransformList; }
		}

		public HandrailProperties HandrailLeft
		{
			get { return handrailLeft; }
			set { handrailLeft = value ?? new HandrailProperties(); }
		}

		public HandrailProperties HandrailRight
		{
			get { return handrailRight; }
			set { handrailRight = value ?? new HandrailProperties(); }
		}

		/// <summary>How the stair is drawn in the plan.</summary>
		public eReplacementViewType ReplacementViewType
		{
			get { return replacementViewType; }
			set { replacementViewType = value; }
		}

		#endregion

		#region Methods

		private static Transform3D[] NewTextureTransforms()
		{
			Transform3D[] list = new Transform3D[MaterialSlots];
			for (int i = 0; i < list.Length; i++)
				list[i] = new Transform3D();
			return list;
		}

		/// <summary>
		/// The pace of the stair by the step rule: two risers and one going.
		/// </summary>
		public double GetRiseToRunRatio()
		{
			return 2.0 * stepHeight + going;
		}

		public void CopyValuesFrom(BaseStairProperties source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseStairProperties props = destination as BaseStairProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseStairProperties'.");
			props.objectName = objectName;
			props.stairType = stairType;
			props.inputMode = inputMode;
			props.inputPolygon = new Poly3(inputPolygon);
			props.stairWidth = stairWidth;
			props.stairHeight = stairHeight;
			props.stairLength = stairLength;
			props.stairSteps = stairSteps;
			props.stepHeight = stepHeight;
			props.going = going;
			props.levelStart = levelStart;
			props.levelEnd = levelEnd;
			props.levelChangeable = levelChangeable;
			props.stepThickness = stepThickness;
			props.stepShoulder = stepShoulder;
			props.flightpanelThickness = flightpanelThickness;
			props.stringboardThickness = stringboardThickness;
			props.distanceStepToStringboard = distanceStepToStringboard;
			props.minDistanceToNextLanding = minDistanceToNextLanding;
			props.stairAperture = stairAperture;
			props.headway = headway;
			props.materials = materials.Copy();
			props.textureTransformList = new Transform3D[textureTransformList.Length];
			for (int i = 0; i < textureTransformList.Length; i++)
				props.textureTransformList[i] = (Transform3D)textureTransformList[i].Clone();
			props.handrailLeft = (HandrailProperties)handrailLeft.Clone();
			props.handrailRight = (HandrailProperties)handrailRight.Clone();
			props.replacementViewType = replacementViewType;
		}

		public override object Clone()
		{
			return new BaseStairProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("StairType", stairType);
			info.AddValue("InputMode", inputMode);
			info.AddValue("InputPolygon", inputPolygon);
			info.AddValue("StairWidth", stairWidth);
			info.AddValue("StairHeight", stairHeight);
			info.AddValue("StairLength", stairLength);
			info.AddValue("StairSteps", stairSteps);
			info.AddValue("StepHeight", stepHeight);
			info.AddValue("Going", going);
			info.AddValue("LevelStart", levelStart);
			info.AddValue("LevelEnd", levelEnd);
			info.AddValue("LevelChangeable", levelChangeable);
			info.AddValue("StepThickness", stepThickness);
			info.AddValue("StepShoulder", stepShoulder);
			info.AddValue("FlightpanelThickness", flightpanelThickness);
			info.AddValue("StringboardThickness", stringboardThickness);
			info.AddValue("DistanceStepToStringboard", distanceStepToStringboard);
			info.AddValue("MinDistanceToNextLanding", minDistanceToNextLanding);
			info.AddValue("StairAperture", stairAperture);
			info.AddValue("Headway", headway);
			info.AddValue("TextureTransformList", textureTransformList);
			info.AddValue("HandrailLeft", handrailLeft);
			info.AddValue("HandrailRight", handrailRight);
			info.AddValue("ReplacementViewType", replacementViewType);
		}

		#endregion
	}
}
