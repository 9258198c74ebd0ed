/*
 * Describes a trapezoidal sheet profile by its ledge height, top and slope widths, segment width
 * and segment count, plus line properties. CreateCrossSectionPoly turns these numbers into a
 * closed outline. It builds the top contour of one segment, offsets it by a fixed thickness to get
 * the underside, repeats both across all segments and centres the result on the origin, falling
 * back to a plain rectangle if anything fails. Copying, cloning and serialization move all fields
 * together. Derived profile data override CreateCrossSectionPoly and Clone.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Drawing;
using Brivelin.PrilaZo;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo.Configuration;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// Sheet profile data of a trapezoidal profile.
	/// </summary>
	[Serializable]
    public class TrapezProfileData : ISerializable, ISheetProfileData
    {
        // Attributes
        private	eTrapezProfileTyp	mType;
        private string              mName = "";
        private bool                mCreate;
        private LineProperties      mLineProps = new LineProperties();
        /// <summary>
        /// The field defaults give one segment a flat of 0.02 at each edge, a 0.06 slope each way
        /// and a 0.04 top; CreateCrossSectionPoly traces these numbers.
        /// </summary>
        private double              mLedgeHeight = 0.12;
        private double              mLedgeWidthTop = 0.04;
        private double              mLedgeWidthSlope = 0.06;
        private double              mSegmentWidth = 0.2;
        private int                 mCntSegments = 4;

        // Properties

        public  eTrapezProfileTyp    Type
        {
            // read access
            get
            {
                return this.mType;
            }
            // write access
            set
            {
                mType = value;
            }
        }

		public string Name
		{
			// read access
			get
			{
				return mName;
			}
			// write access
			set
			{
				mName = value;
			}
		}
		
		public bool Create 
		{
			// read access
			get
			{
				return mCreate;
			}
			// write access
			set
			{
				mCreate = value;
			}
		}
		
		public LineProperties LineProps
		{
			// read access
			get
			{
				return mLineProps;
			}
			// write access
			set
			{
				mLineProps = value;
			}
		}
		
		public double LedgeHeight 
		{
			// read access
			get
			{
				return mLedgeHeight;
			}
			// write access
			set
			{
				mLedgeHeight = value;
			}
		}

		public double LedgeWidthTop
		{
			// read access
			get
			{
				return this.mLedgeWidthTop;
			}
			// write access
			set
			{
                mLedgeWidthTop = value;
			}
		}

		public double LedgeWidthSlope
		{
			// read access
			get
			{
                return this.mLedgeWidthSlope;
			}
			// write access
			set
			{
                mLedgeWidthSlope = value;
			}
        }

        public double SegmentWidth
		{
			// read access
			get
			{
				return mSegmentWidth;
			}
			// write access
			set
			{
				mSegmentWidth = value;
			}
		}

		public int CntSegments
		{
			// read access
			get
			{
				return mCntSegments;
			}
			// write access
			set
			{
				mCntSegments = value;
			}
		}
				
		// Constructor methods
		public TrapezProfileData()
		{
			// Initialisierung der Variablen
			InitVariables();
		}

		/// <summary>
		/// Field initializers run first, then CopyValues overwrites every field and copies the line
		/// properties into the new instance's own object.
		/// </summary>
		public TrapezProfileData(TrapezProfileData source)
		{

			// 	Anwenderdaten kopieren
			CopyValues (source);
		}

		#region Serializing
		// Constructor for deserializing
		protected TrapezProfileData(SerializationInfo info, StreamingContext context)
		{
            // Field initializer values are already set before this body runs. If a key is missing
            // or has the wrong type, reading stops there: earlier fields keep what was read and
            // later ones keep their defaults.
            try
            {
                mCntSegments = (int)info.GetValue("PurlinDistance", typeof(int));
                mCreate = (bool)info.GetValue("CircaPurlinDistance", typeof(bool));
                mLedgeHeight = (double)info.GetValue("RoofDistance", typeof(double));
                mLedgeWidthSlope = (double)info.GetValue("RidgePurlinDistance", typeof(double));
                mLedgeWidthTop = (double)info.GetValue("FirstPurlinDistance", typeof(double));
                mName = (string)info.GetValue("PurlinWidth", typeof(string));
                mSegmentWidth = (double)info.GetValue("PurlinHeight", typeof(double));
                mType = (eTrapezProfileTyp)info.GetValue("TypVarValue", typeof(int));
			}
			catch
			{
				// für alte "Dateiformate"
				
			}
			try
			{
				// Line properties are read separately, so data lacking them still loads the sizes.
				// In that case InitVariables styles the default LineProperties blue and solid.
				mLineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			}
			catch
			{
                InitVariables();
			}
		}

		private void InitVariables()
		{
			mLineProps.LineColor = Color.Blue;
			mLineProps.LineStyle = LineStyle.Solid;
			mLineProps.PenStyle = PenStyle.Solid;
		}
		
		#endregion
		

		 

		/// <summary>
		/// Copies every field. Line properties go through CopyValuesFrom into this object's
		/// existing instance instead of sharing the source's. A null source throws.
		/// </summary>
		public void CopyValues (TrapezProfileData source)
		{
			mCntSegments = source.mCntSegments; 
			mCreate = source.mCreate; 
			mLedgeHeight = source.mLedgeHeight; 
			mLedgeWidthSlope = source.mLedgeWidthSlope; 
			mLedgeWidthTop = source.mLedgeWidthTop; 
			mName = source.mName; 
			mSegmentWidth = source.mSegmentWidth; 
			mType = source.mType;

			mLineProps.CopyValuesFrom (source.mLineProps);
        } // End CopyValues



        /// <summary>
        /// Returns the Intersection2 point of the intersection result; it is used to join
        /// neighbouring offset edges.
        /// </summary>
        protected Vector2 Inter2Lines(Line2 l1, Line2 l2)
        { 
            IntersectionResult i = l1.Intersection(l2);
            return i.Intersection2;
        }

        /// <summary>
        /// creates the crossection poly that defines the area for a trapezprofile snap or battenes 
        /// </summary>
        /// <returns></returns>
        public virtual Poly2 CreateCrossSectionPoly()
        {
            // Any exception in this block, including the explicit ones below, sends control to the
            // fallback rectangle.
            try
            {
                Poly2 r = new Poly2();

                double lwidth = 0.002;
                // Height is at least 2 * lwidth = 0.004.
                double height = Math.Max(2.0 * lwidth, this.mLedgeHeight);
                // Example with the defaults (segment 0.2, slope 0.06, top 0.04, height 0.12,
                // lwidth 0.002): segwidth = 0.5 * (0.2 - 0.12 - 0.04) = 0.02. The top points are
                // (0,0.002), (0.02,0.002), (0.08,0.12), (0.12,0.12), (0.18,0.002) and (0.2,0.002).
                double segwidth = 0.5 * (this.mSegmentWidth - 2.0 * this.mLedgeWidthSlope - this.mLedgeWidthTop);
                // Example: with a 0.16 segment and the default slope and top widths, segwidth is
                // 0, so the fallback rectangle is returned.
                if(segwidth<0.001)
                    throw new Exception("segmentWidth is to short");	

                // Trapezoption

                // Obere Profilkontur
                List<Vector2> topPoints = new List<Vector2>();
                topPoints.Add(new Vector2(0.0, lwidth));
                topPoints.Add(new Vector2(segwidth, lwidth));
                topPoints.Add(new Vector2(segwidth + mLedgeWidthSlope, height));
                // A top of 0.001 or less is left out, so the two slopes meet in a single ridge
                // point and the segment has five top points instead of six.
                if(mLedgeWidthTop>0.001)
                    topPoints.Add(new Vector2(segwidth + mLedgeWidthSlope + mLedgeWidthTop, height));
                topPoints.Add(new Vector2(segwidth + mLedgeWidthSlope*2.0 + mLedgeWidthTop, lwidth));
                topPoints.Add(new Vector2(mSegmentWidth, lwidth));	

                // Linien zwischen Profilpunkten für Parallel
                List<Line2> topLines = new List<Line2>();
                // n top points give n - 1 edges.
                for (int i=1;i<topPoints.Count;i++)
                    topLines.Add(new Line2(topPoints[i-1], topPoints[i]));

                // Parallel im Abstand lwidth
                List<Line2> topOLines = new List<Line2>();
                foreach(Line2 l in topLines)
                    topOLines.Add(l.CreateParallel(lwidth));

                // The offset outline starts at (0,0) and ends at (SegmentWidth,0), with inner
                // corners where neighbouring offset edges intersect. It therefore has as many
                // points as the top contour.
                List<Vector2> topOPoints = new List<Vector2>();
                topOPoints.Add(new Vector2(0, 0));
                for(int i=1;i<topOLines.Count;i++)
                    topOPoints.Add(Inter2Lines(topOLines[i-1], topOLines[i]));
                topOPoints.Add(new Vector2(mSegmentWidth, 0));	
                
                // Profilkontur zusammenfügen
                double shift = 0;

                // The top runs left to right: one start point, then each segment's inner points j
                // = 1..n-2. A segment's first and last points lie on its borders and equal the
                // neighbour's shifted ends, so skipping them avoids duplicate points.
                r.Points.Add(new Vector2(shift, topPoints[0].y));
                for (int i=0;i<this.CntSegments;i++)
                {
                    for(int j=1;j<topPoints.Count-1;j++)
                        r.Points.Add(new Vector2(topPoints[j].x + shift, topPoints[j].y));
                    shift += mSegmentWidth;
                }
                // After the loop, shift equals CntSegments * SegmentWidth. The right end is closed
                // with the top end point and then the underside end point at y 0.
                r.Points.Add(new Vector2(shift, topPoints[topPoints.Count - 1].y));
                r.Points.Add(new Vector2(shift, topOPoints[topOPoints.Count - 1].y));

                // The underside is walked right to left through the offset points in reverse and
                // finishes at (0,0), so the points trace one loop. With the defaults and four
                // segments, this gives 18 top points and 18 underside points.
                for (int i=0;i<this.CntSegments;i++)
                {	
                    shift -= mSegmentWidth;
                    for(int j=topOPoints.Count-2;j>0;j--)
                        r.Points.Add(new Vector2(topOPoints[j].x + shift, topOPoints[j].y));
                }
                r.Points.Add(new Vector2(shift, topOPoints[0].y));

                // A polygon rejected by IsValid is also routed to the fallback.
                if(!r.IsValid)
                    throw new Exception("wrong cross section polygon");

                // Koordinatenkreuz in oberen Ecken setzen
                double f = mCntSegments * mSegmentWidth;
                // Shifts by half the total width and half the height, centring the span 0..f
                // horizontally and 0..height vertically. With the defaults, the shift is (-0.4,
                // -0.06).
                r.Translate(0.5*-f, 0.5*-height);
                r.Closed = true;
                return r;
            }
            catch
            {
                // Fallback rectangle of SegmentWidth by LedgeHeight, each at least 0.001, centred
                // on the origin.
                Poly2 r = new Poly2();
                // Example: LedgeHeight 0 and SegmentWidth 0.2 give a rectangle from (-0.1,-0.0005)
                // to (0.1,0.0005).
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



    
        /// <summary>
        /// width of all segments (profilewidth)
        /// </summary>
        public double ElementWidth
        {
            get 
            {
                // Total profile width: for example, 4 segments of 0.2 give 0.8, the same f used to
                // centre the cross section.
                return CntSegments * SegmentWidth;
            }
        }

        #region ICloneable Member

        public virtual object Clone()
        {
            // Virtual so derived profile data can return copies of their own type.
            return new TrapezProfileData(this);
        }

        #endregion

        #region ISerializable Member

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Each key pairs with one field and must match the deserializing constructor. Keys are
            // matched by string, so renaming one stops stored data from being read back.
            info.AddValue("PurlinDistance", mCntSegments);
            info.AddValue("CircaPurlinDistance", mCreate);
            info.AddValue("RoofDistance", mLedgeHeight);
            info.AddValue("RidgePurlinDistance", mLedgeWidthSlope);
            info.AddValue("FirstPurlinDistance", mLedgeWidthTop);
            info.AddValue("PurlinWidth", mName);
            info.AddValue("PurlinHeight", mSegmentWidth);
            info.AddValue("TypVarValue", mType);
            info.AddValue("LineProps", mLineProps);
        }

        #endregion

        #region ICyDialogDefaultsProvider Member
        /// <summary>
        /// Returns false when no category is supplied. No field is changed either way.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            bool result = true;

            if (category == null)
            {
                result = false;
            }
            else
            {
                CyConfigCategory category2 = category.FindCategory("BattensProperties");
            }
            return result;
        }

        /// <summary>
        /// Writes nothing; the result only reports whether a category was supplied.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool result = true;

            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                result = false;
            }

            return result;

        }
        #endregion
    }
    //Anwenderdatenklasse
}
