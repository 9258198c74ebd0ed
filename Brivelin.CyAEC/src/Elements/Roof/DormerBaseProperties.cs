using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The properties of a dormer: its shape (<see cref="eDormerTypes"/>, the sub type), the roof
	/// section it stands on and its place there, and the template sections (front, left, right)
	/// the dormer's own sections are built from.
	/// </summary>
	[Serializable]
	public class DormerBaseProperties : RoofStyleBaseProperties
	{
		private eDormerTypes dormerType;
		private double width = 1.5;
		private Vector2 localPosition = new Vector2();
		[NonSerialized]
		private RoofSection parentSection;
		private bool withWidthTop;
		private double widthTop = 1.0;
		private bool cappedWing;
		private bool eavesBreak;
		private double sideOverhang;
		private double prick = 0.5;

		public DormerBaseProperties(eDormerTypes typ, Type baseObjectType)
			: base(baseObjectType, (int)typ)
		{
			dormerType = typ;
			CreateTemplateSections();
		}

		public DormerBaseProperties(eDormerTypes typ, RoofSection parentSection, Vector2 localPosition)
			: this(typ, typeof(BaseDormer))
		{
			this.parentSection = parentSection;
			if (localPosition != null)
				this.localPosition = new Vector2(localPosition);
		}

		public DormerBaseProperties(DormerBaseProperties source)
			: base(source)
		{
			dormerType = source.dormerType;
			width = source.width;
			localPosition = new Vector2(source.localPosition);
			parentSection = source.parentSection;
			CopyShapeValues(source, this);
		}

		public DormerBaseProperties(DormerBaseProperties source, eDormerTypes typ, RoofSection parentSection, Vector2 localPosition)
			: base(source.BaseObjectType, (int)typ)
		{
			source.CopyValuesTo(this);
			dormerType = typ;
			this.parentSection = parentSection;
			if (localPosition != null)
				this.localPosition = new Vector2(localPosition);
		}

		protected DormerBaseProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			dormerType = (eDormerTypes)info.GetInt32("DormerType");
			localPosition = (Vector2)info.GetValue("LocalPosition", typeof(Vector2));
			width = info.GetDouble("Width");
			withWidthTop = info.GetBoolean("WithWidthTop");
			widthTop = info.GetDouble("WidthTop");
			cappedWing = info.GetBoolean("CappedWing");
			eavesBreak = info.GetBoolean("EavesBreak");
			sideOverhang = info.GetDouble("SideOverhang");
			prick = info.GetDouble("Prick");
		}

		public eDormerTypes Typ
		{
			get { return dormerType; }
		}

		/// <summary>
		/// The width of the dormer's front.
		/// </summary>
		public double Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// The roof section the dormer stands on.
		/// </summary>
		public RoofSection ParentSection
		{
			get { return parentSection; }
			set { parentSection = value; }
		}

		/// <summary>
		/// The dormer's place in the frame of its parent section's reference edge.
		/// </summary>
		public Vector2 LocalPosition
		{
			get { return localPosition; }
			set
			{
				localPosition = value;
				PlaceTemplateEaves();
			}
		}

		/// <summary>
		/// The sections the dormer is built from (front, left, right), as the properties hold
		/// them; emptied once the dormer has made its own section elements from them.
		/// </summary>
		public RoofSectionList TemplateRoofSections
		{
			get { return base.RoofSections; }
		}

		public RoofSection SecFront
		{
			get { return SectionAt(0); }
		}

		public RoofSection SecLeft
		{
			get { return SectionAt(1); }
		}

		public RoofSection SecRight
		{
			get { return SectionAt(2); }
		}

		private RoofSection SectionAt(int index)
		{
			RoofSectionList sections = RoofSections;
			return (sections != null && index < sections.Count) ? sections[index] : null;
		}

		// How high the dormer's eaves stand above the roof at its front.
		private const double EavesAboveRoof = 1.2;

		// The pitch of a shed or eyebrow dormer's roof and of a trapezoidal dormer's front,
		// flatter than the roof they run back into.
		private const double FlatPitch = Math.PI / 12.0;

		/// <summary>
		/// The dormer starts as a front, a left and a right section (in the dormer's own frame,
		/// placed on the roof by the dormer shape) with a crease each, shaped by its type: a gable,
		/// triangle or arc dormer's front ends in a gable (a vertical crease), a shed dormer's
		/// sides are vertical cheeks under its flat front, a hip dormer is pitched all round, a
		/// trapezoidal dormer's flat front is WidthTop wide where its steep wings rise by the
		/// height of its eaves above the roof. The wings of a triangle or
		/// eyebrow dormer start on the roof (no side walls), an eyebrow dormer's rise to the eaves
		/// of its flat front over half its width; an arc dormer's sides rise by its prick over
		/// half its width.
		/// </summary>
		private void CreateTemplateSections()
		{
			Line3[] edges = { new Line3(0.0, 0.0, 0.0, width, 0.0, 0.0), new Line3(0.0, 1.0, 0.0, 0.0, 0.0, 0.0),
				new Line3(width, 0.0, 0.0, width, 1.0, 0.0) };
			foreach (Line3 edge in edges)
			{
				RoofSection section = new RoofSection(edge);
				section.RoofCreases.Add(section.NewCrease());
				section.WallInfo.Create = TemplateRoofSections.Count == 0 || !WingsOnRoof;
				TemplateRoofSections.Add(section);
			}
			double front = SecFront.RoofCreases[0].Pitch, wings = SecLeft.RoofCreases[0].Pitch;
			switch (dormerType)
			{
				case eDormerTypes.eGable:
				case eDormerTypes.eTriangle:
					front = Math.PI / 2.0;
					break;
				case eDormerTypes.eArc:
					front = Math.PI / 2.0;
					wings = Math.Atan2(prick, width / 2.0);
					break;
				case eDormerTypes.eShed:
					front = FlatPitch;
					wings = Math.PI / 2.0;
					break;
				case eDormerTypes.eTrapezoidal:
					front = FlatPitch;
					wings = Math.Atan2(EavesAboveRoof, (width - widthTop) / 2.0);
					break;
				case eDormerTypes.eEyebrow:
					front = FlatPitch;
					wings = Math.Atan2(EavesAboveRoof, width / 2.0);
					break;
			}
			SecFront.RoofCreases[0].Pitch = front;
			SecLeft.RoofCreases[0].Pitch = SecRight.RoofCreases[0].Pitch = wings;
		}

		/// <summary>
		/// True for the dormer types whose wings (side sections) start on the roof.
		/// </summary>
		private bool WingsOnRoof
		{
			get { return dormerType == eDormerTypes.eTriangle || dormerType == eDormerTypes.eEyebrow; }
		}

		/// <summary>
		/// The template's eaves stand EavesAboveRoof over the parent section's first crease at the
		/// dormer's place.
		/// </summary>
		private void PlaceTemplateEaves()
		{
			if (parentSection == null || parentSection.RoofCreases.Count < 1 || localPosition == null)
				return;
			RoofCrease roofCrease = parentSection.RoofCreases[0];
			double height = roofCrease.Height + Math.Tan(roofCrease.Pitch) * Math.Abs(localPosition.y) + EavesAboveRoof;
			foreach (RoofSection section in TemplateRoofSections)
			{
				double eaves = (section != SecFront && WingsOnRoof) ? height - EavesAboveRoof : height;
				// The first crease's height follows from the inferior purlin's top (see OnDisplaceRoof).
				section.InferiorPurlin.SuppHeight = eaves - section.InferiorPurlin.Size.y;
				foreach (RoofCrease crease in section.RoofCreases)
					crease.Height = eaves;
			}
		}

		/// <summary>
		/// Empties the template sections.
		/// </summary>
		public void Clear()
		{
			TemplateRoofSections.Clear();
		}

		/// <summary>
		/// The roof the dormer stands on was raised or lowered by offset: the dormer's sections
		/// follow.
		/// </summary>
		public virtual void OnDisplaceRoof(double offset)
		{
			foreach (RoofSection section in RoofSections)
			{
				section.InferiorPurlin.SuppHeight += offset;
				foreach (RoofCrease crease in section.RoofCreases)
					crease.Height += offset;
			}
		}

		/// <summary>
		/// Links the left and right section as each other's opposite.
		/// </summary>
		protected virtual void SetOpposides()
		{
			if (RoofSections.Count == 3)
			{
				SecLeft.OppositeSection = SecRight;
				SecRight.OppositeSection = SecLeft;
			}
		}

		/// <summary>
		/// The dormer shown in the dialog's 3D preview; the properties of a dormer alone have no
		/// shape to show, the shapes' properties make one.
		/// </summary>
		public virtual void CreatePreviewObject()
		{
		}

		public virtual void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
		{
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			DormerBaseProperties dest = destination as DormerBaseProperties;
			if (dest != null)
			{
				dest.dormerType = dormerType;
				dest.width = width;
				dest.localPosition = new Vector2(localPosition);
				dest.parentSection = parentSection;
				CopyShapeValues(this, dest);
			}
		}

		public override object Clone()
		{
			return new DormerBaseProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("DormerType", (int)dormerType);
			info.AddValue("LocalPosition", localPosition);
			info.AddValue("Width", width);
			info.AddValue("WithWidthTop", withWidthTop);
			info.AddValue("WidthTop", widthTop);
			info.AddValue("CappedWing", cappedWing);
			info.AddValue("EavesBreak", eavesBreak);
			info.AddValue("SideOverhang", sideOverhang);
			info.AddValue("Prick", prick);
		}

		#region Shape values the dormer pages edit

		private static void CopyShapeValues(DormerBaseProperties source, DormerBaseProperties dest)
		{
			dest.withWidthTop = source.withWidthTop;
			dest.widthTop = source.widthTop;
			dest.cappedWing = source.cappedWing;
			dest.eavesBreak = source.eavesBreak;
			dest.sideOverhang = source.sideOverhang;
			dest.prick = source.prick;
		}

		/// <summary>
		/// True when the dormer's front is narrower at the top than at its eaves (WidthTop).
		/// </summary>
		public bool WithWidthTop
		{
			get { return withWidthTop; }
			set { withWidthTop = value; }
		}

		/// <summary>
		/// The width of the front at the top, at most Width.
		/// </summary>
		public double WidthTop
		{
			get { return widthTop; }
			set { widthTop = value; }
		}

		/// <summary>
		/// True when the dormer's wings (its side roofs) are capped at the front.
		/// </summary>
		public bool CappedWing
		{
			get { return cappedWing; }
			set { cappedWing = value; }
		}

		/// <summary>
		/// True when the parent roof's eaves are broken under the dormer; SideOverhang is then the
		/// overhang of the broken eaves beside the dormer.
		/// </summary>
		public bool EavesBreak
		{
			get { return eavesBreak; }
			set { eavesBreak = value; }
		}

		public double SideOverhang
		{
			get { return sideOverhang; }
			set { sideOverhang = value; }
		}

		/// <summary>
		/// The rise of an arched or eyebrow dormer's arc above its eaves.
		/// </summary>
		public double Prick
		{
			get { return prick; }
			set { prick = value; }
		}

		/// <summary>
		/// The properties of the roof the dormer stands on (through its parent section), or null
		/// while the dormer stands on none.
		/// </summary>
		public RoofStyleProperties ParentRoofProperties
		{
			get
			{
				if (parentSection == null)
					return null;
				AECRoofElement roof = parentSection.ParentObject as AECRoofElement;
				if (roof != null)
					return roof.RoofProps as RoofStyleProperties;
				return parentSection.ParentObject as RoofStyleProperties;
			}
		}

		#endregion
	}
}
