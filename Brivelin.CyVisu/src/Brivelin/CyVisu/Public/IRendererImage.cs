using System;
using System.Threading;
using Brivelin.CyVisu.Files;
using Brivelin.Preview;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Description of RenderImage.
	/// </summary>
	public interface IRendererImage : IRenderer
	{		
		/// <summary>
		/// Which antialiasing mode to use.
		/// </summary>
		AntialiasMode AAMode { get; set; }

		/// <summary>
		/// The area of the renderer image to work on.
		/// </summary>
		System.Drawing.Bitmap Target { get; }
		
		/// <summary>
		/// Turn ambient occlusion on or off.
		/// </summary>
		Boolean AmbientOcclusion { get; set; }
		/// <summary>
		/// These tune the effect switched by AmbientOcclusion above.
		/// </summary>
		Double AmbientOcclusionIntensity { get; set; }
		Boolean AmbientOcclusionShadowing { get; set; }
		Double AmbientOcclusionDistance { get; set; }
		Int32 AmbientOcclusionSamples { get; set; }
		
		/// <summary>
		/// Turn environment lighting on or off.
		/// </summary>
		Boolean EnvironmentLighting { get; set; }
		
		/// <summary>
		/// How many samples per pixel (multiple of 4).
		/// </summary>
		int EnvironmentLightingSamples { get; set; }
		
		double EnvironmentLightingIntensity { get; set; }
		
		bool EnvironmentLightingShadows { get; set; }
		
		/// <summary>
		/// The value uses the .NET ThreadPriority levels.
		/// </summary>
		ThreadPriority Priority { get; set; }
		
		bool Panorama { get; set; }
		
		bool SmoothShadows { get; set; }
		/// <summary>
		/// The amount of samples to use per pixel for the shadow anti-aliasing.
		/// </summary>
		int ShadowSampleCount { get; set; }
		
		/// <summary>
		/// AbortRendering stops a Render call that is running.
		/// </summary>
		void AbortRendering();
		/// <summary>
		/// This Render overload works on the rectangle from x1,y1 to x2,y2 and also takes
		/// initImage.
		/// </summary>
		void Render(ISceneGraph theScene, ICameraNode theCamera, int x1, int y1, int x2, int y2, System.Drawing.Bitmap initImage);
		
		/// <summary>
		/// Handlers get a RenderProgressEventArgs through the ProgressEventFunc signature below.
		/// </summary>
		event ProgressEventFunc ProgressAbort;
	}
	
	public delegate void ProgressEventFunc(object sender, RenderProgressEventArgs e);
}
