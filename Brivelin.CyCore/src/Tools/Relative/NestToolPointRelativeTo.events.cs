/*
 * Carries data between relative-point tool events: the constructor sets the input data and view
 * map, and leaves returnedData null for a handler to fill.
 */
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools.Relative
{
    public class EventArgsRelativeTo
    {
        public object data;
        public object returnedData;
        public IViewMapGeo viewMap;

        public EventArgsRelativeTo(object data, IViewMapGeo viewMap)
        {
            this.data = data;
            this.viewMap = viewMap;
        }
    }
}
