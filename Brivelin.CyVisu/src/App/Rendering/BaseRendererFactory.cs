/*
 * Supplies a renderer factory named "BaseRenderer" whose CreateRenderer returns a new
 * DefaultRenderer built with this factory.
 */
using Brivelin.CyVisu.Public;

namespace App.Rendering
{
    class BaseRendererFactory : IRendererFactory
    {
        #region IRendererFactory Members

        public string Name
        {
            get { return "BaseRenderer"; }
        }

        public IRenderer CreateRenderer()
        {
            return new DefaultRenderer(this);
        }

        #endregion
    }
}
