/*
 * Holds the visibility setting for one base object type and sub-type in quantities display: the
 * sub-type index and name, a group ID, a visible flag, a quantities type, a data version, and
 * flags for which kinds of view draw it. Derived classes supply Clone and Params, while this base
 * class handles copying, named-field serialization and value equality. The serialization
 * constructor reads back what GetObjectData writes, but skips DataVersion and DrawingFlags when
 * loading older files. Equality and hashing look only at base object type, sub-type index and
 * visible flag. The two TypeList members start empty, and neither the copy constructor nor
 * GetObjectData copies or writes them.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.PlugIns.Quantities
{
    #region QuantitiesVisibility
	[Serializable]
	public abstract class QuantitiesVisibility : ICloneable, ISerializable
	{	
        #region Construction and technical methods
        /// <summary>
        /// The version new objects start at, and the lowest version GetObjectData writes.
        /// </summary>
        private const int SERIALIZABLE_DATAFORMAT = 1;

        private System.Type baseObjectType;
		private int subTypeIndex;
		/// <summary>
		/// The main constructor leaves subTypeName null. In this class only copying and
		/// deserializing set it, so ToString shows empty parentheses until a derived class assigns
		/// it.
		/// </summary>
		protected string subTypeName;
		private int groupID;
		private bool visible;
		private QuantitiesType qType;
		private int dataVersion;
		protected DrawingFlags drawingFlags;
        protected TypeList objectsToBeTransparent = new TypeList();
        protected TypeList objectsToBeInvisible = new TypeList();

        public QuantitiesVisibility(System.Type baseObjectType, int subTypeIndex, int groupID, QuantitiesType quantitiesType)
        {
            this.baseObjectType = baseObjectType;
            this.subTypeIndex = subTypeIndex;
            this.groupID = groupID;
            // A new setting starts hidden.
            this.visible = false;
            this.qType = quantitiesType;
            this.dataVersion = SERIALIZABLE_DATAFORMAT;
            // All three bits are set by default (0x1 | 0x2 | 0x4 = 7), so a new setting draws in
            // top views, sections and 3D views.
            this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
        }

		public QuantitiesVisibility(QuantitiesVisibility source)
		{
			if (source==null) throw new BaseArgumentNullException("source");
			this.baseObjectType=source.baseObjectType;
			this.subTypeIndex=source.subTypeIndex;
			this.subTypeName=source.subTypeName;
			this.groupID=source.groupID;
			this.visible=source.visible;
            this.qType=source.qType;
            // The version is copied as it is, so a copy keeps the source's version even when that
            // is above SERIALIZABLE_DATAFORMAT.
            this.dataVersion=source.dataVersion;
            this.drawingFlags = source.drawingFlags;
		}

        /// <summary>
        /// DataVersion and DrawingFlags are read unless a loader (document or symbol) loads a file
        /// version below 0.2, which lacks them; then they keep default values, so drawingFlags
        /// then draws in all views.
        /// </summary>
        protected QuantitiesVisibility(SerializationInfo info, StreamingContext context)
		{
            // The type is stored as the text written by GetSmartTypeDescription and turned back
            // into a Type here.
            string baseTypeName = info.GetString("BaseObjectType");
            // Type.GetType returns null if the stored name cannot be resolved; GetHashCode would
            // then throw.
            this.baseObjectType = System.Type.GetType(baseTypeName);
            this.subTypeIndex = info.GetInt32("SubTypeIndex");
            this.subTypeName = info.GetString("SubTypeName");
            this.groupID = info.GetInt32("GroupID");
            this.visible = info.GetBoolean("Visible");

			this.qType=(QuantitiesType)info.GetValue("QuantitiesType", typeof(QuantitiesType));

			// The default is set before the version check so that it still holds when the check
			// skips reading the stored flags.
			this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
			SerializationContext sCntx = context.Context as SerializationContext;
			// Outside a file load (no SerializationContext or no current loader) both values are
			// always read. Example: a file at version 0.1 skips them, while 0.2 or 1.0 reads them.
			// When they are skipped, dataVersion stays 0 until GetObjectData raises it.
			bool isFileLoad = sCntx != null && sCntx.CurrentLoader != null;
            if (!isFileLoad || sCntx.FileVersionHigh > 0 || sCntx.FileVersionLow >= 2)
            {
                this.dataVersion = info.GetInt32("DataVersion");
                this.drawingFlags = (DrawingFlags)info.GetValue("DrawingFlags", typeof(DrawingFlags));
            }
        }
        #endregion

        #region Properties

        public System.Type BaseObjectType
        {
            get { return this.baseObjectType; }
        }

        public string BaseObjectName
        {
            // The name is looked up in the application's registration on every read; ToString uses
            // it.
            get { return Application.GetRegisteredBaseObjectName(this.baseObjectType); }
        }

        public int SubTypeIndex
        {
			get { return this.subTypeIndex; }
        }

        public string SubTypeName
        {
			get { return this.subTypeName; }
		}

        public int GroupID
        {
            get { return this.groupID; }
        }

        /// <summary>
        /// Returns the same value as GroupID.
        /// </summary>
        public int GroupIndex
        {
            get { return this.groupID; }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }

		public QuantitiesType QuantitiesType
		{
			get { return qType; }
		}

		public string VisibilityID
		{
			// Joins the type's full name and the sub-type index with a colon, so an index of 3
			// gives an ID ending in ":3".
			get { return string.Format("{0}:{1}",baseObjectType,subTypeIndex); }
        }

        public TypeList ObjectsToBeTransparent
        {
            get { return this.objectsToBeTransparent; }
        }

        public TypeList ObjectsToBeInvisible
        {
            get { return this.objectsToBeInvisible; }
        }

        public DrawingFlags DrawFlags
        {
            get { return this.drawingFlags; }
        }
        #endregion

        #region Private Properties
        protected int DataVersion
        {
            get { return this.dataVersion; }
            // Never lowers the version: setting 1 on an object already at 2 leaves 2.
            set { this.dataVersion = Brivelin.CyMath.Util.Max(this.dataVersion, value); }
        }
        #endregion

        /// <summary>
        /// Method for serializing a QuantitiesVisibility object.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Through the DataVersion setter the written version is at least
            // SERIALIZABLE_DATAFORMAT, never below it.
            this.DataVersion = SERIALIZABLE_DATAFORMAT;
            // Must match the text form read back by Type.GetType in the serialization constructor.
            info.AddValue("BaseObjectType", Brivelin.PrilaZo.Serialization.Util.GetSmartTypeDescription(this.baseObjectType));
            info.AddValue("SubTypeIndex", this.subTypeIndex);
            info.AddValue("SubTypeName", this.subTypeName);
            info.AddValue("GroupID", this.groupID);
            info.AddValue("Visible", this.visible);
            info.AddValue("QuantitiesType", qType);
            // Written after the setter above has raised it, so this value is at least
            // SERIALIZABLE_DATAFORMAT.
            info.AddValue("DataVersion", this.dataVersion);
            info.AddValue("DrawingFlags", this.drawingFlags);
        }

        #region Equality Members

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            QuantitiesVisibility qV = obj as QuantitiesVisibility;
            // Two objects are equal when type, sub-type and visibility all match.
            return qV != null && this.baseObjectType == qV.baseObjectType && this.subTypeIndex == qV.subTypeIndex && this.visible == qV.visible;
        }

        public override int GetHashCode()
        {
            // The hash uses the same three fields as Equals.
            return this.baseObjectType.GetHashCode() ^ this.subTypeIndex.GetHashCode() ^ this.visible.GetHashCode();
        }
        #endregion

        #region ICloneable Members

        public abstract object Clone();

        #endregion

        public abstract object[] Params { get; }


        public override string ToString()
        {
            // Shows the registered object name with the sub-type name in parentheses.
            return string.Format("{0} ({1})", this.BaseObjectName, this.subTypeName);
        }

        public static bool operator==(QuantitiesVisibility left, QuantitiesVisibility right)
        {
            // Reference checks come first so comparing with null does not recurse through ==.
            if (object.ReferenceEquals(left, right)) return true;
            if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null)) return false;
            return left.Equals(right);
        }

        public static bool operator !=(QuantitiesVisibility left, QuantitiesVisibility right)
        {
            // Defined as the negation of ==, so both operators agree, including when one side is
            // null.
            return !(left == right);
        }


        /// <summary>
        /// Each value is a separate bit, so flags combine; for example DrawInTopViews |
        /// DrawIn3DViews is 5.
        /// </summary>
        [FlagsAttribute]
        public enum DrawingFlags
        {
            None = 0x0,
            DrawInTopViews = 0x1,
            DrawInSections = 0x2,
            DrawIn3DViews = 0x4
        }
    }
    #endregion
}
