using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Materials;

using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// Properties shared by solid constructions and solid subtractions: the CSG tree the solid is
	/// computed from, the materials its nodes index, their texture transformations and the line
	/// style of the plan. The sub type is the primitive the tree was started with.
	/// </summary>
	[Serializable]
	public abstract class SolidProperties : AECProperties
	{
		#region Attributes

		private CsgTree solidTree;
		private Transform3DList texTransformList;
		private LineProperties lineProps;

		[NonSerialized]
		private CsgTreeNode selectedNode;

		[NonSerialized]
		private ISceneNode previewObject;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts a tree with one primitive of the given type.
		/// </summary>
		protected SolidProperties(Type baseObjectType, PrimitiveType primitiveType)
			: base(baseObjectType, (int)primitiveType)
		{
			solidTree = new CsgTree(GetTreePrimitive(primitiveType));
			texTransformList = new Transform3DList();
			texTransformList.Add(new Transform3D());
			lineProps = new LineProperties();
			materials = new AECMaterialList();
		}

		/// <summary>
		/// Properties of a tree built elsewhere (boolean operations, separation, splitting).
		/// </summary>
		protected SolidProperties(Type baseObjectType, int subType, CsgTree tree)
			: base(baseObjectType, subType)
		{
			if (tree == null)
				throw new BaseArgumentNullException("tree");
			solidTree = tree;
			texTransformList = new Transform3DList();
			lineProps = new LineProperties();
			materials = new AECMaterialList();
		}

		protected SolidProperties(SolidProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected SolidProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			solidTree = (CsgTree)info.GetValue("SolidTree", typeof(CsgTree));
			texTransformList = (Transform3DList)info.GetValue("TexTransformList", typeof(Transform3DList));
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The CSG tree the element's solid is computed from.
		/// </summary>
		public CsgTree SolidTree
		{
			get { return solidTree; }
		}

		/// <summary>
		/// The node a property page edits; null while the whole solid is edited.
		/// </summary>
		public CsgTreeNode SelectedNode
		{
			get { return selectedNode; }
			set { selectedNode = value; }
		}

		/// <summary>
		/// One texture transformation per material.
		/// </summary>
		public Transform3DList TexTransformList
		{
			get { return texTransformList; }
		}

		public override Transform3DList TextureTransformList
		{
			get { return texTransformList; }
		}

		/// <summary>
		/// Line style of the element's plan outline.
		/// </summary>
		public LineProperties LineProps
		{
			get { return lineProps; }
			set { lineProps = value; }
		}

		/// <summary>
		/// The last preview built by CreatePreviewObject.
		/// </summary>
		public ISceneNode PreviewObject
		{
			get { return previewObject; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The primitive a tree of the given type starts with: an empty construction starts as a
		/// box, an empty subtraction as a cutting plane.
		/// </summary>
		public static PrimitiveType GetTreePrimitive(PrimitiveType primitiveType)
		{
			switch (primitiveType)
			{
				case PrimitiveType.Empty:
					return PrimitiveType.Box;
				case PrimitiveType.EmptySubtraction:
					return PrimitiveType.Plane;
				case PrimitiveType.None:
				case PrimitiveType.Complex:
					throw new BaseArgumentException("A solid cannot start with primitive type " + primitiveType + ".", "primitiveType");
				default:
					return primitiveType;
			}
		}

		/// <summary>
		/// Computes the solid of the whole tree, or null if the tree gives no solid.
		/// </summary>
		public Solid ComputeSolid()
		{
			Solid solid = solidTree.Root.ComputeSolid(texTransformList);
			if (solid == null || solid.IsEmpty)
				return null;
			return solid;
		}

		/// <summary>
		/// Builds the 3D preview of the dialog from the current tree and materials.
		/// </summary>
		public ISceneNode CreatePreviewObject()
		{
			if (previewObject != null)
			{
				SceneManager.DisposeSceneNode(previewObject);
				previewObject = null;
			}
			EnsureMaterials();
			Solid solid = ComputeSolid();
			if (solid == null)
				return null;
			MaterialList visuMaterials = new MaterialList();
			foreach (IAECMaterial material in materials)
				visuMaterials.Add(material.VisuMaterial);
			previewObject = solid.VisualizationObject(visuMaterials);
			solid.Dispose();
			return previewObject;
		}

		/// <summary>
		/// Gives every material index the tree uses a material, so that each node can be shown.
		/// </summary>
		public void EnsureMaterials()
		{
			int count = 1;
			foreach (int index in solidTree.Root.CollectUsedMaterialIndices())
			{
				if (index + 1 > count)
					count = index + 1;
			}
			while (materials.Count < count)
				materials.Add(new AECMaterial(string.Format(ResourceHelper.GetString("strSolidMaterial"), materials.Count + 1)));
			while (texTransformList.Count < materials.Count)
				texTransformList.Add(new Transform3D());
		}

		/// <summary>
		/// Fills a material combo box of a node page with one entry per material.
		/// </summary>
		public void PopulateMaterialComboBox(ComboBox comboBox)
		{
			if (comboBox == null)
				throw new BaseArgumentNullException("comboBox");
			EnsureMaterials();
			comboBox.BeginUpdate();
			comboBox.Items.Clear();
			foreach (IAECMaterial material in materials)
				comboBox.Items.Add(material.Name);
			comboBox.EndUpdate();
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			SolidProperties props = destination as SolidProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'SolidProperties'.");
			props.objectName = objectName;
			props.solidTree = (CsgTree)solidTree.Clone();
			props.texTransformList = new Transform3DList();
			foreach (Transform3D transform in texTransformList)
				props.texTransformList.Add((Transform3D)transform.Clone());
			props.lineProps = (LineProperties)lineProps.Clone();
			props.materials = new AECMaterialList();
			foreach (IAECMaterial material in materials)
				props.materials.Add((IAECMaterial)material.Clone());
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("SolidTree", solidTree);
			info.AddValue("TexTransformList", texTransformList);
			info.AddValue("LineProps", lineProps);
		}

		#endregion
	}
}
