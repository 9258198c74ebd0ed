using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Materials;

using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// Properties of a solid construction (BaseSolidConstruction): its CSG tree, materials and
	/// plan line style.
	/// </summary>
	[Serializable]
	public class SolidConstructionProperties : SolidProperties
	{
		private bool showMaterial;

		/// <summary>
		/// A construction made of one primitive of the given type; the sub type the properties are
		/// registered and looked up under.
		/// </summary>
		public SolidConstructionProperties(PrimitiveType primitiveType)
			: base(typeof(BaseSolidConstruction), primitiveType)
		{
			objectName = ResourceHelper.GetString("strSolidConstruction");
		}

		/// <summary>
		/// A construction of a tree built from others (combined, separated or split solids).
		/// </summary>
		public SolidConstructionProperties(CsgTree tree)
			: base(typeof(BaseSolidConstruction), (int)PrimitiveType.Complex, tree)
		{
			objectName = ResourceHelper.GetString("strSolidConstruction");
		}

		public SolidConstructionProperties(SolidConstructionProperties source)
			: base(source)
		{
		}

		protected SolidConstructionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			showMaterial = info.GetBoolean("ShowMaterial");
		}

		/// <summary>
		/// True when the plan shows the faces filled in their materials' colours.
		/// </summary>
		public bool ShowMaterial
		{
			get { return showMaterial; }
			set { showMaterial = value; }
		}

		/// <summary>
		/// Removes the materials no node uses, and the texture transformations with them; the
		/// nodes' material indices are renumbered.
		/// </summary>
		public void OptimizeMaterials()
		{
			EnsureMaterials();
			List<int> used = SolidTree.Root.CollectUsedMaterialIndices();
			used.Sort();
			List<int> newIndices = new List<int>(used.Count);
			AECMaterialList kept = new AECMaterialList();
			Transform3DList keptTransforms = new Transform3DList();
			foreach (int index in used)
			{
				newIndices.Add(kept.Count);
				kept.Add(Materials[index]);
				keptTransforms.Add(TexTransformList[index]);
			}
			if (kept.Count == Materials.Count)
				return;
			for (int i = 0; i < Materials.Count; i++)
			{
				if (!kept.Contains(Materials[i]))
					Materials[i].DisposeVisuMaterial();
			}
			SolidTree.Root.FixMaterialIndices(used, newIndices);
			Materials.Clear();
			Materials.AddRange(kept);
			TexTransformList.Clear();
			TexTransformList.AddRange(keptTransforms);
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			SolidConstructionProperties props = destination as SolidConstructionProperties;
			if (props != null)
				props.showMaterial = showMaterial;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ShowMaterial", showMaterial);
		}

		public override object Clone()
		{
			return new SolidConstructionProperties(this);
		}
	}
}
