using System;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Implements core methods required to store and retrieve the CyConfig values from a SettingsPersister. 
	/// </summary>
	public interface ICyConfigValueProvider
	{
		/// <summary>
		/// Sets the instance's values based on the string
		/// </summary>
		/// <param name="valueString">String representing the value</param>
		void InitializeWithString(string valueString);

		/// <summary>
		/// Returns a string representation of the value
		/// </summary>
		/// <returns></returns>
		string ValuesToString();
	}
}
