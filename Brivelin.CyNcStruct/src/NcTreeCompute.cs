/*
 * Builds solid geometry for a node tree and converts placements between coordinate frames.
 * CreateSolids first computes the tree, either through ComputeGeomerty or through
 * ComputeTreeObjects, then gathers the SolidObject of each node found under the root.
 * ComputeGeomerty groups nodes with Typ 10000–11000 into a temporary redundant tree in which nodes
 * that compare equal share one tail node, computes that tree and the root's solids, then unlinks
 * and disposes it. SetCurrentTreeNode stores the frame that UpdateMovementCoordinate and
 * LocalizeRelativeMatrix use, and GetLocalizeMatrix splits a matrix into a translation and X/Y/Z
 * angles. The static template methods each build one node inside its own new NcTree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct {
	internal class NcGenLevelInternalElement {
		public NcNode mParent;
		public NcNode mOwner;
		/// <summary>
		/// 1 means parent and 2 means client; the default 0 is neither.
		/// </summary>
		private int mTyp;

		public NcGenLevelInternalElement() {
		}
		public void SetAsParent() {
			mTyp = 1;
		}
		public void SetAsClient() {
			mTyp = 2;
		}
		public bool IsParentTyp {
			get {
				return (mTyp == 1);
			}
		}
		public bool IsClientTyp {
			get {
				return (mTyp == 2);
			}
		}
	}
	//特别用-Collcection (PRIVATE)
	internal class NcGenLevelInternalCollection : CollectionBase {
		public int Add(NcGenLevelInternalElement obj) {
			return List.Add(obj);
		}

		public int IndexOf(NcGenLevelInternalElement obj) {
			return List.IndexOf(obj);
		}

		public void Remove(NcGenLevelInternalElement obj) {
			List.Remove(obj);
		}

		public void Insert(NcGenLevelInternalElement obj, int iPos) {
			List.Insert(iPos, obj);
		}

		public NcGenLevelInternalElement this[int i] {
			get {
				return (NcGenLevelInternalElement) List[i];
			}
			set {
				List[i] = value;
			}
		}
	}
	//设定LEVEL后的TYPE-REF类别
	public class NcGenLevelElement {
		public eNcGenLevelType genType;
		public NcGenLevelElement(eNcGenLevelType type) {
			genType = type;
		}
	}

	public class NcTree : NcBaseTree {
		//STATIC
		internal static NcNodeFilterCollection s_GenLevelList = null;

		//当前的UPDATE
		protected NcBaseNode mCurrentNode;
		/// <summary>
		/// Both matrices are null in local mode; in world mode they hold the node's global matrix
		/// and its inverse.
		/// </summary>
		protected Matrix34 mCurrentMatrix;
		protected Matrix34 mCurrentMatrixInv;
		/// <summary>
		/// Starts true, so UpdateMovementCoordinate returns false until SetCurrentTreeNode is
		/// called with bLocal false.
		/// </summary>
		protected bool mPlacingLocal = true;

		//REDUNDANT-TREE
		protected NcBaseTree mRedundantTree;

		/// <summary>
		/// Every NcTree root starts with parameter DSIZE set to 10.
		/// </summary>
		public NcTree() {
			//添加根参数
			Root.Parameter.Add(new NcPara("DSIZE", 10.0, null));		//HW-SIZE DEP.
		}

		//只找树尾
		protected NcNode FindRedundantNode(NcNode currNode) {
			// Compares only against the direct clients of the redundant root, with tolerance
			// 0.0001, and the first match wins. A node already linked to a tail gets null.
			try {
				if (currNode.mRedTail != null)		//防止重复作业
					return null;
				double minDist = 0.0001;
				NcNode cn = mRedundantTree.Root;
				foreach (NcNode k in cn.Clients) {
					if (k.CompareForRedundantOnly(currNode, minDist, false))
						return k;
				}
				return null;
			} catch {
				return null;
			}
		}
		//冗余树上操作
		protected bool AddRedundantNodeToRedundantTree(NcNode currNode) {
			// Either attaches the node as a dependant of a matching tail, or inserts a new bough
			// for it and makes that bough its tail, with a fresh dependant list, cleared movements
			// and initialised solids. Returns false for an already linked node or on an exception,
			// and true otherwise, even if InsertBough returned null.
			try {
				if (currNode.mRedTail != null)		//防止重复作业
					return false;
				NcNode ncFind = FindRedundantNode(currNode);
				if (ncFind != null) {
					currNode.mRedTail = ncFind;		//连成环状,避免树状ITERATE
					ncFind.mRedDeps.Add(currNode);
				} else {
					ncFind = mRedundantTree.Root.InsertBough(currNode);
					if (ncFind != null) {
						currNode.mRedTail = ncFind;	//连成环状,避免树状ITERATE
						ncFind.mRedDeps = new NcBaseObjCollection();
						ncFind.mRedDeps.Add(currNode);
						ncFind.Movements.Clear();
						ncFind.InitAllSolidObjects();
					}
				}
				return true;
			} catch {
				return false;
			}
		}

		//ExtraTree
		internal NcBaseTree RedundantTree {
			get {
				return mRedundantTree;
			}
		}
		#region "STATIC FUNCTION"
		/// <summary>
		/// The matrix is parentMatrix applied after currMatrix, a copy of currMatrix, or, with both
		/// null, zero translation and angles with true. The translation is the image of the origin.
		/// With it removed, the X axis image gives angles.z from its xy direction and angles.y from
		/// its elevation; the frame is then turned back by both, and angles.x comes from where the
		/// Y axis lands. Identity gives all zeros.
		/// </summary>
		internal static bool GetLocalizeMatrix(Matrix34 parentMatrix, Matrix34 currMatrix, out Vector3 trans, out Vector3 angles) {
			Matrix34 m0 = null;
			if (parentMatrix != null)
				m0 = currMatrix * parentMatrix;
			else {
				if (currMatrix != null)
					m0 = (Matrix34) currMatrix.Clone();
				else {
					trans = new Vector3();
					angles = new Vector3();
					return true;
				}
			}
			angles = new Vector3();
			trans = m0.MultPoint(new Vector3(0, 0, 0));
			Matrix34 m1 = Matrix34.Translation(-trans.x, -trans.y, -trans.z);
			m0 *= m1;
			Vector3 vx = m0.MultPoint(new Vector3(1.0, 0.0, 0.0));
			Vector3 vy = m0.MultPoint(new Vector3(0.0, 1.0, 0.0));
			double xylen = Util.Sqrt(vx.x * vx.x + vx.y * vx.y);
			// The X axis maps onto the Z line, so angles.y is ±π/2, angles.z stays 0 and only the
			// Y image fixes angles.x. A vanishing X image returns false.
			if (xylen < 1e-10) {
				//有可能是置于Z轴投影了.
				if (Util.Abs(vx.z) < 1e-10)		//两向量都消失
					return false;
				angles.y = Util.Atan2(vx.z, 0.0);
				m1 = Matrix34.RotationY(Util.Cos(-angles.y), Util.Sin(-angles.y));
				vy = m1.MultPoint(vy);
				angles.x = -Util.Atan2(vy.z, vy.y);
				return true;
			}
			//有可能X-向量与Z轴平行
			angles.y = Util.Atan2(vx.z, xylen);
			angles.z = -Util.Atan2(vx.y, vx.x);
			m1 = Matrix34.RotationZ(Util.Cos(-angles.z), Util.Sin(-angles.z));
			m0 *= m1;
			m1 = Matrix34.RotationY(Util.Cos(-angles.y), Util.Sin(-angles.y));
			m0 *= m1;
			vy = m0.MultPoint(new Vector3(0.0, 1.0, 0.0));
			// When the Y image has almost no y or z part, angles.x stays 0.
			if (Util.Abs(vy.z) > 1e-08 || Util.Abs(vy.y) > 1e-08)
				angles.x = -Util.Atan2(vy.z, vy.y);
			return true;
		}
		/// <summary>
		/// Same decomposition for a single matrix, with translation taken from Origin and a tighter
		/// 1e-12 threshold.
		/// </summary>
		internal static bool GetLocalizeMatrix(Matrix34 currMatrix, out Vector3 trans, out Vector3 angles) {
			//全局
			trans = currMatrix.Origin;
			angles = new Vector3();//oAng
					   //先绕Z转至WORLD-X部分为0
			Matrix34 m1 = Matrix34.Translation(-trans.x, -trans.y, -trans.z);
			Matrix34 m0 = currMatrix * m1;
			Vector3 vx = m0.MultPoint(new Vector3(1.0, 0.0, 0.0));
			Vector3 vy = m0.MultPoint(new Vector3(0.0, 1.0, 0.0));
			double xylen = Util.Sqrt(vx.x * vx.x + vx.y * vx.y);
			if (xylen < 1e-12) {
				//有可能是置于Z轴投影了.
				if (Util.Abs(vx.z) < 1e-12)		//两向量都消失
					return false;
				angles.y = Util.Atan2(vx.z, 0.0);
				m1 = Matrix34.RotationY(Util.Cos(-angles.y), Util.Sin(-angles.y));
				vy = m1.MultPoint(vy);
				angles.x = -Util.Atan2(vy.z, vy.y);
				return true;
			}
			//有可能X-向量与Z轴平行
			angles.y = Util.Atan2(vx.z, xylen);
			angles.z = -Util.Atan2(vx.y, vx.x);
			m1 = Matrix34.RotationZ(Util.Cos(-angles.z), Util.Sin(-angles.z));
			m0 *= m1;
			m1 = Matrix34.RotationY(Util.Cos(-angles.y), Util.Sin(-angles.y));
			m0 *= m1;
			vy = m0.MultPoint(new Vector3(0.0, 1.0, 0.0));
			if (Util.Abs(vy.z) > 1e-08 || Util.Abs(vy.y) > 1e-08)
				angles.x = -Util.Atan2(vy.z, vy.y);
			return true;
		}
		#endregion
		#region NON-STATIC-FUNCTION
		internal bool AssignupRelativeParameter(NcNode root) {
			// A null root means the whole tree.
			if (root == null)
				root = Root;
			return ComputeMovementsAndParameter(root);
		}

		internal bool LocalizeRelativeMatrix(Matrix34 pBaseMat, ref Vector3 trans, ref Vector3 angles) {
			try {
				// In local mode the inverse is null, so pBaseMat is decomposed on its own.
				GetLocalizeMatrix(mCurrentMatrixInv, pBaseMat, out trans, out angles);
				return true;
			} catch {
				return false;
			}
		}

		//yes, updated, no not changked
		internal bool UpdateMovementCoordinate(ref Vector3 trans, ref Vector3 angles) {
			//creator - update
			if (!mPlacingLocal) {
				//world
				Matrix34 relCoord = new Matrix34();
				// Builds the placement from the angles (X, then Y, then Z, skipping angles below
				// 1e-08) followed by the translation. It then re-expresses that placement relative
				// to the current node through the stored inverse, overwriting trans and angles. In
				// local mode both are left untouched and the result is false.
				if (Util.Abs(angles.x) > 1e-08)
					relCoord *= Matrix34.RotationX(Util.Cos(angles.x), Util.Sin(angles.x));
				if (Util.Abs(angles.y) > 1e-08)
					relCoord *= Matrix34.RotationY(Util.Cos(angles.y), Util.Sin(angles.y));
				if (Util.Abs(angles.z) > 1e-08)
					relCoord *= Matrix34.RotationZ(Util.Cos(angles.z), Util.Sin(angles.z));
				relCoord *= Matrix34.Translation(trans.x, trans.y, trans.z);

				Vector3 angs = new Vector3();
				GetLocalizeMatrix(mCurrentMatrixInv, relCoord, out trans, out angs);
				angles = new Vector3(angs);
				return true;
			}
			return false;
		}

		internal bool ComputeGeomerty(NcNode root) {
			try {
				//目前只有NULL
				if (root == null)
					root = Root;
				// Movements and parameters must be resolved before the redundant grouping compares
				// nodes.
				if (!ComputeMovementsAndParameter(root))
					return false;
				mRedundantTree = null;
				NcNodeFilterCollection filter = new NcNodeFilterCollection();
				filter.Add(new NcNodeFilterPair(10000, 11000));			//DIR-ID or SOLID-OBJECT-ID.
				//定出细分
				NcBaseObjCollection redundantNodeObjs = new NcBaseObjCollection();
				// Collects every node with Typ 10000–11000 under root.
				if (FindNodes(root, filter, ref redundantNodeObjs)) {
					//有切块(REDUNDANT)
					mRedundantTree = new NcBaseTree(this);
					foreach (NcNode theNode in redundantNodeObjs) {
						AddRedundantNodeToRedundantTree(theNode);
					}
				}
				mRedundantTree.ComputeTreeObjects(null);
				//使用MIHELPER做内部切块INIT
				//计算中由KERNEL做切块(某些它不做)
				root.InitAllSolidObjects();
				{
					//由KERNEL判断主要是DEP.
					bool bRedundantOk = root.ComputeSolidObjs();
					// Clearing mRedTail frees the nodes again, because both redundant helpers skip
					// any node whose mRedTail is set.
					foreach (NcNode n0 in redundantNodeObjs)
						n0.mRedTail = null;
					mRedundantTree.Dispose();
					mRedundantTree = null;
					return bRedundantOk;
				}
			} catch {
				return false;
			}
		}

		internal bool SetCurrentTreeNode(NcBaseNode node, bool bLocal) {
			try {
				// Re-selecting the same node in the same mode keeps the stored matrices. A null
				// node ends in the catch, which clears the node and matrices and returns false.
				if (mPlacingLocal == bLocal && node.Equals(mCurrentNode))
					return true;
				mPlacingLocal = bLocal;
				mCurrentNode = node;
				//由node到WORLD的绝对坐标系
				if (!bLocal) {
					mCurrentMatrix = node.ComputeGlobalMatrix();
					//由WORLD到node的绝对坐标系
					mCurrentMatrixInv = Matrix34.Invert(mCurrentMatrix);
				} else {
					//由node到parent的相对坐标系
					mCurrentMatrix = null;
					mCurrentMatrixInv = null;
				}
				return true;
			} catch {
				mCurrentNode = null;
				mCurrentMatrix = null;
				mCurrentMatrixInv = null;
				return false;
			}
		}
		#endregion
		#region "GENLEVEL"
		public static void GenLevelListClear() {
			s_GenLevelList = null;
		}
		/// <summary>
		/// The first call creates the list and adds without checking. Later calls skip a type id
		/// that is already present, which they test by probing with a temporary NcBaseNode of that
		/// Typ. The element travels in the filter's Tag.
		/// </summary>
		public static void GenLevelListAdd(int ncTypID, NcGenLevelElement ncEle) {
			//一直INIT到平的
			if (s_GenLevelList == null)
				s_GenLevelList = new NcNodeFilterCollection();
			else {
				NcBaseNode abc = new NcBaseNode(null);
				abc.Typ = ncTypID;
				if (s_GenLevelList.IsIn(abc))
					return;
			}
			NcNodeFilterSingle aa = new NcNodeFilterSingle(ncTypID);
			aa.Tag = ncEle;
			s_GenLevelList.Add(aa);
		}
		#endregion
		//生成SOLID CLIENTS
		public SolidObjCollection CreateSolids(NcNode root) {
			return CreateSolids(root, true);
		}
		/// <summary>
		/// Returns null if computing fails, if FindNodes finds nothing, or on an exception, which
		/// is logged. Nodes without a SolidObject are skipped.
		/// </summary>
		public SolidObjCollection CreateSolids(NcNode root, bool turbo) {
			try {
				if (root == null)
					root = Root;
				bool cc = false;
				if (turbo)	//RedundanceTree quicker, but worse. 20160130
					cc = ComputeGeomerty(root);
				else
					cc = ComputeTreeObjects(root);
				if (cc) {
					NcBaseObjCollection clts = new NcBaseObjCollection();
					//对场上节点进行CLIENTS-METHODS
					if (FindNodes(root, null, ref clts)) {
						//有切块(REDUNDANT)
						SolidObjCollection solidClients = new SolidObjCollection();
						foreach (NcNode theNode in clts) {
							if (theNode.SolidObject != null) {
								solidClients.Add(theNode.SolidObject);
							}
						}
						return solidClients;
					}
				}
				return null;
			} catch (Exception e) {
				Logging.Log(this, e.StackTrace, LoggingType.Error);
				return null;
			}
		}
		/// <summary>
		/// The '&amp;' names in the solid's expressions match the parameters set below, so with
		/// width 2 and height 3 the solid's offset reads 0.5*LX, 1 and 1.5. The node itself is
		/// turned by AddRotationGRAD("180","0","0") and shifted by (0, thickness, thickness). A
		/// leftOrRight of 0 gives Typ 10303, any other value gives 10304.
		/// </summary>
		public static NcNode CreateTemplateVergeTile(
			string name, int leftOrRight,
			double width, double height, double thickness, int materialID) {
			try {
				//以NcNode为基础创造SOLID-NODE
				NcTree parent = new NcTree();
				NcNode tileNode = new NcNode(parent.Root);
				tileNode.Name = name;
				tileNode.MaterialID = materialID;
				//参
				tileNode.Parameter.Set(new NcPara("LX", 0.0, null));
				tileNode.Parameter.Set(new NcPara("WY", width, null));
				tileNode.Parameter.Set(new NcPara("HZ", height, null));
				tileNode.Parameter.Set(new NcPara("T", thickness, null));
				//E-表达式
				Solid_L newSolid = new Solid_L(tileNode,
					"L", "&LX", "&WY", "&HZ", "&T", "0", "0");
				newSolid.MaterialID = materialID;
				newSolid.Movements.AddTranslation("0.5*&LX", "0.5*&WY", "0.5*&HZ");
				tileNode.Solids.Add(newSolid);
				//BOX-GEOMERTY做旋转
				tileNode.Movements.AddRotationGRAD("180", "0", "0");
				tileNode.Movements.Add(new NcMovementTranslation(new Vector3(0.0, thickness, thickness)));
				tileNode.UpdateMyMOMatrix();
				//加至
				if (leftOrRight == 0)		//挑左边
					tileNode.Typ = 10303;
				else						//挑右边
					tileNode.Typ = 10304;
				parent.Root.Clients.Add(tileNode);
				return tileNode;
			} catch (Exception e) {
				Logging.Log(null, e.StackTrace, LoggingType.Error);
				return null;
			}
		}
		/// <summary>
		/// WY and HZ both take the diameter, and the cylinder is shifted by half of LX along X. Typ
		/// is 10302.
		/// </summary>
		public static NcNode CreateTemplateRidgeTile(
			string name, double diameter, int materialID) {
			try {
				//以NcNode为基础创造SOLID-NODE
				NcTree parent = new NcTree();
				NcNode tileNode = new NcNode(parent.Root);
				tileNode.Name = name;
				tileNode.Typ = 10302;
				tileNode.MaterialID = materialID;
				//参
				tileNode.Parameter.Set(new NcPara("LX", 0.0, null));
				tileNode.Parameter.Set(new NcPara("WY", diameter, null));
				tileNode.Parameter.Set(new NcPara("HZ", diameter, null));
				//E-表达式
				SolidCylinder newSolid = new SolidCylinder(tileNode,
					"RidgeTile", "&LX", "&WY", "0", "0");
				newSolid.MaterialID = materialID;
				newSolid.Movements.AddTranslation("0.5*&LX", "0", "0");
				tileNode.Solids.Add(newSolid);
				//加至
				tileNode.UpdateMyMOMatrix();
				parent.Root.Clients.Add(tileNode);
				return tileNode;
			} catch (Exception e) {
				Logging.Log(null, e.StackTrace, LoggingType.Error);
				return null;
			}
		}
		/// <summary>
		/// Wraps a clone of theSolid in a SolidFix, so later changes to the caller's solid do not
		/// reach the node. No Typ, material or parameters are set.
		/// </summary>
		public static NcNode CreateTemplateCySolid(string name, Brivelin.CySolid.Solid theSolid) {
			try {
				//以NcNode为基础创造SOLID-NODE
				NcTree parent = new NcTree();
				NcNode tileNode = new NcNode(parent.Root);
				tileNode.Name = name;
				//E-表达式
				SolidFix newSolid = new SolidFix(tileNode, "FIX", theSolid.Clone() as Brivelin.CySolid.Solid);
				tileNode.Solids.Add(newSolid);
				//加至
				parent.Root.Clients.Add(tileNode);
				return tileNode;
			} catch (Exception e) {
				Logging.Log(null, e.StackTrace, LoggingType.Error);
				return null;
			}
		}
		public static NcNode CreateTemplateRaingutter(
			string name, double diameter, double thickness, int materialID) {
			try {
				//以NcNode为基础创造SOLID-NODE
				NcTree parent = new NcTree();
				NcNode tileNode = new NcNode(parent.Root);
				tileNode.Name = name;
				tileNode.Typ = 10301;
				tileNode.MaterialID = materialID;
				//参
				tileNode.Parameter.Set(new NcPara("LX", 0.0, null));
				tileNode.Parameter.Set(new NcPara("WY", diameter, null));
				// The height is half the diameter, e.g. diameter 0.2 gives HZ 0.1.
				tileNode.Parameter.Set(new NcPara("HZ", 0.5 * diameter, null));
				tileNode.Parameter.Set(new NcPara("T", thickness, null));
				//E-表达式
				SolidArcGutter newSolid = new SolidArcGutter(tileNode,
					"Gutter", "&LX", "&WY", "&T", "0", "0");
				newSolid.MaterialID = materialID;
				newSolid.Movements.AddTranslation("0.5*&LX", "0", "0");
				tileNode.UpdateMyMOMatrix();
				tileNode.Solids.Add(newSolid);
				//加至
				parent.Root.Clients.Add(tileNode);
				return tileNode;
			} catch (Exception e) {
				Logging.Log(null, e.StackTrace, LoggingType.Error);
				return null;
			}
		}
	}
}
