using System.Management;

namespace Brivelin.PrilaZo.Licensing
{
	/// <summary>
	/// Hilfsklasse zum Auslesen von Eigenschaften der Instanzen einer WMI-Klasse.
	/// </summary>
	internal class WMIHelper
	{
		#region Variablen
		private readonly ManagementClass managementClass;
		private readonly ManagementObjectCollection instances;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue WMIHelper-Instanz.
		/// </summary>
		/// <param name="wmiPath">Der Pfad der WMI-Klasse.</param>
		public WMIHelper(string wmiPath)
		{
			managementClass = new ManagementClass(wmiPath);
			// The instances are queried once here, and every GetProperty call reads from this same
			// collection.
			instances = managementClass.GetInstances();
		}
		#endregion

		#region Funktionen

		/// <summary>
		/// Liest den Wert einer Eigenschaft aus der ersten lesbaren Instanz aus.
		/// </summary>
		/// <param name="propertyName">Der Name der Eigenschaft.</param>
		/// <returns>Der Wert als <see cref="string"/> oder null.</returns>
		public string GetProperty(string propertyName)
		{
			if (instances == null) return null;

			string result = null;
			// Only the first instance whose read doesn't throw counts. If its value is null, the
			// result stays null and later instances are not tried.
			foreach (ManagementObject instance in instances)
			{
				if (!string.IsNullOrEmpty(result)) break;
				try
				{
					object value = instance.GetPropertyValue(propertyName);
					if (value != null) result = value.ToString();
					break;
				}
				catch
				{
					// Nicht lesbare Instanz überspringen
				}
			}

			return result;
		}
		#endregion
	}
}
