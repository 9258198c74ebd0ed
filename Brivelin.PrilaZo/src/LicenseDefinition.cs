namespace Brivelin.PrilaZo
{
    /// <summary>
    /// the definition of a licensed application/ module.
    /// </summary>
    public class LicenseDefinition
    {
        // internal fields
        private string appID;
        private string appName;
        private bool deviceSerial;

        /// <summary>
        /// default constructor.
        /// </summary>
        public LicenseDefinition()
        {
            this.appID = string.Empty;
            this.appName = string.Empty;
            this.deviceSerial = false;
        }

        /// <summary>
        /// contructor with values.
        /// </summary>
        /// <param name="appID">the fixed ID for this licensed application/ module.</param>
        /// <param name="appName">the name for this licensed application/ module.</param>
        /// <param name="deviceSerial">true, if a device serial number is required for the license.</param>
        public LicenseDefinition(string appID, string appName, bool deviceSerial)
        {
            // Values are stored as given; a null ID or name is not replaced by an empty string
            // here.
            this.appID = appID;
            this.appName = appName;
            this.deviceSerial = deviceSerial;
        }

        /// <summary>
        /// gets the fixed identification string for this license.
        /// </summary>
        public string AppID
        {
            get { return appID; }
        }

        /// <summary>
        /// gets the (localized) name for this license.
        /// </summary>
        public string AppName
        {
            get { return appName; }
        }

        /// <summary>
        /// gets true, if a device serial number is required for this license.
        /// </summary>
        public bool DeviceSerial
        {
            get { return deviceSerial; }
        }

        /// <summary>
        /// retrieves the definition from a category in the config file.
        /// </summary>
        /// <param name="configCategory">the config category.</param>
        public void ReadFromConfigCategory(Configuration.CyConfigCategory configCategory)
        {
            // The ID comes from the category's item name, not from a stored value, so renaming the
            // category changes the license ID.
            this.appID = configCategory.ItemName;
            // A missing LocalizedName falls back to "- unknown -" rather than empty, unlike the
            // default constructor.
            this.appName = configCategory.GetValue<string>("LocalizedName", "- unknown -");
            // Without a DeviceSerial entry no device serial number is required.
            this.deviceSerial = configCategory.GetValue<bool>("DeviceSerial", false);
        }

        /// <summary>
        /// creates a string for this definition.
        /// </summary>
        /// <returns>the string</returns>
        public override string ToString()
        {
            // Returns only the identifier, so two definitions with the same ID but different names
            // or serial flags show the same text.
            return this.appID;
        }
    }
}
