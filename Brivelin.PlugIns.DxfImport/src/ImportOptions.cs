using System;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.DxfImport.Controls;

namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// Represents a special <see cref="CyDialogData"/> for the Dxf-Importer.
	/// </summary>
	[Serializable, ClassVersion(10)]
	public class ImportOptions : CyDialogData, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Written into every serialized stream and compared at load; raise it whenever a stored
		/// field is added so older streams can still be told apart.
		/// </summary>
		private const int DataVersion = 10;

		private bool _ignoreColors;
		private double _scaling;
		private bool _swapBlackWhite;

		/// <overloads>Overloaded. Initializes a new instance of the <see cref="ImportOptions"/> class.</overloads>
		/// <summary>
		/// Initializes a new instance of the <see cref="ImportOptions"/> class.
		/// </summary>
		public ImportOptions()
		{
			// Stamps fresh instances with the current version so a later save writes it; the base
			// class keeps the version that is checked on load.
			base.DataVersion = DataVersion; // Set current version
			// Defaults: colours ignored, scale 1.0 (unchanged size), black and white left as they
			// are.
			_ignoreColors = true;

			_scaling = 1.0;
			_swapBlackWhite = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportOptions"/> class.
		/// </summary>
		/// <param name="options">An <see cref="ImportOptions"/> object.</param>
		/// <exception cref="BaseArgumentNullException">The value of parameter <paramref name="options"/> is <see langword="null"/>.</exception>
		public ImportOptions(ImportOptions options)
			: base(options)
		{
			// The base constructor has already run with the argument, so this check only guards
			// the field copy below.
			if(options == null)
				throw new BaseArgumentNullException("options");

			// Just copy values from the source
			options.CopyValuesTo(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportOptions"/> class.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected ImportOptions(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These two keys are read unguarded, so every stream this class loads must contain
			// them.
			_ignoreColors = info.GetBoolean("IgnoreColors");
			_scaling = info.GetDouble("Scaling");

			// Streams older than version 10 have no SwapBlackWhite entry; they keep the default of
			// false.
			_swapBlackWhite = false;
			// A missing or malformed entry is only logged, so a damaged stream still loads with
			// the flag false.
			try
			{
				if(base.DataVersion >= 10)
					_swapBlackWhite = info.GetBoolean("SwapBlackWhite");
			}
			catch(Exception ex)
			{
				Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Debug);
			}
		}

		/// <summary>
		///		If true, ignore line colors of imported file.
		/// </summary>
		public bool IgnoreColors
		{
			get { return _ignoreColors; }
			set { _ignoreColors = value; }
		}

		/// <summary>
		/// Scaling factor.
		/// </summary>
		public double Scaling
		{
			get { return _scaling; }
			set { _scaling = value; }
		}

		/// <summary>
		/// If <see langword="true"/> black and white are swapped.
		/// </summary>
		public bool SwapBlackWhite
		{
			get { return _swapBlackWhite; }
			set { _swapBlackWhite = value; }
		}

		#region CopyValuesTo

		/// <summary>
		/// Copies the field values from this <see cref="ImportOptions"/> object to the field values of another <see cref="ImportOptions"/>
		/// object.
		/// </summary>
		/// <param name="destination">An <see cref="ImportOptions"/> object for the field values to be copied to.</param>
		/// <exception cref="BaseArgumentNullException">The value of parameter <paramref name="destination"/> is <see langword="null"/>.</exception>
		/// <exception cref="BaseArgumentException">The value of parameter <paramref name="destination"/> is not of concrete type <b>ImportOptions</b>.</exception>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if(ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// Copying onto itself changes nothing, so it returns early.
			if(ReferenceEquals(destination, this))
				return;

			ImportOptions sOptions = destination as ImportOptions;
			if(sOptions == null)
				throw new BaseArgumentException("Parameter has not type 'ImportOptions'.", "destination");

			// Resolves to the private typed overload, not back to this override, so there is no
			// recursion.
			CopyValuesTo(sOptions);
		}

		#endregion // CopyValuesTo

		#region ICyDialogDefaultsProvider Members

		/// <see cref="ICyDialogDefaultsProvider.ReadDefaults"/>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;

			// When the category is shared with other settings, the values go into a sub-category
			// keyed by the prefix index so they do not collide.
			if(GlobalConfig.IsEmbeddedCategory(category, this))
				category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);

			// With no category there is nothing to read; the current values stay as they are.
			if(category == null) return false;

			// Options that are missing or null keep their current value, so a partly filled
			// configuration still loads the rest.
			CyConfigOption option = category.Options["IgnoreColors"];
			if(option != null && option.Value != null)
				_ignoreColors = (bool)option.Value;

			option = category.Options["Scaling"];
			if(option != null && option.Value != null)
				_scaling = (double)option.Value;

			option = category.Options["SwapBlackWhite"];
			if(option != null && option.Value != null)
				_swapBlackWhite = (bool)option.Value;

			return true;
		}

		/// <see cref="ICyDialogDefaultsProvider.WriteDefaults"/>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;

			if(GlobalConfig.IsEmbeddedCategory(category, this))
				category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);

			if(category == null) return false;

			// The true argument creates the option when it does not yet exist, so the first write
			// fills an empty configuration.
			CyConfigOption option = category.Options["IgnoreColors", true];
			if(option != null)
				option.Value = _ignoreColors;

			option = category.Options["Scaling", true];
			if(option != null)
				option.Value = _scaling;

			option = category.Options["SwapBlackWhite", true];
			if(option != null)
				option.Value = _swapBlackWhite;

			// The result tells the caller whether the values were saved, not only whether they
			// were set.
			return category.Configuration.PersistChanges();
		}

		#endregion // ICyDialogDefaultsProvider

		#region ICloneable Members

		/// <see cref="ICloneable.Clone"/>
		public override object Clone()
		{
			return new ImportOptions(this);
		}

		#endregion // ICloneable

		#region ISerializable Members

		/// <see cref="ISerializable.GetObjectData"/>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Set the version of this class to any higher number than
			// the class version of your base class or the newest external class version.
			base.DataVersion = DataVersion;

			// DataVersion has to be set before the base writes it, so that loading can tell
			// whether SwapBlackWhite is present.
			base.GetObjectData(info, context);

			info.AddValue("IgnoreColors", _ignoreColors);
			info.AddValue("Scaling", _scaling);
			info.AddValue("SwapBlackWhite", _swapBlackWhite);
		}

		#endregion // ISerializable
		#region Helper Methods

		#region CopyValuesTo

		/// <summary>
		/// Field copy shared by the copy constructor and the public CopyValuesTo; it runs no
		/// checks.
		/// </summary>
		private void CopyValuesTo(ImportOptions destination)
		{
			destination._ignoreColors = _ignoreColors;
			destination._scaling = _scaling;
			destination._swapBlackWhite = _swapBlackWhite;
		}

		#endregion // CopyValuesTo

		#endregion // Helper Methods
	}
}
