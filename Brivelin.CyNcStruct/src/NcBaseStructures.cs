using System;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using System.Diagnostics;


namespace Brivelin.CyNcStruct
{
    #region partsassembly

    /// <summary>
    /// a attribute is noted by name and val
    /// </summary>
    [Serializable]
    public class NcAttribute : ISerializable
    {
        /// <summary>
        /// true if the attribut is a value for compare
        /// </summary>
        public bool mIsForCompare = false;
        /// <summary>
        /// name
        /// </summary>
        public string mName = "";
        /// <summary>
        /// value
        /// </summary>
        public string mVal = "";

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        /// <param name="isForCompare"></param>
        public NcAttribute(string name, string val, bool isForCompare)
        {
            this.mName = name;
            this.mVal = val;
            mIsForCompare = isForCompare;
        }
        /// <summary>
        /// serializationconstructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected NcAttribute(SerializationInfo info, StreamingContext context)
        {
            // The field keys name, val and isComp must match GetObjectData, or older serialized
            // data can no longer be read.
            this.mName = (string) info.GetValue("name", typeof(string));
            this.mVal = (string) info.GetValue("val", typeof(string));
            mIsForCompare = (bool)info.GetValue("isComp", typeof(bool));
        }
        /// <summary>
        /// serializationfunction
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", this.mName);
            info.AddValue("val", this.mVal);
            info.AddValue("isComp", mIsForCompare);
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns></returns>
        public NcAttribute Clone()
        {
            return new NcAttribute(this.mName,this.mVal,mIsForCompare);
        }
    }

    /// <summary>
    /// creates collection with attributsets
    /// </summary>
    [Serializable]
    public class NcAttributeCollection : CollectionBase
    {
        /// <summary>
        /// clone
        /// </summary>
        /// <returns></returns>
        public NcAttributeCollection Clone()
        {
            NcAttributeCollection attCol1 = new NcAttributeCollection();
			foreach(NcAttribute att1 in this)
			{
				// Each attribute is cloned, so editing the copy leaves this collection unchanged.
				attCol1.Add(att1.Clone());
			}
            return attCol1;
        }

        /// <summary>
        /// set capacitiy for cool fieldmanagement
        /// </summary>
        /// <param name="capacity"></param>
        public void SetCapacity(int capacity)
        {
            this.InnerList.Capacity = capacity;
        }

        /// <summary>
        /// add set as reference
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int Add(NcAttribute obj)
        {
            return this.List.Add(obj);
        }

        /// <summary>
        /// clone attributes
        /// </summary>
        /// <param name="attCol"></param>
        public void CopyValuesFrom(NcAttributeCollection attCol)
        {
            // Existing entries are cleared first, so the result holds only clones of the source,
            // in the same order.
            this.List.Clear();
            foreach (NcAttribute setAtt in attCol)
            {
                this.Add(setAtt.Clone());
            }
        }

        /// <summary>
        /// set if allready exists overwrite otherwise add
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public NcAttribute Set(NcAttribute obj)
        {
            foreach(NcAttribute a in this)
            {
                // Names are compared case-insensitively, so "Width" and "width" are one entry;
                // only the first match is updated.
                if(String.Compare(a.mName, obj.mName, true)==0)
                {
                    // The existing object is kept and its fields overwritten, so references to it
                    // see the new value; obj itself is only added when no match exists.
                    a.mVal = obj.mVal;
                    a.mIsForCompare = obj.mIsForCompare;
                    return a;
                }
            }
            Add(obj);
            return obj;
        }
        /// <summary>
        /// add / set value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        /// <param name="isForCompare"></param>
        public void SetValue(string name, double val, bool isForCompare)
        {
            // The double is stored as text in the current culture, and GetValue parses it back
            // with the same culture; data written under one culture may not parse under another.
            this.Set(new NcAttribute(name, val.ToString(), isForCompare));
        }
        /// <summary>
        /// add / set value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public void SetValue(string name, int val, bool isForCompare)
        {
            this.Set(new NcAttribute(name, val.ToString(),isForCompare));
        }
        /// <summary>
        /// add / set value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public void SetValue(string name, bool val, bool isForCompare)
        {
            this.Set(new NcAttribute(name, val.ToString(), isForCompare));
        }
        /// <summary>
        /// add / set value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public void SetValue(string name, string val, bool isForCompare)
        {
            this.Set(new NcAttribute(name, val, isForCompare));
        }
        /// <summary>
        /// get value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetValue(string name, ref double value)
        {
            NcAttribute na1 = this.Find( name);
            if( na1 == null )
            {
                return false;
            }
            if( na1.mVal == null)
            {
                return false;
            }
            // Parse throws on text that is not a number instead of returning false; false is only
            // for a missing name or a null value.
            value = double.Parse(na1.mVal);
            return true;
        }
        /// <summary>
        /// get value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetValue(string name,ref int value)
        {
            NcAttribute na1 = this.Find(name);
            if (na1 == null)
            {
                return false;
            }
            if (na1.mVal == null)
            {
                return false;
            }
            value = int.Parse(na1.mVal);
            return true;
        }
        /// <summary>
        /// get value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetValue(string name, ref bool value)
        {
            NcAttribute na1 = this.Find(name);
            if (na1 == null)
            {
                return false;
            }
            if (na1.mVal == null)
            {
                return false;
            }
            value = bool.Parse(na1.mVal);
            return true;
        }
        /// <summary>
        /// get value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetValue(string name, ref string value)
        {
            NcAttribute na1 = this.Find(name);
            if (na1 == null)
            {
                return false;
            }
            if (na1.mVal == null)
            {
                return false;
            }
            value = na1.mVal;
            return true;
        }
        /// <summary>
        /// get value and flag
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="isForCompare"></param>
        /// <returns></returns>
        public bool GetValue(string name, ref string value, ref bool isForCompare)
        {
            NcAttribute na1 = this.Find(name);
            if (na1 == null)
            {
                return false;
            }
            if (na1.mVal == null)
            {
                return false;
            }
            value = na1.mVal;
            isForCompare = na1.mIsForCompare;
            return true;
        }
        /// <summary>
        /// index to obj
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int IndexOf(NcAttribute obj)
        {
            return this.List.IndexOf(obj);
        }

        /// <summary>
        /// remove set
        /// </summary>
        /// <param name="obj"></param>
        public void Remove(NcAttribute obj)
        {
            this.List.Remove(obj);
        }

        /// <summary>
        /// insert set
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="iPos"></param>
        public void Insert(NcAttribute obj, int iPos)
        {
            this.List.Insert(iPos, obj);
        }
        /// <summary>
        /// return set at i
        /// </summary>
        public NcAttribute this[int i]
        {
            get
            {
                return (NcAttribute)this.List[i];
            }
            set
            {
                this.List[i] = value;
            }
        }

        /// <summary>
        /// find by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public NcAttribute Find(string name)
        {
            foreach (NcAttribute a in this)
            {
                if (String.Compare(a.mName,name,true)==0)
                {
                    return a;
                }
            }
            return null;
        }
    }
    #endregion partsassembly
    /// <summary>
    /// func 
    /// base class defines basic operations needed in structure
    /// 
    /// state 
    /// - initialized
    /// - class checked 
    /// 
    /// </summary>
    [Serializable]
    public partial class NcBaseObj : ISerializable
    {
        /// <summary>
        /// Holds either a parent NcBaseObj or the owning NcBaseTree; the parent-walking code relies
        /// on telling the two apart by type.
        /// </summary>
        internal object _myParentObjectAndTreeNodeBaseObj;
        #region attributes
        /// <summary>
        /// extern attr
        /// </summary>
        protected Matrix34 mMatrix;

        /// <summary>
        ///  mirror count
        /// </summary>
        protected int mCntMirrows = 0;
        /// <summary>
        /// local movements
        /// </summary>
        protected NcMovementCollection mMovements = new NcMovementCollection();
        /// <summary>
        /// invariant parameters of object
        /// </summary>
        protected NcParaCollection mParameter = new NcParaCollection();
        /// <summary>
        /// name
        /// </summary>
        protected string mName = "";
        /// <summary>
        /// material id
        /// </summary>
        protected int mMatID = 1;
        /// <summary>
        /// typ 
        /// </summary>
        protected int mTyp = -1;
        #endregion attributes

        #region init

        /// <summary>
        /// constructor with parent tree type
        /// </summary>
        /// <param name="tree"></param>
        protected NcBaseObj(NcBaseTree tree)
        {
            this._myParentObjectAndTreeNodeBaseObj = tree;
        }
        /// <summary>
        /// constructor with baseobj
        /// </summary>
        /// <param name="baseObj"></param>
        protected NcBaseObj(NcBaseObj baseObj)
        {
            this._myParentObjectAndTreeNodeBaseObj = baseObj;
        }


        /// <summary>
        /// dispose
        /// </summary>
        public virtual void Dispose()
        {
            // Only the collections are cleared; the parent link and matrix are kept.
            mMovements.Clear();
            mParameter.Clear();
        }
        /// <summary>
        /// copy other object - name and parent stay untouched
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        protected virtual void Copy(NcBaseObj src)
        {
            // When src has no matrix, this object keeps its own, so the matrix is not always reset
            // to src.
            if (src.mMatrix != null)
            {
                this.mMatrix = src.mMatrix.Clone() as Matrix34;
            }
            this.mCntMirrows  = src.mCntMirrows;
            if( src.mMovements != null)
            {
                this.mMovements = new NcMovementCollection();
                foreach (NcMovementBase mov in src.mMovements)
                {
                    this.mMovements.Add(mov.Clone());
                }
            }
            if( src.mParameter != null)
            {
                this.mParameter = new NcParaCollection();
                foreach (NcPara para in src.mParameter)
                {
                    this.mParameter.Add(para.Clone());
                }
            }
            this.mName = src.mName;
            this.mMatID = src.mMatID;
            this.mTyp = src.mTyp;
        }
        /// <summary>
        /// serial constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected NcBaseObj(SerializationInfo info, StreamingContext context)
        {
            // Only name, typ, parameters and movements are serialized; matrix, mirror count,
            // material id and parent come back at their defaults, and the matrix is rebuilt
            // lazily.
            this.mName = (string)info.GetValue("name", typeof(string));
            this.mTyp = (int)info.GetValue("typ", typeof(int));
            this.mParameter = (NcParaCollection)info.GetValue("para", typeof(NcParaCollection));
            this.mMovements = (NcMovementCollection)info.GetValue("move", typeof(NcMovementCollection));
        }
        /// <summary>
        /// serial function
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", mName);
            info.AddValue("typ", mTyp);
            info.AddValue("para", mParameter);
            info.AddValue("move", mMovements);
        }
        #endregion init

        #region properties
        /// <summary>
        /// material id
        /// </summary>
        public int MaterialID
        {
            get
            {
                return this.mMatID;
            }
            set
            {
                this.mMatID= value;
            }
        }
        /// <summary>
        /// return name
        /// </summary>
        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }
        /// <summary>
        /// returns document id of tree obj
        /// </summary>
        public int Id
        {
            get
            {
                // Always returns -1 here.
                return -1;
            }
        }
        /// <summary>
        /// return typ
        /// </summary>
        public int Typ
        {
            get
            {
                return this.mTyp;
            }
            set
            {
                mTyp = value;
            }
        }
        /// <summary>
        /// return transformation matrix to parent
        /// </summary>
        public Matrix34 Matrix
        {
            get
            {
                // The local matrix is computed lazily from the movements; with no movements it
                // stays null and callers must allow for that.
                if (this.mMatrix == null)
                {
                    this.ComputeLocalMatrix();
                }
                return this.mMatrix;
            }
        }
        /// <summary>
        /// returns parameter-list containing 
        /// name/paravalues
        /// </summary>
        public NcParaCollection Parameter
        {
            get
            {
                return this.mParameter;
            }
        }
        /// <summary>
        /// return movements
        /// </summary>
        public NcMovementCollection Movements
        {
            get
            {
                return this.mMovements;
            }
        }
        /// <summary>
        /// return parent object or null
        /// </summary>
        public NcBaseObj ParentBaseObj
        {
            get
            {
                return this._myParentObjectAndTreeNodeBaseObj as NcBaseObj;
            }
        }
        /// <summary>
        /// return parent tree
        /// </summary>
        /// <returns></returns>
        public NcBaseTree GetParentTree()
        {
            NcBaseObj bo1 = this;
            // Walks up while the parent is another object; the loop ends at the first parent that
            // is not an NcBaseObj and returns it as a tree, or null.
            while (bo1._myParentObjectAndTreeNodeBaseObj is NcBaseObj)
            {
                if (bo1._myParentObjectAndTreeNodeBaseObj is NcBaseTree)
                {
                    return bo1._myParentObjectAndTreeNodeBaseObj as NcBaseTree;
                }
                else
                {
                    bo1 = bo1._myParentObjectAndTreeNodeBaseObj as NcBaseObj;
                }
            }
            return bo1._myParentObjectAndTreeNodeBaseObj as NcBaseTree;
        }
        
        /// <summary>
        /// return transformation matrix to root
        /// </summary>
        public Matrix34 ComputeGlobalMatrix()
        {
            // mirror cnt
            int cntMirrow;
            return this.ComputeGlobalMatrix(out cntMirrow);
        }

        /// <summary>
        /// return transformation matrix to root
        /// </summary>
        public Matrix34 ComputeGlobalMatrix(out int cntMirrow)
        {
            cntMirrow = 0;
            try
            {
                #region init
                Matrix34 retMat = new Matrix34();
                NcBaseObj no1 = this;
                if (no1 == null)
                {
                    return retMat;
                }
                #endregion init

                #region go through coord-tree
                // The root object, whose parent is the tree, adds no matrix, so only objects below
                // the root contribute to the global matrix.
                while (no1._myParentObjectAndTreeNodeBaseObj is NcBaseObj)
                {
                    if (no1.mMatrix == null)
                    {
                        no1.ComputeLocalMatrix();
                    }
                    if (no1.mMatrix != null)
                    {
                        // Local matrices are multiplied from the object upward to the root, so
                        // order matters; the mirror counts are summed so that parity can tell
                        // whether handedness flips.
                        retMat *= no1.mMatrix;
                        cntMirrow += no1.mCntMirrows;
                    }
                    no1 = no1._myParentObjectAndTreeNodeBaseObj as NcBaseObj;
                }
                return retMat;
                #endregion go through coord-tree
            }
            catch
            {
                // Any failure while walking the chain returns null instead of a partial matrix.
                return null;
            }
        }
        /// <summary>
        /// return parameter as value double
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double GetParaDouble(string name)
        {
            try
            {
                // A missing name throws a NullReferenceException that is logged and rethrown with
                // the parameter name.
                return this.mParameter.Find(name).mVal.dVal;
            }
            catch(Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                throw new Exception("NcBaseObj.GetParaDouble: cant read Parameter: " + name);
            }
        }
        /// <summary>
        /// set parameter with value double
        /// </summary>
        public void SetParaDouble(string name, double val)
        {
            try
            {
                NcPara p1 = this.mParameter.Find(name);
                p1.mVal.dVal = val;
                // The text form is cleared so that only the numeric value stays authoritative.
                p1.mVal.cVal = "";
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                throw new Exception("NcBaseObj.SetParaDouble: cant set Parameter: " + name);
            }
        }
        /// <summary>
        /// return parameter as value double
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double GetParaDouble(int index)
        {
            try
            {
                return this.mParameter[index].mVal.dVal;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                throw new Exception("NcBaseObj.GetParaDouble: cant read Parameter with index: " + index);
            }
        }
        #endregion properties

        /// <summary>
        /// returns true if geometries are equal; using typ, parameter and movements; 
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        internal virtual bool CompareBaseObj(NcBaseObj comp)
        {
            // The base version accepts any object as equal.
            return true;
        }
        /// <summary>
        /// returns true if geometries are equal; using typ, parameter and movements; 
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="eps">eps to shape</param>
        /// <returns></returns>
        internal virtual bool CompareBaseObj(NcBaseObj comp, double eps)
        {
            if (this.mParameter.Count != comp.mParameter.Count)
            {
                return false;
            }
            for (int i = 0; i < this.mParameter.Count; i++)
            {
                // Parameters are compared by position, not by name, so both objects must list them
                // in the same order.
                if (Util.Abs(this.mParameter[i].mVal.dVal - comp.mParameter[i].mVal.dVal) > eps)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// returns true if geometries are equal; using movements; 
        /// </summary>
        internal bool CompareMovements(NcBaseObj comp, double eps)
        {
            #region movement
            if (this.mMovements.Count != comp.mMovements.Count)
            {
                return false;
            }
            NcMovementBase m1;
            NcMovementBase m2;
            for (int i = 0; i < this.mMovements.Count; i++)
            {
                m1 = this.mMovements[i];
                m2 = comp.Movements[i];
                if (m1.Typ != m2.Typ)
                {
                    return false;
                }
                if (Util.Abs(m1.dValX - m2.dValX) > eps)
                {
                    return false;
                }
                if (Util.Abs(m1.dValY - m2.dValY) > eps)
                {
                    return false;
                }
                if (Util.Abs(m1.dValZ - m2.dValZ) > eps)
                {
                    return false;
                }
            }
            #endregion movement
            return true;
        }
        /// <summary>
        /// virtual clone with refered parent
        /// </summary>
        /// <param name="parentObj"></param>
        /// <returns></returns>
        public virtual NcBaseObj Clone(object parentObj)
        {
            NcBaseObj retVal = null;
            if (parentObj is NcBaseObj)
            {
                retVal = new NcBaseObj(parentObj as NcBaseObj);
                retVal.Copy(this);
            }
            else if (parentObj is NcBaseTree)
            {
                retVal = new NcBaseObj(parentObj as NcBaseTree);
                retVal.Copy(this);
            }
            else
            {
                throw new BaseNotSupportedException("wrong parentObj");
            }
            return retVal;
        }
        /// <summary>
        /// go through movements and compute locale results
        /// </summary>
        internal bool ComputeMovements()
        {
            try
            {
                #region init
                NcBaseObj parentObj = _myParentObjectAndTreeNodeBaseObj as NcBaseObj;
                NcParaCollection parentPara = null;
                if (parentObj != null)
                {
                    parentPara = parentObj.Parameter;
                }
                #endregion init
                #region movements
                foreach (NcMovementBase mov in this.mMovements)
                {
                    // Movements are given the parent's parameters, so the parent must be computed
                    // before its children.
                    mov.ComputeValues(this, parentPara);
                }
                return true;
                #endregion movements
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// go through parameters and movements and compute locale results
        /// </summary>
        internal virtual bool ComputeAll()
        {
            try
            {
                #region init
                NcBaseObj parentObj = _myParentObjectAndTreeNodeBaseObj as NcBaseObj;
                NcParaCollection parentPara = null;
                if (parentObj != null)
                {
                    parentPara = parentObj.Parameter;
                }
                #endregion init
                #region parameters
                // Parameters are computed before movements, so movement values can use the current
                // parameter results.
                foreach (NcPara para in this.mParameter)
                {
                    para.ComputeValues(this, parentPara);
                }
                #endregion parameters
                #region movements
                foreach (NcMovementBase mov in this.mMovements)
                {
                    mov.ComputeValues(this, parentPara);
                }
                return true;
                #endregion movements
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// return result from local movements and mirror count of local movements
        /// </summary>
        internal void ComputeLocalMatrix(out Matrix34 mat, out int cntMirrow)
        {
            mat = null;
            cntMirrow = 0;
            try
            {
                if (this.mMovements.Count > 0)
                {
                    mat = new Matrix34();
                    #region go through all movements
                    foreach (NcMovementBase mov in this.mMovements)
                    {
                        // Movement matrices are multiplied in list order, so reordering movements
                        // changes the result.
                        mat = mat * mov.Matrix;
                        cntMirrow += mov.LocalMirrowLevel;
                    }
                    #endregion go through all movements
                }
            }
            catch
            {
                mat = null;
                cntMirrow = 0;
                throw;
            }
        }
        /// <summary>
        /// return result from local movements and mirror count of local movements
        /// </summary>
        internal virtual void ComputeLocalMatrix()
        {
            this.ComputeLocalMatrix(out mMatrix, out mCntMirrows);
        }
    }

}
