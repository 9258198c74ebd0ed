using System;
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
	public class RoofCrease : ICloneable, ISerializable
	{
		#region Members

		private double pitch = Math.PI / 4.0;
		private double height;
		private double overhang;
		private double projection;
		private TemplatePurlinCollection purlins = new TemplatePurlinCollection();
		private RafterProperties rafter = new RafterProperties();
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

		public virtual void CopyValuesFrom(RoofCrease source)
		{
			pitch = source.pitch;
			height = source.height;
			overhang = source.overhang;
			projection = source.projection;
			rafter = (RafterProperties)source.rafter.Clone();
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
			CyRoofCrease crease = new CyRoofCrease();
			crease.Pitch = pitch;
			crease.Pos = new Vector2(distance, height);
			crease.Overhang = overhang;
			crease.Width = projection;
			crease.CreaseDataReference = this;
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
		}

		#endregion
	}
}
