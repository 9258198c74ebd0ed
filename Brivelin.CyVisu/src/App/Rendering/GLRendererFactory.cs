using System;
using Brivelin.CyVisu.Public;

namespace App.Rendering
{
	/// <summary>
	///     Renderer factory for the GL renderer.
	/// </summary>
	internal class GLRendererFactory : IRendererFactory
	{
		#region IRendererFactory Members
		/// <summary>
		///     The name of this renderer.
		/// </summary>
		public String Name
		{
			// This fixed name is what identifies the renderer, so changing it alters how it is
			// found.
			get { return "RendererGL"; }
		}

		/// <summary>
		///     Method for creating a new renderer object.
		/// </summary>
		/// <returns>The newly created renderer object.</returns>
		public IRenderer CreateRenderer()
		{
			// Each call creates a separate renderer that holds a reference back to this factory.
			return new SceneRenderer(this);
		}
		#endregion
	}
}
