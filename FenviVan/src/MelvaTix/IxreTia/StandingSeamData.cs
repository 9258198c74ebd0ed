using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo.Configuration;

using Brivelin.CyGUI.Drawing;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// Summary description for StandingSeamData.
    /// </summary>
	[Serializable]
    public class StandingSeamData : TrapezProfileData, ISheetProfileData
    {
        // Constructor methods
        public StandingSeamData()
        {
            // Defaults for a single wide pan: one segment of width 1.0 with no slope.
            LedgeWidthTop = 0.01;
            LedgeWidthSlope = 0;
            SegmentWidth = 1.0;
            CntSegments = 1;
            
        }
        #region Serializing
        // Constructor for deserializing
        public StandingSeamData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion

        #region copying
        public StandingSeamData(StandingSeamData standingSeamData)
            : base(standingSeamData)
        {
        }

        public override object Clone()
        {
            return new StandingSeamData(this);
        }
        #endregion

        #region cross section
        /// <summary>
        /// creates the crossection poly that defines the area for a trapezprofile snap or battenes 
        /// </summary>
        /// <returns></returns>
        public override Poly2 CreateCrossSectionPoly()
        {
            // Sets CntSegments to 1 on this object itself, not only for this calculation. The
            // outline always has exactly one pan.
            this.CntSegments = 1;
            try
            {
                Poly2 r = new Poly2();

                const double lwidth = 0.002;
                const double topW = 0.01;

                double height = Math.Max(2.0 * lwidth, this.LedgeHeight);
                // Pan width without the seam. With the default SegmentWidth of 1.0, this gives
                // 0.99.
                double segwidth = this.SegmentWidth - 0.01;
                if (segwidth < 0.001)
                    throw new Exception("segmentWidth is to short");

                // Standing seams

                // Obere Profilkontur
                List<Vector2> topPoints = new List<Vector2>();
                // The twelve points form a single closed outline, in order: the left seam edge,
                // the pan floor, the raised right seam and its inner wall, then back along the pan
                // underside. The thickness is lwidth and the seam width is topW.
                topPoints.Add(new Vector2(0.0 - topW / 2, height - lwidth));    //1  - links oben außen
                topPoints.Add(new Vector2(0.0 - topW / 2, lwidth));             //2  - links unten außen
                topPoints.Add(new Vector2(segwidth - lwidth, lwidth));          //3  - rechts unten - innen (Trapezseite)
                topPoints.Add(new Vector2(segwidth - lwidth, height));          //4  - rechts oben - innen (trapezseite)
                topPoints.Add(new Vector2(segwidth + topW, height));            //5  - rechts oben - innen (standingManteL)
                topPoints.Add(new Vector2(segwidth + topW, lwidth));            //6  - rechts unten - innen (standingManteL)
                topPoints.Add(new Vector2(segwidth + topW - lwidth, lwidth));   //7  - rechts unten - innen (standingManteL)
                topPoints.Add(new Vector2(segwidth + topW - lwidth, height - lwidth));           //8  - rechts oben - innen (standingManteL)
                topPoints.Add(new Vector2(segwidth + lwidth, height - lwidth));           //9 - links oben - innen (standingManteL)
                topPoints.Add(new Vector2(segwidth + lwidth, 0.0));                         //10 - links unten - innen (standingManteL)
                topPoints.Add(new Vector2(0.0 - lwidth - topW / 2, 0.0));               //11 - links unten - innen (Trapezseite)
                topPoints.Add(new Vector2(0.0 - lwidth - topW / 2, height - lwidth));    //12 - links oben - innen (Trapezseite)
                
                foreach (Vector2 v in topPoints)
                    r.Points.Add(v);

                // If the outline is rejected, the exception leads to the rectangle fallback below.
                if (!r.IsValid)
                    throw new Exception("wrong cross section polygon");

                // Koordinatenkreuz in oberen Ecken setzen
                double f = SegmentWidth;
                // Shifts by half the full SegmentWidth and half the height. With the defaults,
                // that is (-0.5, -0.06 for LedgeHeight 0.12).
                r.Translate(0.5 * -f, 0.5 * -height);
                r.Closed = true;
                return r;
            }
            catch
            {
                // Same fallback rectangle as the base class: each side at least 0.001, centred
                // like the main path.
                Poly2 r = new Poly2();
                double h = Math.Max(0.001, this.LedgeHeight);
                double w = Math.Max(0.001, this.SegmentWidth);
                r.AddPoint(new Vector2(0.0, 0.0));
                r.AddPoint(new Vector2(w, 0.0));
                r.AddPoint(new Vector2(w, h));
                r.AddPoint(new Vector2(0.0, h));
                r.Translate(0.5 * -w, 0.5 * -h);
                r.Closed = true;
                return r;
            }
        }
        #endregion


    }
}
