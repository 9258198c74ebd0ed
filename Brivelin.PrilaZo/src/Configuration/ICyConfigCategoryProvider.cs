using System;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Defines the publically callable method to provide CyConfigCategory category names based on contexual value.
	/// </summary>
	public interface ICyConfigCategoryProvider
	{
		/// <summary>
		/// Returns the CyConfigCategory name based on the context value
		/// </summary>
		/// <param name="categoryType">Typically an Enum value that indicates the context of the category.</param>
		/// <returns></returns>
		string GetCategoryName(CyConfigCategoryType categoryType);
	}
}
