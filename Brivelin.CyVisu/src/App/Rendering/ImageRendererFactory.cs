/*
 * Named "RendererImage", this factory returns a new RayTraceRenderer, passing itself, on each
 * CreateRenderer call.
 */
using Brivelin.CyVisu.Public;

namespace App.Rendering
{    
	class ImageRendererFactory : IRendererFactory
    {
		public string Name
		{
			get { return "RendererImage"; }
		}

        public IRenderer CreateRenderer()
        {
            return new RayTraceRenderer(this);
        }
    }
}
