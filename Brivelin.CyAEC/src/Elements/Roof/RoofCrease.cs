using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// One slope of a roof section: its pitch, the height where it starts, its overhang beyond the
	/// reference edge (first crease only) and its run in plan (0 for the last crease, which runs up
	/// to the ridge). Pitch is in radians, as in CyRoof.
	/// </summary>
	[Serializable]
	public partial class RoofCrease : ICloneable, ISerializable
	{
		#region Members

		private double pitch = Math.PI / 4.0;
		private double height;
		private double overhang;
		private double projection;
		private TemplatePurlinCollection purlins = new TemplatePurlinCollection();
		private RafterProperties rafter = new RafterProperties();
		private PrincipalCorniceProperties cornice = new PrincipalCorniceProperties();
		private eRafterRidgeType rafterRidgeType = eRafterRidgeType.Standard;
		private double rafterRidgeCutProjection;
		private eCollarBeamPos collarBeamOpt = eCollarBeamPos.overlap;
		private double collarBeamHeightBE = 2.0;
		private double centrePurlinHeightBE = 2.0;
		// cross sections (Vector2: x the width, y the height) of the parts other than the rafters,
		// by RoofComponentType; a part not in it has its default section
		private Hashtable woodDimensions = new Hashtable();
		// the parts that are not built, by RoofComponentType
		private Hashtable unusedComponents = new Hashtable();
		[NonSerialized]
		private RoofSection parentSection;

		#endregion

		#region Constructors

		public RoofCrease(RoofSection parentSection)
		{
			this.parentSection = parentSection;
		}

		public RoofCrease(RoofCrease source)
		{
			CopyValuesFrom(source);
			parentSection = source.parentSection;
		}

		protected RoofCrease(SerializationInfo info, StreamingContext context)
		{
			pitch = info.GetDouble("Pitch");
			height = info.GetDouble("Height");
			overhang = info.GetDouble("Overhang");
			projection = info.GetDouble("Projection");
			purlins = (TemplatePurlinCollection)info.GetValue("Purlins", typeof(TemplatePurlinCollection));
			rafter = (RafterProperties)info.GetValue("Rafter", typeof(RafterProperties));
			cornice = (PrincipalCorniceProperties)info.GetValue("Cornice", typeof(PrincipalCorniceProperties));
			rafterRidgeType = (eRafterRidgeType)info.GetInt32("RafterRidgeType");
			rafterRidgeCutProjection = info.GetDouble("RafterRidgeCutProjection");
			collarBeamOpt = (eCollarBeamPos)info.GetInt32("CollarBeamOpt");
			collarBeamHeightBE = info.GetDouble("CollarBeamHeightBE");
			centrePurlinHeightBE = info.GetDouble("CentrePurlinHeightBE");
			woodDimensions = (Hashtable)info.GetValue("WoodDimensions", typeof(Hashtable));
			unusedComponents = (Hashtable)info.GetValue("UnusedComponents", typeof(Hashtable));
			typ = (eCreaseTyp)info.GetInt32("Typ");
			fixWidth = info.GetDouble("FixWidth");
		}

		#endregion

		#region Properties

		/// <summary>
		/// Slope of the crease against the horizontal, in radians; pi/2 makes a verge (gable).
		/// </summary>
		public double Pitch
		{
			get { return pitch; }
			set { pitch = value; }
		}

		/// <summary>
		/// Height where the crease starts: on the reference edge for the first crease, on the end of
		/// the crease below for the others.
		/// </summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Horizontal overhang beyond the reference edge.
		/// </summary>
		public virtual double Overhang
		{
			get { return overhang; }
			set { overhang = value; }
		}

		/// <summary>
		/// Height of the eaves, at the outer end of the overhang. Setting it moves the crease up or
		/// down and keeps pitch and overhang.
		/// </summary>
		public virtual double EavesHeight
		{
			get { return GetEavesHeight(height); }
			set
			{
				height = IsVerge ? value : value + Util.Tan(pitch) * overhang;
			}
		}

		/// <summary>
		/// Run of the crease in plan; the last crease of a section has none and runs to the ridge.
		/// </summary>
		public double Projection
		{
			get { return projection; }
			set { projection = value; }
		}

		/// <summary>
		/// True for a vertical crease (gable), within the tolerance of CyRoof.
		/// </summary>
		public bool IsVerge
		{
			get { return Util.Abs(Util.Cos(pitch)) < 0.001; }
		}

		public RoofSection ParentSection
		{
			get { return parentSection; }
			set { parentSection = value; }
		}

		/// <summary>
		/// The purlins under this crease.
		/// </summary>
		public TemplatePurlinCollection Purlins
		{
			get { return purlins; }
		}

		/// <summary>
		/// The rafters of the crease (a copy is made with the crease).
		/// </summary>
		public RafterProperties Rafter
		{
			get { return rafter; }
			set { rafter = value; }
		}

		/// <summary>
		/// The cornice at the eaves of the crease.
		/// </summary>
		public PrincipalCorniceProperties Cornice
		{
			get { return cornice; }
		}

		/// <summary>
		/// How the rafters end at the top.
		/// </summary>
		public eRafterRidgeType RafterRidgeType
		{
			get { return rafterRidgeType; }
			set { rafterRidgeType = value; }
		}

		/// <summary>
		/// How far back from the ridge a plumb ridge cut is made, in plan.
		/// </summary>
		public double RafterRidgeCutProjection
		{
			get { return rafterRidgeCutProjection; }
			set { rafterRidgeCutProjection = value; }
		}

		/// <summary>
		/// Where the collar beams sit at the rafters.
		/// </summary>
		public eCollarBeamPos CollarBeamOpt
		{
			get { return collarBeamOpt; }
			set { collarBeamOpt = value; }
		}

		/// <summary>
		/// Height of the collar beams' underside above the story level.
		/// </summary>
		public double CollarBeamHeightBE
		{
			get { return collarBeamHeightBE; }
			set { collarBeamHeightBE = value; }
		}

		/// <summary>
		/// Height of the middle purlins' underside above the story level.
		/// </summary>
		public double CentrePurlinHeightBE
		{
			get { return centrePurlinHeightBE; }
			set
			{
				centrePurlinHeightBE = value;
				if (purlins.Count > 0)
					purlins[0].SuppHeight = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The eaves height of this crease if it started at the given height: lowered by the
		/// overhang along the slope (a verge has its eaves at its own height). Height 3.0, pitch
		/// 45 degrees and overhang 0.5 give 2.5.
		/// </summary>
		public double GetEavesHeight(double height)
		{
			if (IsVerge)
			{
				return height;
			}
			return height - Util.Tan(pitch) * overhang;
		}

		/// <summary>
		/// Width (height false) or height of the cross section of a timber part of the crease; the
		/// rafters' section is that of the rafter properties.
		/// </summary>
		public double GetWoodDimension(RoofComponentType component, bool height)
		{
			if (component == RoofComponentType.Rafter)
				return height ? rafter.Height : rafter.Width;
			Vector2 size = woodDimensions[(int)component] as Vector2;
			if (size == null)
				size = DefaultWoodDimension(component);
			return height ? size.y : size.x;
		}

		public void SetWoodDimension(RoofComponentType component, bool height, double value)
		{
			if (component == RoofComponentType.Rafter)
			{
				if (height)
					rafter.Height = value;
				else
					rafter.Width = value;
				return;
			}
			Vector2 size = woodDimensions[(int)component] as Vector2;
			if (size == null)
			{
				size = DefaultWoodDimension(component);
				woodDimensions[(int)component] = size;
			}
			if (height)
				size.y = value;
			else
				size.x = value;
			if (component == RoofComponentType.CommonPurlin && purlins.Count > 0)
				purlins[0].Size = new Vector2(size);
		}

		/// <summary>
		/// True when the timber construction builds the part (every part is built until it is
		/// turned off).
		/// </summary>
		public bool IsComponentUsed(RoofComponentType component)
		{
			return !unusedComponents.ContainsKey((int)component);
		}

		public void SetComponentUsed(RoofComponentType component, bool used)
		{
			if (used)
				unusedComponents.Remove((int)component);
			else
				unusedComponents[(int)component] = true;
			if (component == RoofComponentType.CommonPurlin)
				SetCommonPurlin(used);
		}

		/// <summary>
		/// The common (middle) purlin of the crease as the wood construction page sets it: the
		/// first purlin of the crease, built or not, its underside at CentrePurlinHeightBE and its
		/// cross section that of the common purlins. A crease without purlins gets one.
		/// </summary>
		private void SetCommonPurlin(bool used)
		{
			if (purlins.Count == 0)
			{
				TemplatePurlin purlin = new TemplatePurlin();
				purlin.Name = ResourceHelper.GetString("strPurlin");
				purlin.ParentCrease = this;
				purlins.Add(purlin);
			}
			TemplatePurlin common = purlins[0];
			common.ToCreate = used;
			common.SuppHeight = centrePurlinHeightBE;
			common.Size = new Vector2(GetWoodDimension(RoofComponentType.CommonPurlin, false), GetWoodDimension(RoofComponentType.CommonPurlin, true));
		}

		private static Vector2 DefaultWoodDimension(RoofComponentType component)
		{
			switch (component)
			{
				case RoofComponentType.CollarBeam:
					return new Vector2(0.06, 0.16);
				case RoofComponentType.Purlin:
				case RoofComponentType.CommonPurlin:
				case RoofComponentType.RidgePurlin:
					return new Vector2(0.12, 0.2);
				case RoofComponentType.HipValleyBoard:
					return new Vector2(0.2, 0.03);
				default:
					return new Vector2(0.1, 0.1);
			}
		}

		public virtual void CopyValuesFrom(RoofCrease source)
		{
			pitch = source.pitch;
			height = source.height;
			overhang = source.overhang;
			projection = source.projection;
			rafter = (RafterProperties)source.rafter.Clone();
			cornice = (PrincipalCorniceProperties)source.cornice.Clone();
			rafterRidgeType = source.rafterRidgeType;
			rafterRidgeCutProjection = source.rafterRidgeCutProjection;
			collarBeamOpt = source.collarBeamOpt;
			collarBeamHeightBE = source.collarBeamHeightBE;
			centrePurlinHeightBE = source.centrePurlinHeightBE;
			woodDimensions = new Hashtable();
			foreach (DictionaryEntry entry in source.woodDimensions)
				woodDimensions[entry.Key] = new Vector2((Vector2)entry.Value);
			unusedComponents = (Hashtable)source.unusedComponents.Clone();
			typ = source.typ;
			fixWidth = source.fixWidth;
			purlins = new TemplatePurlinCollection();
			foreach (TemplatePurlin purlin in source.purlins)
			{
				TemplatePurlin copy = (TemplatePurlin)purlin.Clone();
				copy.ParentCrease = this;
				purlins.Add(copy);
			}
		}

		public virtual void CopyValuesTo(RoofCrease destination)
		{
			destination.CopyValuesFrom(this);
		}

		public virtual object Clone()
		{
			return new RoofCrease(this);
		}

		/// <summary>
		/// Called after the roof was read back from a file; the purlins find their crease again.
		/// </summary>
		public virtual void OnReconstructReferences()
		{
			foreach (TemplatePurlin purlin in purlins)
			{
				purlin.ParentCrease = this;
			}
		}

		/// <summary>
		/// The crease as the roof kernel takes it, starting at the given inward distance from the
		/// section's base line.
		/// </summary>
		public CyRoofCrease CreateCyRoofCrease(double distance)
		{
			return (CyRoofCrease)CreateCyRoofCrease(distance, new CyRoofCrease());
		}

		/// <summary>
		/// Fills the given kernel crease (a dormer's crease of its type) from this crease.
		/// </summary>
		public CyRoofCreaseBase CreateCyRoofCrease(double distance, CyRoofCreaseBase crease)
		{
			crease.Pitch = pitch;
			crease.Pos = new Vector2(distance, height);
			crease.Overhang = overhang;
			crease.Width = projection;
			crease.CreaseDataReference = this;
			creaseReference = crease;
			return crease;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Pitch", pitch);
			info.AddValue("Height", height);
			info.AddValue("Overhang", overhang);
			info.AddValue("Projection", projection);
			info.AddValue("Purlins", purlins);
			info.AddValue("Rafter", rafter);
			info.AddValue("Cornice", cornice);
			info.AddValue("RafterRidgeType", (int)rafterRidgeType);
			info.AddValue("RafterRidgeCutProjection", rafterRidgeCutProjection);
			info.AddValue("CollarBeamOpt", (int)collarBeamOpt);
			info.AddValue("CollarBeamHeightBE", collarBeamHeightBE);
			info.AddValue("CentrePurlinHeightBE", centrePurlinHeightBE);
			info.AddValue("WoodDimensions", woodDimensions);
			info.AddValue("UnusedComponents", unusedComponents);
			info.AddValue("Typ", (int)typ);
			info.AddValue("FixWidth", fixWidth);
		}

		#endregion
	}
}
