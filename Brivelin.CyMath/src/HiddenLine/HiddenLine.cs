/*
 * Builds a hidden-line drawing from triangles. AddTriangle appends each corner to three per-axis
 * coordinate lists and adds a face whose flag holds edge-visibility bits and an opacity bit.
 * Compute first sorts, merges and origin-shifts every axis list and remaps the faces' corner
 * indices, then builds face planes. It then sweeps the faces in groups of equal smallest x,
 * clipping edges against faces that lie above them in z through shared active and new linked
 * lists. Surviving edge pieces become segments, which are grouped by tag and joined into
 * polylines.
 */
using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.HiddenLine.Tools;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.HiddenLine
{
	/// <summary>
	/// This class contains the methods to find the hidden lines of the polyhedron
	/// </summary>
	public class HiddenLine
	{
		#region Beginning of HiddenLine Class

		#region Data Members
		#region Public
		internal const int qi = 1;
		internal const int qj = 2;
		internal const int qk = 4;
		internal const int ql = 4;
		internal const int qm = 8;
		internal const int qn = 16;
		internal const int qo = 10;

		/// <summary>
		/// Distance value for placing the line just a little bit
		/// in front of the face to make it visible
		/// </summary>
		internal double tolerance;

		/// <summary>
		/// Distance value for comparing two lines are identical
		/// </summary>
		internal double identicalLineTolerance;

		/// <summary>
		/// Distance value for finding the intersection point
		/// of two lines
		/// </summary>
		internal double fineTolerance;

		/// <summary>
		/// Another distance tolerance value
		/// </summary>
		internal double coarseTolerance;

		#endregion
		#region Private

		/// <summary>
		/// Bit masks of the visible edge flags of a face
		/// </summary>
		private int[] edgeBits = new int[4];

		/// <summary>
		/// Number of vertices in the coordinate lists
		/// </summary>
		private int vertexCount;

		/// <summary>
		/// List of x coordinates
		/// </summary>
		internal DoubleList xCoords = new DoubleList(10);

		/// <summary>
		/// List of y coordinates
		/// </summary>
		internal DoubleList yCoords = new DoubleList(10);

		/// <summary>
		/// List of z coordinates
		/// </summary>
		internal DoubleList zCoords = new DoubleList(10);

		internal HiddenLineParts.CListFace faceList = new HiddenLineParts.CListFace(10);

		internal Vector3List edgeDirections = new Vector3List(10);

		internal HiddenLineParts.CListSegment segments = new HiddenLineParts.CListSegment(10);

		/// <summary>
		/// List of active faces
		/// </summary>
		private HiddenLineParts.CFaceLink activeFaces = null;

		/// <summary>
		/// List of new faces
		/// </summary>
		private HiddenLineParts.CFaceLink newFaces = null;

		/// <summary>
		/// Number of new faces
		/// </summary>
		private int newFaceCount;

		/// <summary>
		/// Number of active faces
		/// </summary>
		private int activeFaceCount;

		/// <summary>
		/// List of active edges
		/// </summary>
		private HiddenLineParts.CLinkedEdge activeEdges = null;

		/// <summary>
		/// List of new edges
		/// </summary>
		private HiddenLineParts.CLinkedEdge newEdges = null;

		/// <summary>
		/// Number of new edges
		/// </summary>
		private int newEdgeCount;

		/// <summary>
		/// Number of active edges
		/// </summary>
		private int activeEdgeCount;

		/// <summary>
		/// Vector to keep the origin of the sorted coordinates
		/// </summary>
		internal Vector3 coordOrigin = new Vector3();
		#endregion
		#endregion

		#region Construct

		/// <summary>
		/// Constructs a new instance of HiddenLine
		/// </summary>
		/// <param name="unit">Current user unit.</param>
		public HiddenLine(eUnitOfMeasurement unit)
		{
			// Bit i marks the edge from corner i to corner i+1 (wrapping to 0); AddTriangle sets
			// bits 1, 2 and 4 the same way and uses 16 for an opaque face, so renumbering can
			// rotate these bits along with the corners.
			edgeBits[0] = 1;
			edgeBits[1] = 2;
			edgeBits[2] = 4;
			edgeBits[3] = 8;
			double scale;
			switch (unit)
			{
				// Tolerances are scaled from a base tuned for cm: mm gives 10 and m gives 1e-2,
				// so in mm tolerance becomes 1e-3.
				case eUnitOfMeasurement.mm:
					scale = 10;
					break;
				case eUnitOfMeasurement.cm:
					scale = 1;
					break;
				case eUnitOfMeasurement.m:
					scale = 1e-2;
					break;
				default:
					scale = 1;
					break;
			}
			// tolerance merges near-equal coordinates and XY points, fineTolerance guards divisions and parameter
			// snapping, coarseTolerance decides in-front and behind by depth, and identicalLineTolerance is not read here.
			tolerance = 1.0e-4 * scale;
			identicalLineTolerance = 0.9999 * scale;
			fineTolerance = 1.0e-8 * scale;
			coarseTolerance = 1.0e-2 * scale;
		}

		#endregion

		// S O R T I N G   M E T H O D S 
		#region D o u b l e L i s t   S o r t i n g

		private bool SortDoubleList(int count, DoubleList values, int[] indexMap, ref double origin)
		{
			// Shell-sorts (original index, value) pairs so that indexMap[original] gives the
			// sorted slot. The list keeps its full length, with merged duplicates left in place;
			// RenumberFaceEdges later drops them. An empty list makes refs[0] throw, which is
			// logged and returns false.
			try
			{
				int step;
				int i;
				int j;
				hRefX swap = new hRefX(0, 0d);
				hRefX[] refs = new hRefX[count];
				j = 0;
				for (; j < count; j++)
				{
					refs[j] = new hRefX(j, values[j]);
				}
				// The gap halves each pass, e.g. 9 values use gaps 4, 2 and 1; the final gap-1
				// pass is an insertion sort, so the result is fully ordered.
				step = count / 2;
				while (step > 0)
				{
					j = step;
					while (j < count)
					{
						i = j - step;
						while (i >= 0 && refs[i].x > refs[i + step].x)
						{
							swap = refs[i];
							refs[i] = refs[i + step];
							refs[i + step] = swap;
							i -= step;
						}
						j++;
					}
					step /= 2;
				}
				double current;
				double distance;
				// Values closer than tolerance to the current group start collapse onto it, and all of
				// them map to the group's first sorted slot, e.g. 1.00000, 1.00005 and 1.2 with tolerance
				// 1e-4 give slots 0, 0 and 2.
				current = refs[0].x;
				// Each value is compared with the group's first value, not with its neighbour, so
				// chains split: 1.0, 1.00008 and 1.00016 with tolerance 1e-4 give 1.0, 1.0 and a
				// new group at 1.00016.
				i = 0;
				j = 0;
				for (; j < count; j++)
				{
					distance = Math.Abs(current - refs[j].x);
					if (distance > tolerance)
					{
						current = refs[j].x;
						i = j;
					}
					values[j] = current;
					indexMap[refs[j].n] = i;
				}
				// The smallest grouped value becomes the axis origin and is subtracted from every
				// entry, e.g. values 5 and 7 become 0 and 2 with origin 5; GetPoint results are
				// therefore relative to coordOrigin.
				current = origin = values[0];
				j = 0;
				for (; j < count; j++)
				{
					values[j] -= current;
				}
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "SortDoubleList", ex.Message, LoggingType.Error);
				return false;
			}
		}

		#endregion

		#region  S o r t i n g 

		/// <summary>
		/// Remaps one axis index of every face corner through indexMap, then compacts the axis list
		/// to the slots still referenced. Because indexMap points only at group-first slots, merged
		/// duplicates become unreferenced. For example, slots 0, 0 and 2 mark used as [1,0,1], the
		/// compacted list becomes [v0, v2], and corners that pointed at slot 2 now point at 1. Each
		/// corner has separate x, y and z indices, so only the axis given is changed.
		/// </summary>
		private bool RenumberFaceEdges(eAxis axis, int[] indexMap, ref DoubleList values)
		{
			try
			{
				int i;
				int j;
				int faceCount;
				int count;
				HiddenLineParts.CFace face;
				DoubleList compacted;
				faceCount = faceList.Count;
				count = vertexCount;
				int[] used = new int[count];
				j = 0;
				for (; j < count; j++)
				{
					used[j] = 0;
				}
				switch (axis)
				{
					case eAxis.X:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cx = indexMap[face.nFld[i].cx];
								used[face.nFld[i].cx] = 1;
							}
						}
						break;
					case eAxis.Y:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cy = indexMap[face.nFld[i].cy];
								used[face.nFld[i].cy] = 1;
							}
						}
						break;
					case eAxis.Z:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cz = indexMap[face.nFld[i].cz];
								used[face.nFld[i].cz] = 1;
							}
						}
						break;
				}
				compacted = new DoubleList(10);
				j = 0;
				for (; j < count; j++)
				{
					// used[j] is reused here: a 1 becomes the slot's new position in the compacted
					// list. Unreferenced slots keep 0, but no corner points at them.
					if (used[j] == 1)
					{
						used[j] = compacted.Count;
						compacted.Add(values[j]);
					}
				}
				switch (axis)
				{
					case eAxis.X:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cx = used[face.nFld[i].cx];
							}
						}
						break;
					case eAxis.Y:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cy = used[face.nFld[i].cy];
							}
						}
						break;
					case eAxis.Z:
						j = 0;
						for (; j < faceCount; j++)
						{
							face = faceList[j];
							i = 0;
							for (; i < face.nFld.Length; i++)
							{
								face.nFld[i].cz = used[face.nFld[i].cz];
							}
						}
						break;
				}
				// The caller receives the compacted list through the ref parameter and installs it
				// in place of the axis field.
				values = compacted;
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "RenumberFaceEdges", ex.Message, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Rotates each face's corners so that the corner with the smallest x index comes first,
		/// with ties going to the smaller y index, while keeping the cyclic order. Indices are
		/// sorted ranks at this point, so comparing them compares coordinates. SortElementsInX then
		/// keys on corner 0.
		/// </summary>
		private void RenumberTheFacesInX()
		{
			try
			{
				int i;
				int minIndex;
				int newFlag;
				int faceIndex;
				int source;
				HiddenLineParts.CPointIndex[] nodes = new HiddenLineParts.CPointIndex[4];
				HiddenLineParts.CPointIndex minNode = new HiddenLineParts.CPointIndex(0);
				for (faceIndex = 0; faceIndex < faceList.Count; faceIndex++)
				{
					HiddenLineParts.CFace face = faceList[faceIndex];
					i = 0;
					for (; i < face.nFld.Length; i++)
					{
						// Copies are taken first because the rotation below overwrites face.nFld
						// entries that are still needed as sources.
						nodes[i] = new HiddenLineParts.CPointIndex(face.nFld[i]);
					}
					minIndex = 0;
					HiddenLineParts.CPointIndex.CopyValues(minNode, nodes[0]);
					i = 1;
					for (; i < face.nFld.Length; i++)
					{
						if (nodes[i].cx < minNode.cx)
						{
							HiddenLineParts.CPointIndex.CopyValues(minNode, nodes[i]);
							minIndex = i;
						}
						else if (nodes[i].cx == minNode.cx && nodes[i].cy < minNode.cy)
						{
							HiddenLineParts.CPointIndex.CopyValues(minNode, nodes[i]);
							minIndex = i;
						}
					}
					if (minIndex > 0)
					{
						// The new flag keeps only the opacity bit and rebuilds the edge bits. New
						// edge i is old edge (i+minIndex) mod n; for example, with three corners
						// and minIndex 1, old bit 1 (edge 0) becomes bit 4 (edge 2).
						newFlag = face.flag & 16;
						i = 0;
						for (; i < face.nFld.Length; i++)
						{
							source = (i + minIndex) % face.nFld.Length;
							HiddenLineParts.CPointIndex.CopyValues(face.nFld[i], nodes[source]);
							if ((edgeBits[source] & face.flag) != 0)
							{
								newFlag += 1 << i;
							}
						}
						face.flag = newFlag;
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "RenumberTheFacesInX", ex.Message, LoggingType.Error);
			}
		}

		/// <summary>
		/// Does the same rotation as RenumberTheFacesInX, but picks the smallest z index, with no
		/// tie-break, where the first minimum wins. It works only on the faces in [start, end), so
		/// one x-group can be ordered by z.
		/// </summary>
		private void RenumberTheFacesInZ(int start, int end)
		{
			try
			{
				int j, minIndex, source, faceIndex;
				HiddenLineParts.CPointIndex[] nodes = new HiddenLineParts.CPointIndex[4];
				HiddenLineParts.CPointIndex minNode = new HiddenLineParts.CPointIndex(0);
				int newFlag;
				for (faceIndex = start; faceIndex < end; faceIndex++)
				{
					HiddenLineParts.CFace face = faceList[faceIndex];
					j = 0;
					for (; j < face.nFld.Length; j++)
					{
						nodes[j] = new HiddenLineParts.CPointIndex(face.nFld[j]);
					}
					minIndex = 0;
					HiddenLineParts.CPointIndex.CopyValues(minNode, nodes[0]);
					j = 1;
					for (; j < face.nFld.Length; j++)
					{
						if (nodes[j].cz < minNode.cz)
						{
							HiddenLineParts.CPointIndex.CopyValues(minNode, nodes[j]);
							minIndex = j;
						}
					}
					if (minIndex > 0)
					{
						newFlag = face.flag & 16;
						j = 0;
						for (; j < face.nFld.Length; j++)
						{
							source = (j + minIndex) % face.nFld.Length;
							HiddenLineParts.CPointIndex.CopyValues(face.nFld[j], nodes[source]);
							if ((edgeBits[source] & face.flag) != 0)
							{
								newFlag += 1 << j;
							}
						}
						face.flag = newFlag;
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "RenumberTheFacesInZ", ex.Message, LoggingType.Error);
			}
		}

		/// <summary>
		/// Sorts the faces by the x index of their first corner and returns the start index of each
		/// run of equal x, ending with faceList.Count, e.g. x keys 0,0,3,5,5 give 0,2,3,5.
		/// </summary>
		private IntegerList SortElementsInX()
		{
			try
			{
				int step;
				int i, j;
				int lastX;
				HiddenLineParts.CFace face;
				IntegerList groups = new IntegerList(10);
				step = faceList.Count / 2;
				while (step > 0)
				{
					i = step;
					while (i < faceList.Count)
					{
						j = i - step;
						// The key is corner 0's x index, which after RenumberTheFacesInX is the
						// face's smallest x. Entries are swapped by copying contents through a
						// temporary CFace, not by exchanging list slots.
						while (j >= 0 && faceList[j].nFld[0].cx > faceList[j + step].nFld[0].cx)
						{
							face = new HiddenLineParts.CFace(faceList[j]);
							HiddenLineParts.CFace.CopyValues(faceList[j], faceList[j + step]);
							HiddenLineParts.CFace.CopyValues(faceList[j + step], face);
							j -= step;
						}
						i++;
					}
					step /= 2;
				}
				groups.Add(0);
				// faceList is not empty here because Compute requires at least three coordinates,
				// and every AddTriangle adds a face.
				lastX = faceList[0].nFld[0].cx;
				i = 0;
				for (; i < faceList.Count; i++)
				{
					face = faceList[i];
					if (face.nFld[0].cx > lastX)
					{
						lastX = face.nFld[0].cx;
						groups.Add(i);
					}
				}
				groups.Add(faceList.Count);
				return groups;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "SortElementsInX", ex.Message, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Shell-sorts only the slice [start, end) by corner 0's z index, which RenumberTheFacesInZ
		/// has made the face's smallest z. The loop offsets i by start so that the gap arithmetic
		/// works in slice-relative positions.
		/// </summary>
		private void SortElementsInZ(int start, int end)
		{
			try
			{
				int step;
				int i, j;
				int count = end - start;
				step = count / 2;
				while (step > 0)
				{
					j = step;
					while (j < count)
					{
						for (i = j - step + start; i >= start && faceList[i].nFld[0].cz > faceList[i + step].nFld[0].cz; i -= step)
						{
							HiddenLineParts.CFace face;
							face = new HiddenLineParts.CFace(faceList[i]);
							HiddenLineParts.CFace.CopyValues(faceList[i], faceList[i + step]);
							HiddenLineParts.CFace.CopyValues(faceList[i + step], face);
						}
						j++;
					}
					step /= 2;
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "SortElementsInZ", ex.Message, LoggingType.Error);
			}
		}

		#endregion

		#region  O t h e r   M e t h o d s 

		/// <summary>
		/// Appends to edgeDirections the direction b−a scaled so |x|+|y| is 1; an XY-degenerate direction is
		/// stored as a zero vector, so edgeDirections indices stay aligned with the caller's count.
		/// </summary>
		internal bool AddEdgeDirection(Vector3 a, Vector3 b)
		{
			// For example, a=(0,0,0) and b=(3,-1,2) give sum 4 and direction (0.75, -0.25, 0.5);
			// only the relative direction matters to LineIntersection, so this scaling keeps
			// magnitudes bounded.
			Vector3 c = b - a;
			double dx = Math.Abs(c.x);
			double dy = Math.Abs(c.y);
			double sum = dx + dy;
			if (dx <= tolerance && dy <= tolerance)
			{
				edgeDirections.Add(new Vector3());
				return true;
			}
			edgeDirections.Add(new Vector3(c.x / sum, c.y / sum, c.z / sum));
			return true;
		}

		internal Vector3 GetPoint(HiddenLineParts.CPointIndex a)
		{
			// Corner indices refer to the merged, origin-shifted coordinate lists, so this point
			// is relative to coordOrigin.
			return new Vector3(xCoords[a.cx], yCoords[a.cy], zCoords[a.cz]);
		}

		/// <summary>
		/// Pushes a new edge onto the head of newEdges, so the list holds edges in reverse order of
		/// creation. The endpoints come from merged corner indices, and nDir indexes
		/// edgeDirections. SetBox is called after every endpoint change so that the box fields read
		/// by the overlap tests stay in step.
		/// </summary>
		private bool AddNewEdge(HiddenLineParts.CPointIndex start, HiddenLineParts.CPointIndex end, int faceIndex, int direction)
		{
			HiddenLineParts.CLinkedEdge edge;
			edge = new HiddenLineParts.CLinkedEdge();
			edge.next = null;
			if (newEdges != null)
			{
				edge.next = newEdges;
			}
			newEdges = edge;
			newEdges.faceInd = faceIndex;
			newEdges.nDir = direction;
			newEdges.p1 = GetPoint(start);
			newEdges.p2 = GetPoint(end);
			newEdges.SetBox();
			return true;
		}

		/// <summary>
		/// The piece inherits its owning face and direction index from source, so a split part is
		/// still skipped by its own face and still intersects along the same line. The caller links
		/// it into the list.
		/// </summary>
		private HiddenLineParts.CLinkedEdge CreateEdge(Vector3 start, Vector3 end, HiddenLineParts.CLinkedEdge source)
		{
			HiddenLineParts.CLinkedEdge edge;
			edge = new HiddenLineParts.CLinkedEdge();
			edge.next = null;
			edge.faceInd = source.faceInd;
			edge.nDir = source.nDir;
			edge.p1 = new Vector3(start);
			edge.p2 = new Vector3(end);
			edge.SetBox();
			return edge;
		}

		/// <summary>
		/// Replaces newFaces with a fresh chain holding faces start..end-1 in their z-sorted order.
		/// start &lt; end holds because group starts strictly increase.
		/// </summary>
		private bool CreateDynamicFace(int start, int end)
		{
			try
			{
				HiddenLineParts.CFaceLink face;
				int i;
				face = new HiddenLineParts.CFaceLink(this, start);
				newFaces = face;
				HiddenLineParts.CFaceLink last;
				last = face;
				i = start + 1;
				for (; i < end; i++)
				{
					face = new HiddenLineParts.CFaceLink(this, i);
					last.Next = face;
					last = face;
				}
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "CreateDynamicFace", ex.Message, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Unlinks current and advances it to its successor. previous stays put, so a caller loop
		/// must not advance previous after a removal; when current is the head, the head is moved
		/// through the ref.
		/// </summary>
		private void RemoveFace(ref HiddenLineParts.CFaceLink head, ref HiddenLineParts.CFaceLink current, ref HiddenLineParts.CFaceLink previous)
		{
			if (current.Equals(head))
			{
				head = current.Next;
				current = null;
				current = head;
				return;
			}
			previous.Next = current.Next;
			current = null;
			current = previous.Next;
		}

		/// <summary>
		/// Intersects line a + t·b with line c + u·d in XY and interpolates z along the first line;
		/// returns null when the 2D cross product is within fineTolerance, which treats the lines as parallel.
		/// </summary>
		private Vector3 LineIntersection(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
		{
			// For example, a=(0,0,0), b=(1,0,0), c=(2,-1,0) and d=(0,1,0) give denominator -1 and
			// numerator -2, so factor 2 and the intersection (2,0,0).
			double denominator = b.y * d.x - b.x * d.y;
			if (Math.Abs(denominator) > fineTolerance)
			{
				double numerator = (c.y - a.y) * d.x - (c.x - a.x) * d.y;
				double factor;
				factor = numerator / denominator;
				double x = a.x + factor * b.x;
				double y = a.y + factor * b.y;
				double z = a.z + factor * b.z;
				return new Vector3(x, y, z);
			}
			return null;
		}

		/// <summary>
		/// Parameter of c along a→b, using whichever of x or y has the larger extent; values within
		/// fineTolerance of 0 or 1 snap exactly so endpoint tests compare equal.
		/// </summary>
		private double LineParameter(Vector3 a, Vector3 b, Vector3 c)
		{
			double d = 0;
			Vector2 e = new Vector2(b.x - a.x, b.y - a.y);
			if (Math.Abs(e.x) > 1.0E-99)
			{
				d = (c.x - a.x) / e.x;
			}
			// The axis with the larger extent wins to avoid dividing by a tiny value. For example,
			// a=(0,0), b=(1,4) and c=(0.5,2) give 0.5 either way, but y is used. If a and b
			// coincide in XY, d stays 0.
			if (Math.Abs(e.x) < Math.Abs(e.y))
			{
				d = (c.y - a.y) / e.y;
			}
			if (Math.Abs(d) < fineTolerance)
			{
				return 0;
			}
			if (Math.Abs(d - 1) < fineTolerance)
			{
				return 1;
			}
			return d;
		}

		/// <summary>
		/// Intersects the line p1 + t·p2 with the line through p3 along p4, then locates the hit on
		/// the face side p3→p5. The tiny thresholds match values that LineParameter has already
		/// snapped to exactly 0 or 1.
		/// </summary>
		private eIntersectionTyp IntersectRayWithEdge(
			Vector3 p1,	Vector3 p2,	Vector3 p3,	Vector3 p4,	Vector3 p5, out Vector3 i)
		{
			i = LineIntersection(p1, p2, p3, p4);
			if (i != null)
			{
				double parameter;
				parameter = LineParameter(p3, p5, i);
				if (parameter >= 0 && parameter <= 1)
				{
					if (Math.Abs(parameter) < 1E-010)
					{
						return eIntersectionTyp.onStartPoint;
					}
					if (Math.Abs(parameter - 1) < 1E-010)
					{
						return eIntersectionTyp.onEndPoint;
					}
					return eIntersectionTyp.onEdge;
				}
			}
			return eIntersectionTyp.nothing;
		}

		private bool NearEqualXY(Vector3 p1, Vector3 p2)
		{
			return (Math.Abs(p1.x - p2.x) < tolerance && Math.Abs(p1.y - p2.y) < tolerance);
		}

		/// <summary>
		/// c and d are where the edge's line crosses the face outline, so the face covers the
		/// stretch between them, which is parameter 0 to 1 along c→d. s and t place the edge's
		/// endpoints on that stretch. The edge is trimmed, split or marked with faceInd -1 for
		/// removal; splitCount 1 tells HideEdges that a piece was inserted after the edge.
		/// </summary>
		private bool ClipEdgeAtFace(bool firstBehind, bool secondBehind, Vector3 c, Vector3 d, HiddenLineParts.CFace face, ref HiddenLineParts.CLinkedEdge edge, out int splitCount)
		{
			splitCount = 0;
			double lower;
			double upper;
			lower = 0;
			upper = 1;
			double dz1;
			double dz2;
			dz1 = c.z - face.plane.ZCoordinate(c);
			dz2 = d.z - face.plane.ZCoordinate(d);
			bool cInFront;
			bool dInFront;
			// Depth rule: a crossing point counts as in front of the face plane unless it is more
			// than coarseTolerance below it; if both are below, the face hides nothing.
			cInFront = (dz1 > -coarseTolerance);
			dInFront = (dz2 > -coarseTolerance);
			if (!cInFront && !dInFront)
			{
				return true;
			}
			Vector3 start;
			Vector3 end;
			start = new Vector3(edge.p1);
			end = new Vector3(edge.p2);
			double s;
			double t;
			s = LineParameter(c, d, start);
			t = LineParameter(c, d, end);
			// Both endpoints lie on the same side beyond the covered stretch, so the face and the
			// edge do not overlap in XY.
			if ((s <= lower && t <= lower) || (s >= upper && t >= upper))
			{
				return true;
			}
			Vector3 hit;
			HiddenLineParts.CLinkedEdge split;
			HiddenLineParts.CLinkedEdge following;
			// Here the edge passes through the face plane between its endpoints. ClipEdgeByFace
			// swaps endpoints so that the first one is above the plane. The hit point where the
			// edge meets the plane is clamped to the covered stretch.
			if (!firstBehind)
			{
				if (secondBehind)
				{
					hit = face.plane.RayIntersection(start, edgeDirections[edge.nDir], fineTolerance);
					if (hit != null)
					{
						t = LineParameter(c, d, hit);
						if (t <= lower)
						{
							if (s <= lower)
							{
								return true;
							}
							hit = new Vector3(c);
							t = 0;
						}
						else if (t >= upper)
						{
							if (s >= upper)
							{
								return true;
							}
							hit = new Vector3(d);
							t = 1;
						}
						// If the hit is at the start, the part above the plane has no length. The
						// edge keeps hit→end, which lies below the plane, or is dropped if it too
						// collapses to a point.
						if (NearEqualXY(start, hit))
						{
							edge.p1 = hit;
							if (NearEqualXY(end, hit))
							{
								edge.faceInd = -1;
							}
							else
							{
								edge.SetBox();
							}
							return true;
						}
						// The edge is cut to start→hit, the part that can be hidden. The remainder
						// hit→end, below the plane, is inserted after it unchanged. end and t now
						// describe hit, so the code below clips only the upper part.
						edge.p2.CopyValuesFrom(hit);
						if (!NearEqualXY(end, hit))
						{
							splitCount = 1;
							split = CreateEdge(hit, end, edge);
							if (split == null)
							{
								return false;
							}
							following = edge.next;
							edge.next = split;
							split.next = following;
							edge.SetBox();
						}
						end.CopyValuesFrom(hit);
					}
					else
					{
						return true;
					}
				}
			}
			// Clips start→end against the covered stretch. For example, s=0.3 and t=1.4 leave
			// d→end, while s=-0.5 and t=1.5 leave start→c plus a new piece d→end.
			Vector3 x;
			x = new Vector3(d);
			if (s >= lower && s <= upper)
			{
				if (t >= lower && t <= upper)
				{
					edge.faceInd = -1;
					return true;
				}
				if (t <= lower)
				{
					x = new Vector3(c);
				}
				if (NearEqualXY(end, x))
				{
					edge.faceInd = -1;
					return true;
				}
				edge.p1 = x;
				edge.SetBox();
				return true;
			}
			if (t >= lower && t <= upper)
			{
				if (s <= lower)
				{
					x = new Vector3(c);
				}
				if (NearEqualXY(start, x))
				{
					edge.faceInd = -1;
					return true;
				}
				edge.p2 = x;
				edge.SetBox();
				return true;
			}
			// Here the endpoints straddle the stretch on opposite sides. near is the crossing on
			// the start side and far the one on the end side; which is which depends on whether s
			// lies beyond 1.
			Vector3 near, far;
			near = new Vector3(c);
			far = new Vector3(d);
			if (s >= upper)
			{
				near = new Vector3(d);
				far = new Vector3(c);
			}
			if (!NearEqualXY(start, near))
			{
				edge.p2 = near;
				edge.SetBox();
			}
			else
			{
				if (NearEqualXY(end, far))
				{
					edge.faceInd = -1;
				}
				else
				{
					edge.p1 = far;
					edge.SetBox();
				}
				return true;
			}
			if (!NearEqualXY(end, far))
			{
				splitCount = 1;
				HiddenLineParts.CLinkedEdge rest;
				rest = CreateEdge(far, end, edge);
				if (rest == null)
				{
					return false;
				}
				HiddenLineParts.CLinkedEdge next;
				next = edge.next;
				edge.next = rest;
				rest.next = next;
			}
			return true;
		}

		/// <summary>
		/// Rejects by XY bounding boxes widened by tolerance, then collects the first two crossings of the
		/// edge's line with the face outline; fewer than two crossings means the edge is not
		/// covered.
		/// </summary>
		private bool ClipEdgeByFace(bool firstBehind, bool secondBehind, HiddenLineParts.CFaceLink dynFace, ref HiddenLineParts.CLinkedEdge edgeRef, ref int splitCount)
		{
			HiddenLineParts.CLinkedEdge edge;
			edge = edgeRef;
			if (edge.boxMax.x < dynFace.boxMin.x - tolerance ||
				edge.boxMin.x > dynFace.boxMax.x + tolerance ||
				edge.boxMax.y < dynFace.boxMin.y - tolerance ||
				edge.boxMin.y > dynFace.boxMax.y + tolerance)
			{
				return true;
			}
			Vector3 start;
			start = new Vector3(edge.p1);
			HiddenLineParts.CFace face;
			face = faceList[dynFace.faceInd];
			int nodeCount;
			nodeCount = face.nFld.Length;
			int hits;
			hits = 0;
			Vector3 point;
			point = null;
			Vector3 first;
			first = new Vector3();
			Vector3 second;
			second = new Vector3();
			int p, q;
			for (p = 0; p < nodeCount; p++)
			{
				if (p == nodeCount - 1 && hits == 0)
				{
					break;
				}
				q = p + 1;
				if (q >= face.nFld.Length)
				{
					q = 0;
				}
				Vector3 s, t;
				s = face.GetCoord(p);
				t = face.GetCoord(q);
				eIntersectionTyp type;
				type = IntersectRayWithEdge(start, edgeDirections[edge.nDir], s, edgeDirections[dynFace.nDir[p]], t, out point);
				if (type != eIntersectionTyp.nothing)
				{
					hits++;
					if (type == eIntersectionTyp.onEndPoint)
					{
						p++;
					}
					else if (type == eIntersectionTyp.onStartPoint)
					{
						nodeCount--;
					}
					if (hits == 1)
					{
						first = new Vector3(point);
					}
					else
					{
						second = new Vector3(point);
						break;
					}
				}
			}
			if (hits == 2)
			{
				if (firstBehind)
				{
					edge.p1 = new Vector3(edge.p2);
					edge.p2 = start;
					firstBehind = false;
					secondBehind = true;
				}
				return ClipEdgeAtFace(firstBehind, secondBehind, first, second, face, ref edgeRef, out splitCount);
			}
			return true;
		}

		/// <summary>
		/// Works like RemoveFace: current moves to the successor, previous is unchanged, and
		/// removing the head moves the head through the ref.
		/// </summary>
		private void RemoveEdge(ref HiddenLineParts.CLinkedEdge head, ref HiddenLineParts.CLinkedEdge current, ref HiddenLineParts.CLinkedEdge previous)
		{
			if (current.Equals(head))
			{
				head = current.next;
				current = head;
				return;
			}
			previous.next = current.next;
			current = previous.next;
		}

		/// <summary>
		/// Clips every edge of the list against each face in turn. An edge fully covered is
		/// unlinked, and inserted pieces are stepped over for the face that made them. Both loops
		/// stop after 100000 steps. The count from the last face's pass is stored in whichever
		/// counter matches the list that was processed.
		/// </summary>
		private bool HideEdges(HiddenLineParts.CFaceLink faces, ref HiddenLineParts.CLinkedEdge edges)
		{
			if (faces == null || edges == null)
			{
				return true;
			}
			int splitCount;
			int edgeCount;
			int faceLoops;
			splitCount = 0;
			edgeCount = 0;
			HiddenLineParts.CFaceLink dynFace;
			HiddenLineParts.CLinkedEdge previous;
			previous = null;
			HiddenLineParts.CLinkedEdge edge;
			edge = null;
			dynFace = faces;
			faceLoops = 0;
			for (; dynFace != null; dynFace = dynFace.Next)
			{
				int faceIndex;
				faceIndex = dynFace.faceInd;
				faceLoops++;
				if (faceLoops > 100000)
				{
					break;
				}
				edgeCount = 0;
				edge = edges;
				int edgeLoops;
				edgeLoops = 0;
				while (edge != null)
				{
					edgeCount++;
					edgeLoops++;
					if (edgeLoops > 100000)
					{
						break;
					}
					// A face never hides its own edges. An edge whose greatest z is at or below
					// the face's smallest z cannot have any point above the face.
					if (edge.faceInd == faceIndex || edge.boxMax.z <= dynFace.boxMin.z)
					{
						previous = edge;
						edge = previous.next;
					}
					else
					{
						splitCount = 0;
						HiddenLineParts.CFace face;
						double dz1, dz2;
						bool firstBehind, secondBehind;
						face = faceList[faceIndex];
						dz1 = edge.p1.z - face.plane.ZCoordinate(edge.p1);
						dz2 = edge.p2.z - face.plane.ZCoordinate(edge.p2);
						// An endpoint counts as behind when it is below the plane or less than
						// coarseTolerance above it. Clipping runs only when at least one endpoint
						// is clearly above.
						firstBehind = (dz1 < coarseTolerance);
						secondBehind = (dz2 < coarseTolerance);
						if (!firstBehind || !secondBehind)
						{
							if (!ClipEdgeByFace(firstBehind, secondBehind, dynFace, ref edge, ref splitCount))
							{
								return false;
							}
							if (edge.faceInd == -1)
							{
								RemoveEdge(ref edges, ref edge, ref previous);
								edgeCount--;
								continue;
							}
						}
						previous = edge;
						// The piece just inserted lies outside what this face covers, so it is
						// skipped and the walk resumes after it.
						if (splitCount != 0)
						{
							previous = edge.next;
						}
						edge = previous.next;
					}
				}
				if (edges == null)
				{
					break;
				}
			}
			if (edges == newEdges)
			{
				newEdgeCount = edgeCount;
			}
			else
			{
				activeEdgeCount = edgeCount;
			}
			return true;
		}

		/// <summary>
		/// Turns each visible edge bit of the new group's faces into a linked edge. Edges whose two
		/// corners share merged x and y indices are skipped, since they reduce to a point in XY.
		/// The hiding list is then pruned, and the group's own edges are clipped against its own
		/// faces.
		/// </summary>
		private bool ProcessNewFaces()
		{
			HiddenLineParts.CFaceLink dynFace;
			HiddenLineParts.CFaceLink previous;
			dynFace = newFaces;
			previous = null;
			newEdges = null;
			newEdgeCount = 0;
			while (dynFace != null)
			{
				int c, d;
				HiddenLineParts.CPointIndex start, end;
				HiddenLineParts.CFace face;
				face = faceList[dynFace.faceInd];
				for (c = 0; c < face.nFld.Length; c++)
				{
					if ((edgeBits[c] & face.flag) != 0)
					{
						d = (c + 1) % face.nFld.Length;
						start = face.nFld[c];
						end = face.nFld[d];
						if (start.cx != end.cx || start.cy != end.cy)
						{
							if (!AddNewEdge(start, end, dynFace.faceInd, dynFace.nDir[c]))
							{
								return false;
							}
							newEdgeCount++;
						}
					}
				}
				// Transparent faces, faces without a plane and faces seen edge-on (|n.z| ≤ tolerance)
				// still give edges but are dropped from the hiding list.
				if (face.plane == null || (face.flag & 16) == 0 || Math.Abs(face.plane.n.z) <= tolerance)
				{
					RemoveFace(ref newFaces, ref dynFace, ref previous);
					newFaceCount--;
				}
				else
				{
					previous = dynFace;
					dynFace = previous.Next;
				}
			}
			return (newEdges == null || newFaces == null || HideEdges(newFaces, ref newEdges));
		}

		/// <summary>
		/// Records the edge as an output segment carrying the tag of the triangle it came from.
		/// </summary>
		private bool AddVisibleSegment(HiddenLineParts.CLinkedEdge edge)
		{
			HiddenLineParts.CFace face;
			face = faceList[edge.faceInd];
			segments.Add(new HiddenLineParts.CSegment(edge, face.tag));
			return true;
		}

		/// <summary>
		/// New faces hide active edges, then active faces hide new edges. Together with
		/// ProcessNewFaces, which handles new against new, and earlier groups, which handled active
		/// against active, every remaining pair is tested before merging.
		/// </summary>
		private bool UpdateActiveLists(double limit)
		{
			if (!HideEdges(newFaces, ref activeEdges))
			{
				return false;
			}
			if (!HideEdges(activeFaces, ref newEdges))
			{
				return false;
			}
			if (!MergeNewIntoActive(limit))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Retires everything that lies wholly left of limit: faces are dropped, and edges are
		/// final, so they are emitted as segments and removed. Later groups start at larger x and
		/// cannot overlap them. The new faces and edges are then appended to the tails of the
		/// active lists.
		/// </summary>
		private bool MergeNewIntoActive(double limit)
		{
			HiddenLineParts.CFaceLink dynFace;
			HiddenLineParts.CFaceLink previousFace;
			HiddenLineParts.CLinkedEdge edge;
			HiddenLineParts.CLinkedEdge previousEdge;
			dynFace = activeFaces;
			previousFace = null;
			edge = activeEdges;
			previousEdge = null;
			while (dynFace != null)
			{
				if (dynFace.boxMax.x <= limit)
				{
					RemoveFace(ref activeFaces, ref dynFace, ref previousFace);
					activeFaceCount--;
				}
				else
				{
					previousFace = dynFace;
					dynFace = previousFace.Next;
				}
			}
			if (previousFace != null)
			{
				previousFace.Next = newFaces;
			}
			else
			{
				activeFaces = newFaces;
			}
			while (edge != null)
			{
				if (edge.boxMax.x <= limit)
				{
					if (!AddVisibleSegment(edge))
					{
						return false;
					}
					RemoveEdge(ref activeEdges, ref edge, ref previousEdge);
					activeEdgeCount--;
				}
				else
				{
					previousEdge = edge;
					edge = previousEdge.next;
				}
			}
			if (previousEdge != null)
			{
				previousEdge.next = newEdges;
			}
			else
			{
				activeEdges = newEdges;
			}
			return true;
		}

		/// <summary>
		/// Runs the sweep over x-groups. Each group is rotated and sorted by z, turned into new
		/// faces and edges, cross-clipped with the active lists, and merged. Edges still active
		/// after the last group are emitted, and the counters are reset for the next call.
		/// </summary>
		private bool ComputeTheHiddenLines()
		{
			try
			{
				int j;
				RenumberTheFacesInX();
				IntegerList groups;
				groups = SortElementsInX();
				if (groups == null)
				{
					return false;
				}
				double limit;
				// groups ends with faceList.Count as a sentinel, so there are groups.Count - 1
				// real groups.
				for (j = 0; j < groups.Count - 1; j++)
				{
					// The limit lies coarseTolerance left of the group's x so items touching the current group
					// stay active.
					limit = faceList[groups[j]].CoordX(0) - coarseTolerance;
					RenumberTheFacesInZ(groups[j], groups[j + 1]);
					// The full group size is set here; ProcessNewFaces decrements it for every
					// face it drops, and the result is added to activeFaceCount below.
					newFaceCount = groups[j + 1] - groups[j];
					if (newFaceCount > 1)
					{
						SortElementsInZ(groups[j], groups[j + 1]);
					}
					if (!CreateDynamicFace(groups[j], groups[j + 1]))
					{
						return false;
					}
					if (!ProcessNewFaces())
					{
						return false;
					}
					if (!UpdateActiveLists(limit))
					{
						return false;
					}
					activeEdgeCount += newEdgeCount;
					activeFaceCount += newFaceCount;
				}
				HiddenLineParts.CLinkedEdge edge;
				for (edge = activeEdges; edge != null; edge = edge.next)
				{
					if (!AddVisibleSegment(edge))
					{
						return false;
					}
				}
				newEdgeCount = 0;
				newFaceCount = 0;
				activeEdgeCount = 0;
				activeFaceCount = 0;
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "ComputeTheHiddenLines", ex.Message, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Sorts and merges one axis, then remaps the face corners and swaps in the compacted list.
		/// vertexCount keeps the pre-compaction count, which still matches the axes not yet
		/// compacted.
		/// </summary>
		private bool SortAxis(eAxis axis)
		{
			int count = vertexCount;
			int[] indexMap;
			indexMap = new int[count];
			bool sorted = false;
			DoubleList values;
			values = null;
			switch (axis)
			{
				case eAxis.X:
					sorted = SortDoubleList(count, xCoords, indexMap, ref coordOrigin.x);
					values = xCoords;
					break;
				case eAxis.Y:
					sorted = SortDoubleList(count, yCoords, indexMap, ref coordOrigin.y);
					values = yCoords;
					break;
				case eAxis.Z:
					sorted = SortDoubleList(count, zCoords, indexMap, ref coordOrigin.z);
					values = zCoords;
					break;
			}
			if (!sorted)
			{
				return false;
			}
			if (!RenumberFaceEdges(axis, indexMap, ref values))
			{
				return false;
			}
			switch (axis)
			{
				case eAxis.X:
					xCoords.Clear();
					xCoords = values;
					break;
				case eAxis.Y:
					yCoords.Clear();
					yCoords = values;
					break;
				case eAxis.Z:
					zCoords.Clear();
					zCoords = values;
					break;
			}
			return true;
		}

		private bool PrepareModel()
		{
			if (!SortAxis(eAxis.X))
			{
				return false;
			}
			if (!SortAxis(eAxis.Y))
			{
				return false;
			}
			if (!SortAxis(eAxis.Z))
			{
				return false;
			}
			// Planes are built only after all three axes are remapped and shifted, so every corner
			// index read through a face is final.
			foreach (HiddenLineParts.CFace face in faceList)
			{
				face.createPlane();
			}
			return true;
		}

		/// <summary>
		/// Groups segments by tag, so polylines are joined only from pieces of triangles that share
		/// a tag. Each segment does a findTag lookup in the groups built so far.
		/// </summary>
		private HiddenLineParts.CListComplex GroupSegmentsByTag()
		{
			HiddenLineParts.CListComplex groups;
			groups = new HiddenLineParts.CListComplex(10);
			HiddenLineParts.CComplex group;
			foreach (HiddenLineParts.CSegment segment in segments)
			{
				group = groups.findTag(segment.tag);
				if (group != null)
				{
					group.segs.Add(segment);
				}
				else
				{
					group = new HiddenLineParts.CComplex(this);
					group.segs.Add(segment);
					groups.Add(group);
				}
			}
			return groups;
		}

		/// <summary>
		/// Groups whose FindPolyLines returns null contribute no lines.
		/// </summary>
		private Poly2List BuildPolyLines()
		{
			Poly2List result = new Poly2List();
			HiddenLineParts.CListComplex groups;
			groups = GroupSegmentsByTag();
			Poly2List lines;
			foreach (HiddenLineParts.CComplex group in groups)
			{
				lines = group.FindPolyLines();
				if (lines != null)
				{
					result.AddRange(lines);
				}
			}
			return result;
		}

		/// <summary>
		/// Drops the model lists, so after a successful Compute this instance cannot take more
		/// triangles: AddTriangle would throw on a null list and return false.
		/// </summary>
		private void Cleanup()
		{
			activeEdgeCount = activeFaceCount = 0;
			newEdgeCount = 0;
			zCoords = null;
			xCoords = yCoords = null;
			edgeDirections = null;
			faceList = null;
			segments = null;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds a triangle to the model
		/// </summary>
		/// <param name="p1">First corner of the triangle</param>
		/// <param name="p2">Second corner of the triangle</param>
		/// <param name="p3">Third corner of the triangle</param>
		/// <param name="visible12">Flag for a visible edge from p1 to p2</param>
		/// <param name="visible23">Flag for a visible edge from p2 to p3</param>
		/// <param name="visible31">Flag for a visible edge from p3 to p1</param>
		/// <param name="transparent">Flag for a face that hides nothing</param>
		/// <param name="tag">Object to be attached</param>
		public bool AddTriangle(Vector3 p1, Vector3 p2, Vector3 p3, bool visible12,
			bool visible23, bool visible31, bool transparent, object tag)
		{
			// Each triangle stores three new coordinate entries even when its corners repeat
			// earlier ones; SortDoubleList merges them later. With scale fixed at 1, coordinates
			// are stored as given.
			try
			{
				double scale = 1;
				HiddenLineParts.CFace face;
				face = new HiddenLineParts.CFace(this, 3);
				if (!transparent)
				{
					face.flag |= 16;
				}
				if (visible12)
				{
					face.flag |= 1;
				}
				if (visible23)
				{
					face.flag |= 2;
				}
				if (visible31)
				{
					face.flag |= 4;
				}
				face.tag = tag;
				int first;
				first = xCoords.Count;
				xCoords.Add(p1.x * scale);
				yCoords.Add(p1.y * scale);
				zCoords.Add(p1.z * scale);
				xCoords.Add(p2.x * scale);
				yCoords.Add(p2.y * scale);
				zCoords.Add(p2.z * scale);
				xCoords.Add(p3.x * scale);
				yCoords.Add(p3.y * scale);
				zCoords.Add(p3.z * scale);
				vertexCount = xCoords.Count;
				face.nFld[0] = new HiddenLineParts.CPointIndex(first);
				face.nFld[1] = new HiddenLineParts.CPointIndex(first + 1);
				face.nFld[2] = new HiddenLineParts.CPointIndex(first + 2);
				faceList.Add(face);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Main method for finding hidden lines
		/// </summary>
		public Poly2List Compute()
		{
			try
			{
				// Fewer than one triangle's worth of coordinates yields an empty list, whereas a
				// failure or an empty segment list yields null.
				if (xCoords.Count < 3)
				{
					return new Poly2List();
				}
				if (!PrepareModel())
				{
					return null;
				}
				if (!ComputeTheHiddenLines())
				{
					return null;
				}
				if (segments.Count < 1)
				{
					return null;
				}
				Poly2List result;
				result = BuildPolyLines();
				// Cleanup runs only on this success path; the early returns keep the model lists.
				Cleanup();
				return result;
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Enums

		/// <summary>
		/// Results from IntersectRayWithEdge: onStartPoint and onEndPoint let ClipEdgeByFace avoid
		/// counting a crossing through a face corner twice.
		/// </summary>
		internal enum eIntersectionTyp
		{
			nothing,
			onStartPoint,
			onEndPoint,
			onEdge
		}
		
		#endregion
		#endregion End of HiddenLine class
	}
}
