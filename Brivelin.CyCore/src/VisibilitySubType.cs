/*
 * Keeps one visibility flag per subtype of a base object type, all set to true when built from a
 * subtype count. Flags can be set, cleared or inverted together, compared with another instance,
 * or copied over up to the shorter length. For serialization the type is written as a description
 * string and the flags as a bool array, and the protected constructor resolves the type again with
 * Type.GetType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
	[Serializable]
	public class VisibilitySubType : ICloneable, ISerializable
	{
		/// <summary>
		/// The flag array length is fixed at construction; no method resizes it.
		/// </summary>
		private readonly Type		baseObjectType;
		private readonly bool[]		BaseObjectSubTypeFlags;
		
		public VisibilitySubType(Type baseObjectType, int subTypes)
		{
			this.baseObjectType = baseObjectType;
			// A subTypes value of zero gives an empty array, for which HasUncheckedFlags is false.
			BaseObjectSubTypeFlags = new bool[subTypes];
			
			//	By default all marked as visible
			for (int i = 0; i < subTypes; i++)
			{
				BaseObjectSubTypeFlags[i] = true;
			}
		}

		/// <summary>
		/// Copies the flag values into a new array, so later changes to either instance do not
		/// affect the other.
		/// </summary>
		public VisibilitySubType(VisibilitySubType source)
		{
			baseObjectType = source.baseObjectType;
			
			BaseObjectSubTypeFlags = new bool[source.BaseObjectSubTypeFlags.Length];
			
			//	Copy content
			source.BaseObjectSubTypeFlags.CopyTo(BaseObjectSubTypeFlags, 0);
		}
		
		protected VisibilitySubType(SerializationInfo info, StreamingContext context)
		{
			string	type =	(string)		info.GetValue("Type", typeof (string));
			
			// Type.GetType returns null when the stored description cannot be resolved, leaving
			// BaseObjectType null.
			this.baseObjectType =				Type.GetType(type);
			this.BaseObjectSubTypeFlags =		(bool[])info.GetValue("Flags", typeof (bool[]));
		}
		
		#region ICloneable Member

		public object Clone()
		{
			return new VisibilitySubType(this);
		}

		#endregion
		
		public Type		BaseObjectType
		{
			get
			{
				return baseObjectType;
			}
		}

		/// <summary>
		/// Returns the live array, so writes through it change this instance's flags.
		/// </summary>
		public bool[] Flags
		{
			get
			{
				return BaseObjectSubTypeFlags;
			}
		}
		
		public bool HasUncheckedFlags
		{
			get
			{
				for (int i = 0; i < BaseObjectSubTypeFlags.Length; i++)
				{
					if (!BaseObjectSubTypeFlags[i])
					{
						return true;
					}
				}
				
				return false;	
			}
		}
		
		/// <summary>
		/// Compares only array length and values; the base object types are not compared.
		/// </summary>
		public bool HasEqualFlags(VisibilitySubType sourceSubType)
		{
			if (sourceSubType == null || this.BaseObjectSubTypeFlags.Length != sourceSubType.BaseObjectSubTypeFlags.Length)
			{
				return false;
			}
			
			for (int i = 0; i < BaseObjectSubTypeFlags.Length; i++)
			{
				if (BaseObjectSubTypeFlags[i] != sourceSubType.BaseObjectSubTypeFlags[i])
				{
					return false;
				}
			}
				
			return true;	
		}
		
		public void CopyFlagValuesFrom(VisibilitySubType sourceSubType)
		{
			if (sourceSubType == null)
			{
				return;
			}
			
			// Copies up to the shorter length: with 5 flags here and 3 in the source, indices 0 to
			// 2 are overwritten and 3 and 4 keep their values.
			for (int i = 0; i < CyMath.Util.Min(BaseObjectSubTypeFlags.Length, sourceSubType.BaseObjectSubTypeFlags.Length); i++)
			{
				BaseObjectSubTypeFlags[i] = sourceSubType.BaseObjectSubTypeFlags[i];
			}
		}

        /// <summary>
        /// Selects all subtypes
        /// </summary>
        public void SelectAll()
        {
            for (int i = 0; i < BaseObjectSubTypeFlags.Length; i++)
            {
                BaseObjectSubTypeFlags[i] = true;
            }
        }

        /// <summary>
        /// Selects no subtypes
        /// </summary>
        public void SelectNone()
        {
            for (int i = 0; i < BaseObjectSubTypeFlags.Length; i++)
            {
                BaseObjectSubTypeFlags[i] = false;
            }
        }

        /// <summary>
        /// Inverts the selection of subtypes
        /// </summary>
        public void SelectionInvert()
        {
            for (int i = 0; i < BaseObjectSubTypeFlags.Length; i++)
            {
                BaseObjectSubTypeFlags[i] = !BaseObjectSubTypeFlags[i];
            }
        }

        #region ISerializable Member

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Type",					CyUtil.Serialization.Util.GetSmartTypeDescription(baseObjectType));
			info.AddValue("Flags",					this.BaseObjectSubTypeFlags);
		}
		#endregion
	}
}
