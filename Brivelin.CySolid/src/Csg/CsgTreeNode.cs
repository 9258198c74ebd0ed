using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Base class of tree nodes.
	/// </summary>
	[Serializable]
	public abstract class CsgTreeNode : ICloneable, ISerializable
	{
		#region constants
		/// <summary>
		/// Written to every stream by GetObjectData. The deserializing constructor reads it back
		/// into _version.
		/// </summary>
		private const int SERIALIZATION_VERSION = 1;
		#endregion
		
		#region privates
		/// <summary>
		/// A copied node keeps the source's version. A node being serialized resets it to the
		/// current constant.
		/// </summary>
		private int _version = SERIALIZATION_VERSION;
		/// <summary>
		/// The name of the <see cref="CsgTreeNode" />.
		/// </summary>
		protected string name = String.Empty;
		/// <summary>
		/// The initial transformation of the <see cref="CsgTreeNode" />.
		/// It is used in addition to the
		/// transformation, that should be performed after CSG operations. It is provided by
		/// <see cref="GetFinalTransformation" />.
		/// </summary>
		protected readonly Matrix4 transformation = new Matrix4();
		/// <summary>
		/// The parent <see cref="CsgTreeNode" />.
		/// </summary>
		protected CsgTreeNode parent = null;
		/// <summary>
		/// Child nodes in the CSG tree. It is a null pointer, when it is not an operator node.
		/// </summary>
		protected readonly BaseList<CsgTreeNode> leaves;
        /// <summary>
        /// Object containing precalculated information about texture coordinate transformations
        /// of the faces of the node's solid. It is precalculated when processing the CSG tree.
        /// </summary>
		protected CsgSolidInfo solidInfo;
		#endregion
		
		#region abstracts
		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		/// <returns>The created object.</returns>
		public abstract object Clone();
		/// <summary>
		/// Computes a <see cref="Solid" /> from itself and all its leaf nodes.
		/// </summary>
		/// <param name="texTransformList">List of texture transformations, the given node will reference.</param>
		/// <returns>The computed solid.</returns>
		public abstract Solid ComputeSolid(Transform3DList texTransformList);
		#endregion
	
		#region Construction, serialization
		/// <summary>
		/// Initializes a new instance of the <see cref="CsgTreeNode"/> class.
		/// </summary>
		/// <param name="_parent">The parent CSG node.</param>
		/// <param name="_isLeaf">if set to <c>true</c> it is a leaf node.</param>
		protected CsgTreeNode(CsgTreeNode _parent, bool _isLeaf) {
			// A leaf has no child list at all. An operator node starts with room for two children,
			// one per operand.
			parent = _parent;
			leaves = _isLeaf ? null : new BaseList<CsgTreeNode>(2);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="CsgTreeNode"/> class.
		/// </summary>
		/// <param name="source">The copy source.</param>
		/// <exception cref="BaseArgumentNullException">Parameter <c>source</c> cannot be <c>null</c>.</exception>
		protected CsgTreeNode(CsgTreeNode source) {
            if (source == null)
                throw new BaseArgumentNullException("source");
			// Deep copy of name, matrix and children. The parent reference is copied as it is, so
			// the copy points to the source's parent until SetParent or Duplicate changes it.
			_version = source._version;
			name = source.name;
			// The matrix gets its own instance, so later changes to either node's transformation
			// do not affect the other.
			transformation = new Matrix4(source.transformation);
			parent = source.parent;
			if (source.leaves != null) {
				leaves = new BaseList<CsgTreeNode>(source.leaves.Count);
				// Each child is cloned through its own Clone, so the subtree copy follows the
				// concrete node types.
				foreach (CsgTreeNode leaf in source.leaves)
					leaves.Add((CsgTreeNode)leaf.Clone());
			}
			else
				leaves = null;
		}
		/// <summary>
		/// Initializes a new instance that deserializes itself from the serialization information.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo">SerializationInfo</see> containing the information required to serialize the <see cref="CsgTreeNode"/>.</param>
		/// <param name="context">The <see cref="StreamingContext">StreamingContext</see> containing the source and destination of the serialized stream associated with the <see cref="CsgTreeNode"/>.</param>
		protected CsgTreeNode(SerializationInfo info, StreamingContext context) {
			// Parent and solidInfo are not in the stream. After deserialization parent is null
			// until SetParent rebuilds the links.
			_version = info.GetInt32("version");
			name = info.GetString("name");
			transformation = (Matrix4)info.GetValue("transformation", typeof(Matrix4));
			leaves = (BaseList<CsgTreeNode>)info.GetValue("leaves", typeof(BaseList<CsgTreeNode>));
		}
		/// <summary>
		/// Serializes this instance.
		/// </summary>
		/// <param name="info">Storage for the serialized object.</param>
		/// <param name="context">The context for the serialization.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			// The stamp is refreshed so that a node loaded with an older version is saved with the
			// current one.
			_version = SERIALIZATION_VERSION;
			info.AddValue("version", _version);
			info.AddValue("name", name);
			info.AddValue("transformation", transformation);
			// A null leaves list is stored as null, so leaf nodes stay leaves when read back.
			info.AddValue("leaves", leaves);
		}
		#endregion
	
		#region properties
		/// <summary>
		/// Gets or sets the tree node name.
		/// </summary>
		/// <value>The tree node name.</value>
		public string Name {
			get { return name; }
			set { name = value; }
		}
		/// <summary>
		/// Gets the tree node transformation.
		/// </summary>
		/// <value>The tree node transformation.</value>
		public Matrix4 Transformation {
			// The returned matrix is the node's own instance, so changing it changes the node
			// directly.
			get { return transformation; }
		}
		/// <summary>
		/// Gets a value indicating whether this instance is root.
		/// </summary>
		/// <value><c>true</c> if this instance is root; otherwise, <c>false</c>.</value>
		public bool IsRoot {
			// Only the parent link decides this. A node that is deserialized or duplicated counts
			// as root until it is attached.
			get { return parent == null; }
		}
		/// <summary>
		/// Gets a value indicating whether this instance is leaf.
		/// </summary>
		/// <value><c>true</c> if this instance is leaf; otherwise, <c>false</c>.</value>
		public bool IsLeaf {
			// Being a leaf is fixed at construction, because leaves is readonly.
			get { return leaves == null; }
		}
		/// <summary>
		/// Gets the leaves.
		/// </summary>
		/// <value>The leaves.</value>
		public BaseList<CsgTreeNode> Leaves {
			get { return leaves; }
		}
		/// <summary>
		/// Gets the solid info.
		/// </summary>
		/// <value>The solid info.</value>
		public CsgSolidInfo SolidInfo {
			get { return solidInfo; }
		}
		#endregion
	
	
		#region cut & paste aux
		/// <summary>
		/// Sets the parent node.
		/// </summary>
		/// <param name="_parent">The parent node.</param>
		internal void SetParent(CsgTreeNode _parent) {
			// The subtree is linked again top-down, so after a paste or deserialization every
			// child points to its real parent.
			parent = _parent;
			if (leaves != null) {
				foreach (CsgTreeNode child in leaves)
					child.SetParent(this);
			}
		}
		/// <summary>
		/// Duplicates this instance.
		/// </summary>
		/// <returns>The duplicate.</returns>
		internal CsgTreeNode Duplicate() {
			// The clone carries the source's parent. Clearing it makes the duplicate a separate
			// root, ready to be inserted elsewhere.
			CsgTreeNode duplicate = Clone() as CsgTreeNode;
			duplicate.parent = null;
			return duplicate;
		}
		#endregion
	
	
		#region culling
		/// <summary>
		/// Collects the indices of all materials used in the leaf nodes.
		/// </summary>
		/// <returns>The list of indices.</returns>
		public List<int> CollectUsedMaterialIndices() {
			List<int> indices = new List<int>();
			// Traversal is depth-first in child order. Each index is listed once, in the order it
			// is first met.
			CollectUsedMaterialIndices(this, indices);
			return indices;
		}
		/// <summary>
		/// Fixes the material indices.
		/// </summary>
		/// <param name="offset">The offset to add to all indices.</param>
		public void FixMaterialIndices(int offset) {
			// Only solid nodes hold material indices. Operator nodes only pass the call on to
			// their children.
			CsgNodeSolid csgNodeSolid = this as CsgNodeSolid;
			if (csgNodeSolid != null)
				csgNodeSolid.AdjustMaterialIndices(offset);
			if (leaves != null) {
				foreach (CsgTreeNode child in leaves)
					child.FixMaterialIndices(offset);
			}
		}
		/// <summary>
		/// Fixes the materials. Sets the material index to the one with the same position in newIndices as
		/// the current index in oldIndices. If the oldIndices does not contain the current index,
		/// the newIndices value is set to 0.
		/// </summary>
		/// <param name="oldIndices">The old indices.</param>
		/// <param name="newIndices">The new indices.</param>
		public void FixMaterialIndices(List<int> oldIndices, List<int> newIndices) {
			// Each solid node maps its own indices. The lists are matched by position,
			// oldIndices[i] to newIndices[i].
			CsgNodeSolid node = this as CsgNodeSolid;
			if (node != null)
				node.AdjustMaterialIndices(oldIndices, newIndices);
			if (leaves != null) {
				foreach (CsgTreeNode child in leaves)
					child.FixMaterialIndices(oldIndices, newIndices);
			}
		}
		/// <summary>
		/// Fixes the material indices for the specified index, that is going to be removed.
		/// </summary>
		/// <param name="removedIndex">Index of the removed.</param>
		/// <param name="materialCount">Number of materials to set as a material index.</param>
		public void FixMaterialIndices(int removedIndex, int materialCount) {
			// The same removal is applied throughout the subtree, so every node adjusts its
			// indices against the same material list.
			CsgNodeSolid csgNodeSolid = this as CsgNodeSolid;
			if (csgNodeSolid != null)
				csgNodeSolid.AdjustMaterialIndices(removedIndex, materialCount);
			if (leaves != null) {
				foreach (CsgTreeNode child in leaves)
					child.FixMaterialIndices(removedIndex, materialCount);
			}
		}
		#endregion
	
	
		#region Equality
		/// <summary>
		/// Determines whether two node have equal structure.
		/// </summary>
		/// <param name="destNode">The dest node.</param>
		/// <returns>
		/// 	<c>true</c> if both nodes have equal structure; otherwise, <c>false</c>.
		/// </returns>
		public bool HasEqualStructure(CsgTreeNode destNode) {
			// check types
			Type type1 = this.GetType();
			// destNode must not be null; GetType on it would throw.
			Type type2 = destNode.GetType();
			// Only types and the shape of the child lists are compared. Names, transformations and
			// parameters do not count.
			if (type1 != type2)
				return false;
			// check leaves
			if (leaves == null) {
				if (destNode.leaves != null)
					return false;
			}
			else {
				// non-leaf node
				if (destNode.leaves == null)
					return false;
				if (leaves.Count != destNode.leaves.Count)
					return false;
				// Children are compared by position, so the same operands in a different order
				// count as a different structure.
				for (int i = 0; i < leaves.Count; ++i) {
					if (!leaves[i].HasEqualStructure(destNode.leaves[i]))
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Copies the node's parameters of corresponding nodes. Correspondig node must be of equal
		/// structure.
		/// </summary>
		/// <param name="destNode">The dest node.</param>
		/// <returns><c>true</c> if copying succeeded; otherwise <c>false</c>.</returns>
		public bool CopyValuesTo(CsgTreeNode destNode) {
			// values to copy: node params, node operation, name, transformation
			// use concrete types
			CsgNodeSolid thisSolidNode = this as CsgNodeSolid;
			// Parameters are copied only when both nodes are solid nodes, or, below, when both are
			// operator nodes. A mismatch copies only the name and transformation.
			CsgNodeSolid destSolidNode = destNode as CsgNodeSolid;
			if (thisSolidNode != null && destSolidNode != null)
				thisSolidNode.CopyNodeParams(destSolidNode);
			else {
                CsgNodeOperation thisOperNode = this as CsgNodeOperation;
				CsgNodeOperation destOperNode = destNode as CsgNodeOperation;
				if (thisOperNode != null && destOperNode != null)
					destOperNode.Operation = thisOperNode.Operation;
			}
			// copy name and transformation
			destNode.name = this.name;
			// Name and transformation are written before the structure check below. A false result
			// can still leave destNode and its earlier children partly updated.
			destNode.transformation.CopyValuesFrom(transformation);
			// recurse
			if (leaves == null) {
				if (destNode.leaves != null)
					return false;
			}
			else {
				// non-leaf node
				if (destNode.leaves == null)
					return false;
				if (leaves.Count != destNode.leaves.Count)
					return false;
				for (int i = 0; i < leaves.Count; ++i) {
					// Stops at the first child that fails, so later children keep their old
					// values.
					if (!leaves[i].CopyValuesTo(destNode.leaves[i]))
						return false;
				}
			}
			return true;
		}
		#endregion
		#region merging: CollectLeafNodes
		/// <summary>
		/// Collects the leaf nodes. Returns null if this is a leaf node itself.
		/// </summary>
		/// <returns>List of leaf nodes.</returns>
		public List<CsgTreeNode> CollectLeafNodes() {
			// A leaf returns null rather than an empty list, so callers must check for null.
			if (IsLeaf)
				return null;
			List<CsgTreeNode> leafNodes = new List<CsgTreeNode>();
			// Only the nodes at the bottom are collected, in depth-first order. Operator nodes are
			// never added.
			CollectLeafNodes(this, leafNodes);
			return leafNodes;
		}
		#endregion
	
	
		#region transformation
		/// <summary>
		/// Gets the final transformation.
		/// </summary>
		/// <returns>The final transformation.</returns>
		public Matrix4 GetFinalTransformation() {
			Matrix4 finalTransformation = new Matrix4(transformation);
			// Multiplies up the chain: for a node under P under R the result is T·P·R, with this
			// node's own matrix applied first.
			for (CsgTreeNode node = parent; node != null; node = node.parent)
				finalTransformation *= node.transformation;
			return finalTransformation;
		}
        /// <summary>
        /// Centers the tree by calculating solid bounds and translating the solids used in tree.
        /// </summary>
        public void CenterTree()
        {
            try
            {
                // A null list is passed, so the solid is built without texture transformations. It
                // is only needed for its bounds.
                Solid solid = ComputeSolid(null);
                if (solid != null)
                {
                    IBounds bounds = solid.GetBounds();
                    // The node moves by the negative bounding-sphere centre, so that centre lands
                    // at the origin. A centre at (2, 0, 4) gives a shift of (-2, 0, -4).
                    transformation.PostTranslate(-bounds.SphereCenter);
                    // The solid was made only for measuring and is disposed here. If GetBounds
                    // throws, this line is skipped.
                    solid.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the transformation is left as it was.
                Logging.Log(this, ex);
            }
        }
		#endregion
		
        /// <summary>
        /// Rebuilds the <see cref="SolidInfo"/> for the specified node. 
        /// </summary>
        /// <param name="solid">The solid of specified node.</param>
        public void RebuildSolidInfo(Solid solid)
        {
            try
            {
                // A null or empty solid leaves the existing solidInfo in place.
                if (solid == null || solid.IsEmpty)
                    return;
                List<CsgSolidInfo> oldSolidInfos = new List<CsgSolidInfo>(1);
                // The previous info, possibly null, is handed to ComputeFaceParameters so the new
                // faces can take over earlier face parameters.
                oldSolidInfos.Add(solidInfo);
                solidInfo = new CsgSolidInfo(solid, this);
                // Normals are worked out before the face parameters and texture coordinates, which
                // come next in that order.
                solidInfo.RecalcNormals();
                solidInfo.ComputeFaceParameters(oldSolidInfos, null);
                solidInfo.PrepareTexGen_UpdateTexCoords();
            }
            catch (Exception ex)
            {
                // If an exception is logged here, solidInfo may already point to the new, partly
                // prepared object.
                Logging.Log(this, ex);
            }
        }


		#region Static: CollectUsedMaterialIndices
		/// <summary>
		/// Collects the indices of all materials used in the leaf nodes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="indices">The list of indices.</param>
		private static void CollectUsedMaterialIndices(CsgTreeNode node, List<int> indices) {
			if (node.IsLeaf) {
				// A leaf that is not a solid node adds nothing.
				CsgNodeSolid node2 = node as CsgNodeSolid;
				if (node2 != null)
					node2.AddMaterialIndices(indices);
				return;
			}
			// Reached only for operator nodes, so leaves is not null here.
			foreach (CsgTreeNode child in node.leaves)
				CollectUsedMaterialIndices(child, indices);
		}
		#endregion
		#region merging: CollectLeafNodes
		/// <summary>
		/// Collects all leaf nodes below the specified node.
		/// </summary>
		/// <param name="node">Tree node to scan.</param>
		/// <param name="leafNodes">Output list of leaf nodes.</param>
		private static void CollectLeafNodes(CsgTreeNode node, List<CsgTreeNode> leafNodes) {
			if (node.IsLeaf)
				return;
			foreach (CsgTreeNode child in node.leaves) {
				// Operator children are searched further down. Only leaves go into the output, in
				// depth-first order from left to right.
				if (!child.IsLeaf)
					CollectLeafNodes(child, leafNodes);
				else
					leafNodes.Add(child);
			}
		}
		#endregion
	}
}
