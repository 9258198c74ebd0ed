using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	/// <summary>Per object type, the hidden sub types of a view.</summary>
	[Serializable]
	public class VisibilitySubTypeList : List<VisibilitySubType>, ICloneable
	{
		public VisibilitySubTypeList() { }
		public VisibilitySubTypeList(int capacity) : base(capacity) { }

		/// <summary>A deep copy: the sub type entries are cloned too.</summary>
		public object Clone()
		{
			VisibilitySubTypeList copy = new VisibilitySubTypeList(Count);
			foreach (VisibilitySubType subType in this) copy.Add((VisibilitySubType)subType.Clone());
			return copy;
		}

		public VisibilitySubType GetVisibilitySubType(Type baseObjectType)
		{
			foreach (VisibilitySubType subType in this)
			{
				if (subType.BaseObjectType == baseObjectType) return subType;
			}
			return null;
		}

		/// <summary>Whether sub type <paramref name="index"/> of a type is marked.</summary>
		public bool GetSubTypeChecked(Type baseObjectType, int index)
		{
			VisibilitySubType subType = GetVisibilitySubType(baseObjectType);
			return subType != null && index >= 0 && index < subType.Flags.Length && subType.Flags[index];
		}

		/// <summary>Whether both lists mark the same sub types of the same types.</summary>
		public bool HasEqualFlagsSet(VisibilitySubTypeList other)
		{
			if (other == null || other.Count != Count) return false;
			foreach (VisibilitySubType subType in this)
			{
				VisibilitySubType otherSubType = other.GetVisibilitySubType(subType.BaseObjectType);
				if (otherSubType == null || !subType.HasEqualFlags(otherSubType)) return false;
			}
			return true;
		}
	}
}
