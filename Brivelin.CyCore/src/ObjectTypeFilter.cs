using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Chooses objects by type: an object matches when its type is, or derives from, one of the
	/// included types (any type when none is included) and from none of the ignored types.
	/// </summary>
	public class ObjectTypeFilter
	{
		private readonly TypeList includeTypes = new TypeList();
		private readonly TypeList ignoreTypes = new TypeList();

		public ObjectTypeFilter()
		{
			includeTypes.IsUnique = true;
			ignoreTypes.IsUnique = true;
		}

		public ObjectTypeFilter(TypeList includeTypes)
			: this()
		{
			if (includeTypes != null) this.includeTypes.AddRange(includeTypes);
		}

		public TypeList IncludeTypes { get { return includeTypes; } }

		public bool HasIncludeTypes { get { return includeTypes.Count > 0; } }

		public bool HasIgnoreTypes { get { return ignoreTypes.Count > 0; } }

		public bool Matches(object obj)
		{
			if (obj == null) return false;
			Type type = obj.GetType();
			foreach (Type ignoreType in ignoreTypes)
			{
				if (ignoreType.IsAssignableFrom(type)) return false;
			}
			if (includeTypes.Count == 0) return true;
			foreach (Type includeType in includeTypes)
			{
				if (includeType.IsAssignableFrom(type)) return true;
			}
			return false;
		}
	}
}
