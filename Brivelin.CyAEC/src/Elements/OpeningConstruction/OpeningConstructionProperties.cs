using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Size of an opening built from a construction, the construction itself (frame, casements,
	/// bars), the materials its profiles refer to by index and one texture transformation per
	/// material.
	/// </summary>
	[Serializable]
	public abstract class OpeningConstructionProperties : OpeningDimensionProperties
	{
		private Construction construction;
		private Transform3DList texTransformations = new Transform3DList();

		protected OpeningConstructionProperties(Type baseObjectType, int subType, bool isDoor, double width, double height, double parapetHeight)
			: base(baseObjectType, subType, width, height, parapetHeight)
		{
			construction = new Construction(isDoor);
			construction.Width = width;
			construction.Height = height;
			construction.ParapetHeight = parapetHeight;
			// Until a construction file is chosen the opening is one casement in one field (the
			// construction page shows the casements and selects the first).
			construction.Raster.FieldsX.Add(width);
			construction.Raster.FieldsY.Add(height);
			construction.Casements.Add(new CasementRectangle(construction));
			construction.ValidateElementNames();
			CreateDefaultMaterials();
		}

		protected OpeningConstructionProperties(OpeningConstructionProperties source)
			: base(source)
		{
			construction = new Construction(source.construction);
			source.CopyValuesTo(this);
		}

		protected OpeningConstructionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			construction = (Construction)info.GetValue("Construction", typeof(Construction));
			texTransformations = (Transform3DList)info.GetValue("TexTransformations", typeof(Transform3DList));
		}

		/// <summary>
		/// The construction of the opening; changes made through it change these properties.
		/// </summary>
		public Construction Construction
		{
			get { return construction; }
		}

		/// <summary>
		/// One texture transformation per entry of <see cref="AECProperties.Materials"/>.
		/// </summary>
		public Transform3DList TexTransformations
		{
			get { return texTransformations; }
		}

		public override Transform3DList TextureTransformList
		{
			get { return texTransformations; }
		}

		/// <summary>
		/// A frame material and a glazing material, each with its texture transformation.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			base.CreateDefaultMaterials();
			Materials.Add(Brivelin.CyAEC.Materials.AECMaterial.Standard[4]);
			Materials.Add(Brivelin.CyAEC.Materials.AECMaterial.Standard[3]);
			texTransformations.Clear();
			for (int i = 0; i < Materials.Count; i++)
				texTransformations.Add(new Transform3D());
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			OpeningConstructionProperties props = destination as OpeningConstructionProperties;
			if (props == null || ReferenceEquals(props, this))
				return;
			props.Materials.Clear();
			foreach (Brivelin.CyAEC.Materials.IAECMaterial material in Materials.Copy())
				props.Materials.Add(material);
			construction.CopyValuesTo(props.construction);
			props.texTransformations = new Transform3DList();
			foreach (Transform3D transform in texTransformations)
				props.texTransformations.Add((Transform3D)transform.Clone());
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Construction", construction);
			info.AddValue("TexTransformations", texTransformations);
		}
	}
}
