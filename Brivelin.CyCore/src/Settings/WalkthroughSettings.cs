/*
 * Holds the walkthrough navigation settings and moves them between binary serialization, a
 * configuration category of defaults, a dialog page and other instances of this class. The three
 * stores use the same ten entry names, and each read falls back to the matching Default constant.
 * Serialized data carries a data version. The four key codes are read back only from version 10 or
 * later, and writing stamps the current version first. CopyFields is the one place that copies all
 * ten values between instances, and both cloning and dialog copying go through it.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.CyCore.Settings {
	/// <summary>
	/// The class version and CurrentDataVersion are both 10, and the deserializing constructor
	/// compares DataVersion against 10 to decide whether key-code entries exist in the stream.
	/// </summary>
	[Serializable, ClassVersion(10)]
	public class WalkthroughSettings : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider {
		#region Fields



		/// <summary>
		/// Stamped into DataVersion by the default constructor and by GetObjectData. Data stored
		/// with a lower version has no key-code entries and gets the default keys.
		/// </summary>
		private const int CurrentDataVersion = 10;
		private const double DefaultMovementSpeed = 2.5; // [m/s]
		private const double DefaultRotationSpeed = 0.75; // [rad/s]
		private const double DefaultShiftSpeedupFactor = 3.0; // [1]
		private const double DefaultRotationSensitivity = 1.0; // [decimal]
		private const double DefaultElevationPerPixel = 0.1; // [m],[Pixel]
		private const double DefaultInitialEyeHeight = 1.7; // [m]
		/// <summary>
		/// Key codes are stored as plain integers in the numbering named in these comments. No
		/// range check is made on them here, in the setters or when reading defaults.
		/// </summary>
		private const Int32 DefaultMoveLeftKey = 203; // DirectInput key code
		private const Int32 DefaultMoveRightKey = 205; // DirectInput key code
		private const Int32 DefaultMoveForwardKey = 200; // DirectInput key code
		private const Int32 DefaultMoveBackKey = 208; // DirectInput key code

		// runtime
		private double mMovementSpeed;
		private double mRotationSpeed;
		private double mShiftSpeedupFactor;
		private double mRotationSensitivity;
		private double mElevationPerPixel;
		private double mInitialEyeHeight;
		private Int32 mMoveLeftKey;
		private Int32 mMoveRightKey;
		private Int32 mMoveForwardKey;
		private Int32 mMoveBackKey;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts every walkthrough value at its Default constant, so a fresh instance matches what
		/// the fallbacks produce when nothing is stored.
		/// </summary>
		public WalkthroughSettings()
			: base(typeof(BView3D), 0) {
			// Set before any write, so a new instance serializes as the current version.
			base.DataVersion = WalkthroughSettings.CurrentDataVersion;
			mMovementSpeed = WalkthroughSettings.DefaultMovementSpeed;
			mRotationSpeed = WalkthroughSettings.DefaultRotationSpeed;
			mShiftSpeedupFactor = WalkthroughSettings.DefaultShiftSpeedupFactor;
			mRotationSensitivity = WalkthroughSettings.DefaultRotationSensitivity;
			mElevationPerPixel = WalkthroughSettings.DefaultElevationPerPixel;
			mInitialEyeHeight = WalkthroughSettings.DefaultInitialEyeHeight;
			mMoveLeftKey = WalkthroughSettings.DefaultMoveLeftKey;
			mMoveRightKey = WalkthroughSettings.DefaultMoveRightKey;
			mMoveForwardKey = WalkthroughSettings.DefaultMoveForwardKey;
			mMoveBackKey = WalkthroughSettings.DefaultMoveBackKey;
		}

		/// <summary>
		/// Used by Clone: the base constructor handles its own state, then CopyFields writes the
		/// ten walkthrough values from source into this new instance.
		/// </summary>
		public WalkthroughSettings(WalkthroughSettings source)
			: base(source) {
			source.CopyFields(this);
		}

		/// <summary>
		/// The version check below relies on DataVersion as the base constructor left it after
		/// reading the stream.
		/// </summary>
		protected WalkthroughSettings(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Each read passes the matching Default constant as the fallback, so a stream lacking
			// an entry still yields a usable value.
			this.mMovementSpeed = Util.Deserialize(info, "movementSpeed", WalkthroughSettings.DefaultMovementSpeed);
			this.mRotationSpeed = Util.Deserialize(info, "rotationSpeed", WalkthroughSettings.DefaultRotationSpeed);
			this.mShiftSpeedupFactor = Util.Deserialize(info, "shiftSpeedupFactor", WalkthroughSettings.DefaultShiftSpeedupFactor);
			this.mRotationSensitivity = Util.Deserialize(info, "rotationSensitivity", WalkthroughSettings.DefaultRotationSensitivity);
			this.mElevationPerPixel = Util.Deserialize(info, "elevationPerPixel", WalkthroughSettings.DefaultElevationPerPixel);
			this.mInitialEyeHeight = Util.Deserialize(info, "initialEyeHeight", WalkthroughSettings.DefaultInitialEyeHeight);

			try {
				// Data written before version 10 has no key entries, so the keys take their
				// defaults instead of being read. For example, a stream stamped 9 gives 203, 205,
				// 200 and 208.
				if (base.DataVersion >= 10) {
					this.mMoveLeftKey = Util.Deserialize(info, "moveLeftKey", WalkthroughSettings.DefaultMoveLeftKey);
					this.mMoveRightKey = Util.Deserialize(info, "moveRightKey", WalkthroughSettings.DefaultMoveRightKey);
					this.mMoveForwardKey = Util.Deserialize(info, "moveForwardKey", WalkthroughSettings.DefaultMoveForwardKey);
					this.mMoveBackKey = Util.Deserialize(info, "moveBackKey", WalkthroughSettings.DefaultMoveBackKey);
				}
				else {
					this.mMoveLeftKey = WalkthroughSettings.DefaultMoveLeftKey;
					this.mMoveRightKey = WalkthroughSettings.DefaultMoveRightKey;
					this.mMoveForwardKey = WalkthroughSettings.DefaultMoveForwardKey;
					this.mMoveBackKey = WalkthroughSettings.DefaultMoveBackKey;
				}
			}
			catch (Exception e) {
				// An exception while reading the keys is logged and not rethrown, so
				// deserialization still completes, and the six values read above the try block are
				// kept.
				Logging.Log(this, e);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets and sets the movement speed (in m/s).
		/// </summary>
		public double MovementSpeed {
			get { return this.mMovementSpeed; }
			set { this.mMovementSpeed = value; }
		}

		/// <summary>
		/// Gets and sets the rotation speed (in rad/s).
		/// </summary>
		public double RotationSpeed {
			get { return this.mRotationSpeed; }
			set { this.mRotationSpeed = value; }
		}

		/// <summary>
		/// Gets and sets the factor by which movement speed is increased when holding the shift key.
		/// </summary>
		public double ShiftSpeedupFactor {
			get { return this.mShiftSpeedupFactor; }
			set { this.mShiftSpeedupFactor = value; }
		}

		/// <summary>
		/// Gets and sets the rotation sensitivity.
		/// </summary>
		public double RotationSensitivity {
			get { return this.mRotationSensitivity; }
			set { this.mRotationSensitivity = value; }
		}

		/// <summary>
		/// Gets and sets the targeting elevation per mouse pixel (in m/Pixel).
		/// </summary>
		public double ElevationPerPixel {
			get { return this.mElevationPerPixel; }
			set { this.mElevationPerPixel = value; }
		}

		/// <summary>
		/// Gets and sets the initial eye point height (in m).
		/// </summary>
		public double InitialEyeHeight {
			get { return this.mInitialEyeHeight; }
			set { this.mInitialEyeHeight = value; }
		}

		/// <summary>
		/// Gets and sets the key that's used to move left.
		/// </summary>
		public Int32 MoveLeftKey {
			get { return this.mMoveLeftKey; }
			set { this.mMoveLeftKey = value; }
		}

		/// <summary>
		/// Gets and sets the key that's used to move right.
		/// </summary>
		public Int32 MoveRightKey {
			get { return this.mMoveRightKey; }
			set { this.mMoveRightKey = value; }
		}

		/// <summary>
		/// Gets and sets the key that's used to move forward.
		/// </summary>
		public Int32 MoveForwardKey {
			get { return this.mMoveForwardKey; }
			set { this.mMoveForwardKey = value; }
		}

		/// <summary>
		/// Gets and sets the key that's used to move backwards.
		/// </summary>
		public Int32 MoveBackKey {
			get { return this.mMoveBackKey; }
			set { this.mMoveBackKey = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Null throws BaseArgumentNullException. Copying to itself, or to an object that is not
		/// WalkthroughSettings, returns without doing anything. Only the ten walkthrough fields are
		/// copied by this method.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination) {
			if (Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (Object.ReferenceEquals(destination, this))
				return;
			WalkthroughSettings wts = destination as WalkthroughSettings;
			if (wts == null)
				return;

			this.CopyFields(wts);
		}

		/// <summary>
		/// Adds one settings page bound to this instance, under the parent page node when one is
		/// given, else at the top level of the page container. Returns false only when args is
		/// null.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args) {
			if (args == null)
				return false;

			// create page
			var page = new WalkthroughSettingsPage();
			page.SetDataReference(this);
			// Only the list image is loaded. The tree image is set to null on the next line.
			page.ListImage = ResourceHelper.LoadBitmap("imgWalkthroughSettingsPage");
			page.TreeImage = null;

			// add
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);
			return true;
		}

		/// <summary>
		/// Loads all ten values from the category, each falling back to its Default constant.
		/// Returns false and changes nothing when the event args carry no category.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			var cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;

			this.mMovementSpeed = cat.GetValue("movementSpeed", WalkthroughSettings.DefaultMovementSpeed);
			this.mRotationSpeed = cat.GetValue("rotationSpeed", WalkthroughSettings.DefaultRotationSpeed);
			this.mShiftSpeedupFactor = cat.GetValue("shiftSpeedupFactor", WalkthroughSettings.DefaultShiftSpeedupFactor);
			this.mRotationSensitivity = cat.GetValue("rotationSensitivity", WalkthroughSettings.DefaultRotationSensitivity);
			this.mElevationPerPixel = cat.GetValue("elevationPerPixel", WalkthroughSettings.DefaultElevationPerPixel);
			this.mInitialEyeHeight = cat.GetValue("initialEyeHeight", WalkthroughSettings.DefaultInitialEyeHeight);
			this.mMoveLeftKey = cat.GetValue("moveLeftKey", WalkthroughSettings.DefaultMoveLeftKey);
			this.mMoveRightKey = cat.GetValue("moveRightKey", WalkthroughSettings.DefaultMoveRightKey);
			this.mMoveForwardKey = cat.GetValue("moveForwardKey", WalkthroughSettings.DefaultMoveForwardKey);
			this.mMoveBackKey = cat.GetValue("moveBackKey", WalkthroughSettings.DefaultMoveBackKey);

			return true;
		}

		/// <summary>
		/// Writes all ten values under the names ReadDefaults reads. Returns false without writing
		/// when there is no category; otherwise the result is whether the configuration persisted
		/// the changes.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			var cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;

			cat.SetValue("movementSpeed", this.mMovementSpeed);
			cat.SetValue("rotationSpeed", this.mRotationSpeed);
			cat.SetValue("shiftSpeedupFactor", this.mShiftSpeedupFactor);
			cat.SetValue("rotationSensitivity", this.mRotationSensitivity);
			cat.SetValue("elevationPerPixel", this.mElevationPerPixel);
			cat.SetValue("initialEyeHeight", this.mInitialEyeHeight);
			cat.SetValue("moveLeftKey", this.mMoveLeftKey);
			cat.SetValue("moveRightKey", this.mMoveRightKey);
			cat.SetValue("moveForwardKey", this.mMoveForwardKey);
			cat.SetValue("moveBackKey", this.mMoveBackKey);

			return cat.Configuration.PersistChanges();
		}

		/// <summary>
		/// Goes through the copy constructor, so the copy holds the same ten values plus whatever
		/// the base constructor copies.
		/// </summary>
		public override object Clone() {
			return new WalkthroughSettings(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Stamping the current version before the base writes its data makes the saved version
			// 10, so on load the key codes are read back rather than replaced by defaults.
			base.DataVersion = WalkthroughSettings.CurrentDataVersion;
			base.GetObjectData(info, context);
			// Entry names must match those in the deserializing constructor, or the values fall
			// back to defaults on load.
			info.AddValue("movementSpeed", this.mMovementSpeed);
			info.AddValue("rotationSpeed", this.mRotationSpeed);
			info.AddValue("shiftSpeedupFactor", this.mShiftSpeedupFactor);
			info.AddValue("rotationSensitivity", this.mRotationSensitivity);
			info.AddValue("elevationPerPixel", this.mElevationPerPixel);
			info.AddValue("initialEyeHeight", this.mInitialEyeHeight);
			info.AddValue("moveLeftKey", this.mMoveLeftKey);
			info.AddValue("moveRightKey", this.mMoveRightKey);
			info.AddValue("moveForwardKey", this.mMoveForwardKey);
			info.AddValue("moveBackKey", this.mMoveBackKey);
		}

		/// <summary>
		/// The single place where instances exchange walkthrough values. A new field needs adding
		/// here as well as to serialization, deserialization, ReadDefaults and WriteDefaults.
		/// </summary>
		private void CopyFields(WalkthroughSettings destination) {
			destination.mMovementSpeed = this.mMovementSpeed;
			destination.mRotationSpeed = this.mRotationSpeed;
			destination.mShiftSpeedupFactor = this.mShiftSpeedupFactor;
			destination.mRotationSensitivity = this.mRotationSensitivity;
			destination.mElevationPerPixel = this.mElevationPerPixel;
			destination.mInitialEyeHeight = this.mInitialEyeHeight;
			destination.mMoveLeftKey = this.mMoveLeftKey;
			destination.mMoveRightKey = this.mMoveRightKey;
			destination.mMoveForwardKey = this.mMoveForwardKey;
			destination.mMoveBackKey = this.mMoveBackKey;
		}

		#endregion
	}
}
