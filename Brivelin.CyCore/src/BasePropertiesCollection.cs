namespace Brivelin.CyCore {
	using CyCore.Collections;
	using Brivelin.CyGUI.Base;
	
	public class BasePropertiesCollection : BasePropertiesCollList
	{
	
		public BasePropertiesCollection() : base()
		{}

		/// <summary>The properties registered for sub type 0 of an object type.</summary>
		public BaseProperties FindBaseProperties(System.Type baseObjectType)
		{
			return FindBaseProperties(baseObjectType, 0);
		}

		public BaseProperties FindBaseProperties(System.Type baseObjectType, int subType)
		{
			foreach (BaseProperties baseProps in this)
			{
				if (baseProps.BaseObjectType == baseObjectType && baseProps.BaseObjectSubType == subType)
					return baseProps;
			}
			return null;
		}
		
		public BaseProperties FindBaseProperties(System.Type baseObjectType, int subType, System.Type basePropertiesType)
		{
			foreach (BaseProperties baseProps in this)
			{
				if (baseProps.BaseObjectType == baseObjectType && baseProps.BaseObjectSubType == subType && baseProps.GetType() == basePropertiesType)
					return baseProps;
			}
			return null;
		}

		/// <summary>The properties registered for sub type 0 of an object type.</summary>
		public BasePropertiesCollList FindBasePropertiesList(System.Type baseObjectType)
		{
			return FindBasePropertiesList(baseObjectType, 0);
		}

		public BasePropertiesCollList FindBasePropertiesList(System.Type baseObjectType, int subType)
		{
			BasePropertiesCollList returnList = new BasePropertiesCollList();
			
			foreach (BaseProperties baseProps in this)
			{
				if (baseProps.BaseObjectType == baseObjectType && baseProps.BaseObjectSubType == subType)
					returnList.Add(baseProps);
			}
			return returnList;
		}

		public bool CollectBaseProperties(System.Type baseObjectType, int subType, BasePropertiesCollList propsList)
		{
			bool found = false;
			foreach (BaseProperties baseProps in this)
			{
				if (baseProps.BaseObjectType == baseObjectType && baseProps.BaseObjectSubType == subType)
				{
					found = true;
					if (propsList != null)
					propsList.Add(baseProps);
				}
			}
			return found;
		}

		/// <summary>The properties registered for a sub type given unsigned (the chimney tools).</summary>
		public BasePropertiesCollList FindBasePropertiesList(System.Type baseObjectType, uint subType)
		{
			return FindBasePropertiesList(baseObjectType, (int)subType);
		}

		/// <summary>
		/// The properties registered for an object type, searched as the search type says:
		/// InfoFoilOnlyFirst takes those of the first sub type registered for it.
		/// </summary>
		public BasePropertiesCollList FindBasePropertiesList(System.Type baseObjectType, FindSearchType searchType)
		{
			foreach (BaseProperties baseProps in this)
			{
				if (baseProps.BaseObjectType == baseObjectType)
					return FindBasePropertiesList(baseObjectType, baseProps.BaseObjectSubType);
			}
			return new BasePropertiesCollList();
		}
	}

	/// <summary>
	/// How registered properties are searched for an object type.
	/// </summary>
	public enum FindSearchType
	{
		InfoFoilOnlyFirst
	}
}
