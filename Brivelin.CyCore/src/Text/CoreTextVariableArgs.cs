/*
 * Carries the document and view that CoreTextVariable.GetValue reads; the parameterless
 * constructor leaves both null, so those variables fall back to the base value.
 */
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Text
{
    public class CoreTextVariableArgs : TextVariableArgs
    {
        private Document
            document;
        private IView
            view;

        public CoreTextVariableArgs()
            : base()
        {
        }

        public CoreTextVariableArgs(Document document, IView view)
            : base()
        {
            this.document = document;
            this.view = view;
        }

        public Document Document { get { return this.document; } }
        public IView    View { get { return this.view; } }
    }

}
