/*
 * Animates the sun and moon lighting of a 3D view over a chosen span of simulated hours. It plays
 * either live on a Windows Forms timer or frame by frame into an AVI file. The constructor binds
 * the tool to the view's 3D map and to that map's sun and moon data. OnActivate loads saved times
 * and lengths from the user options, and OnDeactivate writes them back. OnPlay and OnSaveVideo
 * compute shared step fields that OnTimer and the video loop then use, and each step checks
 * HasValidData before touching the view.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Drawing.AviFile;
using Brivelin.CyMath;


namespace Brivelin.CyCore.Graphics3D
{
	public class ShadowSimTool : Tool
	{
		/// <summary>
		/// Both stay null when the constructor returns early, which is what HasValidData tests.
		/// </summary>
		private readonly ViewMap3D			viewMap = null;
		private readonly SunAndMoonData		sunAndMoonProps = null;
		private DateTime					startTime;
		/// <summary>
		/// Elapsed playback time, advanced by intervalSpan on each step and compared against
		/// lengthSpan.
		/// </summary>
		private TimeSpan					timeSpan;
		/// <summary>
		/// Simulated time added to the sun and moon clock on each step.
		/// </summary>
		private TimeSpan					deltaTimeSpan;
		private TimeSpan					lengthSpan;
		private TimeSpan					intervalSpan;
		private double						simulationLength = 12.0;
		private double						timerLength = 10.0;
		private double						timerInterval = 100.0;
		/// <summary>
		/// Start times recorded by playback, keyed by their short date-time text, so entries are
		/// ordered by that string rather than by date, and a repeated key keeps only its first
		/// time.
		/// </summary>
		private readonly SortedDictionary<string, DateTime>	times = new SortedDictionary<string, DateTime>();
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread, so OnTimer can update the view
		/// directly.
		/// </summary>
		private readonly System.Windows.Forms.Timer		timer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc">The docement to act upon</param>
		public ShadowSimTool(Document doc, IView view, BFoil foil) : base(doc, foil, null, null, ExclusiveMode.Exclusive)
		{
			restrictToWorkingPlane = false;
			flags |= ToolFlags.ProcessingNoMouseEvents;

			// Each early return leaves the tool with no timer handler and no options control, and
			// HasValidData is false.
			if (view == null)
				return;

			viewMap = view.ViewMap as ViewMap3D;
			if (viewMap == null)
				return;

			BView3D	viewFoil = viewMap.ViewFoil as BView3D;
			if (viewFoil != null)
				sunAndMoonProps = viewFoil.SunAndMoonProps;
			if (sunAndMoonProps == null)
				return;

			viewMap.DisplayMode = (DisplayMode)0x06;
			// Sun and moon display is switched on and pushed to the view only when it was off.
			if (!sunAndMoonProps.UseSunAndMoon)
			{
				sunAndMoonProps.UseSunAndMoon = true;
				sunAndMoonProps.ApplyToViewMap(viewMap);
			}

			// The handler is attached once here, so repeated Play calls reuse it.
			timer.Tick += new EventHandler(OnTimer);

			optionsControl = new ShadowSimControl(this);
		}

		public override void SetStatusbarText()
		{
			Application.StatusbarText = ResourceHelper.GetString("strStatusShadowSim");
		}

		public override void OnActivate()
		{
			base.OnActivate();

			// Clearing first makes the list match the stored options instead of growing on every
			// activation.
			times.Clear();

			CyConfigCategory	category = GlobalConfig.UserConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Options, this)];
			if (category != null)
			{
				CyConfigCategory	subCategory = category.Categories["Times"];
				if (subCategory != null)
				{
					foreach (CyConfigOption option in subCategory.Options)
					{
						if (option != null && option.Value != null)
							times.Add(option.ItemName, (DateTime)option.Value);
					}
				}

				// Each value falls back to the current field when the option is absent, so first
				// use gets 12 hours, 10 seconds and 100 ms.
				simulationLength = category.GetValue<double>("simulationLength", simulationLength);
				timerLength = category.GetValue<double>("timerLength", timerLength);
				timerInterval = category.GetValue<double>("timerInterval", timerInterval);

				// The control is refreshed only after the loaded values are in place.
				ShadowSimControl	control = optionsControl as ShadowSimControl;
				if (control != null)
					control.UpdateFromTool();
			}

			if (sunAndMoonProps != null)
				startTime = sunAndMoonProps.Time;
		}

		public override void OnDeactivate(Result result)
		{
			// The timer is stopped first so no tick runs against a deactivated tool.
			timer.Stop();
			base.OnDeactivate(result);

			CyConfigCategory	category = GlobalConfig.UserConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Options, this), true];
			if (category != null)
			{
				CyConfigCategory	subCategory = category.Categories["Times", true];
				if (subCategory != null)
				{
					// Old entries are cleared before rewriting so times removed from the
					// dictionary are not kept in the stored options.
					subCategory.Options.Clear();
					foreach (KeyValuePair<string, DateTime> entry in times)
						subCategory.SetValue(entry.Key, entry.Value);
				}

				category.SetValue("simulationLength", simulationLength);
				category.SetValue("timerLength", timerLength);
				category.SetValue("timerInterval", timerInterval);

				category.Configuration.PersistChanges();
			}
		}

		public bool HasValidData
		{
			get { return viewMap != null && sunAndMoonProps != null; }
		}

		internal double SimulationLength
		{
			get { return simulationLength; }
			set { simulationLength = value; }
		}

		internal double TimerLength
		{
			get { return timerLength; }
			set { timerLength = value; }
		}

		internal double TimerInterval
		{
			get { return timerInterval; }
			set { timerInterval = value; }
		}

		internal SunAndMoonData SunAndMoonProps
		{
			get { return sunAndMoonProps; }
		}

		internal ViewMap3D ViewMap
		{
			get { return viewMap; }
		}

		internal DateTime StartTime
		{
			get { return startTime; }
		}

		internal SortedDictionary<string, DateTime> Times
		{
			get { return times; }
		}

		internal bool IsTimerRunning
		{
			get { return timer.Enabled; }
		}

		private void OnTimer(object sender, EventArgs e)
		{
			try
			{
				// Elapsed time advances before the checks, so the first tick already counts one
				// interval. The progress bar is not updated on the tick where timeSpan reaches
				// lengthSpan.
				timeSpan = timeSpan.Add(intervalSpan);

				ShadowSimControl	control = optionsControl as ShadowSimControl;
				if (control != null && timeSpan < lengthSpan)
					control.UpdateProgress((int)timeSpan.TotalMilliseconds);

				if (!HasValidData)
				{
					OnStop(null, EventArgs.Empty);
					return;
				}

				// Update the Sun And Moon properties
				sunAndMoonProps.Time = sunAndMoonProps.Time.Add(deltaTimeSpan);

				// Update the view
				viewMap.ViewFoil.ApplyDataToObject(sunAndMoonProps, new CyDialogChangeEventArgs(DialogChangeReason.Edited, e));
				viewMap.UpdateView(ViewUpdateReason.InvalidateView, viewMap);

				if (control != null)
					control.UpdateSunAndMoonLabels();

				// With the defaults, the 100th tick brings timeSpan to 10 s and stops playback.
				if (timeSpan >= lengthSpan)
					OnStop(null, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				// The exception is logged and the timer keeps running, so the next tick runs
				// again.
				Logging.Log(this, ex);
			}
		}

		internal void OnPlay(object sender, EventArgs e)
		{
			try
			{
				// With the defaults, 12 hours give 43200 s, and 10 s at 100 ms give 100 ticks, so
				// each tick adds 432 s of simulated time. The int cast drops fractions of a
				// second.
				double	deltaTime = simulationLength * 3600.0;
				double	deltaIntervals = timerLength / (timerInterval / 1000.0);

				timeSpan = new TimeSpan();
				deltaTimeSpan = new TimeSpan(0, 0, 0, (int)(deltaTime / deltaIntervals));
				// timerLength is cut to whole seconds, so 10.7 gives a 10 s length.
				lengthSpan = new TimeSpan(0, 0, 0, (int)(timerLength));
				intervalSpan = new TimeSpan(0, 0, 0, 0, (int)timerInterval);

				ShadowSimControl	control = optionsControl as ShadowSimControl;
				if (control != null)
					control.InitializeProgress((int)(timerLength*1000.0));

				startTime = sunAndMoonProps.Time;
				// The current sun and moon time is recorded once per distinct date-time text.
				if (!times.ContainsKey(sunAndMoonProps.ShortDateTimeString))
					times.Add(sunAndMoonProps.ShortDateTimeString, sunAndMoonProps.Time);

				timer.Interval = (int)timerInterval;
				timer.Enabled = true;
				timer.Start();
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		internal void OnStop(object sender, EventArgs e)
		{
			try
			{
				if (timer.Enabled)
				{
					timer.Stop();
					timer.Enabled = false;
				}

				ShadowSimControl	control = optionsControl as ShadowSimControl;
				if (control != null)
					control.UpdateSunAndMoonLabels();
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		internal void OnSaveVideo(object sender, EventArgs e)
		{
			try
			{
				SaveVideoData  dlgData = new SaveVideoData();
				dlgData.ReadDefaults(new CyDialogDefaultsEventArgs(dlgData));

				if (dlgData.ShowDialog(Application.MDIWindow) != DialogResult.OK)
					return;

				// An existing file at the chosen path is deleted before the new AVI is written
				// there.
				if (File.Exists(dlgData.SavePath))
					File.Delete(dlgData.SavePath);

				double	deltaTime = simulationLength * 3600.0;
				// At 25 fps with the defaults, 250 frames are planned and deltaIntervals is 249,
				// so each step adds (int)(43200/249) = 173 s.
				double	deltaTimeFrames = timerLength * dlgData.FrameRate;
				double	deltaIntervals = deltaTimeFrames - 1;

				timeSpan = new TimeSpan();
				deltaTimeSpan = new TimeSpan(0, 0, 0, (int)(deltaTime / deltaIntervals));
				lengthSpan = new TimeSpan(0, 0, 0, (int)(timerLength));
				// At 25 fps this is 400000 ticks, or 40 ms of elapsed time per frame.
				intervalSpan = new TimeSpan((long)(TimeSpan.TicksPerSecond / (double)dlgData.FrameRate));

				ShadowSimControl	control = optionsControl as ShadowSimControl;
				if (control != null)
					control.InitializeProgress((int)(timerLength*1000.0));

				startTime = sunAndMoonProps.Time;
				if (!times.ContainsKey(sunAndMoonProps.ShortDateTimeString))
					times.Add(sunAndMoonProps.ShortDateTimeString, sunAndMoonProps.Time);

				// A picture of the current view sizes the stream from the view's client area and
				// is passed to AddVideoStream, then released.
				Bitmap		bmp = viewMap.SavePicture(viewMap.Camera, viewMap.ViewForm.ClientRectangle.Width, viewMap.ViewForm.ClientRectangle.Height);
				AviManager	avi = new AviManager(dlgData.SavePath, false);
				VideoStream	strm = avi.AddVideoStream(false, dlgData.FrameRate, bmp);

				bmp.Dispose();

				// The loop runs synchronously on the calling thread. At 25 fps the 250th step
				// brings timeSpan to exactly 10 s, which does not trigger the break because that
				// test is strictly greater.
				for (int i=0; i<(int)deltaTimeFrames; ++i)
				{
					timeSpan = timeSpan.Add(intervalSpan);

					if (control != null && timeSpan < lengthSpan)
						control.UpdateProgress((int)timeSpan.TotalMilliseconds);

					if (!HasValidData)
					{
						OnStop(null, EventArgs.Empty);
						return;
					}

					// Update the Sun And Moon properties
					sunAndMoonProps.Time = sunAndMoonProps.Time.Add(deltaTimeSpan);

					// Update the view
					viewMap.ViewFoil.ApplyDataToObject(sunAndMoonProps, new CyDialogChangeEventArgs(DialogChangeReason.Edited, EventArgs.Empty));
					viewMap.UpdateView(ViewUpdateReason.InvalidateView, viewMap);

					if (control != null)
						control.UpdateSunAndMoonLabels();

					if (timeSpan > lengthSpan)
						break;

					// Each frame is captured after the view has been updated to the new time.
					bmp = viewMap.SavePicture(viewMap.Camera, viewMap.ViewForm.ClientRectangle.Width, viewMap.ViewForm.ClientRectangle.Height);
					strm.AddFrame(bmp);
					bmp.Dispose();
				}

				// Close finishes the file after the last frame.
				avi.Close();
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
	}
}
