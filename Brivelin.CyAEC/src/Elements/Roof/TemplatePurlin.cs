using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Roof
{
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
}
