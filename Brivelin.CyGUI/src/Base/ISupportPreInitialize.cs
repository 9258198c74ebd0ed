/*
 * Declares pre-initialization state: a flag, a size and a text, a DPI size adjustment and a
 * post-initialize step.
 */
using System.Drawing;

namespace Brivelin.CyGUI.Base
{
    public interface ISupportPreInitialize
    {
        bool PreInitialized
        {
            get;
        }

        Size PreInitSize
        {
            get;
        }

        string PreInitText
        {
            get;
        }

        void AdjustPreInitSizeToScreenDpi();

        void PostInitialize();
    }
}
