using System.Reflection;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
	/// <summary>
	/// An object (or a property value of one) that wants to know when "assign properties" has
	/// copied values into it, e.g. to rebuild what depends on them.
	/// </summary>
	public interface IAssignableObject
	{
		void OnAssignedProperties(params object[] parameters);
	}

	/// <summary>
	/// An object whose assignable properties have an options control: it is told before a value is
	/// set (<see cref="SettingValue"/>) and after (<see cref="SetValue"/>), with the control the user
	/// filled in.
	/// </summary>
	public interface IAssignableObjectWithOptions
	{
		void SettingValue(PropertyInfo property, UserControl optionsControl);

		void SetValue(PropertyInfo property, UserControl optionsControl);
	}
}
