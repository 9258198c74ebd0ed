using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A free solid of the building: a primitive, extrusion, rotation or sweep, or a CSG tree of
	/// such solids combined by boolean operations. Its solid is computed from the tree of its
	/// SolidProperties; moving, rotating and transforming the element transform the tree's root,
	/// so that the solid computed again stays where the element was put.
	/// </summary>
	[Serializable]
	public class BaseSolidConstruction : BConstructionalElement
	{
		#region Constructors

		/// <summary>
		/// An element with a copy of the solid properties of the list.
		/// </summary>
		/// <param name="doc">The document.</param>
		/// <param name="propsList">Properties; the first solid properties in it are copied.</param>
		/// <param name="temporary">True for an element only shown by a tool's cursor: it gets no
		/// visualization materials of its own (CreateVisuMaterials gives them to the copy that is
		/// inserted).</param>
		public BaseSolidConstruction(Document doc, IList propsList, bool temporary)
			: base(doc)
		{
			AddSolidProperties(propsList);
			if (!temporary)
				CreateVisuMaterials();
		}

		/// <summary>
		/// The result of a boolean operation: the subject's tree and the operands' trees under one
		/// operation node. A merge keeps all solids side by side; union, intersection and
		/// difference take the subject and the first operand.
		/// </summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction subject, List<BaseSolidConstruction> operands, BooleanOperation booleanOperation)
			: base(doc)
		{
			if (subject == null)
				throw new BaseArgumentNullException("subject");
			if (operands == null || operands.Count == 0)
				throw new BaseArgumentException("At least one operand is needed.", "operands");
			CsgTree tree;
			if (booleanOperation == BooleanOperation.Merge)
			{
				List<CsgTree> operandTrees = new List<CsgTree>(operands.Count);
				foreach (BaseSolidConstruction operand in operands)
					operandTrees.Add(operand.SolidProps.SolidTree);
				tree = new CsgTree(subject.SolidProps.SolidTree, operandTrees);
			}
			else
			{
				tree = new CsgTree(subject.SolidProps.SolidTree, operands[0].SolidProps.SolidTree, booleanOperation);
			}
			AddCombinedProperties(subject, tree);
			CreateVisuMaterials();
		}

		/// <summary>
		/// An element of the index-th child of the subject's root (separating a solid).
		/// </summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction subject, int leafIndex)
			: this(doc, subject, subject.SolidProps.SolidTree.Root.Leaves[leafIndex])
		{
		}

		/// <summary>
		/// An element of one node of the subject's tree (separating or dissolving a solid).
		/// </summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction subject, CsgTreeNode node)
			: base(doc)
		{
			if (subject == null)
				throw new BaseArgumentNullException("subject");
			if (node == null)
				throw new BaseArgumentNullException("node");
			AddCombinedProperties(subject, new CsgTree(node));
			CreateVisuMaterials();
		}

		/// <summary>
		/// The subject split by a plane: the part below the plane is kept.
		/// </summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction subject, Plane splitPlane)
			: base(doc)
		{
			if (subject == null)
				throw new BaseArgumentNullException("subject");
			if (splitPlane == null)
				throw new BaseArgumentNullException("splitPlane");
			AddCombinedProperties(subject, new CsgTree(subject.SolidProps.SolidTree, splitPlane));
			CreateVisuMaterials();
		}

		public BaseSolidConstruction(BaseSolidConstruction source)
			: base(source)
		{
		}

		protected BaseSolidConstruction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The solid properties of the element.
		/// </summary>
		public SolidProperties SolidProps
		{
			get { return (SolidProperties)objectProps.GetTypedObject(typeof(SolidProperties), true); }
		}

		#endregion

		#region Methods

		private void AddSolidProperties(IList propsList)
		{
			if (propsList == null)
				throw new BaseArgumentNullException("propsList");
			SolidProperties solidProps = null;
			foreach (object item in propsList)
			{
				solidProps = item as SolidProperties;
				if (solidProps != null)
					break;
			}
			if (solidProps == null)
				throw new BaseArgumentException("The list holds no solid properties.", "propsList");
			SolidProperties copy = (SolidProperties)solidProps.Clone();
			copy.Parent = this;
			objectProps.Add(copy);
		}

		private void AddCombinedProperties(BaseSolidConstruction subject, CsgTree tree)
		{
			SolidConstructionProperties props = new SolidConstructionProperties(tree);
			SolidProperties subjectProps = subject.SolidProps;
			props.ObjectName = subjectProps.ObjectName;
			props.LineProps = (Brivelin.CyGUI.Drawing.LineProperties)subjectProps.LineProps.Clone();
			foreach (IAECMaterial material in subjectProps.Materials)
				props.Materials.Add((IAECMaterial)material.Clone());
			props.Parent = this;
			objectProps.Add(props);
		}

		/// <summary>
		/// Gives the element its own visualization materials, one per material of its properties.
		/// </summary>
		public void CreateVisuMaterials()
		{
			SolidProperties props = SolidProps;
			props.EnsureMaterials();
			visualizationMaterials.Clear();
			foreach (IAECMaterial material in props.Materials)
			{
				IMaterial copy = (IMaterial)material.VisuMaterial.Clone();
				copy.LockDispose = true;
				visualizationMaterials.Add(copy);
			}
			DisposeVisualizationObject(false);
		}

		/// <summary>
		/// Computes the element's solid from its tree; the face outlines of the plan are made from
		/// the solids when the element is drawn, after the subtraction bodies cut them (DoMutation).
		/// A tree that gives no solid leaves the element without geometry.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			SolidProperties props = SolidProps;
			if (props == null)
				return;
			Solid solid = props.ComputeSolid();
			if (solid == null)
				return;
			solids.Add(solid);
		}

		public override void OnReconstructSolidGeometry()
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The solid is built anew from its tree as its property pages changed it.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			ConstructSolidGeometry();
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			SolidProps.SolidTree.Root.Transformation.PostTranslate(translation);
		}

		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);
			SolidProps.SolidTree.Root.Transformation.PostConcat(Matrix4.Rotation(center, axis, angle));
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			SolidProps.SolidTree.Root.Transformation.PostConcat(matrix);
		}

		public override object Clone()
		{
			BaseSolidConstruction clone = new BaseSolidConstruction(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseSolidConstruction(this);
		}

		#endregion
	}
}
