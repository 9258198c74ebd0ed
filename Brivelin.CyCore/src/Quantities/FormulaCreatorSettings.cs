using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using System;
using System.Runtime.Serialization;
using permissions = System.Security.Permissions;

namespace Brivelin.CyCore.Quantities {
	/// <summary>
	/// Settings for the formula creator.
	/// </summary>
	[Serializable()]
	public class FormulaCreatorSettings : CyDialogData, ICyDialogDefaultsProvider {
		/// <summary>
		/// Volumes below this value are dropped from the volume formula, so tiny fragments from
		/// dissection add no terms.
		/// </summary>
		private const double DEFAULT_VOLUMETHRESHOLD = 1E-6;

		/// <summary>
		/// These strings are inserted verbatim into formulas, so they may hold any notation the
		/// target reads, such as a comma decimal.
		/// </summary>
		private string halfFormular;
		private string thirdFormular;
		private string twoThirdsFormular;
		private string addFunction;
		private string multiplyFunction;
		private string sinusFunction;
		private double volumeThreshold;

		/// <summary>
		/// Creates a new instance of the <see cref="FormulaCreatorSettings"/> class.
		/// </summary>
		public FormulaCreatorSettings() {
			this.halfFormular = "0,5";
			this.thirdFormular = "1/3";
			this.twoThirdsFormular = "2/3";
			this.addFunction = "+";
			this.multiplyFunction = "x";
			this.sinusFunction = "Sin";
			this.volumeThreshold = DEFAULT_VOLUMETHRESHOLD;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="FormulaCreatorSettings"/> class using an existing instance.
		/// </summary>
		/// <example><code>FormulaCreatorSettings mySettingss = new FormulaCreatorSettings(sourceFormulaCreatorSettings);</code></example>
		/// <param name="source">The source settings.</param>
		public FormulaCreatorSettings(FormulaCreatorSettings source)
			: base(source) {
			// The base constructor copies the base data first; CopyTo then copies only the fields
			// declared here.
			source.CopyTo(this);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="FormulaCreatorSettings"/> class.
		/// </summary>
		/// <exclude />
		/// <remarks>Internal use only!</remarks>
		protected FormulaCreatorSettings(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			this.halfFormular = info.GetString("Half");
			this.thirdFormular = info.GetString("Third");
			this.twoThirdsFormular = info.GetString("TwoThird");
			this.addFunction = info.GetString("Add");
			this.multiplyFunction = info.GetString("Multiply");
			this.sinusFunction = info.GetString("Sin");
			this.volumeThreshold = info.GetDouble("VolumeThreshold");
		}

		/// <summary>
		/// Gets or sets the formula for 0,5 .
		/// </summary>
		/// <value>The formula for 0,5 as string.</value>
		public string Half {
			get {
				return this.halfFormular;
			}
			set {
				this.halfFormular = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula for 1/3 .
		/// </summary>
		/// <value>The formula for 1/3 as string.</value>
		public string Third {
			get {
				return this.thirdFormular;
			}
			set {
				this.thirdFormular = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula for 2/3 .
		/// </summary>
		/// <value>The formula for 2/3 as string.</value>
		public string TwoThird {
			get {
				return this.twoThirdsFormular;
			}
			set {
				this.twoThirdsFormular = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula for add .
		/// </summary>
		/// <value>The formula for add as string.</value>
		public string Add {
			get {
				return this.addFunction;
			}
			set {
				this.addFunction = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula for multiply .
		/// </summary>
		/// <value>The formula for multiply as string.</value>
		public string Multiply {
			get {
				return this.multiplyFunction;
			}
			set {
				this.multiplyFunction = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula for sin.
		/// </summary>
		/// <value>The formula for sin as string.</value>
		public string Sin {
			get {
				return this.sinusFunction;
			}
			set {
				this.sinusFunction = value;
			}
		}

		/// <summary>
		/// Gets or sets the volume threshold.
		/// </summary>
		/// <value>The volume threshold.</value>
		public double VolumeThreshold {
			get {
				return this.volumeThreshold;
			}
			set {
				this.volumeThreshold = value;
			}
		}

		/// <summary>
		/// Copies the settings to a destination instance of <see cref="CyDialogData"/>.
		/// </summary>
		/// <param name="destination">The destination instance of <see cref="CyDialogData"/>.</param>
		/// <exception cref="BaseArgumentNullException">Thrown if destination is null</exception>
		public override void CopyValuesTo(CyDialogData destination) {
			if (object.ReferenceEquals(destination, null)) {
				throw new BaseArgumentNullException("destination");
			}
			if (object.ReferenceEquals(destination, this)) {
				//Check if duplicate instance
				return;
			}

			FormulaCreatorSettings otherSettings = destination as FormulaCreatorSettings;
			if (otherSettings == null) {
				return;
			}

			CopyTo(otherSettings);
		}

		/// <summary>
		/// Loads the default settings for the parent dialog.
		/// </summary>
		/// <remarks>
		/// Use this method to initialize a common instance of <see cref="ICyDialogDefaultsProvider"/>.
		///</remarks>
		/// <param name="eventArgs">The event arguments for the event.</param>
		/// <returns><c>true</c> on success.</returns>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			if (configCategory == null) {
				return false;
			}

			CyConfigOption curOption = configCategory.Options["Half"];
			if (curOption != null && curOption.Value != null) {
				// The cast throws if a stored value is not a string.
				this.halfFormular = (string)curOption.Value;
			}

			curOption = configCategory.Options["Third"];
			if (curOption != null && curOption.Value != null) {
				this.thirdFormular = (string)curOption.Value;
			}

			curOption = configCategory.Options["TwoThird"];
			if (curOption != null && curOption.Value != null) {
				this.twoThirdsFormular = (string)curOption.Value;
			}

			curOption = configCategory.Options["Add"];
			if (curOption != null && curOption.Value != null) {
				this.addFunction = (string)curOption.Value;
			}

			curOption = configCategory.Options["Multiply"];
			if (curOption != null && curOption.Value != null) {
				this.multiplyFunction = (string)curOption.Value;
			}

			curOption = configCategory.Options["Sin"];
			if (curOption != null && curOption.Value != null) {
				this.sinusFunction = (string)curOption.Value;
			}

			// Unlike the string options, the threshold is always reset, either to the stored value
			// or to 1E-6.
			this.volumeThreshold = configCategory.GetValue("VolumeThreshold", DEFAULT_VOLUMETHRESHOLD);
			return true;
		}

		/// <summary>
		/// Stores the default settings for the parent dialog.
		/// </summary>
		/// <remarks>
		/// Use this method to store a common instance of <see cref="ICyDialogDefaultsProvider"/>.
		///</remarks>
		/// <param name="eventArgs">The event arguments for the event.</param>
		/// <returns><c>true</c> on success.</returns>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			if (configCategory == null) {
				return false;
			}

			CyConfigOption curOption = configCategory.Options["Half", true];
			if (curOption != null) {
				curOption.Value = this.halfFormular;
			}

			curOption = configCategory.Options["Third", true];
			if (curOption != null) {
				curOption.Value = this.thirdFormular;
			}

			curOption = configCategory.Options["TwoThird", true];
			if (curOption != null) {
				curOption.Value = this.twoThirdsFormular;
			}

			curOption = configCategory.Options["Add", true];
			if (curOption != null) {
				curOption.Value = this.addFunction;
			}

			curOption = configCategory.Options["Multiply", true];
			if (curOption != null) {
				curOption.Value = this.multiplyFunction;
			}

			curOption = configCategory.Options["Sin", true];
			if (curOption != null) {
				curOption.Value = this.sinusFunction;
			}

			configCategory.SetValue("VolumeThreshold", this.volumeThreshold);
			return configCategory.Configuration.PersistChanges();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CyDialogData"/> class that is a copy of the current instance.
		/// </summary>
		/// <returns>A copy of this instance.</returns>
		public override object Clone() {
			return new FormulaCreatorSettings(this);
		}

		/// <summary>
		/// Gets the serialization data.
		/// </summary>
		/// <exclude/>
		[permissions.SecurityPermission(permissions.SecurityAction.LinkDemand, Flags = permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Half", this.halfFormular);
			info.AddValue("Third", this.thirdFormular);
			info.AddValue("TwoThird", this.twoThirdsFormular);
			info.AddValue("Add", this.addFunction);
			info.AddValue("Multiply", this.multiplyFunction);
			info.AddValue("Sin", this.sinusFunction);
			info.AddValue("VolumeThreshold", this.volumeThreshold);
		}

		/// <summary>
		/// Goes through the public setters and copies every field declared here, so a new setting
		/// must be added here to survive Clone and CopyValuesTo.
		/// </summary>
		private void CopyTo(FormulaCreatorSettings destinationSettings) {
			destinationSettings.Half = this.halfFormular;
			destinationSettings.Third = this.thirdFormular;
			destinationSettings.TwoThird = this.twoThirdsFormular;
			destinationSettings.Add = this.addFunction;
			destinationSettings.Multiply = this.multiplyFunction;
			destinationSettings.Sin = this.sinusFunction;
			destinationSettings.VolumeThreshold = this.volumeThreshold;
		}
	}
}
