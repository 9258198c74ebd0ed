using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How a purlin is placed under the rafters of a crease.
	/// </summary>
	public enum ePurlinLocationType
	{
		/// <summary>The purlin's top face lies in the rafter's bottom face.</summary>
		eFace = 0,
		/// <summary>The purlin is notched into the rafter by its plumb distance.</summary>
		eAtPlumbDistance = 1,
		/// <summary>The purlin stands plumb under the rafter.</summary>
		ePlumb = 2,
		/// <summary>The purlin is moved off its support line.</summary>
		eShifted = 3,
		/// <summary>The purlin lies on top of the rafters.</summary>
		eTop = 4,
		/// <summary>The purlin is turned to lie square to the roof surface.</summary>
		eTPOrthogonal = 5,
		/// <summary>The purlin lies level.</summary>
		eTPHorizontal = 6,
		/// <summary>Name of the rafter page for the purlin standing plumb under the rafter.</summary>
		ePurlin_vertRight = ePlumb,
		/// <summary>Name of the projection edge for the lower purlin sitting directly on the rafter.</summary>
		DirectRafter = eFace,
	}

	/// <summary>
	/// Where a plumb purlin at the end of a crease (the ridge purlin) sits.
	/// </summary>
	public enum ePurlinAlignment
	{
		/// <summary>The purlin fits under the rafters of both slopes.</summary>
		eStandard = 0,
		/// <summary>The purlin's middle lies under the end of the crease.</summary>
		eCenter = 1,
		/// <summary>Name of the statics for the centred purlin.</summary>
		CENTER = eCenter,
	}

	/// <summary>
	/// On which side of the rafters a purlin lies in the section view of a roof side pair: that
	/// decides whether the rafters or the purlin are drawn on top.
	/// </summary>
	public enum ePurlinBurrType
	{
		/// <summary>The purlin lies in front of the rafters.</summary>
		eRight = 0,
		/// <summary>The purlin lies behind the rafters.</summary>
		eLeft = 1,
		/// <summary>The (ridge) purlin lies behind the rafters of both sides.</summary>
		eBoth = 2,
	}

	/// <summary>
	/// The template of a purlin of a roof section (the inferior purlin at the eaves side, the ridge
	/// purlin): its cross section, its support height and its horizontal distance from the section's
	/// reference edge. The timber parts build the purlin beams from it.
	/// </summary>
	[Serializable]
	public class TemplatePurlin : ICloneable, ISerializable
	{
		private string name = string.Empty;
		private Vector2 size = new Vector2(0.12, 0.16);
		private double suppHeight;
		private double groundDist;
		private double plumbDis;
		private double angleX;
		private bool toCreate;
		private ePurlinLocationType locationType = ePurlinLocationType.eAtPlumbDistance;
		private ePurlinAlignment alignment = ePurlinAlignment.eStandard;
		private ePurlinBurrType burrType = ePurlinBurrType.eRight;
		[NonSerialized]
		private RoofCrease parentCrease;
		[NonSerialized]
		private object tag;

		public TemplatePurlin()
		{
		}

		public TemplatePurlin(TemplatePurlin source)
		{
			CopyValuesFrom(source);
		}

		protected TemplatePurlin(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("Name");
			size = (Vector2)info.GetValue("Size", typeof(Vector2));
			suppHeight = info.GetDouble("SuppHeight");
			groundDist = info.GetDouble("GroundDist");
			plumbDis = info.GetDouble("PlumbDis");
			angleX = info.GetDouble("AngleX");
			toCreate = info.GetBoolean("ToCreate");
			locationType = (ePurlinLocationType)info.GetInt32("LocationType");
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Alignment")
					alignment = (ePurlinAlignment)(int)entry.Value;
				else if (entry.Name == "BurrType")
					burrType = (ePurlinBurrType)(int)entry.Value;
			}
		}

		public string Name
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		/// <summary>
		/// Cross section: x is the width, y the height.
		/// </summary>
		public Vector2 Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// Height of the purlin's underside above the story level.
		/// </summary>
		public double SuppHeight
		{
			get { return suppHeight; }
			set { suppHeight = value; }
		}

		/// <summary>
		/// Horizontal distance of the purlin's axis from the section's reference edge, inward.
		/// </summary>
		public double GroundDist
		{
			get { return groundDist; }
			set { groundDist = value; }
		}

		/// <summary>
		/// Plumb depth of the notch of the rafters on the purlin.
		/// </summary>
		public double PlumbDis
		{
			get { return plumbDis; }
			set { plumbDis = value; }
		}

		/// <summary>
		/// Rotation of the purlin about its axis, in radians.
		/// </summary>
		public double AngleX
		{
			get { return angleX; }
			set { angleX = value; }
		}

		/// <summary>
		/// True when the timber construction builds this purlin.
		/// </summary>
		public bool ToCreate
		{
			get { return toCreate; }
			set { toCreate = value; }
		}

		public ePurlinLocationType LocationType
		{
			get { return locationType; }
			set { locationType = value; }
		}

		public ePurlinAlignment Alignment
		{
			get { return alignment; }
			set { alignment = value; }
		}

		public ePurlinBurrType BurrType
		{
			get { return burrType; }
			set { burrType = value; }
		}

		public RoofCrease ParentCrease
		{
			get { return parentCrease; }
			set { parentCrease = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public void CopyValuesFrom(TemplatePurlin source)
		{
			name = source.name;
			size = new Vector2(source.size);
			suppHeight = source.suppHeight;
			groundDist = source.groundDist;
			plumbDis = source.plumbDis;
			angleX = source.angleX;
			toCreate = source.toCreate;
			locationType = source.locationType;
			alignment = source.alignment;
			burrType = source.burrType;
		}

		public virtual object Clone()
		{
			return new TemplatePurlin(this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", name);
			info.AddValue("Size", size);
			info.AddValue("SuppHeight", suppHeight);
			info.AddValue("GroundDist", groundDist);
			info.AddValue("PlumbDis", plumbDis);
			info.AddValue("AngleX", angleX);
			info.AddValue("ToCreate", toCreate);
			info.AddValue("LocationType", (int)locationType);
			info.AddValue("Alignment", (int)alignment);
			info.AddValue("BurrType", (int)burrType);
		}
	}

	/// <summary>
	/// The ridge purlin of a crease as the roof statics build it: named, notched by the plumb
	/// distance of the section's ridge purlin, with the roof's material index for ridge purlins.
	/// </summary>
	public class TemplatePurlinRidge : TemplatePurlin
	{
		private int material;

		public TemplatePurlinRidge(RoofCrease crease, string name, double plumbDis, int material)
		{
			ParentCrease = crease;
			Name = name;
			PlumbDis = plumbDis;
			this.material = material;
		}

		public int Material
		{
			get { return material; }
		}
	}

	/// <summary>
	/// The purlins of a crease, from the eaves side up.
	/// </summary>
	[Serializable]
	public class TemplatePurlinCollection : List<TemplatePurlin>
	{
	}
}
