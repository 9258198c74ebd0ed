/*
 * Decides by a node's Typ whether the node is "in". The base filter always answers false, the
 * single filter matches one type id, and the pair filter matches an inclusive range. The
 * collection asks its filters in insertion order and reports whether any one matches, or returns
 * the first that does. Tag carries caller data; NcTree stores an NcGenLevelElement there.
 */
using System;
using System.Collections;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct{
	//NcPro C#-Filter-调用接口接口
	public class NcNodeFilterBase{
		private Object m_Tag;
		public NcNodeFilterBase() {
		}
		//应返回:true 在（IN）; false 不在（OUT）
		public virtual bool IsIn(NcBaseNode n) {
			return false;
		}
		public Object Tag{
			get {
				return m_Tag;
			}
			set {
				m_Tag = value;
			}
		}
	}
	public class NcNodeFilterSingle : NcNodeFilterBase {
		private int m_NodeTyp = -1;
		public NcNodeFilterSingle(int id) : base(){
			m_NodeTyp = id;
		}
		public override bool IsIn(NcBaseNode n) {
			// Example: NcNodeFilterSingle(10302) accepts only nodes whose Typ is exactly 10302.
			return n.Typ == m_NodeTyp;
		}
	}
	public class NcNodeFilterPair : NcNodeFilterBase {
		private int m_NodeTypBegin = -1;
		private int m_NodeTypEnd = -1;

		public NcNodeFilterPair(int begin, int end) : base() {
			m_NodeTypBegin = begin;
			m_NodeTypEnd = end;
		}
		public override bool IsIn(NcBaseNode n) {
			// Both ends count: NcNodeFilterPair(10000, 11000) accepts 10000 and 11000.
			return (n.Typ >= m_NodeTypBegin && n.Typ <= m_NodeTypEnd);
		}
	}
	//NcNodeFilter-Collcection
	public class NcNodeFilterCollection : CollectionBase {
		public bool IsIn(NcBaseNode n) {
			foreach (NcNodeFilterBase o in this) {
				if (o.IsIn(n)) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// When several filters match, the earliest added wins.
		/// </summary>
		public NcNodeFilterBase FindEntry(NcBaseNode n) {
			foreach (NcNodeFilterBase o in this) {
				if (o.IsIn(n)) {
					return o;
				}
			}
			return null;
		}
		public int Add(NcNodeFilterBase obj) {
			return List.Add(obj);
		}
		public int IndexOf(NcNodeFilterBase obj) {
			return List.IndexOf(obj);
		}
		public void Remove(NcNodeFilterBase obj) {
			List.Remove(obj);
		}
		public void Insert(NcNodeFilterBase obj, int iPos) {
			List.Insert(iPos, obj);
		}
		public NcNodeFilterBase this[int i] {
			get {
				return (NcNodeFilterBase) List[i];
			}
			set {
				List[i] = value;
			}
		}
	}
}
