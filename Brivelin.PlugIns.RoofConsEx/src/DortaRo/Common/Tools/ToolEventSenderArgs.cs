/*
 * Holds one object of any type in a public field, set by the constructor.
 */
using System.Windows.Forms;
using Brivelin.CyCore;

namespace DortaRo.Common.Tools
{
    public class ToolEventSenderArgs
    {
        public object data;

        public ToolEventSenderArgs(object data)
        {
            this.data = data;
        }
    }
}
