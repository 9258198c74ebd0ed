using System.Collections.Generic;
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Settings
{
	#region VisuSettings class
	/// <summary>
	/// This class implements the CyDialogObject to create to holds all data needed from the 3D preview settings
	/// IMPORTANT: it can only be initialized after the first frame has been rendered - otherwise it will be initialized 
	/// with default values.
	/// </summary>
	public class VisuSettings : CyDialogObject
	{
		// class members
		private readonly int			viewSettingsIndex;
		/// <summary>
		/// Each index records the position returned by dataObjects.Add; the accessors below rely on
		/// it.
		/// </summary>
		private readonly int			snap3dSettingsIndex;
		private readonly int			sunAndMoonIndex;
		private readonly int			raytraceSettingsIndex;
		private readonly int			walkthroughSettingsIndex;

		/// <summary>
		/// The class constructor.
		/// </summary>
		public VisuSettings()
		{
			// create all data containers
			ViewSettings viewSettings = new ViewSettings();
			Snap3dSettings snap3dSettings = new Snap3dSettings();
			Graphics3D.SunAndMoonData sunAndMoonData = new Graphics3D.SunAndMoonData();
			RaytraceSettings raytraceSettings = new RaytraceSettings();
			WalkthroughSettings walkthroughSettings = new WalkthroughSettings();
			// store the container in the settings object
			viewSettingsIndex = dataObjects.Add(viewSettings);
			snap3dSettingsIndex = dataObjects.Add(snap3dSettings);
			sunAndMoonIndex = dataObjects.Add(sunAndMoonData);
			raytraceSettingsIndex = dataObjects.Add(raytraceSettings);
			walkthroughSettingsIndex = dataObjects.Add(walkthroughSettings);
		}

		/// <summary>
		/// The class constructor - with actual values from a preview control.
		/// </summary>
		/// <param name="previewControl">the preview control used for the initial values</param>
		public VisuSettings(Preview.BrivelinPreview previewControl)
			: this()
		{
			// Only view and snap settings are taken from the preview; sun and moon, raytrace and
			// walkthrough keep their constructed values.
			View.RetrieveFromPreview(previewControl);
			Snap3d.RetrieveFromPreview(previewControl);
		}


		/// <summary>
		/// The readonly access fo the general view settings.
		/// </summary>
		public ViewSettings View { get { return dataObjects[viewSettingsIndex] as ViewSettings; } }

		/// <summary>
		/// The readonly access fo the 3D view settings.
		/// </summary>
		public Snap3dSettings Snap3d { get { return dataObjects[snap3dSettingsIndex] as Snap3dSettings; } }

		/// <summary>
		/// The readonly access to the sun and moon settings.
		/// </summary>
		public Graphics3D.SunAndMoonData SunAndMoon { get { return dataObjects[sunAndMoonIndex] as Graphics3D.SunAndMoonData; } }

		/// <summary>
		/// The readonly access to the raytrace settings.
		/// </summary>
		public RaytraceSettings Raytrace { get { return dataObjects[raytraceSettingsIndex] as RaytraceSettings; } }

		/// <summary>
		/// The readonly access to the walkthrough settings.
		/// </summary>
		public WalkthroughSettings Walkthrough { get { return dataObjects[walkthroughSettingsIndex] as WalkthroughSettings; } }

		/// <summary>
		/// Applies the view and snap settings to the preview control.
		/// </summary>
		public void ApplyToPreview(Preview.BrivelinPreview previewControl)
		{
			// Same two settings as RetrieveFromPreview; the other three are never pushed to the
			// preview here.
			View.ApplyToPreview(previewControl);
			Snap3d.ApplyToPreview(previewControl);
		}

		/// <summary>
		/// Retrieves the view and snap settings from the preview control.
		/// </summary>
		public void RetrieveFromPreview(Preview.BrivelinPreview previewControl)
		{
			View.RetrieveFromPreview(previewControl);
			Snap3d.RetrieveFromPreview(previewControl);
		}

		/// <summary>
		/// Reads the default values of all settings.
		/// </summary>
		public void ReadDefaults()
		{
			// view settings
			if (View.ReadDefaults(new CyDialogDefaultsEventArgs(View, false)) == false)
				View.ReadDefaults(new CyDialogDefaultsEventArgs(View));
			// snap 3d settings
			if (Snap3d.ReadDefaults(new CyDialogDefaultsEventArgs(Snap3d, false)) == false)
				Snap3d.ReadDefaults(new CyDialogDefaultsEventArgs(Snap3d));
			// sun and moon settings
			if (SunAndMoon.ReadDefaults(new CyDialogDefaultsEventArgs(SunAndMoon, false)) == false)
				SunAndMoon.ReadDefaults(new CyDialogDefaultsEventArgs(SunAndMoon));
			// raytrace settings
			if (Raytrace.ReadDefaults(new CyDialogDefaultsEventArgs(Raytrace, false)) == false)
				Raytrace.ReadDefaults(new CyDialogDefaultsEventArgs(Raytrace));
			// walkthrough settings
			if (Walkthrough.ReadDefaults(new CyDialogDefaultsEventArgs(Walkthrough, false)) == false)
				Walkthrough.ReadDefaults(new CyDialogDefaultsEventArgs(Walkthrough));
		}

		/// <summary>
		/// Settings confirmed in the dialog are written where ReadDefaults reads them at the next start.
		/// </summary>
		public override bool ApplyDataToObject(System.Collections.IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs)
		{
			if (!base.ApplyDataToObject(modifiedDataObjects, eventArgs))
				return false;
			AppSettings.WriteDefaults(dataObjects);
			return true;
		}

		/// <summary>
		/// Dialog event overwrite to setup the dlg title.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public override System.Collections.IList PreparePageDialog(CyDialogPageArgs args)
		{
			args.PageDialog.Text = ResourceHelper.GetString("strVisuSettingsDialogTitle");
			// Automatic handling lets the page framework drive data and defaults events for all
			// five containers.
			args.PageDialog.DataEventHandling = PageEventHandlingType.Automatic;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Automatic;
			return base.PreparePageDialog(args);
		}
	}
	#endregion
}
