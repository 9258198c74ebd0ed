using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Operation node in the CSG tree.
	/// </summary>
	/// <remarks>Boolean operation is applied on the first two child leaves.</remarks>
	[Serializable]
	public class CsgNodeOperation : CsgTreeNode
	{
		private BooleanOperation myBooleanOperation;

		/// <summary>
		/// Creates an operation node instance.
		/// </summary>
		/// <param name="parentNode">Parent node.</param>
		/// <param name="booleanOperation">Boolean operation.</param>
		public CsgNodeOperation(CsgTreeNode parentNode, BooleanOperation booleanOperation)
			: base(parentNode, false)
		{
			myBooleanOperation = booleanOperation;
			MyUpdateName();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Source node.</param>
		public CsgNodeOperation(CsgNodeOperation source)
			: base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			myBooleanOperation = source.myBooleanOperation;
		}

		/// <summary>
		/// Initializes a new CsgNodeOperation instance with serialized data.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		/// <remarks>Constructor called during descrialization.</remarks>
		protected CsgNodeOperation(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			myBooleanOperation = (BooleanOperation)info.GetValue("operation", typeof(BooleanOperation));
		}

		/// <summary>
		/// Clones a tree node.
		/// </summary>
		/// <returns>A copy of the node.</returns>
		public override object Clone()
		{
			return new CsgNodeOperation(this);
		}

		/// <summary>
		/// Returns the data needed to serialize the node.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("operation", myBooleanOperation);
		}

		/// <summary>
		/// Gets/sets the boolean operation.
		/// </summary>
		/// <remarks>Boolean operation is applied on the first two child leaves.</remarks>
		public BooleanOperation Operation
		{
			get { return myBooleanOperation; }
			set { if (myBooleanOperation != value) { myBooleanOperation = value; MyUpdateName(); } }
		}

		/// <summary>
		/// Computes the solid.
		/// </summary>
		/// <returns>The solid.</returns>
		public override Solid ComputeSolid(Transform3DList texTransformList)
		{
			// Every operation needs at least two children; Union, Intersection and Difference use
			// only the first two.
			if (IsLeaf || leaves.Count < 2)
			{
				throw new BaseInvalidOperationException("Missing operands in boolean operation.");
			}
			// All children are computed, even those beyond the second, so each child's solid info
			// is refreshed.
			List<Solid> resultSolids = new List<Solid>(leaves.Count);
			foreach (CsgTreeNode childNode in leaves)
			{
				resultSolids.Add(childNode.ComputeSolid(texTransformList));
			}
			{
				Solid resultSolid = null;
				switch (myBooleanOperation)
				{
				case BooleanOperation.Merge:
					// Merge is the only operation that folds every child into the first.
					for (int i = 1; i < resultSolids.Count; i++)
					{
						resultSolids[0].Merge(resultSolids[i]);
					}
					resultSolid = resultSolids[0];
					break;
				case BooleanOperation.Union:
					resultSolids[0].Union(resultSolids[1]);
					resultSolid = resultSolids[0];
					break;
				case BooleanOperation.Intersection:
					resultSolids[0].Intersection(resultSolids[1]);
					resultSolid = resultSolids[0];
					break;
				case BooleanOperation.Difference:
					resultSolids[0].Difference(resultSolids[1]);
					resultSolid = resultSolids[0];
					break;
				}
				// An operation value outside the four handled cases returns no solid and leaves
				// solidInfo unchanged.
				if (resultSolid == null)
				{
					return null;
				}
				{
					// Only the root computes face parameters from all leaf infos; inner operation
					// nodes record just their combined result.
					if (IsRoot)
					{
						List<CsgTreeNode> leafNodes = CollectLeafNodes();
						List<CsgSolidInfo> leafInfos = new List<CsgSolidInfo>(leafNodes.Count);
						foreach (CsgTreeNode leaf in leafNodes)
						{
							leafInfos.Add(leaf.SolidInfo);
						}
						solidInfo = new CsgSolidInfo(resultSolid, this);
						solidInfo.RecalcNormals();
						solidInfo.TransformToFinal();
						// Leaf infos must be computed first, because they come from the child
						// ComputeSolid calls above.
						solidInfo.ComputeFaceParameters(leafInfos, texTransformList);
						solidInfo.PrepareTexGen_UpdateTexCoords();
					}
					else
					{
						solidInfo = new CsgSolidInfo(resultSolids[0], this);
						solidInfo.TransformToFinal();
					}

					// The node transformation is applied after solidInfo is built from the
					// untransformed result.
					resultSolid.Transform(transformation);
					return resultSolid;
				}
			}
		}

		private void MyUpdateName()
		{
			switch (myBooleanOperation)
			{
			case BooleanOperation.Merge:
				name = ResourceHelper.GetString("strMerge");
				break;
			case BooleanOperation.Union:
				name = ResourceHelper.GetString("strUnion");
				break;
			case BooleanOperation.Intersection:
				name = ResourceHelper.GetString("strIntersection");
				break;
			case BooleanOperation.Difference:
				name = ResourceHelper.GetString("strDifference");
				break;
			// Unknown operations keep the previous name.
			default:
				{
					break;
				}
			}
		}
	}
}
