/*
 * Groups lettering settings: the constructor sets only lineTop, distance and position start at
 * 0.5, and each instance gets its own white solid border fill.
 */
using System.Drawing;
using Brivelin.CyGUI.Drawing;

namespace FenviVan.MelvaTix {
    public class LetteringParams
    {
        public bool lineTop = true;
        public double distance = 0.5;
        public double position = 0.5;
        public FillProperties borderFill = new FillProperties( FillStyle.SolidVeneer, Color.White );

        public LetteringParams( bool lineTop ) 
        {
          this.lineTop = lineTop;
        }
    }
}
