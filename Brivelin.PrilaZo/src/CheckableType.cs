/*
 * Pairs a Type with a display name and a settable checked flag. Instances are copied through the
 * copy constructor or Clone. Serialization stores the type as a string, which the deserialization
 * constructor resolves back with Type.GetType. Equality and hashing use only the type and the
 * checked flag, so two entries that differ only in display name are equal.
 */
namespace Brivelin.PrilaZo
{
	using System;
	using System.Runtime.Serialization;
	using Brivelin.PrilaZo.Serialization;

	[Serializable]
	public class CheckableType :
		ICloneable,
		ISerializable
	{
		/// <summary>
		/// New entries start checked.
		/// </summary>
		public CheckableType(Type type, string localizedTypeName) :
			this(type, localizedTypeName, true)
		{
		}

		public CheckableType(Type type, string localizedTypeName, bool checkedState)
		{
			this.type = type;
			this.localizedTypeName = localizedTypeName;
			this.checkedState = checkedState;
		}

		/// <summary>
		/// Field-by-field copy, used by Clone.
		/// </summary>
		public CheckableType(CheckableType source)
		{
			this.type = source.type;
			this.localizedTypeName = source.localizedTypeName;
			this.checkedState = source.checkedState;
		}

		protected CheckableType(SerializationInfo info,
								StreamingContext context)
		{
			string sType  = (string) info.GetValue("Type",
													typeof(string));
			// If the stored string can't be resolved, Type.GetType returns null and the entry ends
			// up with a null Type.
			this.type = Type.GetType(sType);

			this.localizedTypeName  = info.GetString("LocalizedTypeName");
			this.checkedState = info.GetBoolean("CheckedState");
		}

		public object Clone()
		{
			return new CheckableType(this);
		}

		public virtual void GetObjectData(SerializationInfo info,
										  StreamingContext context)
		{
			// The type is written as the string from Util.GetSmartTypeDescription, which the
			// deserialization constructor must be able to pass to Type.GetType.
			info.AddValue("Type", Util.GetSmartTypeDescription(this.type));

			info.AddValue("LocalizedTypeName", this.localizedTypeName);

			info.AddValue("CheckedState", this.checkedState);
		}

		public Type Type
		{get{return this.type;}}

		public string LocalizedTypeName
		{get{return this.localizedTypeName;}}

		public bool Checked
		{
			get
			{
				return this.checkedState;
			}

			set
			{
				this.checkedState = value;
			}
		}

		/// <summary>
		/// Handles nulls itself before calling Equals, so a comparison with null never calls Equals
		/// on a null instance.
		/// </summary>
		public static bool operator==(CheckableType type1, CheckableType type2)
		{
			// If both are null, or both are same instance, return true.
			if(object.ReferenceEquals(type1, type2))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if(object.ReferenceEquals(type1, null) ||
			   object.ReferenceEquals(type2, null))
			{
				return false;
			}

			return type1.Equals(type2);
		}

		public static bool operator!=(CheckableType type1, CheckableType type2)
		{
			return !(type1 == type2);
		}

		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}

			CheckableType r = obj as CheckableType;
			if(r != null)
			{
				if(object.Equals(r.type, this.type) &&
				   r.checkedState == this.checkedState)
				{
					return true;
				}

				return false;
			}

			return false;
		}

		public override int GetHashCode()
		{
			// XOR of the type hash (0 for a null type) and the flag hash, which matches Equals.
			// Because Checked is settable, toggling it changes the hash code.
			return (this.type == null ? 0 : this.type.GetHashCode()) ^
				this.checkedState.GetHashCode();
		}

		private readonly Type type;
		private readonly string localizedTypeName;
		private bool checkedState;
	}
}
