using System;
using System.Runtime.Serialization;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The roof over one edge of the outline: the edge (reference edge, run counter-clockwise round
	/// the roof), its creases from the eaves to the ridge and the purlin templates at the eaves and
	/// at the ridge.
	/// </summary>
	[Serializable]
	public partial class RoofSection : ICloneable, ISerializable, IDeserializationCallback
	{
		#region Members

		protected RoofCreaseList roofCreases = new RoofCreaseList();
		private Line3 referenceEdge;
		private TemplatePurlin inferiorPurlin = new TemplatePurlin();
		private TemplatePurlin ridgePurlin = new TemplatePurlin();
		[NonSerialized]
		private RoofSection oppositeSection;
		[NonSerialized]
		private object parentObject;

		#endregion

		#region Constructors

		public RoofSection(Line3 refLine)
		{
			referenceEdge = refLine;
			inferiorPurlin.Name = ResourceHelper.GetString("strInferiorPurlin");
			ridgePurlin.Name = ResourceHelper.GetString("strRidgePurlin");
		}

		/// <summary>
		/// A copy with copies of the creases and purlins; the opposite section and the parent are
		/// not copied.
		/// </summary>
		public RoofSection(RoofSection source)
		{
			CopyValuesFrom(source);
		}

		protected RoofSection(SerializationInfo info, StreamingContext context)
		{
			referenceEdge = (Line3)info.GetValue("ReferenceEdge", typeof(Line3));
			roofCreases = (RoofCreaseList)info.GetValue("RoofCreases", typeof(RoofCreaseList));
			inferiorPurlin = (TemplatePurlin)info.GetValue("InferiorPurlin", typeof(TemplatePurlin));
			ridgePurlin = (TemplatePurlin)info.GetValue("RidgePurlin", typeof(TemplatePurlin));
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "JampSillProps")
					jampSillProps = (JampSillProperties)entry.Value;
				else if (entry.Name == "JampPurlProps")
					jampPurlProps = (JampSillInfPurlinProperties)entry.Value;
				else if (entry.Name == "WallInfo")
					wallInfo = (SectionWallInfo)entry.Value;
				else if (entry.Name == "SectionType")
					sectionType = (RoofSectionType)entry.Value;
			}
		}

		/// <summary>
		/// The creases are whole only once the file's graph is read, so they get their section here.
		/// </summary>
		public void OnDeserialization(object sender)
		{
			SetParents();
		}

		#endregion

		#region Properties

		public Line3 ReferenceEdge
		{
			get { return referenceEdge; }
			set { referenceEdge = value; }
		}

		public RoofCreaseList RoofCreases
		{
			get { return roofCreases; }
		}

		/// <summary>
		/// The purlin on the eaves side (on the wall plate).
		/// </summary>
		public TemplatePurlin InferiorPurlin
		{
			get { return inferiorPurlin; }
		}

		public TemplatePurlin RidgePurlin
		{
			get { return ridgePurlin; }
		}

		/// <summary>
		/// The section on the other side of the ridge, if the roof has one.
		/// </summary>
		public RoofSection OppositeSection
		{
			get { return oppositeSection; }
			set { oppositeSection = value; }
		}

		/// <summary>
		/// The roof element or properties that hold the section.
		/// </summary>
		public object ParentObject
		{
			get { return parentObject; }
			set { parentObject = value; }
		}

		/// <summary>
		/// True when the section is a gable: its first crease is vertical.
		/// </summary>
		public bool IsVerge
		{
			get { return roofCreases.Count > 0 && roofCreases[0].IsVerge; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A new crease of the kind this section holds.
		/// </summary>
		public virtual RoofCrease NewCrease()
		{
			return new RoofCrease(this);
		}

		/// <summary>
		/// Points the creases (and their purlins) back at this section.
		/// </summary>
		public virtual void SetParents()
		{
			foreach (RoofCrease crease in roofCreases)
			{
				crease.ParentSection = this;
				crease.OnReconstructReferences();
			}
		}

		public virtual void CopyValuesFrom(RoofSection source)
		{
			referenceEdge = source.referenceEdge == null ? null : new Line3(source.referenceEdge);
			inferiorPurlin = new TemplatePurlin(source.inferiorPurlin);
			ridgePurlin = new TemplatePurlin(source.ridgePurlin);
			jampSillProps = new JampSillProperties(source.JampSillProps);
			jampPurlProps = new JampSillInfPurlinProperties(source.JampPurlProps);
			wallInfo = new SectionWallInfo(source.WallInfo);
			sectionType = source.sectionType;
			roofCreases = new RoofCreaseList();
			foreach (RoofCrease crease in source.roofCreases)
			{
				RoofCrease copy = (RoofCrease)crease.Clone();
				roofCreases.Add(copy);
			}
			SetParents();
		}

		public virtual void CopyValuesTo(RoofSection destination)
		{
			destination.CopyValuesFrom(this);
		}

		public virtual object Clone()
		{
			return new RoofSection(this);
		}

		/// <summary>
		/// The section as the roof kernel takes it: the reference edge in plan with the creases,
		/// each starting where the run of the one below ends.
		/// </summary>
		public CyRoofSection CreateCyRoofSection()
		{
			CyRoofSection section = new CyRoofSection(referenceEdge);
			AddCyRoofCreases(section, () => new CyRoofCrease());
			return section;
		}

		/// <summary>
		/// Adds the section's creases to a kernel section, each made by newCrease and filled from
		/// its crease at its distance from the reference edge (the projections before it).
		/// </summary>
		public void AddCyRoofCreases(CyRoofSection section, Func<CyRoofCreaseBase> newCrease)
		{
			double distance = 0.0;
			foreach (RoofCrease crease in roofCreases)
			{
				section.AddCrease(crease.CreateCyRoofCrease(distance, newCrease()));
				distance += crease.Projection;
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ReferenceEdge", referenceEdge);
			info.AddValue("RoofCreases", roofCreases);
			info.AddValue("InferiorPurlin", inferiorPurlin);
			info.AddValue("RidgePurlin", ridgePurlin);
			info.AddValue("JampSillProps", JampSillProps);
			info.AddValue("JampPurlProps", JampPurlProps);
			info.AddValue("WallInfo", WallInfo);
			info.AddValue("SectionType", sectionType);
		}

		#endregion
	}
}
