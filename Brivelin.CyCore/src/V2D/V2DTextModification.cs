/*
 * Holds text modifications that each cover a range of character indexes, with a modification type
 * and a scale. The list type ignores null entries. The modifier owns one such list and adds
 * single-character modifications after checking the index and scale. dataVersion is always 0 here;
 * it is only copied, written and read back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// Summary description for V2DTextModification.
	/// </summary>
	[Serializable]
	public class V2DTextModificationList : BaseList<V2DTextModification>
	{
		#region constructor(s)
		public V2DTextModificationList() : base() {
		}

		public V2DTextModificationList(int capacity) : base(capacity) {
		}

		public V2DTextModificationList(V2DTextModificationList source) : base(source) {
		}
		#endregion constructor(s)

        #region serialization
        protected V2DTextModificationList(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
		#endregion serialization

		#region ICloneable Members
		/// <summary>
		/// Clone goes through the base-class copy constructor. Copy instead makes a list sized to
		/// Count and fills it with DeepCopyFieldsTo. V2DTextModifier uses Copy.
		/// </summary>
		public override object Clone() {
			return new V2DTextModificationList(this);
		}

		public override object Copy() {
			V2DTextModificationList clone = new V2DTextModificationList(this.Count);

			this.DeepCopyFieldsTo(clone);

			return clone;
		}
		#endregion ICloneable Members

		#region Manipulation methods
		/// <summary>
		/// Null is silently ignored. The cast calls the underlying list's Add, since calling this
		/// method again would recurse.
		/// </summary>
		public void Add(V2DTextModification modification) {
			if (modification == null) {
				return;
			}

			((List<V2DTextModification>)this).Add(modification);
		}
		#endregion Manipulation methods
	}

	/// <summary>
	/// V2DTextModification stores infromation about a modification on the text.
	/// The modification may be on the complete text or a single character.
	/// </summary>
	[Serializable]
	public class V2DTextModification : ISerializable, ICloneable
	{
		#region fields ...
		private int dataVersion = 0;
	
		private int startIndex;
		private int endIndex;

		private V2DTextModificationType modificationType;

		private double scale;
		#endregion fields

		/// <summary>
		/// An equal start and end index marks a single character. For example, (3,3) is accepted
		/// and (4,3) throws. Negative indexes are not checked here.
		/// </summary>
		public V2DTextModification(int startIndex, int endIndex, V2DTextModificationType modificationType, double scale)
		{
			if (startIndex > endIndex) {
				throw new BaseArgumentException("endIndex may not be less then the startIndex", "endIndex"); 
			}
			this.startIndex = startIndex;
			this.endIndex = endIndex;

			this.modificationType = modificationType;

			this.scale = scale;
		}

		public V2DTextModification(V2DTextModification source)
		{
			this.dataVersion = source.dataVersion;

			this.startIndex = source.startIndex;
			this.endIndex = source.endIndex;

			this.modificationType = source.modificationType;

			this.scale = source.scale;
		}

        #region ISerializable Members
        /// <summary>
        /// The keys must match the ones GetObjectData writes. The type is read back as an int and
        /// cast to the enum.
        /// </summary>
        public V2DTextModification(SerializationInfo info, StreamingContext context)
        {
			dataVersion = (int)info.GetValue("DataVersion", typeof (int));
			startIndex = (int)info.GetValue("StartIndex", typeof (int));
			endIndex = (int)info.GetValue("EndIndex", typeof (int));
			modificationType = (V2DTextModificationType)info.GetValue("ModificationType", typeof (int));
			scale = (double)info.GetValue("Scale", typeof (double));
        }
		#endregion ISerializable Members

		#region ICloneable Members
		public virtual object Clone() {
			return new V2DTextModification(this);
		}
		#endregion ICloneable Members

		#region ISerializable Members
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {

			info.AddValue("DataVersion", this.dataVersion);

			info.AddValue("StartIndex", this.startIndex);
			info.AddValue("EndIndex", this.endIndex);
			info.AddValue("ModificationType", this.modificationType);
			info.AddValue("Scale", this.scale);
		}
		#endregion ISerializable Members

		#region properties

		public int StartIndex {
			get {
				return this.startIndex;
			}
		}
		public int EndIndex {
			get {
				return this.endIndex;
			}
		}

		public V2DTextModificationType ModificationType {
			get {
				return this.modificationType;
			}
		}

		public double Scale {
			get {
				return this.scale;
			}
		}
		#endregion properties
	}

	/// <summary>
	/// Summary description for V2DTextModifier.
	/// </summary>
	[Serializable]
	public class V2DTextModifier : ISerializable
	{
		#region fields ...
		private int dataVersion = 0;

		/// <summary>
		/// Both regular constructors create a list. The copy constructor uses Copy, so two
		/// modifiers never share one list.
		/// </summary>
		private V2DTextModificationList modificationList;
		#endregion fields

		public V2DTextModifier()
		{
			this.modificationList = new V2DTextModificationList();
		}

		public V2DTextModifier(V2DTextModifier source)
		{
			this.dataVersion = source.dataVersion;

			this.modificationList = (V2DTextModificationList)source.modificationList.Copy();
		}

        #region Implementation of ISerializable interface
		
		public V2DTextModifier(SerializationInfo info, StreamingContext context)
		{
			dataVersion = (int)info.GetValue("DataVersion", typeof (int));
			modificationList = (V2DTextModificationList)info.GetValue("Modifications", typeof (V2DTextModificationList));
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {

			info.AddValue("DataVersion", this.dataVersion);

			info.AddValue("Modifications", this.modificationList);

		}
		#endregion Implementation of ISerializable interface
		
		#region properties

		public V2DTextModificationList Modifications {
			get {
				return this.modificationList;
			}
		}
		#endregion properties

		#region manipulation methods
		/// <summary>
		/// ReScale is ignored here because it needs an explicit factor. Every other type is added
		/// with a scale of 0.7.
		/// </summary>
		public void AddModification(int index, V2DTextModificationType modificationType) {
			if (modificationType == V2DTextModificationType.ReScale) {
				return;		// ReScale needs a ReScaleFactor
			}
			double scale = 0.7;	// default scaling factor
			this.AddModification(index, modificationType, scale);
		}

		/// <summary>
		/// Adds a single-character range. For example, index 5 with scale 0.5 gives start 5, end 5
		/// and scale 0.5. A negative index or a scale near zero throws before anything is added.
		/// </summary>
		public void AddModification(int index, V2DTextModificationType modificationType, double scale) {

			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", "index is less than zero!");
			}

			if (Brivelin.CyMath.Util.NearZero(scale)) {
				throw new BaseInvalidOperationException("scale parameter is 0.0! Scaling to zero is invalid!!");
			}

			V2DTextModification modification = new V2DTextModification(index, index, modificationType, scale);

			this.modificationList.Add(modification);
		}
		#endregion manipulation methods
	}
}
