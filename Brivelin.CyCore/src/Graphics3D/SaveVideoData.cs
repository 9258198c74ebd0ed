/*
 * Holds the save-video dialog settings, a frame rate and a save path, and moves them between
 * dialog instances, serialization and stored defaults. New instances start at 25 and an empty
 * path, and ReadDefaults uses the same fallbacks for missing config keys. WriteDefaults reports
 * whether persisting the configuration succeeded. Equality compares the frame rate exactly and the
 * path without regard to case.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Graphics3D
	{
	[Serializable]
	public class SaveVideoData : CyDialogData, ICyDialogDefaultsProvider
		{
		private double frameRate;
		private string savePath;

		public SaveVideoData()
			{
			frameRate = 25;
			savePath = String.Empty;
			}

		public SaveVideoData(SaveVideoData source) : base(source)
			{
			if (source == null)
				throw new BaseArgumentNullException("source");
			// This call resolves to the private CopyValuesTo(SaveVideoData) overload, so no type
			// check runs here.
			source.CopyValuesTo(this);
			}

		protected SaveVideoData(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			// The keys must match those written by GetObjectData.
			frameRate = info.GetDouble("frameRate");
			savePath = info.GetString("savePath");
			}

		public double FrameRate
			{
			get { return frameRate; }
			set { frameRate = value; }
			}

		public string SavePath
			{
			get { return savePath; }
			set { savePath = value; }
			}

		public static bool operator ==(SaveVideoData saveData1, SaveVideoData saveData2)
			{
			// The same reference, including two nulls, is equal; a single null is unequal;
			// otherwise Equals decides.
			if (ReferenceEquals(saveData1, saveData2))
				return true;

			if (ReferenceEquals(saveData1, null) || ReferenceEquals(saveData2, null))
				return false;

			return saveData1.Equals(saveData2);
			}

		public static bool operator !=(SaveVideoData saveData1, SaveVideoData saveData2)
			{
			return !(saveData1 == saveData2);
			}

		public override bool Equals(object obj)
			{
			if (obj == null)
				return false;

			var sd = obj as SaveVideoData;
			// Path case is ignored here and in GetHashCode, so two equal instances hash the same.
			return sd != null && (frameRate.Equals(sd.frameRate) && String.Compare(savePath, sd.savePath, true) == 0);
			}

		public override int GetHashCode()
			{
			return frameRate.GetHashCode() ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(savePath);
			}

		public override string DialogTitle
			{
			get { return ResourceHelper.GetString("strFillProperties"); }
			}

		public override void CopyValuesTo(CyDialogData destination)
			{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// Copying onto itself does nothing; a destination that is not a SaveVideoData throws
			// rather than being partly filled.
			if (ReferenceEquals(destination, this))
				return;

			var sd = destination as SaveVideoData;
			if (sd == null)
				throw new BaseArgumentException("Parameter has not type 'SaveVideoData'.", "destination");

			CopyValuesTo(sd);
			}

		public override Type DialogType
			{
			get { return typeof(SaveVideoDialog); }
			}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
			{
			var config = eventArgs.ConfigCategory;
			// Without a config category nothing is loaded, and the current values stay.
			if (config == null)
				return false;

			frameRate = config.GetValue("frameRate", 25.0);
			savePath = config.GetValue("savePath", String.Empty);
			return true;
			}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
			{
			var config = eventArgs.ConfigCategory;
			if (config == null)
				return false;

			config.SetValue("frameRate", frameRate);
			config.SetValue("savePath", savePath);

			// The result depends on whether PersistChanges succeeds, not only on whether the
			// values were set.
			return config.Configuration.PersistChanges();
			}

		public override object Clone()
			{
			return new SaveVideoData(this);
			}

		/// <summary>
		/// Base data is written first, then the two fields under the keys the serialization
		/// constructor reads.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
			base.GetObjectData(info, context);

			info.AddValue("frameRate", frameRate);
			info.AddValue("savePath", savePath);
			}

		/// <summary>
		/// A plain field copy with no checks; both callers supply a non-null destination.
		/// </summary>
		private void CopyValuesTo(SaveVideoData destination)
			{
			destination.frameRate = frameRate;
			destination.savePath = savePath;
			}
		}
	}
