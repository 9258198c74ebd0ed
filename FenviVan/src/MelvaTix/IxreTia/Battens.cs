/*
 * Holds the batten (roof lath) settings of one crease and turns them into lath cross-section
 * polygons. Compute works out the lath count and spacing from the crease's section width, pitch
 * and overhang, either dividing the slope evenly or picking the count whose overhang comes closest
 * to ProjectionAbout. Create then lays the laths out in local along-slope coordinates through
 * CreateLocal and moves them onto the roof with a pitch rotation anchored where the roof surface
 * line meets the layer distance. Create draws with whatever NumBricks and LathingDistance were
 * last set, so after a geometry change Compute has to run before it. Settings persist through
 * ISerializable and the dialog defaults store, neither of which carries the parent crease.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// ICyDialogDefaultsProvider is served by ReadDefaults and WriteDefaults, which keep the values
    /// under a BattensProperties configuration category.
    /// </summary>
    [Serializable]
    public class Battens : ICloneable, ISerializable, ICyDialogDefaultsProvider
    {

        #region member variable
        /// <summary>
        /// Nominal lath spacing; Compute divides by it, so a near-zero value aborts the projection
        /// mode or is reset to 0.34 in the other mode.
        /// </summary>
        private double mFixLathingDistance;
        /// <summary>
        /// Spacing CreateLocal uses between intermediate laths; Compute overwrites it with either
        /// the evenly divided length or FixLathingDistance.
        /// </summary>
        private double mLathingDistance;
        /// <summary>
        /// Perpendicular distance from the roof surface, returned by GetOffset and fed into
        /// CreateVector and the eaves hand length.
        /// </summary>
        private double mRoofDistance;
        /// <summary>
        /// Gap kept at the ridge end; ComputeDivisionLenght subtracts it and CalcProjectionAbout
        /// adds it, so the final lath stops this far short of the along-slope length.
        /// </summary>
        private double mRidgeLathingDistance;
        /// <summary>
        /// Step from the last intermediate lath to the final lath in CreateLocal.
        /// </summary>
        private double mLastLathingDistance;
        /// <summary>
        /// Step from the eaves-side piece to the first lath along the slope in local coordinates.
        /// </summary>
        private double mFirstLathingDistance;
        private double mLathWidth; // lath width
        private double mLathHeight; // lath height
        /// <summary>
        /// Target horizontal overhang; starts as the crease overhang, is matched against in
        /// projection mode and passed to OverhangNotAbout otherwise.
        /// </summary>
        private double mProjectionAbout; // project abaut 
        /// <summary>
        /// Horizontal shift added to the width in ComputeDivisionLenght and used by CreateVector to
        /// slide the laths down the slope by Offset/cos(pitch).
        /// </summary>
        private double mOffset;
        /// <summary>
        /// Count of intermediate laths between the first and final lath; the default -1 makes
        /// CreateLocal's loop skip, and CreateLocal caps it at 200.
        /// </summary>
        private int mNumBricks;
        private int mTypVarValue;
        private bool mCreate; // to add the batten
        private bool mIsProjectionAbout; // project abaut or tiling
        private eLathLocation mFirstLathLocation;  // is the lath laid flat or on edge?
        private eEavesType mEavesType;
        /// <summary>
        /// Source of pitch, widths, overhang and eaves board; it is not serialized, so a
        /// deserialized object has it null until ParentCrease is set, and Create then returns
        /// false.
        /// </summary>
        private Crease mParentCrease;

        // TAG - Arbitrary data
        private Object mTag;

        #endregion


        /// <summary>
        /// Fills fixed starting values and takes ProjectionAbout from the crease overhang, so
        /// parentCrease must not be null; batten creation starts switched off.
        /// </summary>
        public Battens(Crease parentCrease)
        {
            mOffset = 0;
            mFixLathingDistance = 0.34;
            mLathingDistance = 0.34; // Abstand
            mRoofDistance = 0.0280;
            mRidgeLathingDistance = 0.060;
            mLastLathingDistance = 0.32;
            mFirstLathingDistance = 0.32;
            mProjectionAbout = parentCrease.Overhang;
            mLathWidth = 0.030; // lath width
            mLathHeight = 0.050; // lath height
            mNumBricks = -1;
            mCreate = false;
            mTypVarValue = 0;
            mEavesType = eEavesType.eParallel;
            mFirstLathLocation = eLathLocation.eFlat;
            mParentCrease = parentCrease;
            mIsProjectionAbout = false;
        }

        /// <summary>
        /// All fields come from CopyValues, including the shared parent crease and tag.
        /// </summary>
        public Battens(Battens source)
        {
            CopyValues(source);
        }

        /// <summary>
        /// Restores the 16 values GetObjectData writes, by the same keys; parent crease and tag are
        /// not in the stream and stay null.
        /// </summary>
        protected Battens(SerializationInfo info, StreamingContext context)
        {			
            mFixLathingDistance = (double)info.GetValue("FixLathingDistance", typeof(double));
            mLathingDistance = (double)info.GetValue("LathingDistance", typeof(double));
            mRoofDistance = (double)info.GetValue("RoofDistance", typeof(double));
            mRidgeLathingDistance = (double)info.GetValue("RidgeLathingDistance", typeof(double));
            mLastLathingDistance = (double)info.GetValue("LastLathingDistance", typeof(double));
            mFirstLathingDistance = (double)info.GetValue("FirstLathingDistance", typeof(double));
            mLathWidth = (double)info.GetValue("LathWidth", typeof(double));
            mLathHeight = (double)info.GetValue("LathHeight", typeof(double));
            mProjectionAbout = (double)info.GetValue("ProjectionAbout", typeof(double));
            mOffset = (double)info.GetValue("Offset", typeof(double));
            mNumBricks = (int)info.GetValue("NumBricks", typeof(int));
            mTypVarValue = (int)info.GetValue("TypVarValue", typeof(int));
            mCreate = (bool)info.GetValue("Create", typeof(bool));
            mIsProjectionAbout = (bool)info.GetValue("IsProjectionAbout", typeof(bool));
            mFirstLathLocation = (eLathLocation)info.GetValue("FirstLathLocation", typeof(eLathLocation));
            mEavesType = (eEavesType)info.GetValue("EavesType", typeof(eEavesType));
        }



        /// <summary>
        /// The copy points at the same parent crease and tag object as this one.
        /// </summary>
        public object Clone()
        {
            return new Battens(this);
        }

        /// <summary>
        /// Loads every setting except ProjectionAbout from the BattensProperties category; an
        /// option that is missing or has a null value resets its field to a fixed value, which for
        /// mCreate is true rather than the constructor's false. Returns false only when the event
        /// carries no category; a missing BattensProperties category leaves all fields untouched
        /// and still returns true.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            bool fResult = true;

            if (configCategory != null)
            {
                CyConfigCategory toolbarCategory = configCategory.FindCategory("BattensProperties");
                if (toolbarCategory != null)
                {
                    CyConfigOption option = toolbarCategory.Options["mFixLathingDistance"];
                    if (option != null && option.Value != null)
                        mFixLathingDistance = (double)option.Value;
                    else
                        mFixLathingDistance = 0.34;

                    option = toolbarCategory.Options["mLathingDistance"];
                    if (option != null && option.Value != null)
                        mLathingDistance = (double)option.Value;
                    else
                        mLathingDistance = 0.34;

                    option = toolbarCategory.Options["mRoofDistance"];
                    if (option != null && option.Value != null)
                        mRoofDistance = (double)option.Value;
                    else
                        mRoofDistance = 0.0280;

                    option = toolbarCategory.Options["mRidgeLathingDistance"];
                    if (option != null && option.Value != null)
                        mRidgeLathingDistance = (double)option.Value;
                    else
                        mRidgeLathingDistance = 0.06;

                    option = toolbarCategory.Options["mLastLathingDistance"];
                    if (option != null && option.Value != null)
                        mLastLathingDistance = (double)option.Value;
                    else
                        mLastLathingDistance = 0.32;

                    option = toolbarCategory.Options["mFirstLathingDistance"];
                    if (option != null && option.Value != null)
                        mFirstLathingDistance = (double)option.Value;
                    else
                        mFirstLathingDistance = 0.32;

                    option = toolbarCategory.Options["mLathWidth"];
                    if (option != null && option.Value != null)
                        mLathWidth = (double)option.Value;
                    else
                        mLathWidth = 0.030;

                    option = toolbarCategory.Options["mLathHeight"];
                    if (option != null && option.Value != null)
                        mLathHeight = (double)option.Value;
                    else
                        mLathHeight = 0.050;

                    option = toolbarCategory.Options["mOffset"];
                    if (option != null && option.Value != null)
                        mOffset = (double)option.Value;
                    else
                        mOffset = 0;

                    option = toolbarCategory.Options["mNumBricks"];
                    if (option != null && option.Value != null)
                        mNumBricks = (int)option.Value;
                    else
                        mNumBricks = -1;

                    option = toolbarCategory.Options["mTypVarValue"];
                    if (option != null && option.Value != null)
                        mTypVarValue = (int)option.Value;
                    else
                        mTypVarValue = 0;

                    option = toolbarCategory.Options["mCreate"];
                    if (option != null && option.Value != null)
                        mCreate = (bool)option.Value;
                    else
                        mCreate = true;

                    option = toolbarCategory.Options["mIsProjectionAbout"];
                    if (option != null && option.Value != null)
                        mIsProjectionAbout = (bool)option.Value;
                    else
                        mIsProjectionAbout = false;

                    option = toolbarCategory.Options["mFirstLathLocation"];
                    if (option != null && option.Value != null)
                        mFirstLathLocation = (eLathLocation)option.Value;
                    else
                        mFirstLathLocation = eLathLocation.eFlat;

                    option = toolbarCategory.Options["mEavesType"];
                    if (option != null && option.Value != null)
                        mEavesType = (eEavesType)option.Value;
                    else
                        mEavesType = eEavesType.eParallel;
                }
            }
            else
            {
                fResult = false;
            }

            return fResult;			
        }

        /// <summary>
        /// Mirrors ReadDefaults: makes sure a BattensProperties category exists, then stores each
        /// field under the same option name ReadDefaults looks up. ProjectionAbout is not stored.
        /// Returns false only when the event has no category.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool ok = true;
            CyConfigCategory configCategory = eventArgs.ConfigCategory;

            if (configCategory != null)
            {
                CyConfigCategory toolbarCategory = configCategory.FindCategory("BattensProperties");

                // Added on first save so later ReadDefaults calls find the category.
                if (toolbarCategory == null)
                {
                    toolbarCategory = new CyConfigCategory("BattensProperties");
                    configCategory.Categories.Add(toolbarCategory);
                }

                // Write order differs from ReadDefaults, which is harmless because each option is
                // addressed by name.
                CyConfigOption option = toolbarCategory.Options["mFixLathingDistance", true];
                if (option != null)
                    option.Value = mFixLathingDistance;

                option = toolbarCategory.Options["mOffset", true];
                if (option != null)
                    option.Value = mOffset;

                option = toolbarCategory.Options["mLathingDistance", true];
                if (option != null)
                    option.Value = mLathingDistance;

                option = toolbarCategory.Options["mRoofDistance", true];
                if (option != null)
                    option.Value = mRoofDistance;

                option = toolbarCategory.Options["mRidgeLathingDistance", true];
                if (option != null)
                    option.Value = mRidgeLathingDistance;

                option = toolbarCategory.Options["mLastLathingDistance", true];
                if (option != null)
                    option.Value = mLastLathingDistance;

                option = toolbarCategory.Options["mFirstLathingDistance", true];
                if (option != null)
                    option.Value = mFirstLathingDistance;

                option = toolbarCategory.Options["mLathWidth", true];
                if (option != null)
                    option.Value = mLathWidth;

                option = toolbarCategory.Options["mLathHeight", true];
                if (option != null)
                    option.Value = mLathHeight;

                option = toolbarCategory.Options["mNumBricks", true];
                if (option != null)
                    option.Value = mNumBricks;

                option = toolbarCategory.Options["mCreate", true];
                if (option != null)
                    option.Value = mCreate;

                option = toolbarCategory.Options["mTypVarValue", true];
                if (option != null)
                    option.Value = mTypVarValue;

                option = toolbarCategory.Options["mEavesType", true];
                if (option != null)
                    option.Value = mEavesType;

                option = toolbarCategory.Options["mIsProjectionAbout", true];
                if (option != null)
                    option.Value = mIsProjectionAbout;


                option = toolbarCategory.Options["mFirstLathLocation", true];
                if (option != null)
                    option.Value = mFirstLathLocation;



            }
            else
            {
                ok = false;
            }			

			
            return ok;
		
		
        }

        /// <summary>
        /// Key names here must stay identical to those read in the serialization constructor; a new
        /// field has to be added in both places.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("FixLathingDistance", mFixLathingDistance);
            info.AddValue("LathingDistance", mLathingDistance);
            info.AddValue("RoofDistance", mRoofDistance);
            info.AddValue("RidgeLathingDistance", mRidgeLathingDistance);
            info.AddValue("LastLathingDistance", mLastLathingDistance);
            info.AddValue("FirstLathingDistance", mFirstLathingDistance);
            info.AddValue("LathWidth", mLathWidth);
            info.AddValue("LathHeight", mLathHeight);
            info.AddValue("ProjectionAbout", mProjectionAbout);
            info.AddValue("Offset", mOffset);
            info.AddValue("NumBricks", mNumBricks);
            info.AddValue("TypVarValue", mTypVarValue);
            info.AddValue("Create", mCreate);
            info.AddValue("IsProjectionAbout", mIsProjectionAbout);
            info.AddValue("FirstLathLocation", mFirstLathLocation);
            info.AddValue("EavesType", mEavesType);
        }




        /// <summary>
        /// Assigns every field from source, including the parent crease and tag references, so both
        /// objects share one crease afterwards.
        /// </summary>
        public void CopyValues(Battens source)
        {
            this.mTypVarValue = source.mTypVarValue;
            this.mParentCrease = source.mParentCrease;
            this.mCreate = source.mCreate;
            this.mEavesType = source.mEavesType;
            this.mFirstLathingDistance = source.mFirstLathingDistance;
            this.mFirstLathLocation = source.mFirstLathLocation;
            this.mFixLathingDistance = source.mFixLathingDistance;
            this.mIsProjectionAbout = source.mIsProjectionAbout;
            this.mLastLathingDistance = source.mLastLathingDistance;
            this.mLathHeight = source.mLathHeight;
            this.mLathingDistance = source.mLathingDistance;
            this.mLathWidth = source.mLathWidth;
            this.mNumBricks = source.mNumBricks;
            this.mOffset = source.mOffset;
            this.mProjectionAbout = source.mProjectionAbout;
            this.mRidgeLathingDistance = source.mRidgeLathingDistance;
            this.mRoofDistance = source.mRoofDistance;     
            this.mTag = source.mTag;
        }




        /// <summary>
        /// Rotates the lath offset from GetDistEavesPointLastTraupe by +pitch, the opposite of the
        /// -pitch rotation Create uses to place laths, so its x part is that offset on the laths'
        /// local along-slope axis, then adds FirstLathingDistance to reach the lath placed right
        /// after the eaves piece.
        /// </summary>
        public double GetDistanceEavespointToSecendBatten()
        {
            double degree = mParentCrease.Pitch;
            Vector2 P3 = GetDistEavesPointRaftHand();
            Vector2 P4 = GetDistEavesPointLastTraupe();

            Matrix34 rot1 = Matrix34.RotationZ(Util.Cos(degree), Util.Sin(degree));

            Matrix34 rot2 = Matrix34.RotationZ(Util.Cos(-degree), Util.Sin(-degree));

            rot2 *= Matrix34.Translation(P3.x, P3.y, 0);

            Vector2 uv = rot1.MultPointUV(P4.x, P4.y, 0);
            return uv.x + this.FirstLathingDistance;
        }



        /// <summary>
        /// Builds the cross-sections in local coordinates where x runs along the slope from the
        /// eaves and y across the lath. The first polygon is the eaves board section when the board
        /// is created, otherwise an eaves-side lath; each following lath's larger-x edge sits at
        /// its running distance. With First 0.32, NumBricks 2, LathingDistance 0.34 and Last 0.32
        /// the laths end at x 0.32, 0.66, 1.00 and 1.32, giving five polygons.
        /// </summary>
        public bool CreateLocal(double width, double thickness, Poly2List Polys)
        {
            try
            {
                EavesBoard eb = mParentCrease.EavesBoard;

                if (!eb.WithCreateEavesBoard)
                {
                    // Flat puts the lath's thickness along x and its width across; on edge swaps
                    // the two.
                    if (this.mFirstLathLocation == eLathLocation.eFlat)
                    {
                        Polys.Add(this.CreePolyRectangle(thickness, 0, thickness, width));
                    }
                    else
                    {
                        Polys.Add(this.CreePolyRectangle(width, 0, width, thickness));
                    }
                }
                else
                {
                    Polys.Add(eb.GetCrossSectionPoly(eb.Height, 0, eb.Height, eb.Width, eb.TopMeasure));
                }

                Polys.Add(this.CreePolyRectangle(this.mFirstLathingDistance, 0, thickness, width));

                double distanceToSecondLath = this.mFirstLathingDistance;
                // A negative NumBricks such as the default -1 leaves the loop empty, so only the
                // first and final laths are drawn.
                long numBricks = Util.Min(200, this.mNumBricks);
                for (long i = 0; i < numBricks; i++)
                {
                    distanceToSecondLath += this.LathingDistance;
                    Polys.Add(this.CreePolyRectangle(distanceToSecondLath, 0, thickness, width));


                }

                // The final lath uses LastLathingDistance instead of the regular spacing.
                distanceToSecondLath += this.mLastLathingDistance;
				Polys.Add(this.CreePolyRectangle(distanceToSecondLath, 0, thickness, width));
                  
                return true;
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false; polygons already added stay in the
                // list.
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Produces the lath polygons in roof coordinates by running CreateLocal and transforming
        /// the result; dPos and bMirrow flip it for the mirrored side. Returns false when battens
        /// are switched off, there is no parent crease, the pitch is vertical, or an exception is
        /// shown. Index 0 is treated as the eaves piece and tagged with this object, so any entries
        /// already in Polys would be transformed and tagged too.
        /// </summary>
        public bool Create(double dPos, bool bMirrow, Poly2List Polys)
        {
            try
            {
                if (this.mCreate == false)
                    return false;

                if (mParentCrease == null)
                    return false;

                double width = this.LathWidth;
                double thickness = this.LathHeight;

                CreateLocal(width, thickness, Polys);

                        
                double dPitchRad = mParentCrease.Pitch;
                // Horizontal position of the anchor: the crease's layer distance minus its
                // overhang.
                double layerDistance = this.mParentCrease.LayerDistance - mParentCrease.Overhang;

                double dCosP = Util.Cos(dPitchRad);
                // On this early return Polys keeps the untransformed local polygons from
                // CreateLocal.
                if (Util.Abs(dCosP) < 0.00001)
                    return false;

                double dSinP = Util.Sin(dPitchRad);
                double dTgP = Util.Tan(dPitchRad);

                Vector2 P3 = new Vector2();
                Vector2 P3Org = new Vector2();

                // P3 becomes the point on the roof surface line at x = layerDistance.
                Line2 ln1 = GetLineABoard();
                Line2 ln2 = new Line2(layerDistance, 100, layerDistance, 0);
                ln1.IntersectLine(ln2, P3);
                
                // P3Org anchors the eaves board with the board's own roof distance and width,
                // while P3 is shifted by the lath offset to anchor the laths.
                P3Org = new Vector2(P3);
                P3Org += GetDistEavesPointRaftHand(); //Eavespoint

                P3 += GetDistEavesPointLastTraupe();

                // rot1 turns local coordinates by the pitch and moves them to P3; with mirroring
                // it is also composed with a half turn about the Y axis (cosine -1) and a shift by
                // dPos.
                Matrix34 rot1 = Matrix34.RotationZ(Util.Cos(-dPitchRad), Util.Sin(-dPitchRad));
                rot1 *= Matrix34.Translation(P3.x, P3.y, 0);
                if (bMirrow)
                {
                    rot1 *= Matrix34.RotationY(-1, 0);
                    rot1 *= Matrix34.Translation(dPos, 0, 0);
                }

                // rot2 is the same placement anchored at P3Org, used only for an eaves board
                // polygon.
                Matrix34 rot2 = Matrix34.RotationZ(Util.Cos(-dPitchRad), Util.Sin(-dPitchRad));
                rot2 *= Matrix34.Translation(P3Org.x, P3Org.y, 0);
                if (bMirrow)
                {
                    rot2 *= Matrix34.RotationY(-1, 0);
                    rot2 *= Matrix34.Translation(dPos, 0, 0);
                }


                EavesBoard eb = mParentCrease.EavesBoard;
                // Index 0 is the eaves board only when the board is created; otherwise it is an
                // ordinary lath and goes through rot1 like the rest. Point 1 of each polygon gets
                // the tag of the object it came from.
                for (int i = 0; i < Polys.Count; i++)
                {
                    if (i == 0 && eb.WithCreateEavesBoard)
                    {
                        SectionPair.PairMath.TransformPoly3(rot2, Polys[i]);
                        Polys[i].Points[1].Tag = eb.Tag;
                    }
                    else
                    {
                        Polys[i].Points[1].Tag = this.Tag;

                        SectionPair.PairMath.TransformPoly3(rot1, Polys[i]);
                    }
					
                }

                // If ParentSection is not a Section, section is null and the access below throws
                // into the catch, so Create shows the error and returns false.
                Section section = mParentCrease.ParentSection as Section;
		
                if (section.Mirroring == false)
                {
                    SectionPair.PairMath.MirroringHor(false, section.MirrorPosition, Polys);	
                }

                // The first point of the first polygon carries a reference back to this Battens
                // object.
                Polys[0].Points[0].Tag = this;

                return true;
            }
            catch (Exception excep)
            {
                Globals.ShowError(excep);
                return false;
            }
        }

        /// <summary>
        /// Works out NumBricks and LathingDistance for the crease and writes the resulting
        /// horizontal overhang into the crease's OverhangNotAbout. Nothing is computed for a verge
        /// crease or while battens are switched off.
        /// </summary>
        public bool Compute()
        {
            try
            {
                if (mParentCrease.IsVerge == true)
                    return false;
			
                if (mCreate == false)
                    return false;


                double minLenGar = 0;
                double minLenUeber = 0;
                long minLenPos = -1;
                double dCosRad;

                // Projection mode keeps the fixed spacing and picks how many intermediate laths
                // give the overhang closest to ProjectionAbout.
                if (this.mIsProjectionAbout == true)
                {
                    minLenGar = 0; // Gap
                    minLenUeber = 1e99; // about
                    minLenPos = -1;

                    dCosRad = Util.Cos(mParentCrease.Pitch);
                    if (Util.Abs(dCosRad) < 0.00001)
                        return false;
                    if (Util.Abs(this.mFixLathingDistance) < 0.00001)
                        return false;
				
                    double dMaxProj = mParentCrease.SectionWidth;
                    dMaxProj += this.ProjectionAbout;

                    // On the first crease with an eaves cap, the horizontal reach is shortened by
                    // the x coordinate where the cap meets the crease.
                    if (mParentCrease.CreaseIndex == 0 &&
                        (mParentCrease.ParentSection as Section).EavesCapCrease.CreateEavesCap)
                    {
                        double moveEavesToCap = (mParentCrease.ParentSection as Section).EavesCapCrease.IntersectOnCrease().x;
                        dMaxProj -= moveEavesToCap;
                    }

                    // Each lath step covers cos(pitch) * spacing horizontally. With SectionWidth
                    // 4.0, ProjectionAbout 0.5, cos 0.8 and spacing 0.34: 4.5 / 0.272 = 16.54, so
                    // 17 candidates i = 0..16 are tried.
                    int numBattens = (int)(dMaxProj / (dCosRad * mFixLathingDistance)) + 1;

                    for (int i = 0; i < numBattens; i++)
                    {
                        double fAbout = Util.Abs(this.CalcProjectionAbout(i) - this.ProjectionAbout);
                        // Strict less-than keeps the smaller count on ties. If no candidate is
                        // tried, minLenPos stays -1 and NumBricks becomes -1.
                        if (fAbout < minLenUeber)
                        {
                            minLenPos = i;
                            minLenUeber = fAbout;
                        }
                    }
				
                    NumBricks = (int)(minLenPos);
                    LathingDistance = mFixLathingDistance;
                    // OverhangNotAbout receives the overhang the chosen count actually produces,
                    // which generally differs from ProjectionAbout.
                    double compOverhang = CalcProjectionAbout(minLenPos);
       
                    mParentCrease.OverhangNotAbout = compOverhang;
                }
                else 
                {
                    // Here a near-zero spacing is replaced by 0.34 instead of aborting, keeping
                    // the division below finite.
                    if (Util.Abs(this.mFixLathingDistance) < 0.00001)
                        this.mFixLathingDistance = 0.34;

                    // The target overhang passes through unchanged, and the spacing is stretched
                    // to fit instead.
                    mParentCrease.OverhangNotAbout = ProjectionAbout;
                   

                    if (mParentCrease.SectionWidth > 0.0001)
                    {
                        double lenWood = ComputeDivisionLenght();
                        // Rounds up from a fraction of 0.49: lenWood 4.946 and spacing 0.34 give
                        // 14.55 + 0.51 = 15.06, so 15 spans of 0.3297. At least one span is kept,
                        // so a short or negative length still divides by 1.
                        int numBattens = (int)(lenWood / mFixLathingDistance + 0.51);
                        if (numBattens < 1)
                            numBattens = 1;
                        this.LathingDistance = lenWood / numBattens;
                        this.NumBricks = numBattens;
                    }


                }
                return true;
            }
            catch (Exception excep)
            {
                Globals.ShowError(excep);
                return false;
            }
        }

        /// <summary>
        /// Returns the along-slope length left for regular spacing: horizontal reach (SectionWidth
        /// + Overhang + Offset) over cos(pitch), corrected by the eaves hand, minus first, last and
        /// ridge distances. CreateLocal puts the final lath at First + NumBricks*LathingDistance +
        /// Last, and Compute makes that product equal this value, so the final lath ends
        /// RidgeLathingDistance short of the corrected slope length. Returns 0 for a vertical
        /// pitch.
        /// </summary>
        public double ComputeDivisionLenght()
        {
            double dCosRad = Util.Cos(mParentCrease.Pitch);
            if (Util.Abs(dCosRad) < 0.00001)
                return 0;


            double Width = mParentCrease.SectionWidth +  mParentCrease.Overhang + this.Offset;
            double overhangHorizontal = Width / dCosRad;

            double lengthHand = 0d;

            // Parallel adds RoofDistance*tan(pitch), vertical-top subtracts the first lath's
            // across-slope size times tan(pitch), other types add nothing. Example: SectionWidth
            // 4, Overhang 0.5, Offset 0, cos 0.8, tan 0.75, RoofDistance 0.028, parallel gives
            // 5.625 + 0.021 - 0.70 = 4.946.
            if (this.EavesType == eEavesType.eParallel)
                lengthHand = GetEavesHandLength();
            else if (this.EavesType == eEavesType.eVertikalTop)
            {
                double Height = this.LathWidth;
                if (this.FirstLathLocation == eLathLocation.eOnEdge) Height = this.LathHeight;

                lengthHand = -Height * Util.Tan(mParentCrease.Pitch);
            }


            double lenUeber = overhangHorizontal + lengthHand;
            return lenUeber - this.FirstLathingDistance -
                this.LastLathingDistance -
                this.RidgeLathingDistance;
        }

        /// <summary>
        /// For a adjustment lathing distance
        /// </summary>
        private double CalcProjectionAbout(long pos)
        {
            // Inverse of ComputeDivisionLenght for a fixed spacing: ridge, last and first
            // distances plus pos spacings, minus the eaves hand, are projected back to horizontal
            // with cos(pitch), then Offset and SectionWidth are removed to leave the overhang pos
            // intermediate laths produce. With ridge 0.06, last and first 0.32, spacing 0.34, pos
            // 14, hand 0.021, cos 0.8, Offset 0, SectionWidth 4: (5.46 - 0.021) * 0.8 - 4 = 0.351.
            double dCosRad = Util.Cos(mParentCrease.Pitch);
            if (Util.Abs(dCosRad) < 0.00001)
                return 0;

            double lengthHand = 0d;

            if (this.EavesType == eEavesType.eParallel)
            {
                lengthHand = GetOffset() * Util.Tan(mParentCrease.Pitch);
            }
            else if (this.EavesType == eEavesType.eVertikalTop)
            {
                // Vertical-top here uses LathWidth regardless of FirstLathLocation.
                double Height = this.LathWidth;

                lengthHand = -Height * Util.Tan(mParentCrease.Pitch);

            }

            double lenUeber = dCosRad * (RidgeLathingDistance +
                                          this.LastLathingDistance +
                                          this.FirstLathingDistance +
                                          pos * this.mFixLathingDistance -
                                          lengthHand) -
                                          this.Offset;

           return lenUeber - mParentCrease.SectionWidth;
        }

        // Length of the eaves hand along the pitch
        private double GetEavesHandLength()
        {
            // Same RoofDistance*tan(pitch) as the parallel case of CalcProjectionAbout, with 0
            // when there is no parent crease.
            if (this.mParentCrease == null)
                return 0;

            return GetOffset() * Util.Tan(mParentCrease.Pitch);
        }







        // Creates the offset vector for the given distances depending on the eaves type
        private Vector2 CreateVector(double p1, double p2)
        {
            // Offset from the eaves point for a perpendicular distance p1 and a lath size p2, the
            // latter used only for vertical-top. The Offset terms (-Offset, -Offset*tan) move the
            // point down the slope by Offset/cos(pitch) in each case. Parallel moves p1 along the
            // slope normal, e.g. p1 0.028, sin 0.6, cos 0.8, Offset 0 gives (-0.0168, 0.0224);
            // vertical lifts straight up by p1/cos, the rise that keeps perpendicular distance p1.
            try
            {
                Vector2 vecResult = new Vector2();

                // A missing crease or vertical pitch yields the freshly constructed vector instead
                // of an offset.
                if (this.mParentCrease == null)
                    return vecResult;

                double dPitchRad = mParentCrease.Pitch;
                double dCosP = Util.Cos(dPitchRad);
                if (Util.Abs(dCosP) < 0.00001)
                    return vecResult;
                double dSinP = Util.Sin(dPitchRad);
                double dTgP = Util.Tan(dPitchRad);

                switch (this.mEavesType)
                {
                    case eEavesType.eVertikal:
                        vecResult.x = vecResult.x - this.mOffset;
                        vecResult.y = vecResult.y + p1 / dCosP - this.mOffset * dTgP;
                        break;
                    case eEavesType.eVertikalTop:
                        vecResult.x = vecResult.x + p2 * dSinP - this.mOffset;
                        vecResult.y = vecResult.y + p1 / dCosP + p2 * dSinP * dTgP - this.mOffset * dTgP;
                        break;
                    case eEavesType.eParallel:
                    default:
                        vecResult.x = vecResult.x - p1 * dSinP - this.mOffset;
                        vecResult.y = vecResult.y + p1 * dCosP - this.mOffset * dTgP;
                        break;
                }

                return vecResult;
            }
            catch (Exception excep)
            {
                // On an exception the error is shown and null is returned instead of a vector.
                Globals.ShowError(excep);
                return null;
            }
        }

        // This function creates a small rectangle which is used for the battening
        private Poly2 CreePolyRectangle(double dAnda, double dVorn, double dDicke, double dBreite)
        {
            // Spans x from dAnda - dDicke to dAnda and y from dVorn to dVorn + dBreite, points
            // counter-clockwise from the lower-left; point 1 is the corner at (dAnda, dVorn), the
            // one Create tags.
            Poly2 poly2 = new Poly2();

            poly2.Points.Add(new Vector2(dAnda - dDicke, dVorn));
            poly2.Points.Add(new Vector2(dAnda, dVorn));
            poly2.Points.Add(new Vector2(dAnda, dVorn + dBreite));
            poly2.Points.Add(new Vector2(dAnda - dDicke, dVorn + dBreite));

            return poly2;
        }

        // This function calculates the distance from the eaves point
        // to the start of the lath 
        private Vector2 GetDistEavesPointLastTraupe()
        {
            // RoofDistance is the perpendicular distance; the first lath's across-slope size
            // (width when flat, height on edge) feeds the vertical-top term.
            double lathWidth = this.LathWidth;
            if (this.FirstLathLocation == eLathLocation.eOnEdge)
                lathWidth = this.LathHeight;

            return this.CreateVector(GetOffset(), lathWidth);
        }

        // This function calculates the distance from the eaves point
        // using the roof distance and width of the eaves board
        private Vector2 GetDistEavesPointRaftHand()
        {
            // Same offset computed from the eaves board's own RoofDistance and Width, used for the
            // board anchor in Create.
            EavesBoard eb = mParentCrease.EavesBoard;
            return this.CreateVector(eb.RoofDistance, eb.Width);

        }
        
        private double GetOffset()
        {
            return this.mRoofDistance;
        }

       
        // Creates the line of the roof surface starting at the layer height
        // with the pitch of the parent crease
        private Line2 GetLineABoard()
        {
            // The vertical-pitch fallback is never reached from Create, which checks the cosine
            // before calling this.
            double dCosPitch = Util.Cos(mParentCrease.Pitch);
            if (Util.Abs(dCosPitch) < 0.00001)
                return new Line2();

            double dSinPitch = Util.Sin(mParentCrease.Pitch);
        
            double dHeightWithDoubleRoof = 0;

            // With a double roof the line is raised by the vertical wood height the crease returns
            // for DoubleRoofDistance + DoubleRoofHeight.
            if (this.mParentCrease.WithDoubleRoof)
            {
                double distHoldingWood = this.mParentCrease.GetVertWood(
                    mParentCrease.DoubleRoofDistance + mParentCrease.DoubleRoofHeight);

                dHeightWithDoubleRoof = distHoldingWood;
            }

            Line2 line = new Line2();
            line.p1.x = 0;
            line.p1.y = mParentCrease.LayerHeight + dHeightWithDoubleRoof;
            // p2 lies one unit along the slope direction (cos, sin), so the line fixes position
            // and direction for the intersection in Create.
            line.p2.x = line.p1.x + (1.0 * dCosPitch);
            line.p2.y = line.p1.y + (1.0 * dSinPitch);

            return line;
        }


        #region #### get and set functions ###

        public double FixLathingDistance
        {
            get{ return mFixLathingDistance; }
            set{ mFixLathingDistance = value; }
        }

        public double LathingDistance
        {
            get { return mLathingDistance; }
            set { mLathingDistance = value; }
        }

        public double RoofDistance
        {
            get { return mRoofDistance; }
            set { mRoofDistance = value; }
        }

        public double RidgeLathingDistance
        {
            get { return mRidgeLathingDistance; }
            set { mRidgeLathingDistance = value; }
        }

        public double LastLathingDistance
        {
            get { return mLastLathingDistance; }
            set { mLastLathingDistance = value; }
        }

        public double FirstLathingDistance
        {
            get { return mFirstLathingDistance; }
            set { mFirstLathingDistance = value; }
        }

        public double LathWidth
        {
            get { return mLathWidth; }
            set { mLathWidth = value; }
        }

        public double LathHeight
        {
            get { return mLathHeight; }
            set { mLathHeight = value; }
        }

        public double ProjectionAbout
        {
            get { return mProjectionAbout; }
            set { mProjectionAbout = value; }
        }

        public double Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        public int NumBricks
        {
            get { return mNumBricks; }
            set { mNumBricks = value; }
        }

        public int TypVarValue
        {
            get { return mTypVarValue; }
            set { mTypVarValue = value; }
        }

        /// <summary>
        /// Exposes mCreate under another name; Create and Compute return false while it is false.
        /// </summary>
        public bool CreateBattens
        {
            get { return mCreate; }
            set { mCreate = value; }
        }

        public bool IsProjectionAbout
        {
            get { return mIsProjectionAbout; }
            set { mIsProjectionAbout = value; }
        }   
 
        public eLathLocation FirstLathLocation
        {
            get { return mFirstLathLocation; }
            set { mFirstLathLocation = value; }
        }

        public eEavesType EavesType
        {
            get { return mEavesType; }
            set { mEavesType = value; }
        }

        /// <summary>
        /// Has to be set after deserialization, since the stream does not carry it.
        /// </summary>
        public Crease ParentCrease
        {
            get { return mParentCrease; }
            set { mParentCrease = value; }
        }

        public Object Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

        #endregion

    }
}
