using System;
using System.Collections;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>
	/// One line of a timber parts list: a member (beam, board, ...) and how many equal members
	/// the tree holds. Size is length (x), width (y) and height (z) of one member.
	/// </summary>
	public class TimberPart : PartBaseObj
	{
		public Vector3 Size = new Vector3();
		/// <summary>The surface of one member.</summary>
		public double SurfaceValue;
		/// <summary>The volume of one member.</summary>
		public double Volume;
		/// <summary>The member's material (its material id as text), by which lists group members.</summary>
		public string MatID;

		public NcAttributeCollection Attributes
		{
			get { return NodeRef != null ? NodeRef.Attributes : null; }
		}
	}

	public class TimberPartCollection : CollectionBase
	{
		public int Add(TimberPart part)
		{
			return List.Add(part);
		}

		public TimberPart this[int i]
		{
			get { return (TimberPart)List[i]; }
		}
	}

	/// <summary>
	/// Makes the parts list of a timber tree: every member node (type codes of AxisTyp) with its
	/// length as cut, width and height parameters, equal members counted together.
	/// </summary>
	public class TimberList
	{
		/// <summary>Members whose sizes differ by less than this count as equal.</summary>
		private const double Tolerance = 1e-4;

		private readonly NcTree tree;

		public TimberList(NcTree tree)
		{
			this.tree = tree;
		}

		/// <summary>
		/// Evaluates the tree's parameters and lists its members; null when the tree can't be
		/// evaluated. Volume and surface are the solid's when the tree's solids were made, else
		/// those of the member's box.
		/// </summary>
		public TimberPartCollection Create()
		{
			if (tree == null || !tree.AssignupRelativeParameter(null))
				return null;
			NcNodeFilterCollection filter = new NcNodeFilterCollection();
			filter.Add(new NcNodeFilterPair(NcNodeTypes.AxisTyp.eBEGIN, NcNodeTypes.AxisTyp.eEND));
			NcBaseObjCollection nodes = new NcBaseObjCollection();
			if (!tree.FindNodes(null, filter, ref nodes))
				return null;

			TimberPartCollection parts = new TimberPartCollection();
			foreach (NcBaseObj obj in nodes)
			{
				NcNode node = obj as NcNode;
				if (node == null || node.Logical || node.Parameter.Count < 3)
					continue;
				TimberPart same = null;
				foreach (TimberPart part in parts)
				{
					if (part.NodeRef.CompareForRedundantOnly(node, Tolerance, false))
					{
						same = part;
						break;
					}
				}
				if (same != null)
				{
					same.Cnt++;
					same.NodeRefList.Add(node);
					continue;
				}
				parts.Add(MakePart(node));
			}
			return parts;
		}

		private static TimberPart MakePart(NcNode node)
		{
			TimberPart part = new TimberPart();
			part.NodeRef = node;
			part.NodeRefList.Add(node);
			part.MatID = node.MaterialID.ToString(System.Globalization.CultureInfo.InvariantCulture);
			part.Size = new Vector3(Size(node, "LX", 0), Size(node, "WY", 1), Size(node, "HZ", 2));
			Vector3 min = null, max = null;
			Matrix34 frame = null;
			if (node.SolidObject != null && node.SolidObject.mCySolid != null)
			{
				// the length as cut: the made solid's box along the axis, as the beam's GetBBoxSize
				// (none when the cuts took all of the part: 0)
				part.Size.x = node.BeamGetLocalBox(false, ref min, ref max, ref frame) ? max.x - min.x : 0.0;
				part.Volume = node.SolidObject.mCySolid.Volume();
				part.SurfaceValue = node.SolidObject.mCySolid.Area();
			}
			else
			{
				Vector3 s = part.Size;
				part.Volume = s.x * s.y * s.z;
				part.SurfaceValue = 2.0 * (s.x * s.y + s.x * s.z + s.y * s.z);
			}
			return part;
		}

		private static double Size(NcNode node, string name, int index)
		{
			NcPara para = node.Parameter.Find(name);
			return para != null ? para.mVal.dVal : node.Parameter[index].mVal.dVal;
		}
	}
}
