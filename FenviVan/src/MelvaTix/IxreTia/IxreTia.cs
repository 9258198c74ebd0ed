/*
 * Models the purlins on a sloped hall roof and the profile of a corrugated sheet cladding.
 * HallPurlins reads the pitch, section width, overhang and layer data from its parent Crease and
 * turns them into a rafter length along the slope. It spaces purlin positions between a first
 * offset and a ridge offset: Compute derives the spacing from a target distance, and
 * SetDividerCount derives it from a fixed count. CreateLocal or CreatePurlinAxis then lay out the
 * profiles, and Create moves them onto the roof plane. CorrugatedSheetCladdingData holds the wave
 * sizes of a sheet profile and builds its closed cross-section polygon.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;

namespace FenviVan.MelvaTix.IxreTia
{
	#region klasse HallPurlins

	/// <summary>
	/// Summary description for HallPurlins.
	/// </summary>
	[Serializable()]
	public class HallPurlins : ICloneable, ISerializable, ICyDialogDefaultsProvider 
	{
		#region members
		/// <summary>
		/// Actual spacing along the slope between purlins. Compute and SetDividerCount derive it;
		/// it is not stored in the dialog defaults.
		/// </summary>
		private double			mPurlinDistance;
		/// <summary>
		/// Target spacing the user asks for. Compute turns it into a whole number of equal
		/// divisions.
		/// </summary>
		private double			mCircaPurlinDistance;
		/// <summary>
		/// Vertical offset added to every purlin profile's base height.
		/// </summary>
		private double			mRoofDistance;
		/// <summary>
		/// Gap kept free at the ridge end of the rafter. The last purlin sits at rafter length
		/// minus this gap.
		/// </summary>
		private double			mRidgePurlinDistance;
		/// <summary>
		/// Position of the first purlin, measured along the slope from the eaves end.
		/// </summary>
		private double			mFirstPurlinDistance;
		private double			mPurlinWidth;
		private double			mPurlinHeight;
		/// <summary>
		/// Layout variant. 0 places two profiles side by side at each position, 2 lowers each
		/// profile by its own height, and any other value places one profile at the base height.
		/// </summary>
		private int				mTypVarValue;
		/// <summary>
		/// Number of divisions between the first and last purlin. It stays -1 until Compute or
		/// SetDividerCount succeeds.
		/// </summary>
		private int				mCntDivders = -1;
		private bool			mCreate;
		/// <summary>
		/// Source of the pitch, section width, overhang, layer and rafter data. Every geometry
		/// method reads it, so it must be set before they are called.
		/// </summary>
		private Crease			mCrease;
        private object          mTag;
        private double          mCouplingOverlapping = 1.0;
        /// <summary>
        /// Initial values for coupling overlap and join distance. They survive when a serialized
        /// stream lacks these keys, because field initializers run before the serialization
        /// constructor.
        /// </summary>
        private double          mCouplingJoinDistance = 0.12;
		#endregion members


		#region properties
		public double PurlinDistance		{ get { return mPurlinDistance; }			set{ mPurlinDistance = value; } }
		public double CircaPurlinDistance	{ get { return mCircaPurlinDistance; }		set { mCircaPurlinDistance = value; } }
		public double RoofDistance			{ get { return mRoofDistance; }				set { mRoofDistance = value; } }
		public double RidgePurlinDistance	{ get { return mRidgePurlinDistance; }		set{ mRidgePurlinDistance = value; } }
		public double FirstPurlinDistance	{ get { return mFirstPurlinDistance; }		set{ mFirstPurlinDistance = value; } }
		public double PurlinWidth			{ get { return mPurlinWidth; }				set{ mPurlinWidth = value; } }
		public double PurlinHeight			{ get{ return mPurlinHeight; }				set{ mPurlinHeight = value; } }
		public int TypVarValue				{ get { return mTypVarValue; }				set { mTypVarValue = value; } }
		public int CntDivders				{ get { return mCntDivders; }				set { mCntDivders = value; } }
		public bool CreateHallPurlin		{ get { return mCreate; }					set{ mCreate = value; } }
		public Crease ParentCrease			{ get { return mCrease; }					set{ mCrease = value; } }
        public object Tag                   { get { return mTag; }                      set { mTag = value; } }
        public double CouplingOverlapping   { get { return mCouplingOverlapping; }      set { mCouplingOverlapping = value; } }
        public double CouplingJoinDistance  { get { return mCouplingJoinDistance; }     set { mCouplingJoinDistance = value; } }
        #endregion properties

       
        #region constructor
        /// <summary>
        /// Sets sizes to 1.25 spacing and a 0.12 × 0.24 profile, and leaves creation off. Both end
        /// gaps start equal to the profile width, so the first and last purlins start one width in
        /// from their ends.
        /// </summary>
        public HallPurlins(Crease parentCrease)
		{
			mPurlinDistance = 1.25;
			mCircaPurlinDistance = 1.25;
			mRoofDistance = 0.0;
			mPurlinWidth = 0.12;
			mPurlinHeight = 0.24;
			mTypVarValue = 0;
			mCreate = false;
			
			mRidgePurlinDistance = mPurlinWidth;
			mFirstPurlinDistance = mPurlinWidth;
			mCrease = parentCrease;
		}

		/// <summary>
		/// Takes every value through CopyValues. mCrease is not copied, so the new object has no
		/// ParentCrease until one is assigned.
		/// </summary>
		public HallPurlins(HallPurlins source)
		{
			CopyValues(source);
		}
	
		/// <summary>
		/// Restores the stored values by key. Crease, Tag and the divider count are not stored, so
		/// ParentCrease must be set again before any geometry call. The coupling keys are read
		/// separately so that streams without them still load.
		/// </summary>
		protected HallPurlins( SerializationInfo info, StreamingContext context )
		{
			mPurlinDistance = (double)info.GetValue( "PurlinDistance", typeof( double ) );
			mCircaPurlinDistance = (double)info.GetValue( "CircaPurlinDistance", typeof( double ) );
			mRoofDistance = (double)info.GetValue( "RoofDistance", typeof( double ) );
			mRidgePurlinDistance = (double)info.GetValue( "RidgePurlinDistance", typeof( double ) );
			mFirstPurlinDistance = (double)info.GetValue( "FirstPurlinDistance", typeof( double ) );
			mPurlinWidth = (double)info.GetValue( "PurlinWidth", typeof( double ) );
			mPurlinHeight = (double)info.GetValue( "PurlinHeight", typeof( double ) );
			mTypVarValue = (int)info.GetValue( "TypVarValue", typeof( int ) );
			mCreate = (bool)info.GetValue( "Create", typeof( bool ) );
            // If either coupling key is missing, the fields keep their initializer values. If only
            // the second is missing, the first is still taken.
            try
            {
                mCouplingOverlapping = (double)info.GetValue("couplingOverlapping", typeof(double));
                mCouplingJoinDistance = (double)info.GetValue("couplingJoinDistance", typeof(double));
            }
            catch
            {

            }

		}
		#endregion constructor

        #region ICloneable Member		
		public object Clone()
		{
			return new HallPurlins(this);
		}

		#endregion ICloneable Member	
        
        #region ICyDialogDefaultsProvider Member		
        /// <summary>
        /// Loads dialog defaults from the "HallPurlinsProperties" subcategory. It returns false
        /// only when the event carries no category. A missing subcategory returns true and leaves
        /// every field unchanged. PurlinDistance and the divider count are not read, because they
        /// are derived later by Compute.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = (eventArgs as CyDialogDefaultsEventArgs).ConfigCategory;

            bool hr = true;

            if (category != null)
            {
                CyConfigCategory subCategory = category.FindCategory("HallPurlinsProperties");
                if (subCategory != null)
                {
                    CyConfigOption option;

                    // Each missing option falls back to its own value, and these do not all match
                    // the constructor. Width falls back to 0.1 instead of 0.12, height to 0.2
                    // instead of 0.24, and creation to true.
                    option = subCategory.Options["mCircaPurlinDistance"];
                    mCircaPurlinDistance = (option == null || option.Value == null) ? 1.25 : (double)option.Value;

                    option = subCategory.Options["mRoofDistance"];
                    mRoofDistance = (option == null || option.Value == null) ? 0.0 : (double)option.Value;

                    option = subCategory.Options["mRidgePurlinDistance"];
                    mRidgePurlinDistance = (option == null || option.Value == null) ? 0.1 : (double)option.Value;

                    option = subCategory.Options["mFirstPurlinDistance"];
                    mFirstPurlinDistance = (option == null || option.Value == null) ? 0.1 : (double)option.Value;
                    
                    option = subCategory.Options["mPurlinWidth"];
                    mPurlinWidth = (option == null || option.Value == null) ? 0.1 : (double)option.Value;
                    option = subCategory.Options["mPurlinHeight"];
                    mPurlinHeight = (option == null || option.Value == null) ? 0.2 : (double)option.Value;

                    option = subCategory.Options["mTypVarValue"];
                    mTypVarValue = (option == null || option.Value == null) ? 0 : (int)option.Value;

                    option = subCategory.Options["mCreate"];
                    mCreate = (option == null || option.Value == null) ? true : (bool)option.Value;

                    // stored by WriteDefaults under its key with a leading space
                    option = subCategory.Options[" couplingOverlapping"];
                    mCouplingOverlapping = (option == null || option.Value == null) ? 0.2 : (double)option.Value;

                    option = subCategory.Options["couplingJoinDistance"];
                    mCouplingJoinDistance = (option == null || option.Value == null) ? 0.2 : (double)option.Value;
                }
            }
            else
            {
                hr = false;
            }

            return hr;
        }

        /// <summary>
        /// Saves the dialog defaults under "HallPurlinsProperties" and creates that subcategory
        /// when it is absent. Each option is requested with a second argument of true, and its
        /// value is written only if the lookup returns an option. The keys must match those in
        /// ReadDefaults, including the leading space on the overlap key.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {

            bool hr = true;

            CyConfigCategory category = (eventArgs as CyDialogDefaultsEventArgs).ConfigCategory;
            if (category != null)
            {
                CyConfigCategory parcat = category.FindCategory("HallPurlinsProperties");

                if (parcat == null)
                {
                    parcat = new CyConfigCategory("HallPurlinsProperties");
                    category.Categories.Add(parcat);
                }
                CyConfigOption option;

                option = parcat.Options["mCircaPurlinDistance", true];
                if (option != null) option.Value = mCircaPurlinDistance;
                
                option = parcat.Options["mRoofDistance", true];
                if (option != null) option.Value = mRoofDistance;

                option = parcat.Options["mRidgePurlinDistance", true];
                if (option != null) option.Value = mRidgePurlinDistance;

                option = parcat.Options["mFirstPurlinDistance", true];
                if (option != null) option.Value = mFirstPurlinDistance;

                option = parcat.Options["mPurlinWidth", true];
                if (option != null) option.Value = mPurlinWidth;

                option = parcat.Options["mPurlinHeight", true];
                if (option != null) option.Value = mPurlinHeight;
                
                option = parcat.Options["mCreate", true];
                if (option != null) option.Value = mCreate;

                option = parcat.Options["mTypVarValue", true];
                if (option != null) option.Value = mTypVarValue;

                option = parcat.Options["couplingJoinDistance", true];
                if (option != null) option.Value = mCouplingJoinDistance;

                option = parcat.Options[" couplingOverlapping", true];
                if (option != null) option.Value = mCouplingOverlapping;
            }
            else
            {
                hr = false;
            }

            return hr;
        }

		#endregion ICyDialogDefaultsProvider Member

       
        #region ISerializable Member
		/// <summary>
		/// Writes the keys that the serialization constructor reads back. Renaming a key here
		/// breaks loading of existing streams.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "PurlinDistance", mPurlinDistance );
			info.AddValue( "CircaPurlinDistance", mCircaPurlinDistance );
			info.AddValue( "RoofDistance", mRoofDistance );
			info.AddValue( "RidgePurlinDistance", mRidgePurlinDistance );
			info.AddValue( "FirstPurlinDistance", mFirstPurlinDistance );
			info.AddValue( "PurlinWidth", mPurlinWidth );
			info.AddValue( "PurlinHeight", mPurlinHeight );
			info.AddValue( "TypVarValue", mTypVarValue );
			info.AddValue( "Create", mCreate );
            info.AddValue("couplingOverlapping", mCouplingOverlapping);
            info.AddValue("couplingJoinDistance", mCouplingJoinDistance);
		}
		#endregion ISerializable member
		
		#region method

        /// <summary>
        /// Copies the numeric settings, the divider count and the Tag reference, but not the parent
        /// crease.
        /// </summary>
        public void CopyValues(HallPurlins source)
        {
            mPurlinDistance			= source.mPurlinDistance;			
            mCircaPurlinDistance	= source.mCircaPurlinDistance;		
            mRoofDistance			= source.mRoofDistance;			
            mRidgePurlinDistance	= source.mRidgePurlinDistance;		
            mFirstPurlinDistance	= source.mFirstPurlinDistance;		
            mPurlinWidth			= source.mPurlinWidth;			
            mPurlinHeight			= source.mPurlinHeight;			
            mTypVarValue			= source.mTypVarValue;			
            mCntDivders				= source.mCntDivders;				
            mCreate					= source.mCreate;	
            mCouplingJoinDistance   = source.mCouplingJoinDistance;
            mCouplingOverlapping    = source.mCouplingOverlapping;

            mTag						= source.mTag;
        }

        /// <summary>
        /// Fixes the number of divisions and derives the spacing from it. It returns false for a
        /// non-positive count, a near-vertical pitch, or a usable length shorter than one profile
        /// width. Example: pitch 0, width 10, overhang 0.5, both gaps 0.12. The usable length is
        /// 10.26, and with 8 divisions the spacing is 1.2825. That value divided by 0.05 is 25.65,
        /// which truncates to 25, plus one gives 26, so CircaPurlinDistance becomes 1.30.
        /// </summary>
        public bool SetDividerCount(int cnt)
		{
			if( cnt <= 0 )
				return false;

			// Dividing the horizontal run by the cosine gives the length along the slope. A
			// near-zero cosine is rejected before the division.
			double cosAlpha = Util.Cos( mCrease.Pitch );
			if( Util.Abs( cosAlpha ) < 1e-5 )
				return false;

			double roofLen = mCrease.SectionWidth + mCrease.Overhang;
			double len = roofLen/cosAlpha;

			double leftGap = mFirstPurlinDistance;

			double totalLen = len-leftGap-mRidgePurlinDistance;
			if( totalLen < PurlinWidth )
				return false;

			PurlinDistance = totalLen/cnt;
		
			// Rounds the spacing up to the next 0.05 step, so that Compute finds a target spacing
			// close to this one again.
			int nTmp = (int)(PurlinDistance/0.05)+1;
			CircaPurlinDistance = nTmp*0.05;

			mCntDivders = cnt;

			return true;
		}

		/// <summary>
		/// Derives the sloped rafter length from the crease, as SetDividerCount does, and passes it
		/// to Compute(double). Exceptions are shown to the user and reported as false.
		/// </summary>
		public bool Compute(  )
		{
			try
			{
				double cosAlpha = Util.Cos( mCrease.Pitch );
				if( Util.Abs( cosAlpha ) < 1e-5 )
					return false;

				double roofLen = mCrease.SectionWidth + mCrease.Overhang;
				double len = roofLen/cosAlpha;
	
				return Compute( len );
			}
			catch( Exception ex )
			{
				Globals.ShowError( ex );
				return false;
			}
		}

        /// <summary>
        /// Splits the length between the first purlin and the ridge gap into equal divisions near
        /// CircaPurlinDistance. The count is the truncated quotient by target + 0.025, plus one.
        /// Example: usable length 10.26 with target 1.25 gives 10.26 / 1.275 = 8.05, so 9 divisions
        /// and a spacing of 1.14.
        /// </summary>
        public bool Compute(double rafterLen)
		{
			try
			{
				// The huge spacing is the fallback. It keeps the layout loops from placing any
				// intermediate purlin if no division count is set.
				mPurlinDistance = 1e99;
				
				double leftEndPos = mFirstPurlinDistance;

				double totalLen = rafterLen-mRidgePurlinDistance-leftEndPos;
				int cntDivders = (int)( totalLen/(mCircaPurlinDistance+0.025)+1 );
				// Happens when the usable length is negative. The method still returns true,
				// leaves the divider count as it was, and keeps the 1e99 spacing.
				if( cntDivders < 1 )
				{
					mPurlinDistance = 1e99;
					return true;
				}

				mCntDivders = cntDivders;
				mPurlinDistance = totalLen/cntDivders;
				return true;
			}
			catch( Exception ex )
			{
				Globals.ShowError( ex );
				return false;
			}
		}

		/// <summary>
		/// The ray starts at (0, x, y) and points along X. The position along the slope becomes Y,
		/// and the height becomes Z.
		/// </summary>
		private RayXYZ CreateRayX( double x, double y, double dx, double dy )
		{
			return new RayXYZ( 0.0, x, y, 1.0, 0.0, 0.0 );
		}

		/// <summary>
		/// Adds one ray per purlin position to axisArray1. With layout variant 0, it also adds a
		/// second ray to axisArray2, so each position gets a pair offset by half a width on each
		/// side. Positions are the first offset, then steps of PurlinDistance from it, then the
		/// ridge end. Example: length 10.5, gaps 0.12, spacing 1.14. This gives 0.12, then 1.26 up
		/// to 9.24, then 10.38, for 10 positions in all.
		/// </summary>
		public bool CreatePurlinAxis( RayXYZArray axisArray1, RayXYZArray axisArray2 )
		{
			try
			{
				double h = PurlinHeight;
				double w = PurlinWidth;

				double cosAlpha = Util.Cos( mCrease.Pitch );
				if( Util.Abs( cosAlpha ) < 1e-5 )
					return false;

				double roofLen = mCrease.SectionWidth + mCrease.Overhang;
				double len = roofLen/cosAlpha;

				double leftEnd = mFirstPurlinDistance;
				double rightEnd = len-mRidgePurlinDistance;

				double secondY = 0.0;
				bool bOffsetPos = false;
				switch( TypVarValue )
				{
					case 0:
						bOffsetPos = true;
						break;
					case 2:
						secondY = -h;
						break;
				}

				secondY += this.RoofDistance;

				// The first purlin is skipped when it lies at or beyond the ridge end. The
				// ridge-end purlin below is added in every case.
				if( mFirstPurlinDistance < rightEnd )
				{
					if( bOffsetPos )
					{
						axisArray1.Add( 
							CreateRayX( mFirstPurlinDistance-0.5*w, secondY, w, h )
							);
						axisArray2.Add( 
							CreateRayX( mFirstPurlinDistance+0.5*w, secondY, w, h )
							);
					}
					else
					{
						axisArray1.Add( 
							CreateRayX( mFirstPurlinDistance, secondY, w, h )
							);
					}
				}

				if( rightEnd < rightEnd-w )
					return true;

				double p = leftEnd+mPurlinDistance;

				// The 1e-3 margin stops a loop position that only misses rightEnd by rounding from
				// duplicating the ridge purlin added after the loop.
				while( p < (rightEnd-1e-3) )
				{
					if( bOffsetPos )
					{
						axisArray1.Add( 
							CreateRayX( p-0.5*w, secondY, w, h )
							);
						axisArray2.Add( 
							CreateRayX( p+0.5*w, secondY, w, h )
							);
					}
					else
					{
						axisArray1.Add( 
							CreateRayX( p, secondY, w, h )
							);
					}
				
					p += mPurlinDistance;
				}
				if( bOffsetPos )
				{
					axisArray1.Add( 
						CreateRayX( rightEnd-0.5*w, secondY, w, h )
						);
					axisArray2.Add( 
						CreateRayX( rightEnd+0.5*w, secondY, w, h )
						);
				}
				else
				{
					axisArray1.Add( 
						CreateRayX( rightEnd, secondY, w, h )
						);
				}

				return true;
			}
			catch( Exception ex )
			{
				Globals.ShowError( ex );
				return false;
			}
		}

		/// <summary>
		/// Builds the purlin rectangles in a local 2D frame. X runs along the slope from the eaves
		/// and Y is height. It places them at the same positions as CreatePurlinAxis, but with the
		/// given width and thickness. It also adds system lines: unweighted ones at 0 and at the
		/// rafter length, and weighted ones at each purlin. Errors are logged, not shown to the
		/// user.
		/// </summary>
		public bool CreateLocal( 
            double width, 
            double thickness, 
            Poly2List polys, 
            Poly2List systemLines
            )
		{
            try
            {
                double cosAlpha = Util.Cos(mCrease.Pitch);
                if (Util.Abs(cosAlpha) < 1e-5)
                    return false;

                double roofLen = mCrease.SectionWidth + mCrease.Overhang;
                double len = roofLen / cosAlpha;

                double leftEnd = mFirstPurlinDistance;
                double rightEnd = len - mRidgePurlinDistance;

                double secondY = 0.0;
                bool bOffsetPos = false;
                switch (TypVarValue)
                {
                    case 0:
                        bOffsetPos = true;
                        break;
                    case 2:
                        secondY = -thickness;
                        break;
                }

                secondY += this.RoofDistance;

                // Marks the eaves end of the rafter. The marker at the full sloped length is added
                // last, so the system lines run from eaves to ridge.
                systemLines.Add(CreateSystemLine(0.0, false));

                if (mFirstPurlinDistance < rightEnd)
                {
                    if (bOffsetPos)
                    {
                        // CreateRect centers on x, so the pair at p occupies p-width to p and p to
                        // p+width. With p 1.26 and width 0.12, these are 1.14–1.26 and 1.26–1.38.
                        polys.Add(
                        CreateRect(mFirstPurlinDistance - 0.5 * width, secondY, width, thickness)
                        );
                        polys.Add(
                            CreateRect(mFirstPurlinDistance + 0.5 * width, secondY, width, thickness)
                            );
                    }
                    else
                    {
                        polys.Add(
                        CreateRect(mFirstPurlinDistance, secondY, width, thickness)
                        );
                    }


                    systemLines.Add(CreateSystemLine(mFirstPurlinDistance, true));
                }

                if (rightEnd < rightEnd - width)
                    return true;

                double p = leftEnd + mPurlinDistance;

                while (p < (rightEnd - 1e-3))
                {
                    if (bOffsetPos)
                    {
                        polys.Add(
                            CreateRect(p - 0.5 * width, secondY, width, thickness)
                            );
                        polys.Add(
                            CreateRect(p + 0.5 * width, secondY, width, thickness)
                            );
                    }
                    else
                    {
                        polys.Add(
                        CreateRect(p, secondY, width, thickness)
                        );
                    }

                    systemLines.Add(CreateSystemLine(p, true));

                    p += mPurlinDistance;
                }

                if (bOffsetPos)
                {
                    polys.Add(
                        CreateRect(rightEnd - 0.5 * width, secondY, width, thickness)
                        );
                    polys.Add(
                        CreateRect(rightEnd + 0.5 * width, secondY, width, thickness)
                        );
                }
                else
                {
                    polys.Add(
                        CreateRect(rightEnd, secondY, width, thickness)
                        );
                }

                systemLines.Add(CreateSystemLine(rightEnd, true));
                systemLines.Add(CreateSystemLine(len, false));
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);

                return false;
            }
        }

		/// <summary>
		/// Builds the purlins for this crease and places them on the roof plane. It returns false
		/// when creation is off, no crease is set, or the local build fails. Each polygon's second
		/// point takes this.Tag. Afterwards, the first point of the first polygon and of the first
		/// axis line refer back to this object, so the owner can be found from the output. Both
		/// lists therefore need at least one entry.
		/// </summary>
		public bool Create( double dPos, bool bMirrow, Poly2List Polys, Poly2List axisList )
		{
			try
			{
				if( !mCreate )
					return false;

				if( mCrease == null )
					return false;

				if( !CreateLocal( PurlinWidth, PurlinHeight, Polys, axisList ) )
					return false;

				double alpha = mCrease.Pitch;
				// The horizontal position of the eaves end of the rafter: the layer distance less
				// the overhang.
				double dx = mCrease.LayerDistance-this.ParentCrease.Overhang;

				double c = Util.Cos( alpha );
				if( Util.Abs(c) < 1e-5 )
					return false;
				
				Vector2 p = new Vector2();
				// The placement origin is where the sloped crease line meets a vertical line at
				// dx. The local X axis then starts on the roof surface at the eaves end.
				Line2 line1 = CreateCreaseLine();
				Line2 line2 = new Line2( dx, 100.0, dx, 0.0 );
				line1.IntersectLine( line2, p );

				// Combines a rotation by the negative pitch with a translation to that
				// intersection point. Mirroring adds a rotation about Y given cosine -1 and sine
				// 0, which reverses X, and a shift by dPos.
				Matrix34 M = Matrix34.RotationZ( Util.Cos( -alpha ), Util.Sin( -alpha ) )
					* Matrix34.Translation( p.x, p.y, 0.0 );
				if( bMirrow )
					M *= Matrix34.RotationY( -1.0, 0.0 ) * Matrix34.Translation( dPos, 0.0, 0.0);

				for( int i = 0; i < Polys.Count; i++ )
				{
					Polys[i].Points[1].Tag = this.Tag;
					SectionPair.PairMath.TransformPoly3( M, Polys[i] );
				}
				for( int i = 0; i < axisList.Count; i++ )
					SectionPair.PairMath.TransformPoly3( M, axisList[i] );

				Section parentSection = this.ParentCrease.ParentSection as Section;
				// Sections that do not mirror themselves get their purlins flipped horizontally
				// about MirrorPosition.
				if( !parentSection.Mirroring )
				{
					SectionPair.PairMath.MirroringHor( false, parentSection.MirrorPosition, Polys );
					SectionPair.PairMath.MirroringHor( false, parentSection.MirrorPosition, axisList );
				}

				Polys[0].Points[0].Tag = this;
				axisList[0].Points[0].Tag = this;

				return true;
			}
			catch( Exception ex )
			{
				Globals.ShowError( ex );

				return false;
			}
		}

		/// <summary>
		/// Builds the crease line as a unit-length segment that starts at height LayerHeight on x =
		/// 0 and rises at the pitch angle. With a near-vertical pitch it returns a default line.
		/// </summary>
		private Line2 CreateCreaseLine()
		{
			double cosAlpha = Util.Cos( mCrease.Pitch );
			if( Util.Abs( cosAlpha ) < 1e-5 )
				return new Line2();

			double sinAlpha = Util.Sin( mCrease.Pitch );
	
			Line2 line = new Line2();
			line.p1.x = 0.0;
			line.p1.y = mCrease.LayerHeight;

			line.p2.x = line.p1.x + 1.0*cosAlpha;
			line.p2.y = line.p1.y + 1.0*sinAlpha;
			
			return line;
		}

		/// <summary>
		/// Returns a four-point rectangle: counter-clockwise from bottom left, centered
		/// horizontally on x, with its base at y.
		/// </summary>
		private Poly2 CreateRect( double x, double y, double width, double height )
		{
			Poly2 poly = new Poly2();

			double w = width/2.0;

			poly.Points.Add( new Vector2( x-w, y ) );
			poly.Points.Add( new Vector2( x+w, y ) );
			poly.Points.Add( new Vector2( x+w, y+height ) );
			poly.Points.Add( new Vector2( x-w, y+height ) );

			return poly;
		}

		/// <summary>
		/// Returns a vertical marker at x whose top is always half a unit above the purlin height.
		/// The Tag records whether it carries weight. A weighted line reaches 0.2 below the rafter
		/// bottom, and an unweighted one starts just above zero. It uses PurlinHeight even when
		/// CreateLocal was given another thickness.
		/// </summary>
		private Poly2 CreateSystemLine( double x, bool withWeight )
		{
			Poly2 poly = new Poly2();

			poly.Tag = withWeight;

			double h = PurlinHeight;

			if( withWeight )
			{
				poly.Points.Add( new Vector2( x, -mCrease.Rafter.Height-0.2 ) );
				poly.Points.Add( new Vector2( x, h+0.5 ) );
			}
			else
			{
				poly.Points.Add( new Vector2( x, 0.05 ) );
				poly.Points.Add( new Vector2( x, h+0.5 ) );
			}

			return poly;
		}
		#endregion method
	}
	#endregion klasse HallPurlins

	#region klasse CorrugatedSheetCladdingData
	/// <summary>
	/// Summary description for CorrugatedSheetCladdingData.
	/// </summary>
	[Serializable]
	public class CorrugatedSheetCladdingData : ISheetProfileData
	{
		#region members
		private eTrapezProfileTyp mType;
		private string mName = "";
		private bool mCreate = false;
		private LineProperties mLineProps = new LineProperties();

		/// <summary>
		/// One wave of the sheet is LedgeWidth wide and LedgeHeight tall. CntSegments waves make up
		/// one sheet, so ElementWidth is their product.
		/// </summary>
		private double mLedgeHeight = 0.028;
		private double mLedgeWidth = 0.125;
		private int mCntSegments = 4;
		#endregion members


		#region properties
		public eTrapezProfileTyp Type				{ get { return mType; }				set { mType = value; } }
		public string Name							{ get { return mName; }				set { mName = value; } }
		public bool Create							{ get { return mCreate; }			set { mCreate = value; } }
		public LineProperties LineProps				{ get { return mLineProps; }		set { mLineProps = value; } }
		public double LedgeHeight					{ get { return mLedgeHeight; }		set { mLedgeHeight = value; } }
		public double LedgeWidth					{ get { return mLedgeWidth; }		set { mLedgeWidth = value; } }
		public int CntSegments						{ get { return mCntSegments; }		set { mCntSegments = value; } }
		#endregion properties

		#region constructor
		public CorrugatedSheetCladdingData()
		{
			CreateDefaultValues();
		}
		public CorrugatedSheetCladdingData(CorrugatedSheetCladdingData source)
		{
			CopyValues(source);
		}
	
		/// <summary>
		/// Reads values back under the key names used by HallPurlins. The mapping is PurlinDistance
		/// to the segment count, CircaPurlinDistance to the create flag, RoofDistance to the
		/// height, FirstPurlinDistance to the width, PurlinWidth to the name and TypVarValue to the
		/// type. If any read fails, the rest of the block is skipped and those fields keep their
		/// initializer values.
		/// </summary>
		protected CorrugatedSheetCladdingData( SerializationInfo info, StreamingContext context )
		{
			try
			{
				mCntSegments = (int)info.GetValue( "PurlinDistance", typeof( int ) );
				mCreate = (bool)info.GetValue( "CircaPurlinDistance", typeof( bool ) );
				mLedgeHeight = (double)info.GetValue( "RoofDistance", typeof( double ) );
				mLedgeWidth = (double)info.GetValue( "FirstPurlinDistance", typeof( double ) );
				mName = (string)info.GetValue( "PurlinWidth", typeof( string ) );
				mType = (eTrapezProfileTyp)info.GetValue( "TypVarValue", typeof( int ) );
			}
			catch
			{
			}
			try
			{
				// If the line properties cannot be read, the fresh LineProperties instance from
				// the field initializer gets the blue, solid defaults.
				mLineProps = (LineProperties)info.GetValue( "LineProps", typeof( LineProperties ) );
			}
			catch
			{
				CreateDefaultValues();
			}		
		}
		#endregion constructor
		#region method

		#region method CreateCrossSectionPoly
		/// <summary>
		/// Line properties are copied into this object's own instance through CopyValuesFrom rather
		/// than by reference. When the source has none, a new undecorated instance is used.
		/// </summary>
		public void CopyValues(CorrugatedSheetCladdingData source)
		{
			mCntSegments				= source.mCntSegments;				
			mCreate				= source.mCreate;		
			mLedgeHeight			= source.mLedgeHeight;			
			mLedgeWidth			= source.mLedgeWidth;			
			mName				= source.mName;				
			mType			= source.mType;			
			if( source.LineProps != null )
				((CyDialogData)mLineProps).CopyValuesFrom( source.mLineProps );
			else
				mLineProps = new LineProperties();
		}

		/// <summary>
		/// Builds a closed band outlining the corrugated sheet. The upper outline of one wave uses
		/// eight points on an ellipse with radii LedgeWidth/4 and LedgeHeight/2, centered at
		/// LedgeWidth/4. The points at 180° to 0° form the crest. The points at 225° to 315°,
		/// shifted by half a width, form the trough. For width 0.125 and height 0.028, the radii
		/// are 0.03125 and 0.014.
		/// </summary>
		public Poly2 CreateCrossSectionPoly()
		{
			Ellipse2 elips = new Ellipse2( 
				new Vector2( mLedgeWidth/4.0, 0.0 ),
				mLedgeWidth/4.0, mLedgeHeight/2.0  );
			Vector2 p000 = elips.CalculatedPoint( Util.DegreesToRadians( 0.0 ) );
			Vector2 p315 = elips.CalculatedPoint( Util.DegreesToRadians( 315.0 ) );
			Vector2 p270 = elips.CalculatedPoint( Util.DegreesToRadians( 270.0 ) );
			Vector2 p225 = elips.CalculatedPoint( Util.DegreesToRadians( 225.0 ) );
			Vector2 p180 = elips.CalculatedPoint( Util.DegreesToRadians( 180.0 ) );
			Vector2 p135 = elips.CalculatedPoint( Util.DegreesToRadians( 135.0 ) );
			Vector2 p090 = elips.CalculatedPoint( Util.DegreesToRadians( 90.0 ) );
			Vector2 p045 = elips.CalculatedPoint( Util.DegreesToRadians( 45.0 ) );
	
			Vector2 p360 = new Vector2(p000);

			Poly2 poly = new Poly2();

			double w = Math.Max(0.001, mLedgeWidth );


			// distZ is the sheet thickness. The upper outline is raised by it, and the lower
			// outline is the same points lowered by it. epsi separates points that would otherwise
			// coincide at the seams between arcs and waves.
			double distZ = 0.002;
			double epsi = 1e-4;

			poly.AddPoint( new Vector2(p180.x,      p180.y+distZ ) );
			poly.AddPoint( new Vector2(p135.x,      p135.y+distZ ) );
			poly.AddPoint( new Vector2(p090.x,      distZ+p090.y ) );
			poly.AddPoint( new Vector2(p090.x+epsi, distZ+p090.y ) );
			poly.AddPoint( new Vector2(p045.x+epsi, distZ+p045.y ) );
			poly.AddPoint( new Vector2(p000.x+epsi, distZ+p000.y )  );
			poly.AddPoint( new Vector2(p225.x+epsi+mLedgeWidth/2.0,      distZ+p225.y ) );
			poly.AddPoint( new Vector2(p270.x+epsi+mLedgeWidth/2.0,      distZ+p270.y ) );
			poly.AddPoint( new Vector2(p315.x+epsi+mLedgeWidth/2.0,      distZ+p315.y ) );

			Poly2 poly180 = new Poly2(poly);

			// Appends a copy of the first wave for each further segment, shifted by whole widths.
			// A segment count of 1 or less leaves a single wave.
			for( int i = 1; i < mCntSegments; i++ )
			{
				Poly2 poly1 = new Poly2(poly180);
				poly1.Translate( epsi+mLedgeWidth*i, 0.0);
				poly.Points.AddRange(poly1.Points);
			}
			p360.Translate( mLedgeWidth*mCntSegments-mLedgeWidth/2.0, distZ );
			poly.Points.Add( p360 );

			// Moves a copy of the upper outline down by distZ and reverses it, so appending it
			// closes the outline as one polygon. With 4 segments the upper outline has 37 points
			// and the polygon 74.
			poly180 = new Poly2( poly );
			poly180.Translate( 0.0, -distZ );
			poly180.Revert();
			poly.Points.AddRange( poly180.Points );
			
			// The final shift uses the width clamped to at least 0.001, so a zero ledge width
			// still gives a small positive offset.
			poly.Translate( 0.5*w, 0.0 );
			
			return poly;
		}
		#endregion method CreateCrossSectionPoly
		
		#region method ICloneable members
		public object Clone()
		{
			return new CorrugatedSheetCladdingData(this);
		}

		#endregion

        #region method ISerializable member

		#region method GetObjectData
		/// <summary>
		/// Writes the values under HallPurlins key names. The ledge width goes under both
		/// RidgePurlinDistance and FirstPurlinDistance, and the ledge height under both
		/// RoofDistance and PurlinHeight. The constructor reads only RoofDistance and
		/// FirstPurlinDistance among these.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "PurlinDistance",		mCntSegments );
			info.AddValue( "CircaPurlinDistance",	mCreate );
			info.AddValue( "RoofDistance",			mLedgeHeight );
			info.AddValue( "RidgePurlinDistance",	mLedgeWidth );
			info.AddValue( "FirstPurlinDistance",	mLedgeWidth );
			info.AddValue( "PurlinWidth",			mName );
			info.AddValue( "PurlinHeight",			mLedgeHeight );
			info.AddValue( "TypVarValue",			mType );
			info.AddValue( "LineProps",				mLineProps );
		}

		#endregion method GetObjectData

        #endregion ISerializable member


        #region method ICyDialogDefaultsProvider members

		#region method ReadDefaults
		/// <summary>
		/// Reads no values. It returns false only when the event carries no category.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = ( eventArgs as CyDialogDefaultsEventArgs ).ConfigCategory;

			bool hr = true;

			if( category != null )
			{
				
			}
			else
			{
				hr = false;
			}

			return hr;
		}

		#endregion method ReadDefaults

		#region method WriteDefaults
		/// <summary>
		/// Writes no values. It returns false only when the event carries no category.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			bool hr = true;

			CyConfigCategory category = ( eventArgs as CyDialogDefaultsEventArgs ).ConfigCategory;
			if( category != null )
			{
			}
			else
			{
				hr = false;
			}

			return hr;
		}

		#endregion method WriteDefaults

		#region method CreateDefaultValues
		/// <summary>
		/// Sets the outline to a solid blue normal line on whatever instance mLineProps currently
		/// holds.
		/// </summary>
		private void CreateDefaultValues()
		{
			mLineProps.LineColor = Color.Blue;
			mLineProps.LineStyle = LineStyle.NormalLine;
			mLineProps.PenStyle  = PenStyle.Solid;
		}
		#endregion method CreateDefaultValues

		#endregion method ICyDialogDefaultsProvider members


		#endregion method
		#region property (read) ElementWidth
		/// <summary>
		/// Total covered width of one sheet: the segment count times the wave width. With 4
		/// segments of 0.125, this gives 0.5.
		/// </summary>
		public double ElementWidth
		{
			get
			{
				return mCntSegments*mLedgeWidth;
			}
		}
		#endregion property (read) ElementWidth

	}
	#endregion klasse CorrugatedSheetCladdingData
}
