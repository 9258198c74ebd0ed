using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The shape of a roof: its sections, one on each edge of the outline, and the crease a new
	/// section starts with. The roof kernel (CyRoof) computes the roof surfaces from the sections.
	/// </summary>
	[Serializable]
	public class RoofStyleBaseProperties : AECProperties
	{
		private RoofSectionList roofSections = new RoofSectionList();
		private RoofCrease defaultCrease;

		public RoofStyleBaseProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
			defaultCrease = new RoofCrease((RoofSection)null);
			defaultCrease.Height = Model.StoryProperties.DefaultHeight;
			defaultCrease.Overhang = 0.5;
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
			foreach (RoofSection section in roofSections)
				section.ParentObject = this;
		}

		/// <summary>
		/// The sections in outline order.
		/// </summary>
		public RoofSectionList RoofSections
		{
			get { return roofSections; }
		}

		/// <summary>
		/// The crease a new section starts with.
		/// </summary>
		public RoofCrease DefaultCrease
		{
			get { return defaultCrease; }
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
			props.objectName = objectName;
			props.defaultCrease = (RoofCrease)defaultCrease.Clone();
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
		}
	}
}
