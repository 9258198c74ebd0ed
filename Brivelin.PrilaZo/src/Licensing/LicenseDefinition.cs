using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PrilaZo.Licensing
{
	/// <summary>
	/// Die LicenseDefinition-Klasse erstellt Instanzen mit Software-spezifischen Informationen.
	/// </summary>
	public class LicenseDefinition
	{
		#region Variablen
		private string appId;
		private string appName;
		private bool deviceSerial;
		#endregion


		#region Konstruktoren
		/// <summary>
		/// Erstellt eine neue LicenseDefinition Instanz.
		/// </summary>
		public LicenseDefinition()
		{
			// Defaults are empty strings and false. The other constructor stores its arguments
			// unchecked, so AppId and AppName may be null there.
			appId = string.Empty;
			appName = string.Empty;
			deviceSerial = false;
		}

		/// <summary>
		/// Erstellt eine neue LicenseDefinition Instanz.
		/// </summary>
		/// <param name="appId">Die eindeutige ID der Anwendung.</param>
		/// <param name="appName">Der lokalisierte Name der Anwendung.</param>
		/// <param name="deviceSerial">Gibt an, ob die Geräteseriennummer genutzt werden soll.</param>
		public LicenseDefinition(string appId, string appName, bool deviceSerial)
		{
			this.appId = appId;
			this.appName = appName;
			this.deviceSerial = deviceSerial;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Der eindeutige Name bzw. die ID der Anwendung.
		/// </summary>
		public string AppId
		{
			get
			{
				return appId;
			}
		}

		/// <summary>
		/// Der Namen der Anwendung in lokalisierter Schreibweise.
		/// </summary>
		/// <remarks>
		/// 	<para>Der Name wird als eine <see cref="string"/>-Ressource dargestellt.</para>
		/// </remarks>
		public string AppName
		{
			get
			{
				return appName;
			}
		}

		/// <summary>
		/// Ruft die Daten ab, die angeben, ob Gerät nur eine Seriennummer ableiten soll.
		/// </summary>
		public virtual bool DeviceSerial
		{
			get
			{
				return deviceSerial;
			}
		}
		#endregion

		#region Funktionen
		/// <summary>
		/// Liest die Konfigurationskategorie aus.
		/// </summary>
		/// <param name="configCategory">Die zu lesende <see cref="CyConfigCategory"/>.</param>
		/// <returns>true, wenn eine Anwendungs-ID gelesen wurde.</returns>
		public virtual bool ReadFromConfigCategory(CyConfigCategory configCategory)
		{
			// The category's item name serves as the application ID. Missing entries fall back to
			// "- unknown -" and false.
			appId = configCategory.ItemName;
			appName = configCategory.GetValue<string>("LocalizedName", "- unknown -");
			deviceSerial = configCategory.GetValue<bool>("DeviceSerial", false);

			// All three fields have already been overwritten, even when false is returned for an
			// empty ID.
			return !string.IsNullOrEmpty(appId);
		}

		/// <summary>
		/// Schreibt die Konfigurationsdaten in die angegebene Konfigurationskategorie.
		/// </summary>
		/// <param name="configCategory">Die zu schreibende <see cref="CyConfigCategory"/>.</param>
		public virtual bool WriteToConfigCategory(CyConfigCategory configCategory)
		{
			configCategory.ItemName = appId;
			configCategory.SetValue("LocalizedName", appName);
			configCategory.SetValue("DeviceSerial", deviceSerial);
			// The values are set on the category before persisting, and the method returns
			// whatever persisting the category's configuration reports.
			return configCategory.Configuration.PersistChanges();
		}

		/// <summary>
		/// Gibt eine Zeichenfolge zurück, die das gegenwärtige <see cref="LicenseDefinition"/> darstellt.
		/// </summary>
		/// <returns>Eine Zeichenfolge, die das gegenwärtige <see cref="LicenseDefinition"/> darstellt.</returns>
		public override string ToString()
		{
			// Returns the application ID alone, so two definitions with the same ID print alike.
			return appId;
		}
		#endregion
	}
}
