/*
 * A BaseList of CheckableType entries whose Clone and Copy return a CheckableTypeList. It adds
 * lookups by Type that check the entries in list order.
 */
namespace Brivelin.PrilaZo.Collections
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class CheckableTypeList :
		BaseList<CheckableType>
	{
		public CheckableTypeList()
		{
		}

		public CheckableTypeList(int capacity) : base(capacity)
		{
		}

		public CheckableTypeList(CheckableTypeList source) : base(source)
		{
		}

		protected CheckableTypeList(SerializationInfo info,
									StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Like the base Clone, the new list shares the same CheckableType instances.
		/// </summary>
		public override object Clone()
		{
			return new CheckableTypeList(this);
		}

		public override object Copy()
		{
			CheckableTypeList deepCopy = new CheckableTypeList(this.Count);
			this.DeepCopyFieldsTo(deepCopy);

			return deepCopy;
		}

		/// <summary>
		/// Changes only the first entry with an equal Type; if none matches, nothing happens.
		/// </summary>
		public void SetCheckedState(Type type,
									bool checkedState)
		{
			foreach(CheckableType t in this)
			{
				if(t.Type.Equals(type))
				{
					t.Checked = checkedState;
					return;
				}
			}
		}

		/// <summary>
		/// Matches on Type alone, whatever the checked state.
		/// </summary>
		public bool ContainsType(Type type)
		{
			foreach(CheckableType t in this)
			{
				if(t.Type.Equals(type))
				{
					return true;
				}
			}

			return false;
		}
	}
}
