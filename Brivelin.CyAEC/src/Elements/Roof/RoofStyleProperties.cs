using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The properties of a roof over an outline: the section each outline edge gets and what the
	/// views show of the roof.
	/// </summary>
	[Serializable]
	public class RoofStyleProperties : RoofStyleBaseProperties
	{
		private bool showCladdingDetails = true;
		private bool showPrincipalCornice = true;
		private bool showRoofStructure = true;

		public RoofStyleProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		public RoofStyleProperties(Type baseObjectType)
			: this(baseObjectType, 0)
		{
		}

		public RoofStyleProperties(RoofStyleProperties source)
			: base(source)
		{
		}

		protected RoofStyleProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			showCladdingDetails = info.GetBoolean("ShowCladdingDetails");
			showPrincipalCornice = info.GetBoolean("ShowPrincipalCornice");
			showRoofStructure = info.GetBoolean("ShowRoofStructure");
		}

		public bool ShowCladdingDetails
		{
			get { return showCladdingDetails; }
			set { showCladdingDetails = value; }
		}

		public bool ShowPrincipalCornice
		{
			get { return showPrincipalCornice; }
			set { showPrincipalCornice = value; }
		}

		public bool ShowRoofStructure
		{
			get { return showRoofStructure; }
			set { showRoofStructure = value; }
		}

		/// <summary>
		/// Gives each edge of the outline (edges of 0.0001 or shorter are skipped) a copy of the
		/// default section, in place of the sections before. The edges are taken counter-clockwise,
		/// so that every crease rises to the left of its reference edge.
		/// </summary>
		public void CreateSections(Poly3 outline)
		{
			Poly3 ccw = new Poly3(outline);
			ccw.Closed = true;
			ccw.Winding = Util.WindingRule.CounterClockwise;
			RoofSections.Clear();
			for (int i = 0; i < ccw.EdgeCount; i++)
			{
				Line3 edge = ccw.GetEdge(i);
				if (edge.Length > 0.0001)
				{
					RoofSection section = (RoofSection)DefaultSection.Clone();
					section.ReferenceEdge = edge;
					section.ParentObject = this;
					RoofSections.Add(section);
				}
			}
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			RoofStyleProperties props = destination as RoofStyleProperties;
			if (props == null || ReferenceEquals(props, this))
				return;
			props.showCladdingDetails = showCladdingDetails;
			props.showPrincipalCornice = showPrincipalCornice;
			props.showRoofStructure = showRoofStructure;
		}

		public override object Clone()
		{
			return new RoofStyleProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ShowCladdingDetails", showCladdingDetails);
			info.AddValue("ShowPrincipalCornice", showPrincipalCornice);
			info.AddValue("ShowRoofStructure", showRoofStructure);
		}
	
		/// <summary>
		/// Joins the sections into a closed outline: each section's reference edge starts where
		/// the one before it ends.
		/// </summary>
		protected virtual void JustifyRoofSections()
		{
			RoofSectionList sections = RoofSections;
			for (int i = 0; i < sections.Count; i++)
			{
				RoofSection previous = sections[(i + sections.Count - 1) % sections.Count];
				RoofSection section = sections[i];
				if (previous == section || previous.ReferenceEdge == null || section.ReferenceEdge == null)
					continue;
				section.ReferenceEdge.p1 = new Vector3(previous.ReferenceEdge.p2);
			}
		}

		/// <summary>
		/// The properties of a plain roof (BaseRoof).
		/// </summary>
		public RoofStyleProperties()
			: this(typeof(BaseRoof))
		{
		}
	}
}
