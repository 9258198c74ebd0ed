/*
 * Models a tie piece that spans two opposite roof slopes, either a collar beam or ridge straps,
 * and draws it as a side-view outline. Its values start from type-specific constructor defaults.
 * They can be loaded from or saved to a dialog configuration category, and they round-trip through
 * ISerializable. Compute places the piece vertically against a purlin of its parent crease.
 * CreateTiePiecePoly then intersects the piece's bottom and top horizontal lines with the two
 * slope lines to get a four-point outline, fills the caller's lists with rafter and purlin drill
 * shapes, and mirrors everything horizontally when asked. TiePieceCollection holds tie pieces and
 * clones them one by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace FenviVan
{
  namespace MelvaTix
  {
    namespace IxreTia
    {
      /// <summary>
      /// Geometry methods read mSupportHeight and mHeight as the bottom and the thickness of the
      /// piece, so the vertical band it covers always runs from mSupportHeight to mSupportHeight +
      /// mHeight.
      /// </summary>
      [Serializable]
      public class TiePiece : ICloneable, ISerializable, ICyDialogDefaultsProvider
      {
        private eTiePieceType mType;
        private eTiePieceAlignment mAlignment;
        private eTiePieceLocation mLocation;
        private double mWidth;
        private double mHeight;
        private double mLapDepth;
        /// <summary>
        /// Bottom edge of the piece. Compute overwrites it whenever the piece is tied to a purlin,
        /// so a value set by hand only lasts for free pieces.
        /// </summary>
        private double mSupportHeight;
        /// <summary>
        /// Offset passed to CreateParallel to move a slope line into the rafter. CreateTiePiecePoly
        /// uses it with opposite signs for the two sides, and CreateRafterDrill uses it for the
        /// drill region.
        /// </summary>
        private double mCutProjection;
        /// <summary>
        /// Only read by Compute for ridge straps under an orthogonal ridge purlin, where it is the
        /// gap kept below the crease's top cut point.
        /// </summary>
        private double mRidgeOffset;
        private bool mCreate;
        /// <summary>
        /// Index into the parent crease's Purlins. Compute and CreateTiePiecePoly skip all purlin
        /// logic when it is negative.
        /// </summary>
        private int mPurlinIndex;
        private bool mCreateDrillRafter;
        private bool mCreateDrillPurlin;
        private double mDrillDiameterRafter;
        private double mDrillDiameterPurlin;
        /// <summary>
        /// Not serialized. After deserialization it must be set through Init or ParentCrease before
        /// Compute or any geometry call, because they all dereference it.
        /// </summary>
        private Crease mpParentCrease;
        /// <summary>
        /// When set, it is cast to CyDialogPage by the drill methods, and its first page node's
        /// dialog page is attached to drill points.
        /// </summary>
        private object mTag = null;

        #region Construction


        /// <summary>
        /// Builds a piece with defaults chosen by type. The parent crease is stored but not read
        /// here, so no geometry is computed until Compute or CreateTiePiecePoly runs.
        /// </summary>
        public TiePiece(Crease parentCrease, eTiePieceType type)
        {

          mType = type;
          mSupportHeight = 2.55;
          mLapDepth = 0;
          mAlignment = eTiePieceAlignment.eDoubleSided;
          mRidgeOffset = 0.5;
          
          // A collar beam starts free with no purlin (index -1), so Compute leaves its support
          // height alone. Ridge straps start below purlin 0 with a thinner 0.03 × 0.12 section.
          if(type == eTiePieceType.eCollarBeam)
          {
            mLocation = eTiePieceLocation.eFree;
            mPurlinIndex = -1;
            mWidth = 0.06;
            mHeight = 0.2;
            mCutProjection = 0.003;
          }
          else
          {
            mLocation = eTiePieceLocation.eBelow;
            mPurlinIndex = 0;
            mWidth = 0.03;
            mHeight = 0.12;
            mCutProjection = 0.003;
          }
          mCreate = false;

          mCreateDrillRafter = false;
          mCreateDrillPurlin  =false;
          mDrillDiameterRafter = 0.014;
          mDrillDiameterPurlin = 0.014;            

          mpParentCrease = parentCrease;
        }

        /// <summary>
        /// Copies every field through CopyValues, including the parent crease and tag references,
        /// so the copy shares them with the source.
        /// </summary>
        public TiePiece(TiePiece source)
        {
          CopyValues(source);
        }

        #endregion Construction

        #region Serialization

        /// <summary>
        /// Reads back exactly the keys written by GetObjectData. The parent crease and tag are not
        /// restored and stay null until Init or the setters run.
        /// </summary>
        protected TiePiece (SerializationInfo info, StreamingContext context)
        {
          // Restore Info
          mType                   = (eTiePieceType)     info.GetValue("Type", typeof (eTiePieceType));
          mAlignment              = (eTiePieceAlignment)info.GetValue("Alignment", typeof(eTiePieceAlignment));
          mLocation               = (eTiePieceLocation) info.GetValue("Location", typeof(eTiePieceLocation));
          mWidth                  = (double)            info.GetValue("Width", typeof(double));
          mHeight                 = (double)            info.GetValue("Height", typeof(double));
          mLapDepth               = (double)            info.GetValue("LapDepth", typeof(double));
          mSupportHeight          = (double)            info.GetValue("SupportHeight", typeof(double));
          mCutProjection          = (double)            info.GetValue("CutProjection", typeof(double));
          mRidgeOffset            = (double)            info.GetValue("RidgeOffset", typeof(double));
          mCreate                 = (bool)              info.GetValue("Create", typeof(bool));
          mPurlinIndex            = (int)               info.GetValue("PurlinIndex", typeof(int));
          mCreateDrillRafter      = (bool)              info.GetValue("CreateDrillRafter", typeof(bool));
          mCreateDrillPurlin      = (bool)              info.GetValue("CreateDrillPurlin", typeof(bool));
          mDrillDiameterRafter    = (double)            info.GetValue("DrillDiameterRafter", typeof(double));
          mDrillDiameterPurlin    = (double)            info.GetValue("DrillDiameterPurlin", typeof(double));        
         }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone shares the source's parent crease and Tag objects, and every value field is
        /// copied.
        /// </summary>
        public object Clone()
        {
          return new TiePiece(this);
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Returns false only when the event supplies no config category. A missing type
        /// sub-category leaves every field untouched and still returns true. Location, purlin index
        /// and ridge offset are never read here.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
          CyConfigCategory category = eventArgs.ConfigCategory;

          bool hasDefaults = true;

          if(category != null)
          {
            string categoryName = "";
            // The sub-category name depends on the piece type, so collar beams and ridge straps
            // keep separate saved defaults under the same option keys.
            switch(mType)
            {
            case eTiePieceType.eCollarBeam:
              categoryName = "TiePieceProperties";
              break;
            case eTiePieceType.eRidgeStraps:
              categoryName = "RidgeStrapsProperties";
              break;
            }

            CyConfigCategory tpCategory = category.FindCategory(categoryName);
            if(tpCategory != null)
            {
              CyConfigOption opt = tpCategory.Options["mSupportHeight"];
              if(opt != null && opt.Value != null)
              {
                mSupportHeight = (double)opt.Value;
              }
              else
              {
                // Fallbacks in this method are not all the constructor's: a missing support height
                // becomes 1.2 instead of 2.55, and missing drill diameters become 0.012 instead of
                // 0.014.
                mSupportHeight = 1.2;
              }

              opt = tpCategory.Options["mLapDepth"];
              if(opt != null && opt.Value != null)
                mLapDepth = (double)opt.Value;
              else 
                mLapDepth = 0;

              opt = tpCategory.Options["mAlignment"];
              if(opt != null && opt.Value != null)
                mAlignment = (eTiePieceAlignment)opt.Value;
              else
                mAlignment = eTiePieceAlignment.eDoubleSided;

              opt = tpCategory.Options["mWidth"];
              if(opt != null && opt.Value != null)
                mWidth = (double)opt.Value ;
              else
              {
                mWidth = 0.06;
                if(mType == eTiePieceType.eRidgeStraps)
                  mWidth = 0.03;
              }
              opt = tpCategory.Options["mHeight"];
              if(opt != null && opt.Value != null)
                mHeight = (double)opt.Value;
              else
              {
                mHeight = 0.2;
                if(mType == eTiePieceType.eRidgeStraps)
                  mHeight = 0.12;
              }
              opt = tpCategory.Options["mCutProjection"];
              if(opt != null && opt.Value != null)
                mCutProjection = (double)opt.Value;
              else
              { 
                mCutProjection = 0.003;
                if(mType == eTiePieceType.eRidgeStraps)
                  mCutProjection = 0.003;
              }

              opt = tpCategory.Options["mCreateDrillRafter"];
              if(opt != null && opt.Value != null)
                mCreateDrillRafter = (bool)opt.Value;
              else
                mCreateDrillRafter = false;

              opt = tpCategory.Options["mCreateDrillPurlin"];
              if(opt != null && opt.Value != null)
                mCreateDrillPurlin = (bool)opt.Value;
              else
                mCreateDrillPurlin = false;

              opt = tpCategory.Options["mDrillDiameterRafter"];
              if(opt != null && opt.Value != null)
                mDrillDiameterRafter = (double)opt.Value;
              else
                mDrillDiameterRafter = 0.012;

              opt = tpCategory.Options["mDrillDiameterPurlin"];
              if(opt != null && opt.Value != null)
                mDrillDiameterPurlin = (double)opt.Value;
              else
                mDrillDiameterPurlin = 0.012;

              // Only ridge straps load the Create flag. For collar beams mCreate keeps whatever
              // value it already had.
              if(mType == eTiePieceType.eRidgeStraps)
              {
                opt = tpCategory.Options["mCreate"];
                if(opt != null && opt.Value != null)
                  mCreate = (bool)opt.Value;
                else
                  mCreate = false;
              }
            }
          }
          else
          {
            hasDefaults = false;
          }
          return hasDefaults; 
        }

        /// <summary>
        /// Mirror of ReadDefaults. It writes the same option keys, so a key renamed in one method
        /// must be renamed in the other or saved values are lost.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
          bool ret = true;

          CyConfigCategory category = eventArgs.ConfigCategory;
          if(category != null)
          {
            string categoryName = "";
            switch(mType)
            {
            case eTiePieceType.eCollarBeam:
              categoryName = "TiePieceProperties";
              break;
            case eTiePieceType.eRidgeStraps:
              categoryName = "RidgeStrapsProperties";
              break;
            }

            // A missing sub-category is created and attached, so later reads find it.
            CyConfigCategory tpCategory = category.FindCategory(categoryName);
            if(tpCategory == null)
            {
              tpCategory = new CyConfigCategory(categoryName);
              category.Categories.Add(tpCategory);
            }

            // Each option is looked up with a second argument of true. A null result is skipped
            // silently, and the method still returns true.
            CyConfigOption opt = tpCategory.Options["mSupportHeight",true];
            if(opt != null)
              opt.Value = mSupportHeight;
            opt = tpCategory.Options["mLapDepth",true];
            if(opt != null)
              opt.Value = mLapDepth;
            opt = tpCategory.Options["mAlignment",true];
            if(opt != null)
              opt.Value = mAlignment;
            opt = tpCategory.Options["mWidth",true];
            if(opt != null)
              opt.Value = mWidth;
            opt = tpCategory.Options["mHeight",true];
            if(opt != null)
              opt.Value = mHeight;
            opt = tpCategory.Options["mCutProjection",true];
            if(opt != null)
              opt.Value = mCutProjection;
            opt = tpCategory.Options["mCreateDrillRafter",true];
            if(opt != null)
              opt.Value = mCreateDrillRafter;
            opt = tpCategory.Options["mCreateDrillPurlin",true];
            if(opt != null)
              opt.Value = mCreateDrillPurlin;
            opt = tpCategory.Options["mDrillDiameterRafter",true];
            if(opt != null)
              opt.Value = mDrillDiameterRafter;
            opt = tpCategory.Options["mDrillDiameterPurlin",true];
            if(opt != null)
              opt.Value = mDrillDiameterPurlin;

            // Create is saved only for ridge straps, matching the type check in ReadDefaults.
            if(mType == eTiePieceType.eRidgeStraps)
            {
              opt = tpCategory.Options["mCreate",true];
              if(opt != null)
                opt.Value = mCreate;
            } 
          }
          else
          {
            ret = false;
          }

          return ret; 
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Key names here must match the deserialization constructor one for one. The parent crease
        /// and mTag are deliberately left out.
        /// </summary>
        public void GetObjectData (SerializationInfo info, StreamingContext context)
        {
          info.AddValue("Type",           mType);
          info.AddValue("Alignment",      mAlignment);
          info.AddValue("Location",       mLocation);
          info.AddValue("Width",          mWidth);
          info.AddValue("Height",         mHeight);
          info.AddValue("LapDepth",       mLapDepth);
          info.AddValue("SupportHeight",  mSupportHeight);
          info.AddValue("CutProjection",  mCutProjection);
          info.AddValue("RidgeOffset",    mRidgeOffset);
          info.AddValue("Create",         mCreate);
          info.AddValue("PurlinIndex",    mPurlinIndex);

          info.AddValue("CreateDrillRafter",   mCreateDrillRafter);
          info.AddValue("CreateDrillPurlin",   mCreateDrillPurlin);
          info.AddValue("DrillDiameterRafter", mDrillDiameterRafter);
          info.AddValue("DrillDiameterPurlin", mDrillDiameterPurlin);          
        }

        #endregion

        /// <summary>
        /// Copies references for the parent crease and tag, so both pieces point at the same crease
        /// and dialog object.
        /// </summary>
        public void CopyValues(TiePiece source)
        {
          mAlignment =   source.mAlignment;
 
          mCreateDrillPurlin =   source.mCreateDrillPurlin;
          mCreate =   source.mCreate;

          mCreateDrillRafter =   source.mCreateDrillRafter;
          mCutProjection =   source.mCutProjection;
          mDrillDiameterPurlin =   source.mDrillDiameterPurlin;

          mDrillDiameterRafter =   source.mDrillDiameterRafter;
          mHeight =   source.mHeight;
          mLapDepth =   source.mLapDepth;
          mLocation =   source.mLocation;
          mPurlinIndex =   source.mPurlinIndex;
          mRidgeOffset =   source.mRidgeOffset;

          mSupportHeight =   source.mSupportHeight;
          mType =   source.mType;
          mWidth =   source.mWidth;
          mpParentCrease = source.mpParentCrease;
          mTag = source.mTag;
        }

        /// <summary>
        /// Reattaches the piece to a crease, which is needed after deserialization because the
        /// crease is not stored.
        /// </summary>
        public void Init(Crease parentCrease)
        {
          mpParentCrease = parentCrease;
        }

        /// <summary>
        /// Returns the four-corner outline, or null when the two slope lines do not meet or any
        /// step throws. Along the way it appends drill shapes to the three lists when the drill
        /// flags are set. Corners come out in the order bottom-left, bottom-right, top-right,
        /// top-left, which are the intersections of the bottom and top horizontals with the left
        /// and right slope lines.
        /// </summary>
        public Poly2 CreateTiePiecePoly(double mirrorPos, bool mirroring, 
                                        Poly2List polyRafterDrillLeft, Poly2List polyRafterDrillRight, Poly2List polyPurlinDrill)
        { 
          try
          {
            // For ridge straps this permanently switches mpParentCrease to the section's last
            // crease, so cr and every later read use that crease.
            InitRidgeStrapsCrease();
            Crease cr = mpParentCrease;
            Poly2 poly = new Poly2();
            Line2 p1,p2, l1,l2;
            // Opposite signs make the offset on the right slope mirror the one on the left,
            // because l2 runs in the mirrored direction (leftwards and up) while l1 runs
            // rightwards and up.
            double projection1=mCutProjection, projection2=-mCutProjection;
            Crease oppCrease = null;           
            // Throws if the parent crease's section is not a Section, and the catch below then
            // reports the error and returns null.
            double ceilingWidth = (mpParentCrease.ParentSection as Section).CeilingWidth;

            // Left slope line: it starts at x = 0 at the crease's layer height, and a second point
            // 100 units along the crease pitch gives its direction.
            l1 = new Line2();
            l1.p1.y = mpParentCrease.LayerHeight;
            l1.p1.x = 0;
            l1.p2.x = l1.p1.x + 100 * Util.Cos(mpParentCrease.Pitch);
            l1.p2.y = l1.p1.y + 100 * Util.Sin(mpParentCrease.Pitch);

            l2 = new Line2();

            // The opposite crease is the first one on the opposite section whose top reaches this
            // piece's top. The right slope is taken from that crease when one is found.
            int oppCreaseIndex = FindOppositeCreaseIndex();
            if(oppCreaseIndex >  -1)
            { 
              oppCrease = (mpParentCrease.ParentSection as Section).OppoSection.RoofCreases[oppCreaseIndex] as Crease;
              l2.p1.y = oppCrease.LayerHeight;
              l2.p1.x = ceilingWidth;
              l2.p2.x = l2.p1.x - 100 * Util.Cos(oppCrease.Pitch);
              l2.p2.y = l2.p1.y + 100 * Util.Sin(oppCrease.Pitch);
            }
            else
            {
              // With no opposite crease, the right side is a vertical line at x = ceilingWidth, so
              // the piece ends at the ceiling width instead of on a slope.
              l2.p1.y = -100;
              l2.p1.x = ceilingWidth;              
              l2.p2.x = ceilingWidth;
              l2.p2.y = 100;              
            }
            
            // Only the result is checked, and the intersection point is discarded. Slopes that
            // never meet mean there is no outline to build.
            if(l1.IntersectLine(l2, new Vector2()) == Line2.IntersectLineResult.DontIntersect)
            {
              return null;
            }

            // Bottom and top horizontal edges of the piece, at mSupportHeight and mSupportHeight +
            // mHeight.
            p1 = new Line2(0, mSupportHeight        , 100, mSupportHeight);
            p2 = new Line2(0, mSupportHeight + mHeight, 100, mSupportHeight + mHeight);


            // Purlin-dependent geometry applies only to collar beams that are tied to a purlin.
            // mPurlinIndex must then be a valid index into the parent crease's Purlins, or the
            // lookup throws into the catch.
            if( mLocation != eTiePieceLocation.eFree && mPurlinIndex >= 0 && mType != eTiePieceType.eRidgeStraps )
            {
              TemplatePurlin purlin      = mpParentCrease.Purlins[mPurlinIndex];
              TemplatePurlin purlin2       = null;
              int purlin2Index =  FindOppositePurlinIndex(oppCrease);

              if(purlin2Index != -1)
                purlin2 = oppCrease.Purlins[purlin2Index];

              // When the piece sits between purlins, its ends stop at the purlins' inner faces
              // instead of at the rafter cut.
              if(mLocation == eTiePieceLocation.eBetween)
              {
                if(purlin.LocationType == ePurlinLocationType.eTPHorizontal)
                {
                  // A horizontal-type purlin replaces the left slope with a vertical line at its
                  // inner face (GroundDist + Size.x), with no extra offset. For example,
                  // GroundDist 0.3 and Size.x 0.12 put the end at x = 0.42.
                  l1 = new Line2(purlin.GroundDist + purlin.Size.x, 0,
                                  purlin.GroundDist + purlin.Size.x, 200);
                  projection1 = 0;
                }
                else
                {
                  // For other purlin types the slope line is kept and pushed inward by the purlin
                  // width plus its plumb distance.
                  projection1 = purlin.Size.x + purlin.PlumbDis;
                }

                if(purlin2Index != -1)
                {
                  if(purlin2.LocationType == ePurlinLocationType.eTPHorizontal)
                  {
                    // Same rule on the right side, measured back from ceilingWidth. For example,
                    // ceilingWidth 6, GroundDist 0.3 and Size.x 0.12 give x = 5.58.
                    l2 = new Line2(ceilingWidth - purlin2.GroundDist - purlin2.Size.x , 0, 
                                   ceilingWidth - purlin2.GroundDist - purlin2.Size.x , 200);
                    projection2 = 0;
                  }
                  else
                  {
                    projection2 = -(purlin2.Size.x  +  purlin2.PlumbDis );
                  }
                }
              }

              // Purlin drills are made only when the piece sits on or under a purlin. The opposite
              // drill is built in left-side coordinates and mirrored using ceilingWidth as the
              // mirror position.
              if(mLocation == eTiePieceLocation.eAbove || mLocation == eTiePieceLocation.eBelow)
              {            
                CreatePurlinDrill(cr, purlin , polyPurlinDrill, 0, false); 
                if(purlin2Index != -1 && oppCreaseIndex != -1)
                  CreatePurlinDrill(oppCrease, purlin2, polyPurlinDrill, ceilingWidth, true);  
              }
            }

            // Middle alignment moves each end inward by that side's rafter height. It overrides
            // the cut projection but never the purlin-face ends set for eBetween.
            if( mLocation != eTiePieceLocation.eBetween && mAlignment == eTiePieceAlignment.eMiddle)
            {
              projection1 = mpParentCrease.Rafter.Height;
              if(oppCrease != null)
                projection2 = -oppCrease.Rafter.Height;
            }
            // Offsetting the slope lines only after every case above has set projection1 and
            // projection2 lets one pair of offsets serve all placements.
            l1 = l1.CreateParallel(projection1);
            l2 = l2.CreateParallel(projection2);
            
            Vector2 p1p1 = new Vector2();
            Vector2 p1p2 = new Vector2();
            Vector2 p2p2 = new Vector2();
            Vector2 p2p1 = new Vector2();
            // The intersection results are ignored here, because the check on the unshifted slopes
            // above has already ruled out disjoint slopes.
            p1.IntersectLine(l1, p1p1);
            p1.IntersectLine(l2, p1p2);
            p2.IntersectLine(l2, p2p2);
            p2.IntersectLine(l1, p2p1);
            Poly2 tiepiece = new Poly2();
            tiepiece.Points.Add(p1p1);
            tiepiece.Points.Add(p1p2);
            tiepiece.Points.Add(p2p2);
            tiepiece.Points.Add(p2p1);

            // Corner 0 carries the piece itself and corner 1 carries its Tag, so a picked outline
            // can be traced back to the piece and its dialog object.
            tiepiece.Points[0].Tag =  this;
            tiepiece.Points[1].Tag = Tag;

            // Rafter drills are skipped for ridge straps. Right-side drills are built as if on the
            // left and flipped using ceilingWidth.
            if( mType != eTiePieceType.eRidgeStraps )
            { 
              CreateRafterDrill(cr, polyRafterDrillLeft,0, false);
              if(oppCrease!= null)
                CreateRafterDrill(oppCrease, polyRafterDrillRight, ceilingWidth, true);
            }

            //Mirroring
            SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, tiepiece);
            // The caller's mirroring is applied to the outline and to all three drill lists, so
            // they stay aligned with each other.
            SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, polyRafterDrillLeft);
            SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, polyRafterDrillRight);
            SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, polyPurlinDrill);

            // END: Mirroring

            return tiepiece;
          }
          catch(Exception e)
          {
            // Any exception is shown to the user and turned into a null result instead of being
            // rethrown.
            Globals.ShowError(e);
            return null;
          }
        }

        /// <summary>
        /// Appends a circular drill centred where the rafter band and the tie piece band overlap.
        /// It returns false when drilling is off, the slope is vertical, or any two lines fail to
        /// meet.
        /// </summary>
        public bool CreateRafterDrill(Crease cr, Poly2List polyDrill, double mirrorPos, bool mirroring)  
        { 
         try
         {
           if(!mCreateDrillRafter)
             return false;

           double pitch = cr.Pitch; 
           double cosPitch = Util.Cos(pitch);
           // A cosine near zero means a vertical slope, which never meets the horizontal edges, so
           // the drill is skipped.
           if(Util.Abs(cosPitch) < 1e-5)
             return false;



           Line2 dl0 = new Line2();
           dl0.p1.x = 0; 
           // Unlike the outline, the rafter line starts at the crease's height above the wall, not
           // at its layer height.
           dl0.p1.y = cr.GetHeightAboutWall();
           dl0.p2.x = dl0.p1.x + 100 * Util.Cos(pitch);
           dl0.p2.y = dl0.p1.y + 100 * Util.Sin(pitch);

           Line2 dl1 = new Line2(dl0);
           // dl1 and dl2 bound the rafter strip: one is offset by the rafter height, the other by
           // the cut projection.
           dl1 = dl1.CreateParallel(cr.Rafter.Height);
           Line2 dl2 = new Line2(dl0);

           dl2 = dl2.CreateParallel(mCutProjection);
           
           
           double ceilingWidth = (cr.ParentSection as Section).CeilingWidth;

           // A ceiling width under 0.01 is replaced by 1 so the horizontal edges do not shrink to
           // near-points.
           if(ceilingWidth < 0.01)
             ceilingWidth = 1;

           // Horizontal bottom and top edges of the piece, matching the band used in
           // CreateTiePiecePoly.
           Line2 tp1 = new Line2(0, mSupportHeight , ceilingWidth , mSupportHeight );
           Line2 tp2 = new Line2(0, mSupportHeight + mHeight, ceilingWidth, mSupportHeight + mHeight);

           Vector2 p11 = new Vector2();
           Vector2 p12 = new Vector2();
           Vector2 p21 = new Vector2();
           Vector2 p22 = new Vector2();

           // The four intersections p11, p12, p21 and p22 are the corners of the overlap between
           // the rafter strip and the piece band.
           if(tp1.IntersectLine(dl1, p11) == Line2.IntersectLineResult.DontIntersect)
           { 
             return false;
           }

           if(tp1.IntersectLine(dl2, p12) == Line2.IntersectLineResult.DontIntersect)
           { 
             return false;
           }

           if(tp2.IntersectLine(dl1, p21) == Line2.IntersectLineResult.DontIntersect)
           { 
             return false;
           }

           if(tp2.IntersectLine(dl2, p22) == Line2.IntersectLineResult.DontIntersect)
           { 
             return false;
           }

          // The crossing of the two diagonals, p11 to p22 and p12 to p21, lies inside the overlap
          // and becomes the drill centre.
          Line2 lb1 = new Line2(p11.x, p11.y, p22.x, p22.y); 
          Line2 lb2 = new Line2(p12.x, p12.y, p21.x, p21.y);

          Vector2 pc = new Vector2();
          if(lb1.IntersectLine(lb2, pc) == Line2.IntersectLineResult.DontIntersect)
          {
            return false;
          } 

          // The drill circle always gets radius 0.025, taken from this constant and not from
          // mDrillDiameterRafter.
          double r = 0.025;

          polyDrill.AddRange(SectionPair.PairMath.CreateDrillCircle(r));
            
          // Translate acts on the whole list, so any polygons already in polyDrill are moved by pc
          // as well.
          polyDrill.Translate(pc);

          //Mirroring
          SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, polyDrill);
          // END: Mirroring


          if(this.Tag != null)
          { 
            // Every polygon in the list gets the first page node's dialog page on its point 1,
            // which ties the drill to a dialog page.
            CyDialogPage page =  (Tag as CyDialogPage).PageNodes[0].DialogPage; 
            foreach(Poly2 drill in polyDrill)
            {
              drill.Points[1].Tag = page;
            }
          }

          return true;
         }
         catch(Exception e)
         {
           Globals.ShowError(e);
           return false;
         }
        }
        
        /// <summary>
        /// Builds one vertical side-view drill through the middle of the purlin, tall enough to
        /// pass through both the purlin and the tie piece.
        /// </summary>
        private bool CreatePurlinDrill(Crease cr, TemplatePurlin p, Poly2List polyDrill, double mirrorPos, bool mirroring)
        {
          try
          { 
            if(!mCreateDrillPurlin)
              return false;

            //Punto nel centro della dima
            Vector2 center = new Vector2();
            // Horizontal centre of the purlin. For example, GroundDist 0.3 and Size.x 0.12 give x
            // = 0.36.
            center.x = p.GroundDist + p.Size.x / 2;

            // The drill spans the union of both bands. For example, a purlin at 2.40–2.56 and a
            // piece at 2.22–2.42 give pmin 2.22, pmax 2.56 and height 0.34, with the drill's base
            // at y = 2.22.
            double pmax = Util.Max(p.SuppHeight + p.Size.y, mSupportHeight + mHeight);
            double pmin = Util.Min(p.SuppHeight, mSupportHeight);
            double height = pmax - pmin;
            center.y = pmin;

            // The side view is built at the origin and then moved so that its base sits at the
            // purlin centre x and at pmin.
            Poly2 drill = new Poly2(SectionPair.PairMath.CreateDrillSideView(height, 0));
            drill.Translate(center);

            //Mirroring
            SectionPair.PairMath.MirroringHor(mirroring, mirrorPos, drill);
            // END: Mirroring

            polyDrill.Add(drill);

            // The loop tags every polygon in polyDrill, including drills added by earlier calls,
            // not only the one just added.
            if(this.Tag != null)
            { 
              CyDialogPage page =  (Tag as CyDialogPage).PageNodes[0].DialogPage;
              foreach(Poly2 drillt  in polyDrill)
              {
                drillt.Points[1].Tag = page;
              }
            }
            
            return true;
          }
          catch(Exception e)
          {
            Globals.ShowError(e);
            return false;
          }
        }

        /// <summary>
        /// Ridge straps always belong to the section's last crease, so this redirects the parent
        /// before any geometry is read.
        /// </summary>
        private void InitRidgeStrapsCrease()
        {
          if(mType == eTiePieceType.eRidgeStraps)
            mpParentCrease = (mpParentCrease.ParentSection as Section).LastCrease;
        }

        /// <summary>
        /// Scans the opposite section's creases in order and returns the first whose top cut point
        /// is at or above this piece's top. For example, with the piece top at 2.75 and crease tops
        /// 2.0 and 3.1, it returns 1.
        /// </summary>
        public int FindOppositeCreaseIndex()
        { 
          try
          {
            Section oppSection = (mpParentCrease.ParentSection as Section).OppoSection;

            if(oppSection == null)
              return -1;

            // The piece top is mSupportHeight + mHeight, the highest point the opposite crease
            // must reach.
            double creaseMaxHeight = mSupportHeight + mHeight;
            for(int i = 0; i  < oppSection.RoofCreases.Count; i++)
            {
              Crease cr = oppSection.RoofCreases[i] as Crease;
              if(creaseMaxHeight <= cr.GetTopCutPoint())
              {
                return i;
              }
            }

            // Ridge straps fall back to the topmost crease when none reaches high enough. Collar
            // beams get -1, and the outline then ends at a vertical line.
            if(mType == eTiePieceType.eRidgeStraps)
            {  
              return oppSection.RoofCreases.Count - 1;
            }
            return -1;
          }
          catch(Exception e)
          {
            Globals.ShowError(e);
            return -1;
          }
        }

        /// <summary>
        /// Returns the first purlin on the opposite crease whose vertical band overlaps this
        /// piece's band, with touching bounds included, or -1 when the crease is null or nothing
        /// overlaps.
        /// </summary>
        public int FindOppositePurlinIndex(Crease oppCrease)
        { 
          try
          {
            if(oppCrease == null)
              return -1;

            double creaseMaxHeight   = mSupportHeight + mHeight;
            double creaseMinHeight   = mSupportHeight;

            for(int i = 0; i  < oppCrease.Purlins.Count; i++)
            {
              TemplatePurlin p = oppCrease.Purlins[i];
              double p1MaxHeight = p.SuppHeight + p.Size.y;
              double p1MinHeight = p.SuppHeight;

              // The three tests are: the piece top lies inside the purlin, the piece bottom lies
              // inside it, or the piece strictly encloses it. For example, a piece at 2.55–2.75
              // encloses a purlin at 2.60–2.70 and matches through the third test.
              if( ( creaseMaxHeight <= p1MaxHeight && creaseMaxHeight >= p1MinHeight ) ||
                  ( creaseMinHeight <= p1MaxHeight && creaseMinHeight >= p1MinHeight ) ||
                  (creaseMaxHeight >   p1MaxHeight && creaseMinHeight <  p1MinHeight) )
              {
                return i;
              }
            }

            return -1;
          }
          catch(Exception e)
          {
            Globals.ShowError(e);
            return -1;
          }
        }

        /// <summary>
        /// Sets mSupportHeight from the chosen purlin, plus the lap depth, according to the
        /// location. It must run before CreateTiePiecePoly for the outline to sit on the purlin.
        /// Free pieces and a negative purlin index leave the height unchanged.
        /// </summary>
        public void Compute()
        {
          InitRidgeStrapsCrease();

          if(mLocation != eTiePieceLocation.eFree && mPurlinIndex >= 0)
          {
            TemplatePurlin purlin = null;

            // A collar beam on a crease without purlins is switched to free placement, so later
            // calls no longer try to index a purlin.
            if(this.mpParentCrease.Purlins.Count <= 0 && mType == eTiePieceType.eCollarBeam)
            {
              mLocation = eTiePieceLocation.eFree;
              mPurlinIndex = -1;
              return;
            }

            switch(mType)
            {
            case eTiePieceType.eCollarBeam: purlin = mpParentCrease.Purlins[mPurlinIndex]; break;
            // Ridge straps always use the section's ridge purlin and ignore mPurlinIndex, except
            // that the index must be non-negative for this branch to run.
            case eTiePieceType.eRidgeStraps: purlin = mpParentCrease.ParentSection.RidgePurlin; 
              if(purlin.LocationType == ePurlinLocationType.eTPOrthogonal)
              {
                // Under an orthogonal ridge purlin the straps hang below the crease's top cut
                // point. For example, a top of 5.0, a ridge offset of 0.5 and a height of 0.12
                // give a support height of 4.38.
                mSupportHeight = mpParentCrease.GetTopCutPoint() - mRidgeOffset - mHeight;
                return;
              }
              break;
            }
            double pTop ;
            double pBot ;
            double pHeight; 
            double pMiddle;
            // A purlin set square to the slope projects its width and depth through the sine of
            // the pitch, and pMiddle centres the piece on that projected depth. A horizontal
            // purlin uses its support height and Size.y directly.
            if(purlin.LocationType == ePurlinLocationType.eTPOrthogonal)
            {
              pBot    = purlin.SuppHeight - (purlin.Size.x) * Util.Sin(mpParentCrease.Pitch); 
              pTop    = (purlin.Size.y) * Util.Sin(mpParentCrease.Pitch); 
              pMiddle  = pBot + pTop * 0.5 - mHeight * 0.5;
              pHeight = purlin.SuppHeight + pTop;
            }
            else
            {
              pBot     = purlin.SuppHeight; 
              pTop     = purlin.Size.y; 
              pHeight  = purlin.SuppHeight + pTop;
              pMiddle = pBot;
            }

            // Below: the piece top meets the purlin bottom, then it is raised by the lap depth.
            // Above: the piece bottom meets the purlin top, then it is lowered by the lap depth.
            // For example, a purlin at 2.40 + 0.16 with height 0.2 and lap 0.02 gives 2.22 below
            // and 2.54 above.
            switch(mLocation)
            {
            case eTiePieceLocation.eBelow : mSupportHeight = (pBot - mHeight);  mSupportHeight += mLapDepth; break;
            case eTiePieceLocation.eAbove : mSupportHeight = pHeight;           mSupportHeight -= mLapDepth; break;
            case eTiePieceLocation.eBetween : mSupportHeight = pMiddle;         break;
            default: break;
            }
          }
        }

        /// <summary>
        /// Compares the vertical bands of two pieces with inclusive bounds, so pieces that only
        /// touch count as overlapping. For example, 2.0–2.2 and 2.2–2.4 return true.
        /// </summary>
        static public bool IsOverlayed(TiePiece tp1, TiePiece tp2)
        {
          double tpMin1 = tp1.SupportHeight;
          double tpMax1 = tp1.SupportHeight + tp1.Height;
          double tpMin2 = tp2.SupportHeight;
          double tpMax2 = tp2.SupportHeight + tp2.Height;

          // The three tests are: tp1's bottom lies inside tp2, tp1's top lies inside tp2, or tp1
          // encloses tp2.
          if(tpMin1 >= tpMin2 &&
             tpMin1 <= tpMax2)
             return true;
          if(tpMax1 >= tpMin2 &&
            tpMax1 <= tpMax2)
            return true;
          if(tpMax1 >= tpMax2 &&
            tpMin1 <= tpMin2)
            return true;
          return false;
        }

        #region Property Accessors



        public Crease ParentCrease{ get{return mpParentCrease;} set{mpParentCrease = value;}}
         
        /// <summary>
        /// Type is read-only and is fixed by the constructor, copying or deserialization, because
        /// the ReadDefaults and WriteDefaults categories and the geometry branches depend on it.
        /// </summary>
        public eTiePieceType    Type          { get{return mType;}          }
        public eTiePieceAlignment  Alignment     { get{return mAlignment;} set{mAlignment = value;}}
        public eTiePieceLocation   Location      { get{return mLocation;} set{mLocation = value;} }
        public bool             Create        { get{return mCreate;}  set{mCreate = value;}}
        public bool CreateDrillRafter 
        { 
          get{return mCreateDrillRafter;}  
          set{mCreateDrillRafter = value;}
        }

        public bool CreateDrillPurlin 
        { 
          get{return mCreateDrillPurlin;}  
          set{mCreateDrillPurlin = value;}
        }

        public int PurlinIndex { get{return mPurlinIndex;} set{ mPurlinIndex = value;}}
        public double Width { get{return mWidth;} set{mWidth = value;} }
        public double Height { get{return mHeight;} set {mHeight = value;} }
        public double LapDepth { get{return mLapDepth;} set{mLapDepth = value;} }
        /// <summary>
        /// Compute recomputes this for pieces tied to a purlin, so a value set here before Compute
        /// can be replaced.
        /// </summary>
        public double SupportHeight { get{return mSupportHeight;} set{mSupportHeight = value;} }
        public double CutProjection { get{return mCutProjection;} set{mCutProjection = value;} }
        public double RidgeOffset { get{return mRidgeOffset;} set{mRidgeOffset = value;} }

        public double DrillDiameterRafter
        { 
          get{return mDrillDiameterRafter;} 
          set
          {
            mDrillDiameterRafter = value;            
          }
        }

        public double DrillDiameterPurlin
        { 
          get{return mDrillDiameterPurlin;} 
          set
          {
            mDrillDiameterPurlin = value; 
          }
           
        }




        #endregion

        #region Tag
        /// <summary>
        /// When set, it must be a CyDialogPage with at least one page node for drill creation to
        /// succeed. Otherwise the drill methods fail into their catch blocks.
        /// </summary>
        public object  Tag
        {
          get
          {
            return mTag;
          }
          set
          {
            mTag = value;
          }
        }
        #endregion Tag
      }
    
      /// <summary>
      /// A Collection of TiePieces
      /// </summary>
      [Serializable]
      public class TiePieceCollection : System.Collections.CollectionBase, ICloneable
      {
          /// <summary>
          /// Each element is cloned through TiePiece.Clone, so the new list holds new pieces that
          /// still share their parent crease and tag with the originals.
          /// </summary>
          public object Clone()
          {
            TiePieceCollection list = new TiePieceCollection();

            foreach(TiePiece tp in this)
            {
              list.Add(tp.Clone() as TiePiece);
            }

            return list; 
          }

        /// <summary>
        /// Whether a TiePiece is contained in the collection
        /// </summary>
        public bool Contains(TiePiece obj)
        {
          return base.List.Contains(obj);
        }

        /// <summary>
        /// Adds a TiePiece to the collection
        /// </summary>
        public int Add(TiePiece obj)
        {
          return base.List.Add (obj);
        }

        /// <summary>
        /// Adds the TiePieces contained in the collection to this collection.
        /// </summary>
        public void AddRange(TiePieceCollection col)
        {
          // Adds the same piece references, not copies, so both collections then hold shared
          // objects.
          foreach(TiePiece tp in col)
          {
            Add(tp);
          }
        }

        /// <summary>
        /// Returns the index of the TiePiece
        /// </summary>
        public int IndexOf(TiePiece obj)
        {
          return base.List.IndexOf(obj);
        }

        /// <summary>
        /// Removes a TiePiece from the collection
        /// </summary>
        public void Remove(TiePiece obj)
        {
          base.List.Remove(obj);
        }

        /// <summary>
        /// The indexing function
        /// </summary>
        public TiePiece this[int i]
        {
          get
          {
            // The cast throws if the underlying list holds an object that is not a TiePiece.
            return (TiePiece)base.List[i];
          }
          set
          {
            base.List[i] = value;
          }
        }
      }
    }
  }
}
