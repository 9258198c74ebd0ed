/*
 * Holds named numeric parameters whose values may also be given as text expressions. NcParaValue
 * keeps a double plus an optional expression; ComputeValue replaces every '&name' reference with
 * the current double of a parameter found on the parent node, in the given list or on the tree
 * root, then evaluates the text with TextCalculator and stores the result only when evaluation
 * succeeds. NcPara pairs one value with a name, and NcParaCollection finds parameters by
 * case-insensitive name. Both value types serialize through ISerializable under fixed keys, and
 * Clone builds new value objects instead of sharing them.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct {
	//NcPara-Value
	[Serializable]
	public class NcParaValue : ISerializable {
		/// <summary>
		/// Numeric result; ComputeValue overwrites it only after a successful evaluation.
		/// </summary>
		private double m_dVal;
		/// <summary>
		/// Expression text; null means a plain number, and ComputeValue then returns at once.
		/// </summary>
		private string m_cVal;

		public NcParaValue() {
			m_dVal = 0.0;
			m_cVal = null;
		}
		public NcParaValue(double d, string s) {
			m_dVal = d;
			// "0" is treated like null, so NcParaValue(5.0, "0") keeps 5.0 with no expression and
			// cVal reads "".
			if (s != null && s != "0")
				m_cVal = s;
			else
				m_cVal = null;
		}
		#region ISerializable-Member-Function (Normal, Must)
		//Normal Serialization
		protected NcParaValue(SerializationInfo info, StreamingContext context) {
			// Keys must match the ones written in GetObjectData.
			m_cVal = (string) info.GetValue("cVal", typeof(string));
			m_dVal = (double) info.GetValue("dVal", typeof(double));
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("cVal", m_cVal);
			info.AddValue("dVal", m_dVal);
		}
		#endregion

		/// <summary>
		/// The copy goes through the cVal setter, which stores the field as is, so a null
		/// expression stays null rather than becoming "".
		/// </summary>
		public NcParaValue Clone() {
			NcParaValue o = new NcParaValue();
			o.m_dVal = m_dVal;
			o.cVal = m_cVal;
			return o;
		}
		public double dVal {
			get {
				return m_dVal;
			}
			set {
				m_dVal = value;
			}
		}
		public string cVal {
			get {
				// Readers never see null here, while Clone and serialization work on the raw
				// field.
				if (m_cVal == null)
					return "";
				else
					return m_cVal;
			}
			set {
				m_cVal = value;
			}
		}
		//若涉及到引用参数,会回传引用参的量
		private NcPara GetParentParaValue(ref string functionName, ref string funcParam, NcBaseObj theObj, NcParaCollection parentParaList) {
			// Resolves names that begin with "get" in any case and are longer than three
			// characters against the parent node's parameters. When the direct parent has Typ
			// 20002, the lookup moves one level higher and bParent is passed as false to
			// GetRefPage. For left and right pages WY is Parameter[2] and HZ is Parameter[1];
			// center, bottom and top swap them; any other page searches by name. On a hit the name
			// keeps no prefix and funcParam loses its leading "(...)". Any exception yields null.
			try {
				if (functionName.Length > 3) {
					if ((functionName[0] == 'G' || functionName[0] == 'g') && (functionName[1] == 'E' || functionName[1] == 'e') && (functionName[2] == 'T' || functionName[2] == 't')) {
						NcBaseNode node = theObj as NcBaseNode;
						if (node == null)
							return null;
						bool bParent = true;
						NcBaseNode parent = node.ParentBaseObj as NcBaseNode;
						if (parent != null && parent.Typ == 20002) {
							parent = parent.ParentBaseObj as NcBaseNode;
							bParent = false;
						}
						if (parent != null) {
							NcPara p = null;
							functionName = functionName.Remove(0, 3);
							switch (node.GetRefPage(bParent)) {
								case eRefPageTyp.eLeft :
								case eRefPageTyp.eRight :
									if (string.Compare(functionName, "WY", true) == 0)
										p = parent.Parameter[2];
									else if (string.Compare(functionName, "HZ", true) == 0)
										p = parent.Parameter[1];
									break;
								case eRefPageTyp.eCenter :
								case eRefPageTyp.eBottom :
								case eRefPageTyp.eTop :
									if (string.Compare(functionName, "WY", true) == 0)
										p = parent.Parameter[1];
									else if (string.Compare(functionName, "HZ", true) == 0)
										p = parent.Parameter[2];
									break;
								default :
									p = parent.Parameter.Find(functionName);
									break;
							}
							if (p != null) {
								int nParamLen = funcParam.Length;
								//再找是否有加减乘除后
								if (nParamLen > 0 && funcParam[0] == '(') {
									//只找到第一个右括号
									int nPos = funcParam.IndexOf(')');
									if (nPos > 0) {
										if (nPos + 1 >= nParamLen)
											funcParam = "";
										else
											funcParam = funcParam.Remove(0, nPos + 1);
									}
								}
								return p;
							}
							// On a miss the prefix is put back as "Get", so the caller's fallback
							// lookups search for the full name, e.g. "GetWY".
							functionName = "Get" + functionName;
						}
					}
				}
				return null;
			} catch {
				return null;
			}
		}

		//内部解析程式码
		internal void ComputeValue(NcBaseObj theObj, NcParaCollection parentParaList) {
			// Example: "0.5*&LX" with LX at 40 becomes "0.5*40" and evaluates to 20. Lookups run
			// in order: GetParentParaValue, then parentParaList, then the tree root's parameters,
			// using the embedded tree's root when there is one. An unresolved name returns without
			// changing m_dVal, and so does any exception.
			if (m_cVal == null)
				return;
			try {
				//处理为 参数/值/运算子
				string str = m_cVal.Trim();
				int nPos = str.IndexOf('&');
				if (nPos >= 0) {
					char[] funcEndCh = new char[]{',', '+', '-', '*', '/', '(', ')', '!', '='};
					//有&符号,替换
					for (int n = 0; nPos >= 0 && n < 500; n++) {
						string t0 = str;
						t0 = t0.Remove(0, nPos + 1);
						string h0 = str.Substring(0, nPos);
						//找加减符号作为'函数'名的结束符
						int nPos2 = t0.IndexOfAny(funcEndCh);
						string functionName = "";
						//0-'函数'名 1-'函数'参数 2-'函数'后面
						if (nPos2 > 0) {
							functionName = t0.Substring(0, nPos2);
							t0 = t0.Remove(0, nPos2);
						} else {
							functionName = t0;
							t0 = "";
						}
						functionName = functionName.Trim();
						NcPara val = GetParentParaValue(ref functionName, ref t0, theObj, parentParaList);
						if (val == null) {
							val = parentParaList.Find(functionName);
							if (val == null && theObj != null) {
								NcBaseTree bTree = theObj.GetParentTree();
								if (bTree != null) {
									if (bTree.EmbeddedTree != null)
										val = bTree.EmbeddedTree.Root.Parameter.Find(functionName);
									else
										val = bTree.Root.Parameter.Find(functionName);
								} else
									val = null;
							}
						}
						if (val == null)
							return;
						// The referenced parameter's current dVal is inserted; its own expression
						// is not evaluated here.
						string s2 = val.mVal.dVal.ToString();
						str = h0 + s2 + t0;
						nPos = str.IndexOf('&');
					}
				}
				TextCalculatorResult res = new TextCalculatorResult();
				double d = TextCalculator.Calculate(str, out res);
				// On any other result the previous m_dVal is kept.
				if (res == TextCalculatorResult.TC_OK)
					m_dVal = d;
			} catch {
			}
		}
	}
	//NcPara
	[Serializable]
	public class NcPara : ISerializable {
		/// <summary>
		/// Public and replaced wholesale by NcParaCollection.Set.
		/// </summary>
		public NcParaValue mVal;
		public string mName = "";

		public NcPara() {
			mVal = new NcParaValue();
		}
		public NcPara(string name, double doubleVal)
			: this(name, doubleVal, null) {
		}
		public NcPara(string name, double doubleVal, string stringVal) {
			mVal = new NcParaValue(doubleVal, stringVal);
			mName = name;
		}
		#region ISerializable-Member-Function (Normal, Must)
		//Normal Serialization
		protected NcPara(SerializationInfo info, StreamingContext context) {
			mVal = (NcParaValue) info.GetValue("val", typeof(NcParaValue));
			mName = (string) info.GetValue("name", typeof(string));
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("val", mVal);
			info.AddValue("name", mName);
		}
		#endregion
		public void ComputeValues(NcBaseObj baseObj, NcParaCollection parentParaList) {
			//再计算自己
			try {
				// Exceptions are swallowed, leaving the old value in place.
				mVal.ComputeValue(baseObj, parentParaList);
			} catch {
			}
		}
		//Paramter should have parent when clone it
		public NcPara Clone() {
			NcPara o = new NcPara();
			// Gives the copy its own NcParaValue, so later changes to one value do not affect the
			// other.
			o.mVal = mVal.Clone();
			o.mName = mName;
			return o;
		}
	}
	//NcParaCollection
	[Serializable]
	public class NcParaCollection : CollectionBase {
		public NcParaCollection Clone() {
			NcParaCollection o = new NcParaCollection();
			// Each parameter is cloned, so the new collection shares no NcParaValue with this one.
			foreach (NcPara i in this) {
				o.Add(i.Clone());
			}
			return o;
		}
		public void SetCapacity(int i) {
			InnerList.Capacity = i;
		}
		public int Add(NcPara obj) {
			return List.Add(obj);
		}
		//not for add
		public NcPara Set(NcPara obj) {
			// On the first case-insensitive name match, the existing entry gets a clone of obj's
			// value and is returned, so obj itself is not stored. Without a match, obj itself is
			// appended and returned.
			foreach (NcPara i in this) {
				if (string.Compare(i.mName, obj.mName, true) == 0) {
					i.mVal = obj.mVal.Clone();
					return i;
				}
			}
			Add(obj);
			return obj;
		}
		public int IndexOf(NcPara obj) {
			return List.IndexOf(obj);
		}
		public void Remove(NcPara obj) {
			List.Remove(obj);
		}
		public void Insert(NcPara obj, int iPos) {
			List.Insert(iPos, obj);
		}
		public NcPara this[int i] {
			get {
				return (NcPara) List[i];
			}
			set {
				List[i] = value;
			}
		}
		public NcPara Find(string name) {
			// Returns the first case-insensitive match; Add allows duplicate names, so later ones
			// are shadowed.
			foreach (NcPara v in this) {
				if (string.Compare(v.mName, name, true) == 0)
					return v;
			}
			return null;
		}
		public double FindDouble(string name) {
			NcPara p = Find(name);
			if (p != null)
				return p.mVal.dVal;
			// A missing name reads as 0.0, the same as a stored zero.
			return 0.0;
		}
	}
}
