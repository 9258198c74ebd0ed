using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The sills of a window: one inside and one outside, each with its material.
	/// </summary>
	[Serializable]
	public class SillProperties : AECProperties
	{
		private SillData inside = new SillData(SillType.None);
		private SillData outside = new SillData(SillType.Sill);
		private int insideMaterial;
		private int outsideMaterial = 1;

		public SillProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
			CreateDefaultMaterials();
		}

		public SillProperties(SillProperties source)
			: base(source)
		{
			source.CopyValuesTo(this);
		}

		protected SillProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			inside = (SillData)info.GetValue("Inside", typeof(SillData));
			outside = (SillData)info.GetValue("Outside", typeof(SillData));
			insideMaterial = info.GetInt32("InsideMaterial");
			outsideMaterial = info.GetInt32("OutsideMaterial");
		}

		public SillData Inside
		{
			get { return inside; }
		}

		public SillData Outside
		{
			get { return outside; }
		}

		/// <summary>
		/// The inside sill's material, kept by its index in <see cref="AECProperties.Materials"/>.
		/// </summary>
		public AECMaterial InsideMaterial
		{
			get { return Materials[insideMaterial]; }
		}

		/// <summary>
		/// The outside sill's material, kept by its index in <see cref="AECProperties.Materials"/>.
		/// </summary>
		public AECMaterial OutsideMaterial
		{
			get { return Materials[outsideMaterial]; }
		}

		/// <summary>
		/// An inside and an outside sill material.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			base.CreateDefaultMaterials();
			Materials.Add(AECMaterial.Standard[4]);
			Materials.Add(AECMaterial.Standard[3]);
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			SillProperties props = (SillProperties)destination;
			props.inside = new SillData(inside);
			props.outside = new SillData(outside);
			props.insideMaterial = insideMaterial;
			props.outsideMaterial = outsideMaterial;
		}

		public override object Clone()
		{
			return new SillProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Inside", inside);
			info.AddValue("Outside", outside);
			info.AddValue("InsideMaterial", insideMaterial);
			info.AddValue("OutsideMaterial", outsideMaterial);
		}
	}
}
