using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Binary CSG tree.
	/// </summary>
	[Serializable]
	public class CsgTree : object, ICloneable, ISerializable, IDeserializationCallback
	{
		private const int cTreeVersion = 1;

		private int myTreeVersion;
		private readonly CsgTreeNode myRootTreeNode;

		/// <summary>
		/// Creates a new CSG tree instance with a primitive node at the root.
		/// </summary>
		/// <param name="primitiveType">Primitive type.</param>
		/// <remarks>Call PostConstruct() after populating the sub tree.</remarks>
		public CsgTree(PrimitiveType primitiveType)
		{
			// New trees are stamped with the current format version.
			myTreeVersion = cTreeVersion;
			switch (primitiveType)
			{
			case PrimitiveType.Box:
				myRootTreeNode = new CsgNodeBox((CsgTreeNode)null);
				break;
			case PrimitiveType.Cone:
				myRootTreeNode = new CsgNodeCone((CsgTreeNode)null);
				break;
			case PrimitiveType.Cylinder:
				myRootTreeNode = new CsgNodeCylinder((CsgTreeNode)null);
				break;
			case PrimitiveType.Sphere:
				myRootTreeNode = new CsgNodeSphere((CsgTreeNode)null);
				break;
			case PrimitiveType.Torus:
				myRootTreeNode = new CsgNodeTorus((CsgTreeNode)null);
				break;
			case PrimitiveType.Wedge:
				myRootTreeNode = new CsgNodeWedge((CsgTreeNode)null);
				break;
			case PrimitiveType.Pyramid:
				myRootTreeNode = new CsgNodePyramid((CsgTreeNode)null);
				break;
			case PrimitiveType.Extrusion:
				myRootTreeNode = new CsgNodeExtrusion((CsgTreeNode)null);
				break;
			case PrimitiveType.Rotation:
				myRootTreeNode = new CsgNodeRotation((CsgTreeNode)null);
				break;
			case PrimitiveType.Sweep:
				myRootTreeNode = new CsgNodeSweep((CsgTreeNode)null);
				break;
			case PrimitiveType.Plane:
				// A plane used as a primitive is built with true; the split constructor below uses
				// false.
				myRootTreeNode = new CsgNodePlane(null, true);
				break;
			default:
				throw new BaseNotImplementedException("Chosen primitve not implemented yet.");
			}
		}

		/// <summary>
		/// Creates a new CSG tree instance which operates on existing trees.
		/// </summary>
		/// <param name="operandOne">First operand tree.</param>
		/// <param name="operandTwo">Second operand tree.</param>
		/// <param name="booleanOperation">Operation sign.</param>
		public CsgTree(CsgTree operandOne, CsgTree operandTwo, BooleanOperation booleanOperation)
		{
			myTreeVersion = cTreeVersion;
			myRootTreeNode = new CsgNodeOperation(null, booleanOperation);
			// Operands are cloned, so the new tree shares no nodes with its source trees.
			myRootTreeNode.Leaves.Add(operandOne.myRootTreeNode.Clone() as CsgTreeNode);
			myRootTreeNode.Leaves.Add(operandTwo.myRootTreeNode.Clone() as CsgTreeNode);
			// SetParent(null) runs on the new root after its children are attached. It is called the same
			// way after cloning, copying and deserialization.
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// Creates a new CSG tree instance which merges existing trees.
		/// </summary>
		/// <param name="subject">Subject tree.</param>
		/// <param name="operands">Operand trees.</param>
		public CsgTree(CsgTree subject, List<CsgTree> operands)
		{
			myTreeVersion = cTreeVersion;
			myRootTreeNode = new CsgNodeOperation(null, BooleanOperation.Merge);
			// The subject becomes the first child, which Merge combines with every following
			// operand.
			myRootTreeNode.Leaves.Add(subject.myRootTreeNode.Clone() as CsgTreeNode);
			foreach (CsgTree opTree in operands)
			{
				myRootTreeNode.Leaves.Add(opTree.myRootTreeNode.Clone() as CsgTreeNode);
			}
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// Creates a new CSG tree instance which splits an existing tree.
		/// </summary>
		/// <param name="subject">Subject tree.</param>
		/// <param name="splitPlane">Split plane.</param>
		public CsgTree(CsgTree subject, Plane splitPlane)
		{
			myTreeVersion = cTreeVersion;
			myRootTreeNode = new CsgNodePlane(null, false);
			(myRootTreeNode as CsgNodePlane).Plane.CopyValuesFrom(splitPlane);
			// A split tree has the plane node as its root and a clone of the subject as its only
			// child.
			myRootTreeNode.Leaves.Add(subject.myRootTreeNode.Clone() as CsgTreeNode);
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// Creates a new CSG tree instance from a root node.
		/// </summary>
		/// <param name="rootNode">Root node.</param>
		/// <remarks>Parent must be null.</remarks>
		public CsgTree(CsgTreeNode rootNode)
		{
			myTreeVersion = cTreeVersion;
			// The node is not added directly; the result of t() becomes the root.
			myRootTreeNode = rootNode.Duplicate();
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Source node.</param>
		public CsgTree(CsgTree source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			myTreeVersion = source.myTreeVersion;
			// The copy holds its own cloned root and shares no nodes with the source.
			myRootTreeNode = source.myRootTreeNode.Clone() as CsgTreeNode;
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// Initializes a new CsgTree instance with serialized data.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		/// <remarks>Constructor called during descrialization.</remarks>
		protected CsgTree(SerializationInfo info, StreamingContext context)
		{
			myTreeVersion = info.GetInt32("version");
			// SetParent is not called here; it is deferred to OnDeserialization, after the whole object
			// graph has been read.
			myRootTreeNode = info.GetValue("root", typeof(CsgTreeNode)) as CsgTreeNode;
		}

		/// <summary>
		/// Clones a tree.
		/// </summary>
		/// <returns>A copy of the tree.</returns>
		public virtual object Clone()
		{
			return new CsgTree(this);
		}

		/// <summary>
		/// Returns the data needed to serialize the tree.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Saving always writes the current version, whatever version the tree was loaded with.
			myTreeVersion = cTreeVersion;
			info.AddValue("version", myTreeVersion);
			info.AddValue("root", myRootTreeNode);
		}

		/// <summary>
		/// Called after deserialization.
		/// </summary>
		/// <param name="sender">Sender.</param>
		public void OnDeserialization(object sender)
		{
			myRootTreeNode.SetParent(null);
		}

		/// <summary>
		/// The root node of the tree.
		/// </summary>
		public CsgTreeNode Root
		{
			get { return myRootTreeNode; }
		}

		/// <summary>
		/// Determines whether all nodes in this instance can be copied to the destination tree.
		/// </summary>
		/// <param name="destTree">Destination tree.</param>
		/// <returns>Truth.</returns>
		public bool IsCopyableTo(CsgTree destTree)
		{
			// Equal structure is the precondition that CopyValuesTo depends on.
			return myRootTreeNode.HasEqualStructure(destTree.myRootTreeNode);
		}

		/// <summary>
		/// Copies this instance to the destination tree.
		/// </summary>
		/// <param name="destTree">Destination tree.</param>
		/// <exception cref="BaseArgumentNullException">Thrown if the destination tree is null.</exception>
		/// <remarks>Destination and source tree structures must match for copy operation.</remarks>
		public void CopyValuesTo(CsgTree destTree)
		{
			if (ReferenceEquals(destTree, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			if (ReferenceEquals(destTree, this))
			{
				return;
			}
			// Values are copied node by node; the trees must have matching structure, as
			// IsCopyableTo checks.
			myRootTreeNode.CopyValuesTo(destTree.myRootTreeNode);
		}
	}
}
