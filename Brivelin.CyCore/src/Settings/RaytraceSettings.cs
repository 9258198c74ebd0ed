using System;
using System.Runtime.Serialization;
using System.Threading;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyUtil = Brivelin.PrilaZo;
using Util = Brivelin.PrilaZo.Serialization.Util;

namespace Brivelin.CyCore.Settings
{
	/// <summary>
	/// Encapsulates the View3D's settings used to determine how a CyVisu.Public.IRenderer object is to be determined.
	/// </summary>
	[Serializable()]
	public class RaytraceSettings : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Every field below is handled in five places: the constructor defaults, the serialization
		/// pair, the config read and write, CopyFieldsTo, and ApplyToRenderer. A new field needs
		/// all of them.
		/// </summary>
		private AntialiasMode		aaMode;
		private bool				ambientOcclusion;
		private double				ambientOcclusionIntensity;
		private bool				ambientOcclusionShadowing;
		private double				ambientOcclusionDistance;
		private int					ambientOcclusionSamples;
		private bool				environmentLighting;
		private double				environmentLightingIntensity;
		private int					environmentLightingSamples;
		private bool				environmentLightingShadows;
		private ThreadPriority		priority;
		private bool				panorama;
		private bool				overrideShadowSettings;
		private int					shadowSamples;
		private bool				smoothShadows;

		/// <summary>
		/// Initializes a new instance of the RaytraceSettings class in its default configuration.
		/// </summary>
		public RaytraceSettings() : base(typeof(BView3D), 0)
		{
			aaMode = AntialiasMode.Low;
			ambientOcclusion = false;
			ambientOcclusionIntensity = 0.75;
			ambientOcclusionShadowing = false;
			// A very large distance means ambient occlusion rays are in effect unbounded. The
			// remarks note that a higher value lengthens the shot.
			ambientOcclusionDistance = 1e+30;
			ambientOcclusionSamples = 10;
			environmentLighting = false;
			environmentLightingIntensity = 1;
			environmentLightingSamples = 20;
			environmentLightingShadows = true;
			priority = ThreadPriority.Normal;
			panorama = false;
			overrideShadowSettings = false;
			// The shadow sample count only reaches the renderer when overrideShadowSettings is
			// true. See ApplyToRenderer.
			shadowSamples = 25;
			smoothShadows = false;
		}

		/// <summary>
		/// Initializes a new instance of the RaytraceSettings class as copy of the specified RaytraceSettings object.
		/// </summary>
		/// <param name="source">The RaytraceSettings object to copy.</param>
		public RaytraceSettings(RaytraceSettings source) : base(source)
		{
			// The base copy runs first through base(source), then every field of this class is
			// copied. A field added here must also go into CopyFieldsTo, or clones and copies keep
			// its default.
			source.CopyFieldsTo(this);
		}
		
		/// <summary>
		/// Initializes a new instance of the RaytraceSettings class from serialization data.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected RaytraceSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Each field is read with a fallback, so data written before a field existed still
			// deserializes and takes that default.
			aaMode = Util.Deserialize<AntialiasMode>(info, "aaMode", AntialiasMode.Low);
			ambientOcclusion = Util.Deserialize<bool>(info, "ambientOcclusion", false);
			ambientOcclusionIntensity = Util.Deserialize<double>(info, "ambientOcclusionIntensity", 0.75);
			ambientOcclusionShadowing = Util.Deserialize<bool>(info, "ambientOcclusionShadowing", false);
			ambientOcclusionDistance = Util.Deserialize<double>(info, "ambientOcclusionDistance", 1e+30);
			ambientOcclusionSamples = Util.Deserialize<int>(info, "ambientOcclusionSamples", 10);
			environmentLighting = Util.Deserialize<bool>(info, "environmentLighting", false);
			// The fallback intensity when the key is missing is 1, as in the constructor and
			// ReadDefaults. Data serialized without this key therefore loads with the same
			// brightness as a new instance.
			environmentLightingIntensity = Util.Deserialize<double>(info, "environmentLightingIntensity", 1);
			environmentLightingSamples = Util.Deserialize<int>(info, "environmentLightingSamples", 20);
			environmentLightingShadows = Util.Deserialize<bool>(info, "environmentLightingShadows", true);
			priority = Util.Deserialize<ThreadPriority>(info, "priority", ThreadPriority.Normal);
			panorama = Util.Deserialize<bool>(info, "panorama", false);
			overrideShadowSettings = Util.Deserialize<bool>(info, "overrideShadowSettings", false);
			shadowSamples = Util.Deserialize<int>(info, "shadowSamples", 25);
			smoothShadows = Util.Deserialize<bool>(info, "smoothShadows", false);
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not to use anti-aliasing for the shot.
		/// </summary>
		public AntialiasMode AAMode
		{
			get { return aaMode; }
			set { aaMode = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not to use ambient occlusion for the shot.
		/// </summary>
		public bool AmbientOcclusion
		{
			get { return ambientOcclusion; }
			set { ambientOcclusion = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines how intense ambient occlusion shadows are to appear.
		/// </summary>
		public double AmbientOcclusionIntensity
		{
			get { return ambientOcclusionIntensity; }
			set { ambientOcclusionIntensity = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not geometry should be used to cast shadows on themselves in the shot.
		/// </summary>
		public bool AmbientOcclusionShadowing
		{
			get { return ambientOcclusionShadowing; }
			set { ambientOcclusionShadowing = value; }
		}

		/// <summary>
		/// Gets or sets the maximum distance to cast ambient occlusion rays.
		/// </summary>
		/// <remarks>A higher value will make the shot take longer to complete.</remarks>
		public double AmbientOcclusionDistance
		{
			get { return ambientOcclusionDistance; }
			set { ambientOcclusionDistance = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines the number of ambient occlusion samples to use for each pixel.
		/// </summary>
		/// <remarks>A higher value makes for a smoother transition in shadows, but will flatten contrast.</remarks>
		public int AmbientOcclusionSamples
		{
			get { return ambientOcclusionSamples; }
			set { ambientOcclusionSamples = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not a ‘noon sky sphere’ will be used to provide
		/// light for the shot.
		/// </summary>
		public bool EnvironmentLighting
		{
			get { return environmentLighting; }
			set { environmentLighting = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines how bright the shot will be if environment lighting is enabled.
		/// </summary>
		public double EnvironmentLightingIntensity
		{
			get { return environmentLightingIntensity; }
			set { environmentLightingIntensity = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines the smoothness of the environment lighting.
		/// </summary>
		public int EnvironmentLightingSamples
		{
			get { return environmentLightingSamples; }
			set { environmentLightingSamples = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not to calculate shadows it the environment lighting is enabled.
		/// </summary>
		public bool EnvironmentLightingShadows
		{
			get { return environmentLightingShadows; }
			set { environmentLightingShadows = value; }
		}

		/// <summary>
		/// Gets or sets the scheduling priority of the rendering thread.
		/// </summary>
		public ThreadPriority Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not a panoramic image should be captured.
		/// </summary>
		public bool Panorama
		{
			get { return panorama; }
			set { panorama = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not the <see cref="ShadowSamples"/> property is set.
		/// </summary>
		public bool OverrideShadowSettings
		{
			get { return overrideShadowSettings; }
			set { overrideShadowSettings = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the shadow sample count to use.
		/// </summary>
		public int ShadowSamples
		{
			get { return shadowSamples; }
			set { shadowSamples = value; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether or not blurry shadows will be used.
		/// </summary>
		public bool SmoothShadows
		{
			get { return smoothShadows; }
			set { smoothShadows = value; }
		}

		/// <summary>
		/// Applies these settings to an IRenderer object.
		/// </summary>
		public void ApplyToRenderer(IRendererImage renderer)
		{
			renderer.AAMode = aaMode;
			renderer.AmbientOcclusion = ambientOcclusion;
			renderer.AmbientOcclusionIntensity = ambientOcclusionIntensity;
			renderer.AmbientOcclusionSamples = ambientOcclusionSamples;
			renderer.AmbientOcclusionShadowing = ambientOcclusionShadowing;
			renderer.AmbientOcclusionDistance = ambientOcclusionDistance;
			renderer.EnvironmentLighting = environmentLighting;
			renderer.EnvironmentLightingIntensity = environmentLightingIntensity;
			renderer.EnvironmentLightingSamples = environmentLightingSamples;
			renderer.EnvironmentLightingShadows = environmentLightingShadows;
			renderer.Priority = priority;
			renderer.Panorama = panorama;
			renderer.SmoothShadows = smoothShadows;
			// Without the override, -1 is passed as the shadow sample count, so shadowSamples is
			// kept but not applied. For example, override off with shadowSamples 25 gives -1, and
			// override on gives 25.
			renderer.ShadowSampleCount = overrideShadowSettings ? shadowSamples : -1;
		}

		/// <summary>
		/// Copies all values from this <see cref="RaytraceSettings"/> instance to a destination instance.
		/// </summary>
		/// <param name="destination">The destination to copy all values to.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			// A null destination is an error here, unlike AddDialogPages, which returns false for
			// null args.
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// Copying onto itself is a no-op, so the field copy never reads and writes the same
			// instance.
			if (ReferenceEquals(destination, this))
				return;

			// A destination of another CyDialogData type is silently ignored rather than rejected,
			// and the method returns without copying.
			RaytraceSettings settings = destination as RaytraceSettings;
			if (ReferenceEquals(settings, null))
				return;

			CopyFieldsTo(settings);
		}

		/// <summary>
		/// Adds a dialog page to the dialog page args provided.  
		/// Adds a raytace settings page to be used by any editor supporting a <see cref="ICyDialogPageProvider"/> instance.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// validate argument
			if (ReferenceEquals(args, null))
				return false;

			// create dialog page for editing rendering environment settings
			RaytraceSettingsPage raytraceSettingsPage = new RaytraceSettingsPage();
			// The page edits this instance by reference, so changes made in the dialog land
			// directly in these settings.
			raytraceSettingsPage.SetDataReference(this);
			raytraceSettingsPage.ListImage = ResourceHelper.LoadBitmap("imgRaytraceSettingsPage");
			raytraceSettingsPage.TreeImage = null;
			// With no parent node the page goes to the top level of the page container, which must
			// then be non-null.
			if (!ReferenceEquals(args.ParentPageNode, null))
				args.ParentPageNode.PageNodes.Add(raytraceSettingsPage);
			else
				args.PageContainer.PageNodes.Add(raytraceSettingsPage);

			// success
			return true;
		}

		/// <summary>
		/// Reads this instance's from the config category of the args provided.
		/// </summary>
		/// <param name="eventArgs">The <see cref="CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			#region Read Routine

			// validate
			CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			// A missing category reports failure and leaves every field unchanged. No field is
			// read until the category is known.
			if (ReferenceEquals(category, null))
				return false;

			// read new value
			aaMode = category.GetValue<AntialiasMode>("aaMode", AntialiasMode.Low);
			ambientOcclusion = category.GetValue<bool>("ambientOcclusion", false);
			ambientOcclusionIntensity = category.GetValue<double>("ambientOcclusionIntensity", 0.75);
			ambientOcclusionSamples = category.GetValue<int>("ambientOcclusionSamples", 10);
			ambientOcclusionShadowing = category.GetValue<bool>("ambientOcclusionShadowing", false);
			ambientOcclusionDistance = category.GetValue<double>("ambientOcclusionDistance", 1e+30);
			environmentLighting = category.GetValue<bool>("environmentLighting", false);
			environmentLightingIntensity = category.GetValue<double>("environmentLightingIntensity", 1);
			environmentLightingSamples = category.GetValue<int>("environmentLightingSamples", 20);
			environmentLightingShadows = category.GetValue<bool>("environmentLightingShadows", true);
			priority = category.GetValue<ThreadPriority>("priority", ThreadPriority.Normal);
			panorama = category.GetValue<bool>("panorama", false);
			overrideShadowSettings = category.GetValue<bool>("overrideShadowSettings", false);
			shadowSamples = category.GetValue<int>("shadowSamples", 25);
			smoothShadows = category.GetValue<bool>("smoothShadows", false);

			#endregion

			// success
			return true;
		}

		/// <summary>
		/// Writes this instance's values to the config category of the args provided.
		/// </summary>
		/// <param name="eventArgs">The <see cref="CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			#region Write Routine

			// validate
			CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			// A missing category reports failure before anything is written, so nothing is
			// persisted.
			if (ReferenceEquals(category, null))
				return false;

			// write new value
			category.SetValue("aaMode", aaMode);
			category.SetValue("ambientOcclusion", ambientOcclusion);
			category.SetValue("ambientOcclusionIntensity", ambientOcclusionIntensity);
			category.SetValue("ambientOcclusionShadowing", ambientOcclusionShadowing);
			category.SetValue("ambientOcclusionDistance", ambientOcclusionDistance);
			category.SetValue("ambientOcclusionSamples", ambientOcclusionSamples);
			category.SetValue("environmentLighting", environmentLighting);
			category.SetValue("environmentLightingIntensity", environmentLightingIntensity);
			category.SetValue("environmentLightingSamples", environmentLightingSamples);
			category.SetValue("environmentLightingShadows", environmentLightingShadows);
			category.SetValue("priority", priority);
			category.SetValue("panorama", panorama);
			category.SetValue("overrideShadowSettings", overrideShadowSettings);
			category.SetValue("shadowSamples", shadowSamples);
			category.SetValue("smoothShadows", smoothShadows);

			// commit changes to disk
			return category.Configuration.PersistChanges();

			#endregion
		}

		/// <summary>
		/// Clones this RaytraceSettings instance.
		/// </summary>
		/// <returns>>A deep-copy clone of this instance.</returns>
		public override object Clone()
		{
			// The copy constructor copies the base part and all fields, so the clone shares no
			// mutable state held in these value-type fields.
			return new RaytraceSettings(this);
		}

		/// <summary>
		/// Populates a SerializationInfo instance with the data needed to serialize the RaytraceSettings instance.
		/// </summary>
		/// <param name="info">The SerializationInfo that will contain the serialized data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data is added first so the base deserialization constructor finds its own
			// entries.
			base.GetObjectData(info, context);

			// The names used here are the keys the deserialization constructor reads. Renaming one
			// makes older data fall back to its default value on load.
			info.AddValue("aaMode", aaMode);
			info.AddValue("ambientOcclusion", ambientOcclusion);
			info.AddValue("ambientOcclusionIntensity", ambientOcclusionIntensity);
			info.AddValue("ambientOcclusionShadowing", ambientOcclusionShadowing);
			info.AddValue("ambientOcclusionDistance", ambientOcclusionDistance);
			info.AddValue("ambientOcclusionSamples", ambientOcclusionSamples);
			info.AddValue("environmentLighting", environmentLighting);
			info.AddValue("environmentLightingIntensity", environmentLightingIntensity);
			info.AddValue("environmentLightingSamples", environmentLightingSamples);
			info.AddValue("environmentLightingShadows", environmentLightingShadows);
			info.AddValue("priority", priority);
			info.AddValue("panorama", panorama);
			info.AddValue("overrideShadowSettings", overrideShadowSettings);
			info.AddValue("shadowSamples", shadowSamples);
			info.AddValue("smoothShadows", smoothShadows);
		}

		/// <summary>
		/// Copies all field values of this instance to the specified settings.
		/// </summary>
		/// <param name="settings">The settings to copy all values to.</param>
		private void CopyFieldsTo(RaytraceSettings settings)
		{
			#region Copy Routine

			// These are value-type fields, so assigning them copies them fully and the destination
			// shares nothing with this instance.
			settings.aaMode = aaMode;
			settings.ambientOcclusion = ambientOcclusion;
			settings.ambientOcclusionShadowing = ambientOcclusionShadowing;
			settings.ambientOcclusionIntensity = ambientOcclusionIntensity;
			settings.ambientOcclusionDistance = ambientOcclusionDistance;
			settings.ambientOcclusionSamples = ambientOcclusionSamples;
			settings.environmentLighting = environmentLighting;
			settings.environmentLightingIntensity = environmentLightingIntensity;
			settings.environmentLightingSamples = environmentLightingSamples;
			settings.environmentLightingShadows = environmentLightingShadows;
			settings.priority = priority;
			settings.panorama = panorama;
			settings.overrideShadowSettings = overrideShadowSettings;
			settings.shadowSamples = shadowSamples;
			settings.smoothShadows = smoothShadows;

			#endregion
		}
	}
}
