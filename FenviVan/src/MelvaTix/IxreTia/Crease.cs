/*
 * Models one pitched plane of a roof section in the section's 2D frame, given by layer distance
 * and height, eave height, section width, pitch and overhang. It also holds the plane's battens,
 * hall purlins, three sheet cladding data sets, eaves board, tie pieces and double-roof settings.
 * These values are serialized by key, exchanged with dialog defaults and deep-copied between
 * creases, and each copied child's back-link is pointed at its owning crease. Drawing methods
 * build the rafter, double-roof and purlin profiles and mirror them. The Adjust methods solve a
 * new pitch from a moved point and then re-derive the eave, projection or inferior purlin through
 * ComputeAfterCreaseRotation. Much of the geometry depends on the crease's index in
 * ParentSection.RoofCreases: the first crease uses the section's inferior purlin, and later ones
 * use the preceding crease.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia.SectionPair;
namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	[ClassVersionAttribute(100)]
	public partial class Crease : RoofCrease
	{
		#region members
		private const int mLayout = 100;
		/// <summary>
		/// Layer distance and layer height place the crease in the section's 2D frame. The crease
		/// line starts at (0, LayerHeight), and GetCutPointHeight and GetCreasePos read it at x =
		/// LayerDistance.
		/// </summary>
		private double mLayerDistance;
		private double mLayerHeight;
		private double mEavesHeight;
		/// <summary>
		/// Horizontal run of the crease, used as the ridge end at x = LayerDistance + SectionWidth.
		/// </summary>
		private double mSectionWidth;
		/// <summary>
		/// Written only by ComputeHeight (SectionWidth * tan(Pitch)) and by serialization;
		/// SectionHeight computes the same product from the current pitch.
		/// </summary>
		private double mProjectionHeight;
		/// <summary>
		/// Chooses in GetSuppHeight how purlin support heights are derived. When true they come
		/// from EavesHeight plus the rise over the overhang; when false they come from LayerHeight
		/// or GetHeightAboutWall.
		/// </summary>
		private bool mEavesHeightFix;
		/// <summary>
		/// Read by InfPurlin; GetHeightAboutWall clears it when the preceding crease has no purlin
		/// to create.
		/// </summary>
		private bool mWithGarretRoofPurlin;
		/// <summary>
		/// Exposed as the Battens property and serialized under the key Lathing.
		/// </summary>
		private Battens mLathing;
		private HallPurlins mHallPurlins = null;
		private TrapezProfileData mTrapezCladding = null;
		private EavesBoard mEavesBoard;
		private TiePieceCollection mTiePieces;
		/// <summary>
		/// Identifies the base roof crease that GetFasteningLines and GetWindZoneUnderPos look up
		/// in the parent roof shape.
		/// </summary>
		private Guid mBaseObjectReference = Guid.Empty;
		/// <summary>
		/// Neither serialized nor copied by CopyValues.
		/// </summary>
		private Crease mJointedCrease;
		/// <summary>
		/// Not serialized; setting it through DoubleRoofCreaseReference clears the cached
		/// mDoubleRoofSectionMatrix.
		/// </summary>
		private CyRoofCreaseBase mDoubleRoofCreaseReference;
		private CyRoofCreaseBase mDoubleRoofCreaseReferenceBottom;
		/// <summary>
		/// Lazy cache filled by GetDoubleCreaseMatrix from mDoubleRoofCreaseReference.
		/// </summary>
		private Matrix34 mDoubleRoofSectionMatrix;
		private CorrugatedSheetCladdingData mCorrugatedSheetCladdingData = null;
		private StandingSeamData mStandingSeamCladdingData = null;
		/// <summary>
		/// The six double-roof values are serialized, written to dialog defaults and copied as a
		/// group; CopyDoubleRoofValuesTo copies only this group.
		/// </summary>
		private bool mWithDoubleRoof = false;
		private double mDoubleRoofHeight = 0.0;
		private double mDoubleRoofWidth = 0.0;
		private double mDoubleRoofCutProjection = 0.0;
		private double mDoubleRoofGroundDistance = 0.0;
		private double mDoubleRoofDistance = 0.0;
		/// <summary>
		/// Assigned as is by CopyValues and not serialized; CreateDoubleRoofView checks whether it
		/// is a dialog page.
		/// </summary>
		private object mTag = null;
		#endregion
		
		#region constructors
		/// <summary>
		/// Overhang is set before mLathing exists, so the overridden setter skips its update of the
		/// battens' projection here. ReadDefaults copies Overhang into the battens when defaults
		/// are read.
		/// </summary>
		public Crease(Section parentSection) : base(parentSection)
		{
			Overhang = 0;
			mLathing = new Battens(this);
			mHallPurlins = new HallPurlins(this);
			mTrapezCladding = new TrapezProfileData();
			mCorrugatedSheetCladdingData = new CorrugatedSheetCladdingData();
			mStandingSeamCladdingData = new StandingSeamData();
			mEavesBoard = new EavesBoard();
			// The eaves board gets its back-link set by hand, while Battens and HallPurlins take
			// the crease in their constructors.
			mEavesBoard.ParentCrease = this;
			mTiePieces = new TiePieceCollection();
			// Double-roof sizes default to the rafter cross-section and the batten roof distance,
			// the same fallbacks ReadDefaults uses when a configuration option is missing.
			mDoubleRoofWidth = Rafter.Width;
			mDoubleRoofHeight = Rafter.Height;
			mDoubleRoofDistance = Battens.RoofDistance;
			mDoubleRoofCutProjection = 0.0;
			mDoubleRoofGroundDistance = 0.5;
		}
		/// <summary>
		/// Base state is copied first, then CopyValues clones the child objects. A child that was
		/// null on the source comes back null and is replaced below by a fresh default, so the new
		/// crease holds no null children.
		/// </summary>
		public Crease(Crease source) : base(source)
		{
			CopyValues(this, source);
			if (mLathing == null)
			{
				mLathing = new Battens(this);
			}
			if (mTiePieces == null)
			{
				mTiePieces = new TiePieceCollection();
			}
			if (mEavesBoard == null)
			{
				mEavesBoard = new EavesBoard();
				mEavesBoard.ParentCrease = this;
			}
			if (mHallPurlins == null)
			{
				mHallPurlins = new HallPurlins(this);
			}
			if (mTrapezCladding == null)
			{
				mTrapezCladding = new TrapezProfileData();
			}
			if (mCorrugatedSheetCladdingData == null)
			{
				mCorrugatedSheetCladdingData = new CorrugatedSheetCladdingData();
			}
			if (mStandingSeamCladdingData == null)
			{
				mStandingSeamCladdingData = new StandingSeamData();
			}
			// The hall purlin and cladding instances held by the new crease then receive the
			// source's values again through their own CopyValues.
			if (source.mHallPurlins != null)
				mHallPurlins.CopyValues(source.mHallPurlins);
			if (source.mHallPurlins != null)
				mHallPurlins.CopyValues(source.mHallPurlins);
			if (source.mTrapezCladding != null)
				mTrapezCladding.CopyValues(source.mTrapezCladding);
			if (source.mCorrugatedSheetCladdingData != null)
				mCorrugatedSheetCladdingData.CopyValues(source.mCorrugatedSheetCladdingData);
			if (source.mStandingSeamCladdingData != null)
				mStandingSeamCladdingData.CopyValues(source.mStandingSeamCladdingData);
		}
		/// <summary>
		/// Keys match those written by GetObjectData. The first group is read without a fallback,
		/// so a stream missing any of those keys fails. Later groups are wrapped so that streams
		/// without them still load with defaults.
		/// </summary>
		protected Crease(SerializationInfo info, StreamingContext context) : base (info, context)
		{
			mLayerDistance = (double)info.GetValue("LayerDistance", typeof(double));
			mLayerHeight = (double)info.GetValue("LayerHeight", typeof(double));
			mEavesHeight = (double)info.GetValue("EavesHeight", typeof(double));
			mSectionWidth = (double)info.GetValue("SectionWidth", typeof(double));
			mProjectionHeight = (double)info.GetValue("ProjectionHeight", typeof(double));
			mEavesHeightFix = (bool)info.GetValue("EavesHeightFix", typeof(bool));
			mWithGarretRoofPurlin = (bool)info.GetValue("WithGarretRoofPurlin", typeof(bool));
			mLathing = (Battens)info.GetValue("Lathing", typeof(Battens));
			mEavesBoard = (EavesBoard)info.GetValue("EavesBoard", typeof(EavesBoard));
			mTiePieces = (TiePieceCollection)info.GetValue("TiePieces", typeof(TiePieceCollection));
			// with double roof
			try
			{
				// All six double-roof values share one try. When a key is missing, values read
				// before it are kept and the rest stay at their field initializers (false and
				// 0.0), not at the Rafter-based defaults of the section constructor.
				mWithDoubleRoof = (bool)info.GetValue("WithDoubleRoof", typeof(bool));
				mDoubleRoofWidth = (double)info.GetValue("DoubleRoofWidth", typeof(double));
				mDoubleRoofHeight = (double)info.GetValue("DoubleRoofHeight", typeof(double));
				mDoubleRoofDistance = (double)info.GetValue("DoubleRoofDistance", typeof(double));
				mDoubleRoofCutProjection = (double)info.GetValue("DoubleRoofCutProjection", typeof(double));
				mDoubleRoofGroundDistance = (double)info.GetValue("DoubleRoofGroundDistance", typeof(double));
			}
			catch {}
			// hall purlins
			try
			{
				mHallPurlins = (HallPurlins)info.GetValue("HallPurlins", typeof(HallPurlins));
			}
			catch
			{
				mHallPurlins = new HallPurlins(this);
			}
			// trapez cladding attribute
			try
			{
				mTrapezCladding = (TrapezProfileData)info.GetValue("TrapezCladding", typeof(TrapezProfileData));
			}
			catch
			{
				mTrapezCladding = new TrapezProfileData();
			}
			// corrugated sheet cladding attribute
			try
			{
				mCorrugatedSheetCladdingData = (CorrugatedSheetCladdingData)info.GetValue("CorrugatedSheetCladding", typeof(CorrugatedSheetCladdingData));
			}
			catch
			{
				mCorrugatedSheetCladdingData = new CorrugatedSheetCladdingData();
			}
			// standing seam cladding attribute
			int currentClassVersion = Brivelin.PrilaZo.Serialization.Util.GetCurrentClassVersion(this.GetType().FullName);
			// Standing seam data is looked for only when the registered class version is 100 or
			// more; otherwise a fresh default is used.
			if (currentClassVersion >= 100)
			{
				try
				{
					mStandingSeamCladdingData = (StandingSeamData)info.GetValue("StandingSeamCladding", typeof(StandingSeamData));
				}
				catch
				{
					mStandingSeamCladdingData = new StandingSeamData();
				}
			}
			else
			{
				mStandingSeamCladdingData = new StandingSeamData();
			}
			// Read without a fallback, so this key must be present in the stream.
			mBaseObjectReference = (Guid)info.GetValue("BaseObjectReference", typeof(Guid));
		}
		#endregion
		
		#region methods
		/// <summary>
		/// Goes through the copy constructor, so children are deep-cloned by CopyValues.
		/// </summary>
		public override object Clone()
		{
			return new Crease(this);
		}
		/// <summary>
		/// Reads battens, eaves board, the first tie piece and the double-roof options from the
		/// dialog's configuration category. With a null category only the base call runs, and the
		/// method returns true either way.
		/// </summary>
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			base.ReadDefaults (eventArgs);
			CyConfigCategory confCat = eventArgs.ConfigCategory;
			if (confCat != null)
			{
				Battens.ReadDefaults(eventArgs);
				// The battens' projection is re-synced with Overhang after their own defaults have
				// loaded.
				Battens.ProjectionAbout = Overhang;
				EavesBoard.ReadDefaults(eventArgs);
				// A collar-beam tie piece is created on demand so the defaults have a target. It
				// is marked not to be created, which is the template state that
				// OnReconstructReferences removes again.
				if (TiePieces.Count == 0)
				{
					TiePieces.Add(new TiePiece(this, eTiePieceType.eCollarBeam));
				}
				TiePieces[0].Create = false;
				TiePieces[0].ReadDefaults(eventArgs);
				// Each option is looked up by field name. A missing option or a null value resets
				// the field to the constructor's default instead of keeping the current value.
				CyConfigOption opt = confCat.Options["mWithDoubleRoof"];
				if (opt != null && opt.Value != null)
				{
					mWithDoubleRoof = (bool)(opt.Value);
				}
				else
				{
					mWithDoubleRoof = false;
				}
				opt = confCat.Options["mDoubleRoofWidth"];
				if (opt != null && opt.Value != null)
				{
					mDoubleRoofWidth = (double)(opt.Value);
				}
				else
				{
					mDoubleRoofWidth = Rafter.Width;
				}
				opt = confCat.Options["mDoubleRoofHeight"];
				if (opt != null && opt.Value != null)
				{
					mDoubleRoofHeight = (double)(opt.Value);
				}
				else
				{
					mDoubleRoofHeight = Rafter.Height;
				}
				opt = confCat.Options["mDoubleRoofDistance"];
				if (opt != null && opt.Value != null)
				{
					mDoubleRoofDistance = (double)(opt.Value);
				}
				else
				{
					mDoubleRoofDistance = Battens.RoofDistance;
				}
				opt = confCat.Options["mDoubleRoofCutProjection"];
				if (opt != null && opt.Value != null)
				{
					mDoubleRoofCutProjection = (double)(opt.Value);
				}
				else
				{
					mDoubleRoofCutProjection = 0.0;
				}
				opt = confCat.Options["mDoubleRoofGroundDistance"];
				if (opt != null && opt.Value != null)
				{
					mDoubleRoofGroundDistance = (double)(opt.Value);
				}
				else
				{
					mDoubleRoofGroundDistance = 0.5;
				}
			}
			return true;
		}
		/// <summary>
		/// Mirrors ReadDefaults with the same option names. It writes only the first tie piece and
		/// only those options the category returns as non-null.
		/// </summary>
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			base.WriteDefaults (eventArgs);
			CyConfigCategory confCat = eventArgs.ConfigCategory;
			if (confCat != null)
			{
				Battens.WriteDefaults(eventArgs);
				EavesBoard.WriteDefaults(eventArgs);
				if (TiePieces.Count > 0)
				{
					TiePieces[0].WriteDefaults(eventArgs);
				}
				CyConfigOption opt = confCat.Options["mWithDoubleRoof", true];
				if (opt != null)
				{
					opt.Value = mWithDoubleRoof;
				}
				opt = confCat.Options["mDoubleRoofWidth", true];
				if (opt != null)
				{
					opt.Value = mDoubleRoofWidth;
				}
				opt = confCat.Options["mDoubleRoofHeight", true];
				if (opt != null)
				{
					opt.Value = mDoubleRoofHeight;
				}
				opt = confCat.Options["mDoubleRoofDistance", true];
				if (opt != null)
				{
					opt.Value = mDoubleRoofDistance;
				}
				opt = confCat.Options["mDoubleRoofCutProjection", true];
				if (opt != null)
				{
					opt.Value = mDoubleRoofCutProjection;
				}
				opt = confCat.Options["mDoubleRoofGroundDistance", true];
				if (opt != null)
				{
					opt.Value = mDoubleRoofGroundDistance;
				}
			}
			return (true);
		}
		/// <summary>
		/// Every key here is read back by the serialization constructor; keys are matched by name,
		/// so their order does not matter.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("LayerDistance", mLayerDistance);
			info.AddValue("LayerHeight", mLayerHeight);
			info.AddValue("EavesHeight", mEavesHeight);
			info.AddValue("SectionWidth", mSectionWidth);
			info.AddValue("ProjectionHeight", mProjectionHeight);
			info.AddValue("EavesHeightFix", mEavesHeightFix);
			info.AddValue("WithGarretRoofPurlin", mWithGarretRoofPurlin);
			info.AddValue("Lathing", mLathing);
			info.AddValue("HallPurlins", mHallPurlins);
			info.AddValue("TrapezCladding", mTrapezCladding);
			info.AddValue("CorrugatedSheetCladding", mCorrugatedSheetCladdingData);
			info.AddValue("StandingSeamCladding", mStandingSeamCladdingData);
			info.AddValue("EavesBoard", mEavesBoard);
			info.AddValue("TiePieces", mTiePieces);
			info.AddValue("BaseObjectReference", mBaseObjectReference);
			info.AddValue("WithDoubleRoof", mWithDoubleRoof);
			info.AddValue("DoubleRoofCutProjection", mDoubleRoofCutProjection);
			info.AddValue("DoubleRoofDistance", mDoubleRoofDistance);
			info.AddValue("DoubleRoofHeight", mDoubleRoofHeight);
			info.AddValue("DoubleRoofWidth", mDoubleRoofWidth);
			info.AddValue("DoubleRoofGroundDistance", mDoubleRoofGroundDistance);
		}
		/// <summary>
		/// For coffered, corrugated or standing seam types, sets the matching cladding data set's
		/// Create flag and clears the other two. Cassette sheets and any other value leave all
		/// flags as they are. CurrentSheetProfileData then returns the active set.
		/// </summary>
		public void SetSheetProfileDataType(RoofCladdingType t)
		{
			RoofCladdingType e = t;
			if (e != RoofCladdingType.eCassetteSheet)
			{
				if (e == RoofCladdingType.eCofferedSheet)
				{
					TrapezCladding.Create = true;
					CorrugatedSheetCladding.Create = false;
					StandingSeamCladding.Create = false;
				}
				else if (e == RoofCladdingType.eCorrugatedSheet)
				{
					TrapezCladding.Create = false;
					CorrugatedSheetCladding.Create = true;
					StandingSeamCladding.Create = false;
				}
				else if (e == RoofCladdingType.eStandingSeam)
				{
					TrapezCladding.Create = false;
					CorrugatedSheetCladding.Create = false;
					StandingSeamCladding.Create = true;
				}
			}
		}
		/// <summary>
		/// Collects the non-null surfaces of the referenced double-roof crease. Returns an empty
		/// list when no reference is set or when any call throws.
		/// </summary>
		public Poly3List GetDoubleSurfaces()
		{
			try
			{
				Poly3List ret = new Poly3List();
				if (mDoubleRoofCreaseReference != null)
				{
					int surfaceCount = mDoubleRoofCreaseReference.GetSurfaceCount();
					for (int o = 0; o < surfaceCount; o++)
					{
						CyRoofSurface ps = mDoubleRoofCreaseReference.GetSurface(o);
						if (ps != null)
						{
							ret.Add(ps);
						}
					}
				}
				return ret;
			}
			catch
			{
				return new Poly3List ();
			}
		}
		/// <summary>
		/// Builds the matrix once from the reference crease and caches it; callers get a new
		/// Matrix34 built from the cache. Returns null when no reference is set, and also on error
		/// after logging it.
		/// </summary>
		public Matrix34 GetDoubleCreaseMatrix()
		{
			try
			{
				if (mDoubleRoofSectionMatrix == null)
				{
					if (mDoubleRoofCreaseReference != null)
					{
						mDoubleRoofSectionMatrix = mDoubleRoofCreaseReference.ComputeMatrix();
					}
					else
					{
						return null;
					}
				}
				return new Matrix34(mDoubleRoofSectionMatrix);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetMatrix", ex.Message, LoggingType.eError);
				return null;
			}
		}
		/// <summary>
		/// Intersects the line through p1 and p2 with the crease plane. The plane is given by the
		/// origin of GetMatrix and its local z axis mapped as a normal. Returns null on any
		/// exception.
		/// </summary>
		public Vector3 GetIntersectionPoint(Vector3 p1, Vector3 p2)
		{
			try
			{
				Matrix34 mx = GetMatrix();
				return Vector3.IntersectionLinePlane(p1, p2, mx.Origin, mx.MultNormalNotNormalize(new Vector3(0, 0, 1)));
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Without TimberReplacementProperties on the window, the base polygon is used. Otherwise a
		/// rectangle is built in the crease plane around the window origin. Its half width is
		/// win.Width/2 plus the trimmer distance, its half height is win.Height/2 plus the trimmer
		/// distance plus the trimmer width, and each side is widened by its padded space.
		/// </summary>
		public override Poly3 GetReplacementPoly(Matrix34 M, Matrix34 MInv, BaseRoofWindow win)
		{
			try
			{
				TimberReplacementProperties replacementProperties = win.Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
				if (replacementProperties == null)
				{
					return base.GetReplacementPoly(M, MInv, win);
				}
				double trimmerWidth = replacementProperties.TrimmerJoistWidth;
				double trimmerHeight = replacementProperties.TrimmerJoistHeight;
				double trimmerJoistDistance = replacementProperties.TrimmerJoistDistance;
				// With the rafter-height option, the trimmer takes the rafter's wood dimensions
				// from the window's parent crease.
				if (replacementProperties.TrimmerJoistRafterHeight)
				{
					trimmerWidth = win.ParentRoofCrease.GetWoodDimension(RoofComponentType.eRafter, false);
					trimmerHeight = win.ParentRoofCrease.GetWoodDimension(RoofComponentType.eRafter, true);
				}
				double spaceLeft = 0.0;
				double spaceRight = 0.0;
				double spaceTop = 0.0;
				double spaceBottom = 0.0;
				// The spaces are filled from the trimmer height and then padded: the trimmer joist
				// distance at top and bottom, the packed piece distance at the sides.
				GetTrimmerSpaces(win, trimmerHeight, ref spaceLeft, ref spaceRight, ref spaceTop, ref spaceBottom);
				spaceTop += replacementProperties.TrimmerJoistDistance;
				spaceBottom += replacementProperties.TrimmerJoistDistance;
				spaceLeft += replacementProperties.PackedPieceDistanceSides;
				spaceRight += replacementProperties.PackedPieceDistanceSides;
				Vector3 windowOrigin = new Vector3(win.Transformation.Matrix.Origin);
				// The level height is removed before the point is taken into crease coordinates
				// with MInv.
				windowOrigin.z -= win.ParentRoofCrease.GetLevelZ();
				Vector3 localOrigin = MInv.MultPoint(windowOrigin);
				double distance = trimmerJoistDistance;
				double halfWidth = win.Width / 2.0 + distance;
				// Take a 1.0 by 1.2 window with trimmer distance 0.05 and trimmer width 0.1.
				// Before the spaces are added, halfWidth is 0.55 and halfHeight is 0.6 + 0.05 +
				// 0.1 = 0.75.
				double halfHeight = win.Height / 2.0 + distance + trimmerWidth;
				Poly3 poly = new Poly3 ();
				// Corners run bottom-left, bottom-right, top-right, top-left. DoAdjustHolePolyX
				// relies on indices 0 and 3 forming the left side and 1 and 2 the right side.
				Vector3 bottomLeft = new Vector3 (localOrigin.x - halfWidth - spaceLeft, localOrigin.y - halfHeight - spaceBottom, 0.0);
				Vector3 bottomRight = new Vector3 (localOrigin.x + halfWidth + spaceRight, localOrigin.y - halfHeight - spaceBottom, 0.0);
				Vector3 topRight = new Vector3 (localOrigin.x + halfWidth + spaceRight, localOrigin.y + halfHeight + spaceTop, 0.0);
				Vector3 topLeft = new Vector3 (localOrigin.x - halfWidth - spaceLeft, localOrigin.y + halfHeight + spaceTop, 0.0);
				// With M null the local corners are returned, as
				// ReplacementHoleMoveCoordinatesNearRafter requests.
				if (M != null)
				{
					poly.Points.Add(M.MultPoint(bottomLeft));
					poly.Points.Add(M.MultPoint(bottomRight));
					poly.Points.Add(M.MultPoint(topRight));
					poly.Points.Add(M.MultPoint(topLeft));
				}
				else
				{
					poly.Points.Add(bottomLeft);
					poly.Points.Add(bottomRight);
					poly.Points.Add(topRight);
					poly.Points.Add(topLeft);
				}
				return poly;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.eError);
				return null;
			}
		}
		public override bool PlaceRoofWindow(BaseRoofWindow win)
		{
			return base.PlaceRoofWindow(win);
		}
		/// <summary>
		/// Widens a hole polygon sideways so that its edges meet the faces of the rafters beside
		/// it. Only axis rays with |Dir.x| of at most 0.0001, which run along local y, are tested,
		/// and they are taken in list order.
		/// </summary>
		private void DoAdjustHolePolyX(CyRoofSurface p, RayXYZArray locAxisRays)
		{
			try
			{
				BBox3 bBox = p.GetBBox();
				// width of rafter block, used to check whether a rafter axis lies beside the hole
				double width = Rafter.Width;
				RayXYZ leftRay = null;
				RayXYZ rightRay = null;
				for (int i = 0; i < locAxisRays.Rays.Count; i++)
				{
					RayXYZ ray = (locAxisRays.Rays[i] as RayXYZ);
					if (!(Math.Abs(ray.Dir.x) > 0.0001))
					{
						double edge = ray.Org.x + 0.5 * width - 1E-08;
						// The left neighbour is the ray just before the first one whose right face
						// passes the hole's left edge. There is none when that first ray is ray 0.
						if (leftRay == null && edge > bBox.min.x && i > 0)
						{
							leftRay = (locAxisRays.Rays[i - 1] as RayXYZ);
						}
						edge = ray.Org.x - 0.5 * width + 1E-08;
						// The right neighbour is the first ray whose left face lies past the
						// hole's right edge; the scan stops there.
						if (rightRay == null && edge > bBox.max.x)
						{
							rightRay = ray;
							break;
						}
					}
				}
				double leftGap = 0.0;
				double rightGap = 0.0;
				if (leftRay != null)
				{
					// Take rafter width 0.08, rays at x = 0, 0.8 and 1.6, and a hole from 0.3 to
					// 1.2. The left ray is at x = 0 and the right ray at 1.6, so leftGap = 0.3 -
					// 0.04 = 0.26 and rightGap = 1.56 - 1.2 = 0.36. The hole then runs from 0.04
					// to 1.56.
					leftGap = Math.Max(0.0, bBox.min.x - (leftRay.Org.x + 0.5 * width));
				}
				if (rightRay != null)
				{
					rightGap = Math.Max(0.0, rightRay.Org.x - 0.5 * width - bBox.max.x);
				}
				// Gaps of 0.0001 or less are ignored, so a hole already at a rafter face is left
				// alone.
				if (leftGap > 0.0001)
				{
					p.Points[0].x = bBox.min.x - leftGap;
					p.Points[3].x = p.Points[0].x;
				}
				if (rightGap > 0.0001)
				{
					p.Points[1].x = bBox.max.x + rightGap;
					p.Points[2].x = p.Points[1].x;
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.eError);
			}
		}
		/// <summary>
		/// A hole with fewer than four points is rebuilt from the replacement rectangle in local
		/// coordinates (M null, MInv of the crease matrix), using the window stored in the hole's
		/// Poly3W tag. If it still has fewer than four points, it is left as is.
		/// </summary>
		protected override void ReplacementHoleMoveCoordinatesNearRafter(CyRoofSurface winHole, RayXYZArray locAxisRays)
		{
			try
			{
				if (winHole.Points.Count < 4)
				{
					Matrix34 matrix = GetMatrix();
					Matrix34 mInv = Matrix34.Invert(matrix);
					Poly3 replacementPoly = GetReplacementPoly(null, mInv, (winHole as Poly3W).Tag as BaseRoofWindow);
					ReplacementHoleAddEdges(replacementPoly, winHole);
					if (winHole.Points.Count < 4)
					{
						return;
					}
				}
				DoAdjustHolePolyX(winHole, locAxisRays);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.eError);
			}
		}
		/// <summary>
		/// Applies the same sideways widening to a surface without rebuilding short polygons.
		/// </summary>
		internal bool ComputePlacement_StarsXSuface(CyRoofSurface p, RayXYZArray locAxisRays)
		{
			try
			{
				DoAdjustHolePolyX(p, locAxisRays);
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.eError);
				return false;
			}
		}
		/// <summary>
		/// Points the back-links of the battens, tie pieces, eaves board and hall purlins at this
		/// instance.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			if (Battens != null)
			{
				Battens.ParentCrease = this;
			}
			if (TiePieces != null)
			{
				foreach (TiePiece current in TiePieces)
				{
					current.ParentCrease = this;
				}
			}
			if (EavesBoard != null)
			{
				EavesBoard.ParentCrease = this;
			}
			// for a garret roof with purlins, the purlin collection has only 1 element of value 0.0
			// which has to be removed
			if (Purlins != null && Purlins.Count == 1 && !Purlins[0].ToCreate)
			{
				Purlins.Clear();
			}
			// same goes for tie pieces, the template has 1 tiepiece with the Create flag set
			// to false, so remove this
			if (TiePieces != null && TiePieces.Count == 1 && TiePieces[0].Create == false)
			{
				TiePieces.Clear();
			}
			if (mHallPurlins != null)
			{
				mHallPurlins.ParentCrease = this;
			}
		}
		/// <summary>
		/// Point on the crease line at x = LayerDistance: LayerDistance 2, LayerHeight 3 and a 45°
		/// pitch give (2, 5). Returns null on exception.
		/// </summary>
		public Vector2 GetCreasePos()
		{
			try
			{
				return new Vector2(LayerDistance, LayerHeight + LayerDistance * Util.Tan(Pitch));
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Returns the height at x = 0 of the line rising at the pitch through a reference point.
		/// That point is the first or garret purlin, lifted by its plumb distance taken vertically,
		/// or, without a purlin, the eave. Verges return EavesHeight directly.
		/// </summary>
		public virtual double GetHeightAboutWall()
		{
			try
			{
				int creaseIndex = ParentSection.RoofCreases.IndexOf(this);
				double pitch = Pitch;
				double result = 0.0;
				if (IsVerge)
				{
					return EavesHeight;
				}
				// Side effect: the garret purlin flag is cleared whenever the preceding crease has
				// no purlin to create, so InfPurlin later returns null for this crease.
				if (creaseIndex != 0 && !(ParentSection.RoofCreases[creaseIndex - 1] as Crease).IsPurlinGarret)
				{
					WithGarretRoofPurlin = false;
				}
				if (WithGarretRoofPurlin || creaseIndex == 0)
				{
					TemplatePurlin templatePurlin = null;
					// The reference purlin is the section's inferior purlin for the first crease,
					// otherwise the first purlin of the preceding crease.
					if (creaseIndex == 0)
					{
						templatePurlin = ParentSection.InferiorPurlin;
					}
					else
					{
						templatePurlin = (ParentSection.RoofCreases[creaseIndex - 1] as Crease).Purlins[0];
					}
					double suppHeight = templatePurlin.SuppHeight;
					double y = templatePurlin.Size.y;
					double plumbDis = templatePurlin.PlumbDis;
					double groundDist = templatePurlin.GroundDist;
					double plumbTerm = 0.0;
					double heightTerm = 0.0;
					switch (templatePurlin.LocationType)
					{
					// A face purlin uses its support height as the base; other types add the
					// purlin height Size.y. Non-face example: SuppHeight 2.5, Size.y 0.2, PlumbDis
					// 0.1 and GroundDist 1.0 at 45° give 0.1414 + 2.7 - 1.0 = 1.8414.
					case ePurlinLocationType.eFace:
						result = suppHeight + plumbDis / Util.Cos(pitch) - groundDist * Util.Tan(pitch);
						break;
					default:
						plumbTerm = plumbDis / Util.Cos(pitch);
						heightTerm = suppHeight + y - groundDist * Util.Tan(pitch);
						result = plumbTerm + heightTerm;
						break;
					}
				}
				else
				{
					// Without a purlin, the height is traced back from the eave point at x =
					// LayerDistance - Overhang along the pitch.
					double wallDistance = LayerDistance - Overhang;
					result = EavesHeight - Util.Tan(pitch) * wallDistance;
				}
				return result;
			}
			catch (Exception ex)
			{
				// Errors are shown and yield 0.0.
				Globals.ShowError(ex);
				return 0.0;
			}
		}
		public virtual double GetEavesHeight()
		{
			return GetEavesHeight(GetHeightAboutWall());
		}
		/// <summary>
		/// Inverse of the no-purlin branch of GetHeightAboutWall: heightAboutWall 3, LayerDistance
		/// 1.5 and Overhang 0.5 at 45° give 4.0. Verges get no rise.
		/// </summary>
		public double GetEavesHeight(double heightAboutWall)
		{
			if (IsVerge)
			{
				return (heightAboutWall);
			}
			double rise = (LayerDistance - Overhang) * Util.Tan(Pitch);
			return (heightAboutWall + rise);
		}
		/// <summary>
		/// Adds only the rise over the overhang to the given reference height; verges get none.
		/// </summary>
		public double GetEavesHeightRefHeight(double refHeight)
		{
			if (IsVerge)
			{
				return (refHeight);
			}
			double rise = Overhang * Util.Tan(Pitch);
			return (refHeight + rise);
		}
		public void ComputeHeight()
		{
			mProjectionHeight = SectionWidth * Util.Tan(Pitch);
		}
		/// <summary>
		/// Copies scalar values from source and deep-clones its child objects into destination.
		/// Each clone's ParentCrease is pointed at destination so that it does not stay linked to
		/// source. A null child on source sets the destination's child to null. Null arguments or
		/// the same instance return without any change.
		/// </summary>
		public static void CopyValues(Crease destination, Crease source)
		{
			if (ReferenceEquals(destination, null) || ReferenceEquals(source, null) || ReferenceEquals(destination, source))
			{
				return;
			}
			// Layer distance, layer height and eaves height are read through the properties; the
			// other values come from the fields.
			destination.mLayerDistance = source.LayerDistance;
			destination.mLayerHeight = source.LayerHeight;
			destination.mEavesHeight = source.EavesHeight;
			destination.mSectionWidth = source.mSectionWidth;
			destination.mEavesHeightFix = source.mEavesHeightFix;
			destination.mWithGarretRoofPurlin = source.mWithGarretRoofPurlin;
			destination.mWithDoubleRoof = source.mWithDoubleRoof;
			destination.mDoubleRoofHeight = source.mDoubleRoofHeight;
			destination.mDoubleRoofWidth = source.mDoubleRoofWidth;
			destination.mDoubleRoofGroundDistance = source.mDoubleRoofGroundDistance;
			destination.mDoubleRoofDistance = source.mDoubleRoofDistance;
			destination.mDoubleRoofCutProjection = source.mDoubleRoofCutProjection;
			if (source.mEavesBoard != null)
			{
				destination.mEavesBoard = (source.mEavesBoard.Clone() as EavesBoard);
				destination.mEavesBoard.ParentCrease = destination;
			}
			else
			{
				destination.mEavesBoard = null;
			}
			if (source.mLathing != null)
			{
				destination.mLathing = (source.mLathing.Clone() as Battens);
				destination.mLathing.ParentCrease = destination;
			}
			else
			{
				destination.mLathing = null;
			}
			if (source.mHallPurlins != null)
			{
				destination.mHallPurlins = (source.mHallPurlins.Clone() as HallPurlins);
				destination.mHallPurlins.ParentCrease = destination;
			}
			else
			{
				destination.mHallPurlins = null;
			}
			// The tag is assigned, not cloned.
			destination.mTag = source.mTag;
			destination.mBaseObjectReference = source.mBaseObjectReference;
			if (source.TiePieces != null)
			{
				destination.mTiePieces = (source.mTiePieces.Clone() as TiePieceCollection);
				foreach (TiePiece current in destination.TiePieces)
				{
					current.ParentCrease = destination;
				}
			}
			else
			{
				destination.mTiePieces = null;
			}
			if (source.mTrapezCladding != null)
			{
				destination.mTrapezCladding = (source.mTrapezCladding.Clone() as TrapezProfileData);
			}
			else
			{
				destination.mTrapezCladding = null;
			}
			if (source.mCorrugatedSheetCladdingData != null)
			{
				destination.mCorrugatedSheetCladdingData = (source.mCorrugatedSheetCladdingData.Clone() as CorrugatedSheetCladdingData);
			}
			else
			{
				destination.mCorrugatedSheetCladdingData = null;
			}
			if (source.mStandingSeamCladdingData != null)
			{
				destination.mStandingSeamCladdingData = (source.mStandingSeamCladdingData.Clone() as StandingSeamData);
			}
			else
			{
				destination.mStandingSeamCladdingData = null;
			}
		}
		/// <summary>
		/// Base values are copied first. When destination is not a Crease, the cast yields null and
		/// CopyValues returns at once, so only base values move.
		/// </summary>
		public override void CopyValuesTo(RoofCrease destination)
		{
			if (ReferenceEquals(this, destination))
			{
				return;
			}
			base.CopyValuesTo(destination);
			Crease.CopyValues(destination as Crease, this);
		}
		public override void CopyValuesFrom(RoofCrease source)
		{
			if (ReferenceEquals(this, source))
			{
				return;
			}
			base.CopyValuesFrom(source);
			Crease.CopyValues(this, source as Crease);
		}
		/// <summary>
		/// Copies only the six double-roof settings, through the properties, and leaves children
		/// and geometry alone.
		/// </summary>
		public void CopyDoubleRoofValuesTo(Crease cr)
		{
			cr.WithDoubleRoof = this.WithDoubleRoof;
			cr.DoubleRoofHeight = this.DoubleRoofHeight;
			cr.DoubleRoofWidth = this.DoubleRoofWidth;
			cr.DoubleRoofGroundDistance = this.DoubleRoofGroundDistance;
			cr.DoubleRoofDistance = this.DoubleRoofDistance;
			cr.DoubleRoofCutProjection = this.DoubleRoofCutProjection;
		}
		/// <summary>
		/// Returns a direction in degrees, in the section's 2D frame, along which CreateRafterView
		/// draws the head cut from the eave point; types not listed give 90. With a 30° pitch,
		/// eVertical gives -60, and eCustom with a 20° rafter angle gives -20.
		/// </summary>
		protected double GetCutAngle(eRafterCutType type, double rafterAngle)
		{
			double angle = 90.0;
			switch (type)
			{
			case eRafterCutType.eVertical:
				angle = Util.RadiansToDegrees(Pitch) - 90.0;
				break;
			case eRafterCutType.ePerpendicularToPitch:
				angle = -90.0;
				break;
			case eRafterCutType.eHorizontal:
				angle = 0.0;
				break;
			case eRafterCutType.eCustom:
				angle = -Util.RadiansToDegrees(rafterAngle);
				break;
			}
			return angle;
		}
		/// <summary>
		/// Builds the rafter's side profile into poly: the eave point on the top line, the head
		/// cut, an optional second cut and purlin notch, then the bottom and top points at the
		/// ridge end. Returns false for verges and when the double-roof trim misses. The geometry
		/// is built unmirrored and mirrored once at the end.
		/// </summary>
		public virtual bool CreateRafterView(double dPos, bool bMirrow, Poly2 poly, double deltaOverhang, Crease oppositeCrease)
		{
			// A verge gets only a vertical marker at the eave x, from height 0.5 to 4, tagged with
			// the crease.
			if (IsVerge)
			{
				poly.Points.Add(new Vector2(LayerDistance - Projection, 0.5));
				poly.Points.Add(new Vector2(LayerDistance - Projection, 4));
				poly.Points[0].Tag = this;
				PairMath.MirroringHor(bMirrow, dPos, poly);
				return false;
			}
			double cosPitch = Util.Cos(Pitch);
			double cutAngle = 90.0;
			double secondCutAngle = 0.0;
			double headDistance = 0.01;
			// The head cut is at least 0.01 long.
			if (Rafter.HeadDistance > 0.01)
			{
				headDistance = Rafter.HeadDistance;
			}
			cutAngle = GetCutAngle(Rafter.CutType1, Rafter.CutAngle1);
			int i = 0;
			Line2 topLine = new Line2();
			Line2 bottomLine = new Line2();
			Line2 headLine = new Line2();
			Line2 ridgeLine = new Line2();
			Line2 secondCutLine = new Line2();
			// Holds up to eight profile points. i counts how many are in use, and only those are
			// copied into poly.
			Vector2[] points = new Vector2[8];
			// The top line starts at (0, LayerHeight) and runs 100 units along the pitch. The
			// bottom line is the same line lowered by the rafter's vertical thickness,
			// Rafter.Height / cos(pitch); for example 0.2 / 0.866 = 0.2309 at 30°.
			topLine.p1.x = 0.0;
			topLine.p1.y = LayerHeight;
			topLine.p2.x = topLine.p1.x + 100.0 * Util.Cos(Pitch);
			topLine.p2.y = topLine.p1.y + 100.0 * Util.Sin(Pitch);
			bottomLine.p1.x = 0.0;
			bottomLine.p1.y = LayerHeight - Rafter.Height / cosPitch;
			bottomLine.p2.x = bottomLine.p1.x + 100.0 * Util.Cos(Pitch);
			bottomLine.p2.y = bottomLine.p1.y + 100.0 * Util.Sin(Pitch);
			Vector2 intersection = new Vector2();
			// The eave point is where the top line meets the vertical at LayerDistance - Overhang
			// - deltaOverhang.
			double eaveX = LayerDistance - Overhang - deltaOverhang;
			topLine.IntersectLine(new Line2(eaveX, 1.0, eaveX, 0.0), intersection);
			points[0] = new Vector2(intersection);
			i++;
			Vector2 headPoint = new Vector2();
			headPoint.x = points[0].x + headDistance * Util.Cos(Util.DegreesToRadians(cutAngle));
			headPoint.y = points[0].y + headDistance * Util.Sin(Util.DegreesToRadians(cutAngle));
			headLine = new Line2(new Vector2(points[0]), new Vector2(headPoint));
			TemplatePurlin infPurlin = ParentSection.InferiorPurlin;
			int creaseIndex = ParentSection.RoofCreases.IndexOf(this);
			// A notch over the inferior purlin is cut only on the first crease, for a face purlin,
			// and only when the rafter is taller than the purlin's plumb distance. The bottom line
			// is shifted by the difference and shifted back once the notch points are placed.
			double heightOverPlumb = Rafter.Height - infPurlin.PlumbDis;
			bool cutAtPurlin = false;
			if (infPurlin.LocationType == ePurlinLocationType.eFace)
			{
				if (heightOverPlumb > 0.0001 && creaseIndex == 0)
				{
					cutAtPurlin = true;
				}
			}
			if (cutAtPurlin)
			{
				bottomLine = bottomLine.CreateParallel(-heightOverPlumb);
			}
			// topLine was built 100 units long, so the distance is divided by 100.
			double headDepth = -topLine.GetDistanceTo(headPoint);
			headDepth /= 100.0;
			// A second cut is drawn only when one is set, the first cut is not horizontal, and the
			// head cut stops more than 0.001 short of the rafter height. It starts at the end of
			// the head cut, at angle pitch minus CutAngle2 (0 when horizontal), and ends on the
			// bottom line.
			if (Rafter.CutType2 != eRafterCutType.eNone && Rafter.CutType1 != eRafterCutType.eHorizontal && Rafter.Height - headDepth > 0.001)
			{
				if (Rafter.CutType2 == eRafterCutType.eHorizontal)
				{
					secondCutAngle = 0.0;
				}
				else
				{
					secondCutAngle = Util.DegreesToRadians(Util.RadiansToDegrees(Pitch) - Util.RadiansToDegrees(Rafter.CutAngle2));
				}
				secondCutLine = new Line2();
				secondCutLine.p1.x = headLine.p2.x;
				secondCutLine.p1.y = headLine.p2.y;
				secondCutLine.p2.x = secondCutLine.p1.x + Util.Cos(secondCutAngle);
				secondCutLine.p2.y = secondCutLine.p1.y + Util.Sin(secondCutAngle);
				points[i] = new Vector2(headLine.p2);
				i++;
				if (secondCutLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersect)
				{
					points[i] = new Vector2(intersection);
					i++;
				}
			}
			else
			{
				if (headLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersect)
				{
					points[i] = new Vector2(intersection);
					i++;
				}
			}
			if (cutAtPurlin)
			{
				// The purlin line starts at the purlin's ground distance and support height and
				// runs one rafter height perpendicular to the pitch.
				Line2 purlinLine = new Line2();
				purlinLine.p1.x = infPurlin.GroundDist;
				purlinLine.p1.y = infPurlin.SuppHeight;
				purlinLine.p2.x = purlinLine.p1.x - Rafter.Height * Util.Sin(Pitch);
				purlinLine.p2.y = purlinLine.p1.y + Rafter.Height * Util.Cos(Pitch);
				if (bottomLine.IntersectLine(purlinLine, intersection) != Line2.IntersectLineResult.NoIntersect)
				{
					// When a second cut already ends at or beyond the notch, the notch is dropped.
					// The bottom line is restored and the last point moves to where the second cut
					// meets it.
					if (secondCutLine.Length > 1E-05 && points[i - 1].x > (intersection.x - 0.001))
					{
						bottomLine.CreateParallel(heightOverPlumb, bottomLine);
						if (secondCutLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersect)
						{
							points[i - 1] = new Vector2(intersection);
						}
						cutAtPurlin = false;
					}
					if (cutAtPurlin)
					{
						points[i] = new Vector2(intersection);
						i++;
					}
				}
				// The notch then closes where the restored bottom line meets the purlin line.
				if (cutAtPurlin)
				{
					bottomLine.CreateParallel(heightOverPlumb, bottomLine);
					if (bottomLine.IntersectLine(purlinLine, intersection) != Line2.IntersectLineResult.NoIntersect)
					{
						points[i] = new Vector2(intersection);
						i++;
					}
				}
			}
			// With a following crease and a cut ridge, the ridge end is a line through the top
			// line's point at LayerDistance + SectionWidth, rising at the next crease's pitch. If
			// that pitch is vertical, the line stays vertical.
			if (creaseIndex + 1 < ParentSection.RoofCreases.Count && RafterRidgeType == eRafterRidgeType.eCut)
			{
				double nx = LayerDistance + SectionWidth;
				ridgeLine = new Line2(nx, 0.0, nx, 1.0);
				Vector2 ridgePoint = new Vector2();
				topLine.IntersectLine(ridgeLine, ridgePoint);
				double pitch = ParentSection.RoofCreases[creaseIndex + 1].Pitch;
				if (Util.Abs(Util.Cos(pitch)) > 1E-05)
				{
					ridgeLine = new Line2(ridgePoint, new Vector2(ridgePoint.x + 1.0 * Util.Cos(pitch), ridgePoint.y + 1.0 * Util.Sin(pitch)));
				}
			}
			else
			{
				// Without a following crease but with an opposite crease and a cut ridge, the line
				// through the same point falls at the opposite crease's pitch.
				if (oppositeCrease != null && RafterRidgeType == eRafterRidgeType.eCut)
				{
					double nx = LayerDistance + SectionWidth;
					ridgeLine = new Line2(nx, 0.0, nx, 100.0);
					Vector2 ridgePoint = new Vector2();
					topLine.IntersectLine(ridgeLine, ridgePoint);
					double pitch = oppositeCrease.Pitch;
					if (Util.Abs(Util.Cos(pitch)) > 1E-05)
					{
						ridgeLine = new Line2(ridgePoint, new Vector2(ridgePoint.x + 100.0 * Util.Cos(pitch), ridgePoint.y - 100.0 * Util.Sin(pitch)));
					}
				}
				else
				{
					// Otherwise this crease's ridge type is switched to prolong, and the rafter
					// ends at a vertical line RafterRidgeCutProjection short of the section end.
					RafterRidgeType = eRafterRidgeType.eProlong;
					double nx = LayerDistance + SectionWidth - RafterRidgeCutProjection;
					ridgeLine = new Line2(nx, 0.0, nx, 100.0);
				}
			}
			// The bottom point is added before the top point, so the profile ends bottom-then-top
			// at the ridge, an order the double-roof code below relies on.
			if (bottomLine.IntersectLine(ridgeLine, intersection) != Line2.IntersectLineResult.NoIntersect)
			{
				points[i] = new Vector2(intersection);
				i++;
			}
			if (topLine.IntersectLine(ridgeLine, intersection) != Line2.IntersectLineResult.NoIntersect)
			{
				points[i] = new Vector2(intersection);
				i++;
			}
			poly.Points.Clear();
			for (int o = 0; o < i; o++)
			{
				poly.Points.Add(new Vector2(points[o].x, points[o].y));
			}
			// With a double roof, only the part from x = LayerDistance + DoubleRoofCutProjection
			// to the ridge is kept. The top edge runs from the eave point to the last point and
			// the bottom edge between the last two bottom points. The result is top cut, bottom
			// cut, ridge bottom, ridge top.
			if (mWithDoubleRoof)
			{
				Vector2 lastPoint = poly.Points[poly.Points.Count - 1];
				Vector2 secondLastPoint = poly.Points[poly.Points.Count - 2];
				Vector2 topCut = new Vector2();
				Vector2 bottomCut = new Vector2();
				Line2 topEdge = new Line2(poly.Points[0],lastPoint);
				Line2 bottomEdge = new Line2(secondLastPoint,poly.Points[poly.Points.Count - 3]);
				Line2 cutLine = new Line2(LayerDistance + DoubleRoofCutProjection, 0, LayerDistance + DoubleRoofCutProjection, 100);
				if (topEdge.IntersectLine(cutLine,topCut) == Line2.IntersectLineResult.NoIntersect)
				{
					return false;
				}
				if (bottomEdge.IntersectLine(cutLine,bottomCut) == Line2.IntersectLineResult.NoIntersect)
				{
					return false;
				}
				poly.Points.Clear();
				poly.AddPoint(topCut);
				poly.AddPoint(bottomCut);
				poly.AddPoint(secondLastPoint);
				poly.AddPoint(lastPoint);
			}
			// The first point carries the crease and the second carries the rafter's tag.
			poly.Points[0].Tag = this;
			poly.Points[1].Tag = Rafter.Tag;
			PairMath.MirroringHor(bMirrow, dPos, poly);
			return true;
		}
		/// <summary>
		/// Draws the double-roof rafter: the plain rafter profile at DoubleRoofHeight, cut off
		/// DoubleRoofGroundDistance past LayerDistance, then lifted by the double-roof distance and
		/// height. Returns false when the double roof is off, for verges, and when a cut misses.
		/// </summary>
		public virtual bool CreateDoubleRoofView(double dPos, bool bMirrow, Poly2 poly, double deltaOverhang, Crease oppositeCrease)
		{
			if (!this.WithDoubleRoof)
			{
				return false;
			}
			if (IsVerge)
			{
				// A verge gets only a single tagged point at the origin.
				poly.Points.Add(new Vector2(0, 0));
				poly.Points[0].Tag = this;
				PairMath.MirroringHor(bMirrow, dPos, poly);
				return false;
			}
			// CreateRafterView branches on mWithDoubleRoof and trims the profile to the
			// double-roof cut; clearing the field first makes it draw the plain rafter, and both
			// the flag and Rafter.Height are restored before every return below.
			mWithDoubleRoof = false; // switch it off to avoid endless loop
			double tmp = Rafter.Height;
			Rafter.Height = DoubleRoofHeight;
			// Drawn at position 0 without mirroring; mirroring is applied once at the end.
			CreateRafterView(0, false, poly, deltaOverhang, oppositeCrease);
			Vector2 oberTestGrad = new Vector2(poly.Points[poly.Points.Count - 1]);
			Vector2 untenTestGrad = new Vector2(poly.Points[poly.Points.Count - 2]);
			Vector2 oberFusspunktBase = new Vector2();
			Vector2 untenFusspunktBase = new Vector2();
			Line2 pitchLine = new Line2(new Vector2(poly.Points[0]), oberTestGrad);
			Line2 botLine = new Line2(untenTestGrad, new Vector2(poly.Points[poly.Points.Count - 3]));
			// The lower foot is where the bottom edge meets the vertical at LayerDistance +
			// DoubleRoofGroundDistance. The upper foot lies on the top edge, reached along the
			// perpendicular to the pitch from there. These two feet replace the two ridge points.
			Line2 cutLine = new Line2(LayerDistance + DoubleRoofGroundDistance, 0.0, LayerDistance + DoubleRoofGroundDistance, 100.0);
			if (botLine.IntersectLine(cutLine,untenFusspunktBase) == Line2.IntersectLineResult.NoIntersect)
			{
				mWithDoubleRoof = true;
				Rafter.Height = tmp;
				return false;
			}
			cutLine.p1 = untenFusspunktBase;
			cutLine.p2.x = untenFusspunktBase.x - 100 * Util.Sin(Pitch);
			cutLine.p2.y = untenFusspunktBase.y + 100 * Util.Cos(Pitch);
			if (pitchLine.IntersectLine(cutLine,oberFusspunktBase) == Line2.IntersectLineResult.NoIntersect)
			{
				mWithDoubleRoof = true;
				Rafter.Height = tmp;
				return false;
			}
			poly.Points[poly.Points.Count - 1] = oberFusspunktBase;
			poly.Points[poly.Points.Count - 2] = untenFusspunktBase;
			// Tags from CreateRafterView are cleared. The second point gets the rafter page's
			// first dialog page, but only when both tags are dialog pages.
			poly.Points[0].Tag = null;
			poly.Points[1].Tag = null;
			if (Tag is CyDialogPage && this.Rafter.Tag is CyDialogPage)
			{
				poly.Points[1].Tag = (this.Rafter.Tag as CyDialogPage).PageNodes[0].DialogPage;
			}
			// set z
			double vertical = GetVertWood(DoubleRoofDistance + DoubleRoofHeight);
			// Every point is lifted by (DoubleRoofDistance + DoubleRoofHeight) / cos(pitch);
			// distance 0.05 and height 0.12 at 30° give 0.17 / 0.866 = 0.1963.
			foreach (Vector2 pl in poly.Points)
			{
				pl.y += vertical;
			}
			// set global state back
			mWithDoubleRoof = true;
			Rafter.Height = tmp;
			PairMath.MirroringHor(bMirrow, dPos, poly);
			return true;
		}
		/// <summary>
		/// Places a purlin cross-section in the section's 2D frame: a rotation by 90° minus the
		/// purlin's AngleX, then a translation to (GroundDist, SuppHeight). A face purlin first
		/// takes the crease pitch as its AngleX, which changes the purlin object. An AngleX under
		/// 1E-05 gives no rotation, and an AngleX of 30° gives 60°.
		/// </summary>
		public static Matrix34 GetPurMatrix(TemplatePurlin pur, Crease cr)
		{
			if (pur.LocationType == ePurlinLocationType.eFace)
			{
				pur.AngleX = cr.Pitch;
			}
			double angle = Util.DegreesToRadians(90.0 - Util.RadiansToDegrees(pur.AngleX));
			if (pur.AngleX < 1E-05)
			{
				angle = 0.0;
			}
			Vector2 location = new Vector2(pur.GroundDist, pur.SuppHeight);
			Matrix34 matrix = new Matrix34();
			matrix *= Matrix34.RotationZ(Util.Cos(angle), Util.Sin(angle));
			matrix *= Matrix34.Translation(location.x, location.y, 0.0);
			return (matrix);
		}
		/// <summary>
		/// Uses the same angle rule as GetPurMatrix, but rotates about the x axis and places the
		/// purlin at (0, GroundDist, SuppHeight) after an offset of Size.y along z.
		/// </summary>
		public static Matrix34 GetPurAxisMatrix(TemplatePurlin pur, Crease cr)
		{
			if (pur.LocationType == ePurlinLocationType.eFace)
			{
				pur.AngleX = cr.Pitch;
			}
			double angle = Util.DegreesToRadians(90.0 - Util.RadiansToDegrees(pur.AngleX));
			if (pur.AngleX < 1E-05)
			{
				angle = 0.0;
			}
			Vector2 location = new Vector2(pur.GroundDist, pur.SuppHeight);
			Matrix34 matrix = Matrix34.Translation(0.0, 0.0, pur.Size.y);
			matrix *= Matrix34.RotationX(angle);
			matrix *= Matrix34.Translation(0.0, location.x, location.y);
			return matrix;
		}
		/// <summary>
		/// Maps the purlin's x by y rectangle through GetPurMatrix. The first point carries the
		/// purlin and the second carries its tag.
		/// </summary>
		public Poly2 GetPurlinPoly(TemplatePurlin pur, Crease cr, bool isRidgePurlin)
		{
			Poly2 poly = new Poly2 ();
			double y = pur.Size.y;
			double x = pur.Size.x;
			Matrix34 purMatrix = GetPurMatrix(pur, cr);
			poly.Points.Add(new Vector2(purMatrix.MultPoint(0.0, 0.0, 0.0)));
			poly.Points.Add(new Vector2(purMatrix.MultPoint(0.0, y, 0.0)));
			poly.Points.Add(new Vector2(purMatrix.MultPoint(x, y, 0.0)));
			poly.Points.Add(new Vector2(purMatrix.MultPoint(x, 0.0, 0.0)));
			poly.Points[0].Tag = pur;
			poly.Points[1].Tag = pur.Tag;
			return (poly);
		}
		/// <summary>
		/// Appends the inferior purlin for the first crease, then each purlin of this crease.
		/// Mirroring runs over every entry of polyPurlins, including any the caller added before.
		/// Verges add nothing and return false.
		/// </summary>
		public bool CreatePurlinPolys(double dPos, bool bMirrow, Poly2List polyPurlins)
		{
			if (IsVerge)
			{
				return false;
			}
			int creaseIndex = ParentSection.RoofCreases.IndexOf(this);
			if (creaseIndex == 0)
			{
				polyPurlins.Add(GetPurlinPoly(ParentSection.InferiorPurlin, this, false));
			}
			foreach (TemplatePurlin current in Purlins)
			{
				polyPurlins.Add(GetPurlinPoly(current, this, false));
			}
			foreach (Poly2 p2 in polyPurlins)
			{
				PairMath.MirroringHor(bMirrow, dPos, p2);
			}
			return true;
		}
		/// <summary>
		/// Recomputes and stores the purlin's support height from the pitch. Without a fixed eave
		/// height the base is LayerHeight, or GetHeightAboutWall for plumb-distance purlins; with
		/// one it is the eave height plus the rise over Overhang. Plumb-distance purlins also
		/// subtract Size.y. A vertical pitch returns 0 and leaves the purlin alone.
		/// </summary>
		public double GetSuppHeight(TemplatePurlin P)
		{
			double cosPitch = Util.Cos(Pitch);
			if (Util.Abs(cosPitch) < 1E-05)
			{
				return 0.0;
			}
			double suppHeight = P.SuppHeight;
			if (!EavesHeightFix)
			{
				if (P.LocationType == ePurlinLocationType.eAtPlumbDistance)
				{
					suppHeight = P.GroundDist * Util.Tan(Pitch) + GetHeightAboutWall() - GetVertWood(P.PlumbDis) - P.Size.y;
				}
				else
				{
					// Face purlin without a fixed eave: GroundDist 2, LayerHeight 3 and PlumbDis
					// 0.1 at 45° give 2 + 3 - 0.1414 = 4.8586.
					suppHeight = P.GroundDist * Util.Tan(Pitch) + LayerHeight - GetVertWood(P.PlumbDis);
				}
			}
			else if (P.LocationType == ePurlinLocationType.eAtPlumbDistance)
			{
				suppHeight = EavesHeight + (Overhang + P.GroundDist) * Util.Tan(Pitch) - GetVertWood(P.PlumbDis) - P.Size.y;
			}
			else
			{
				suppHeight = EavesHeight + (Overhang + P.GroundDist) * Util.Tan(Pitch) - GetVertWood(P.PlumbDis);
			}
			P.SuppHeight = suppHeight;
			return suppHeight;
		}
		
		// compute vertical distances thanks to the pitch
		public double GetVertWood(double aufholz)
		{
			// Turns a perpendicular distance into a vertical one: 0.2 at 60° gives 0.4. A vertical
			// pitch returns the input unchanged.
			double cosPitch = Util.Cos(Pitch);
			if (Util.Abs(cosPitch) < 1E-05)
			{
				return aufholz;
			}
			return aufholz / cosPitch;
		}
		// compute horizontal distances thanks to the pitch
		public double GetHorizontalAufholz(double aufholz)
		{
			// cos(90° - pitch) equals sin(pitch), so 0.2 at 30° gives 0.4. A flat pitch returns
			// the input unchanged.
			double cosAngle = Util.Cos(Util.DegreesToRadians(90.0 - Util.RadiansToDegrees(Pitch)));
			if (Util.Abs(cosAngle) < 1E-05)
			{
				return aufholz;
			}
			return aufholz / cosAngle;
		}
		/// <summary>
		/// The reference point is the wall point (0, LayerHeight), the eave point (LayerDistance -
		/// Projection, EavesHeight), or the cut point at LayerDistance; any other value uses the
		/// origin.
		/// </summary>
		public Line2 GetCreaseLine(eDirectionLineRefPoint refPoint, bool plumbDisParallel)
		{
			Vector2 referencePoint = new Vector2(0, 0);
			switch (refPoint)
			{
			case eDirectionLineRefPoint.eWallPoint:
				referencePoint = new Vector2(0, LayerHeight);
				break;
			case eDirectionLineRefPoint.eEavePoint:
				referencePoint = new Vector2(LayerDistance - Projection, EavesHeight);
				break;
			case eDirectionLineRefPoint.ePrevCreaseIntersectPoint:
				referencePoint = new Vector2(LayerDistance, GetCutPointHeight);
				break;
			}
			return GetCreaseLine(referencePoint, plumbDisParallel);
		}
		// compute the line that goes through the axis 
		// of the crease given its refPoint
		public Line2 GetCreaseLine(Vector2 RefPoint, bool plumbDisParallel)
		{
			// The line is one unit long along the pitch. With plumbDisParallel it is offset by the
			// inferior purlin's plumb distance, or by 0 when there is none. The reference point is
			// cloned, so edits to the line do not move the caller's vector.
			double aufh = 0;
			Line2 creaseLine = new Line2 ();
			if (InfPurlin != null)
			{
				aufh = InfPurlin.PlumbDis;
			}
			creaseLine.p1 = (RefPoint.Clone() as Vector2);
			creaseLine.p2.x = creaseLine.p1.x + 1.0 * Util.Cos(Pitch);
			creaseLine.p2.y = creaseLine.p1.y + 1.0 * Util.Sin(Pitch);
			if (plumbDisParallel)
			{
				creaseLine = creaseLine.CreateParallel(aufh);
			}
			return creaseLine;
		}
		// get the line of the rafter horizontal
		public Line2 GetRafterLine()
		{
			// Starts at the eave point and runs SectionWidth along the pitch.
			Line2 line = new Line2();
			line.p1.x = LayerDistance - Projection;
			line.p1.y = EavesHeight;
			line.p2.x = line.p1.x + SectionWidth * Util.Cos(Pitch);
			line.p2.y = line.p1.y + SectionWidth * Util.Sin(Pitch);
			return line;
		}

		//calculate new position of the centre purlins after the pitch or rafter height was changed; 
		public void ComputeCentrePurlins()
		{
			// Keeps each purlin's support height and moves its ground distance to where the crease
			// line, starting at GetHeightAboutWall, reaches the purlin point. Face example:
			// SuppHeight 4.8586 and PlumbDis 0.1 at 45° give a top of 5.0. With a height about
			// wall of 3 the rise is 2, so GroundDist becomes 2.
			if (Purlins == null)
			{
				return;
			}
			try
			{
				double HeightAboutWall = GetHeightAboutWall();
				foreach (TemplatePurlin current in Purlins)
				{
					switch (current.LocationType)
					{
					case ePurlinLocationType.eAtPlumbDistance:
						double riseAboveWall = current.SuppHeight + current.Size.y + GetVertWood(current.PlumbDis) - HeightAboutWall;
						double plumbGroundDist = riseAboveWall / Util.Tan(Pitch);
						current.GroundDist = plumbGroundDist;
						break;
					case ePurlinLocationType.eFace:
						double tanPitch = Util.Tan(Pitch);
						if (Util.Abs(tanPitch) < 1E-05)
						{
							// A flat pitch ends the whole method here, leaving any later purlins
							// unchanged.
							return;
						}
						double purlinTop = current.SuppHeight + GetVertWood(current.PlumbDis);
						double rise = purlinTop - HeightAboutWall;
						double faceGroundDist = rise / tanPitch;
						current.GroundDist = faceGroundDist;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		//compute tie pieces
		public void ComputeTiePieces()
		{
			if (mTiePieces == null)
			{
				return;
			}
			foreach (TiePiece current in mTiePieces)
			{
				current.Compute();
			}
		}
		/// <summary>
		/// The last crease reads the section's ridge height; other creases read the next crease's
		/// cut point height. Errors show a message and yield 0.
		/// </summary>
		public double GetTopCutPoint()
		{
			try
			{
				int creaseIndex = ParentSection.RoofCreases.IndexOf(this);
				if (creaseIndex == ParentSection.RoofCreases.Count - 1)
				{
					return (ParentSection as Section).GetRidgeHeight();
				}
				return (ParentSection.RoofCreases[creaseIndex + 1] as Crease).GetCutPointHeight;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return 0;
			}
		}
		/// <summary>
		/// Returns the crease at the same index in the opposite section. Returns null when there is
		/// no opposite section, when it has too few creases, or when a call throws.
		/// </summary>
		public Crease GetOppoCrease()
		{
			try
			{
				Section sec = (ParentSection as Section).OppoSection;
				if (sec == null)
				{
					return null;
				}
				int curCrIndex = ParentSection.RoofCreases.IndexOf(this);
				if (curCrIndex + 1 <= sec.RoofCreases.Count)
				{
					return (sec.RoofCreases[curCrIndex]) as Crease;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return null;
			}
		}
		/// <summary>
		/// Shifts plumb distances by the change in rafter height: the inferior purlin on the first
		/// crease, the ridge purlin on the last, and every purlin of this crease. A rafter going
		/// from 0.2 to 0.24 adds 0.04, and a single crease adjusts both section purlins.
		/// </summary>
		public void OptimizePurlinPlumbDis(double oldRafterHeight)
		{
			double delta = Rafter.Height - oldRafterHeight;
			if (ParentSection.RoofCreases.IndexOf(this) == 0)
			{
				ParentSection.InferiorPurlin.PlumbDis += delta;
			}
			if (ParentSection.RoofCreases.IndexOf(this) == ParentSection.RoofCreases.Count - 1)
			{
				ParentSection.RidgePurlin.PlumbDis += delta;
			}
			foreach (TemplatePurlin current in Purlins)
			{
				current.PlumbDis += delta;
			}
		}
		// compute new pitch based on a refPoint; exists for the 3D editing of template
		public void ComputeEaveByRefPoint(Vector2 refPoint)
		{
			// The first crease has no preceding crease line to meet, so nothing changes.
			if (CreaseIndex == 0)
			{
				return;
			}
			Crease creaseAbove = null;
			Line2 creaseLine_Above = null;
			Line2 creaseLine_New = null;
			Line2 verticalLine = null;
			Vector2 cut = new Vector2();
			Vector2 eaveNew_Intersect = new Vector2();
			creaseAbove = ParentSection.RoofCreases[CreaseIndex-1] as Crease;
			if (creaseAbove == null)
			{
				return;
			}
			// creaseline of Superior Crease
			creaseLine_Above = creaseAbove.GetCreaseLine(eDirectionLineRefPoint.ePrevCreaseIntersectPoint, false);
			// creaseline of the actual crease using refPoint as Line's strtpoint
			creaseLine_New = GetCreaseLine(refPoint, false);
			if (creaseLine_New.IntersectLine(creaseLine_Above, cut) == Line2.IntersectLineResult.NoIntersect)
			{
				return;
			}
			// the vertical crease line from the the Line intersection point; from here we have the
			// Projected CreaseLine to use for our calculations
			verticalLine = new Line2(cut.x - Projection, 100, cut.x - Projection, -100);
			if (creaseLine_New.IntersectLine(verticalLine,eaveNew_Intersect) == Line2.IntersectLineResult.NoIntersect)
			{
				return;
			}
			// Only EavesHeight changes; pitch and projection stay as they are.
			EavesHeight = eaveNew_Intersect.y;
		}
		// make the cut points of the  pitch lines the base for our projection calculations; exists for the 3D editing of template
		public void ComputeProjectionByEave()
		{
			Line2 creaseLine_Above = new Line2();
			Vector2 cut = new Vector2();
			// For the first crease, a vertical line at x = 0 stands in for the preceding crease
			// line, and only when an inferior purlin exists.
			if (CreaseIndex == 0)
			{
				if (InfPurlin == null)
				{
					return;
				}
				creaseLine_Above.p1.x = 0;
				creaseLine_Above.p1.y = -100;
				creaseLine_Above.p2.x = 0;
				creaseLine_Above.p2.y = 100;
			}
			else
			{
				Crease creaseAbove = ParentSection.RoofCreases[ParentSection.RoofCreases.IndexOf(this) - 1] as Crease;
				creaseLine_Above = creaseAbove.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false);
			}
			// make creaseline of current cr; use the eaveheight as starting point
			Line2 creaseLine_Cur = GetCreaseLine(eDirectionLineRefPoint.eEavePoint, false);
			Vector2 intersectAtEave = new Vector2();
			// a horizontal line from the eave
			Line2 EaveHorLine = new Line2(0, EavesHeight, 1, EavesHeight);
			if (creaseLine_Cur.IntersectLine(creaseLine_Above, cut) == Line2.IntersectLineResult.NoIntersect)
			{
				return;
			}
			if (creaseLine_Cur.IntersectLine(EaveHorLine, intersectAtEave) == Line2.IntersectLineResult.NoIntersect)
			{
				return;
			}
			// The eave intersection is the eave point itself, so this is the horizontal distance
			// from the eave to the cut. With Projection 0.5 and a result of 0.7, a non-automatic
			// section width shrinks by 0.2 so the ridge end stays in place.
			double newProjection = cut.x - intersectAtEave.x;
			if (!((ParentSection as Section).AutoSectionWidth))
			{
				double newWidth = Projection - newProjection;
				SectionWidth += newWidth;
			}
			Projection = newProjection;
			Battens.ProjectionAbout = newProjection;
		}
		/// <summary>
		/// Moves the inferior purlin so that its top (SuppHeight + Size.y) sits where this crease's
		/// offset line through creaseLineStartPoint meets a reference line. For the first crease
		/// the reference is a vertical at the purlin's ground distance; otherwise it is the
		/// preceding crease's offset line. Projection is recomputed first. Example: GroundDist 1.0,
		/// SuppHeight 2.5, Size.y 0.2 and a meeting point of (1.0, 2.9) give SuppHeight 2.7.
		/// </summary>
		public void ComputeInfPur(Vector2 creaseLineStartPoint)
		{
			if (InfPurlin == null)
			{
				return;
			}
			Line2 candidateLine = GetCreaseLine(creaseLineStartPoint, true);
			Line2 creaseAboveLine = new Line2();
			Vector2 newLocation = new Vector2();
			double offSideDelta = 0;
			double vertDelta = 0;
			ComputeProjectionByEave();
			if (CreaseIndex == 0)
			{
				creaseAboveLine.p1.x = InfPurlin.GroundDist;
				creaseAboveLine.p1.y = -100;
				creaseAboveLine.p2.x = InfPurlin.GroundDist;
				creaseAboveLine.p2.y = 100;
			}
			else
			{
				Crease creaseAbove = ParentSection.RoofCreases[CreaseIndex-1] as Crease;
				creaseAboveLine = creaseAbove.GetCreaseLine(eDirectionLineRefPoint.ePrevCreaseIntersectPoint, true);
			}

			if (candidateLine.IntersectLine(creaseAboveLine, newLocation) == Line2.IntersectLineResult.NoIntersect)
			{
				return;
			}
			offSideDelta = newLocation.x - InfPurlin.GroundDist;
			vertDelta = newLocation.y - (InfPurlin.SuppHeight + InfPurlin.Size.y);
			InfPurlin.SuppHeight += vertDelta;
			InfPurlin.GroundDist += offSideDelta;
		}
		/// <summary>
		/// Lowers both the inferior purlin and the eave by delta. Nothing happens without an
		/// inferior purlin.
		/// </summary>
		public void MoveInfPurlinSuppHeight(double delta)
		{
			if (InfPurlin == null)
			{
				return;
			}
			InfPurlin.SuppHeight -= delta;
			EavesHeight -= delta;
		}
		/// <summary>
		/// Keeps the eave on the crease line: lowering it by 0.1 at 45° lengthens the overhang by
		/// 0.1. The Overhang setter also updates the battens' projection.
		/// </summary>
		public void CalcOverhangOnEaveMove(double eaveDelta)
		{
			double deltaOverhang = eaveDelta / Util.Tan(Pitch);
			Overhang += deltaOverhang;
			EavesHeight -= eaveDelta;
		}
		/// <summary>
		/// Sets a new eave height by turning the crease about a fixed point. ComputePitch finds the
		/// new pitch, then ComputeAfterCreaseRotation re-derives the projection, eave or inferior
		/// purlin from that point. Fixed points are taken before Pitch changes, because
		/// GetCutPointHeight and SectionHeight depend on it. The inferior-purlin case changes only
		/// the pitch.
		/// </summary>
		public void AdjustEave_Height(eEavesHeightAdjustPoint rotationPoint, double newHeight)
		{
			try
			{
				switch (rotationPoint)
				{
				case eEavesHeightAdjustPoint.eAdjustAtRidge:
				{
					Vector2 ridgePoint = new Vector2(LayerDistance + SectionWidth, GetCutPointHeight + SectionHeight);
					// An eave at x 1.5 with new height 3 and a ridge point at (5.5, 7) give
					// atan2(4, 4) = 45°.
					Pitch = ComputePitch(eRotationPoint.eEave, eRotationPoint.eRidge, newHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRidge, ridgePoint);
					break;
				}
				case eEavesHeightAdjustPoint.eAdjustAtHeightAboutWall:
				{
					Vector2 outSidePoint = new Vector2(LayerDistance, GetCutPointHeight);
					Pitch = ComputePitch(eRotationPoint.eEave, eRotationPoint.eRoofOutSide, newHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRoofOutSide, outSidePoint);
					break;
				}
				case eEavesHeightAdjustPoint.eAdjustAtInferiorPurlin:
					if (InfPurlin != null)
					{
						Pitch = ComputePitch(eRotationPoint.eInferiorPurlin, eRotationPoint.eEave, InfPurlin, newHeight);
					}
					break;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		/// <summary>
		/// Same scheme for a new ridge height, turning about the eave point, the cut point or the
		/// inferior purlin.
		/// </summary>
		public void AdjustRidge_Height(eRidgeHeightAdjustPoint rotationPoint, double newHeight)
		{
			try
			{
				switch (rotationPoint)
				{
				case eRidgeHeightAdjustPoint.eAdjustAtEave:
				{
					Pitch = ComputePitch(eRotationPoint.eRidge, eRotationPoint.eEave, newHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eEave, new Vector2(LayerDistance - Overhang, EavesHeight));
					break;
				}
				case eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall:
				{
					Vector2 outSidePoint = new Vector2(LayerDistance, GetCutPointHeight);
					Pitch = ComputePitch(eRotationPoint.eRidge, eRotationPoint.eRoofOutSide, newHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRoofOutSide, outSidePoint);
					break;
				}
				case eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin:
					if (InfPurlin != null)
					{
						Pitch = ComputePitch(eRotationPoint.eInferiorPurlin, eRotationPoint.eRidge, InfPurlin, newHeight);
					}
					break;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		/// <summary>
		/// The new ridge purlin support height is stored first, because ComputePitch reads the
		/// purlin's point from its fields.
		/// </summary>
		public void AdjustRidgePurlin_SuppHeight(eRidgeHeightAdjustPoint rotationPoint, double newSuppHeight)
		{
			try
			{
				TemplatePurlin ridgePurlin = ParentSection.RidgePurlin;
				if (ridgePurlin == null)
				{
					return;
				}
				ridgePurlin.SuppHeight = newSuppHeight;
				switch (rotationPoint)
				{
				case eRidgeHeightAdjustPoint.eAdjustAtEave:
				{
					Pitch = ComputePitch(eRotationPoint.eEave, eRotationPoint.eRidgePurlin, ridgePurlin, newSuppHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eEave, new Vector2(LayerDistance - Overhang, EavesHeight));
					break;
				}
				case eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall:
				{
					Vector2 outSidePoint = new Vector2(LayerDistance, GetCutPointHeight);
					Pitch = ComputePitch(eRotationPoint.eRoofOutSide, eRotationPoint.eRidgePurlin, ridgePurlin, newSuppHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRoofOutSide, outSidePoint);
					break;
				}
				case eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin:
					if (InfPurlin != null)
					{
						Pitch = ComputePitch(ridgePurlin, InfPurlin, newSuppHeight);
					}
					break;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		/// <summary>
		/// The new support height is stored before ComputePitch runs. ComputePitch reads the purlin
		/// point from the purlin's fields and ignores the numeric argument for purlin points.
		/// </summary>
		public void AdjustCentrePurlin_SuppHeight(eCentrePurSuppHeightAdjustPoint rotationPoint, int centrePurlinIndex, double newSuppHeight)
		{
			try
			{
				TemplatePurlin templatePurlin = CentrePurlin(centrePurlinIndex);
				if (templatePurlin == null)
				{
					return;
				}
				templatePurlin.SuppHeight = newSuppHeight;
				switch (rotationPoint)
				{
				case eCentrePurSuppHeightAdjustPoint.eAdjustAtEave:
				{
					Pitch = ComputePitch(eRotationPoint.eEave, eRotationPoint.eCentrePurlin, templatePurlin, newSuppHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eEave, new Vector2(LayerDistance - Overhang, EavesHeight));
					break;
				}
				case eCentrePurSuppHeightAdjustPoint.eAdjustAtHeightAboutWall:
				{
					Vector2 outSidePoint = new Vector2(LayerDistance, GetCutPointHeight);
					Pitch = ComputePitch(eRotationPoint.eRoofOutSide, eRotationPoint.eCentrePurlin, templatePurlin, newSuppHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRoofOutSide, outSidePoint);
					break;
				}
				case eCentrePurSuppHeightAdjustPoint.eAdjustAtRidge:
				{
					Vector2 ridgePoint = new Vector2(LayerDistance + SectionWidth, GetCutPointHeight + SectionHeight);
					Pitch = ComputePitch(eRotationPoint.eRidge, eRotationPoint.eCentrePurlin, templatePurlin, newSuppHeight);
					ComputeAfterCreaseRotation(eRotationPoint.eRidge, ridgePoint);
					break;
				}
				case eCentrePurSuppHeightAdjustPoint.eAdjustAtRidgePurlin:
					if (ParentSection.RidgePurlin != null)
					{
						Pitch = ComputePitch(templatePurlin, ParentSection.RidgePurlin, newSuppHeight);
						// The top of the ridge purlin is the turning centre;
						// ComputeAfterCreaseRotation moves it onto the crease line.
						ComputeAfterCreaseRotation(eRotationPoint.eRidgePurlin, new Vector2(ParentSection.RidgePurlin.GroundDist, ParentSection.RidgePurlin.SuppHeight + ParentSection.RidgePurlin.Size.y));
					}
					break;
				case eCentrePurSuppHeightAdjustPoint.eAdjustAtInferiorPurlin:
					if (InfPurlin != null)
					{
						Pitch = ComputePitch(templatePurlin, InfPurlin, newSuppHeight);
					}
					break;
				// Here the support height is only stored and the crease is not turned.
				case eCentrePurSuppHeightAdjustPoint.eGroundDistanceVariable:
					templatePurlin.SuppHeight = newSuppHeight;
					// no rotation, only move the points
					break;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		public void AdjustCentrePurlin_GroundDis(eCentrePurGroundDisAdjustPoint rotationPoint, int centrePurlinIndex, double newGroundDis)
		{
			try
			{
				TemplatePurlin templatePurlin = CentrePurlin(centrePurlinIndex);
				if (templatePurlin == null)
				{
					return;
				}
				// The new ground distance is stored first; it reaches ComputePitch through the
				// purlin's fields.
				templatePurlin.GroundDist = newGroundDis;
				switch (rotationPoint)
				{
				case eCentrePurGroundDisAdjustPoint.eAdjustAtEave:
				{
					Pitch = ComputePitch(eRotationPoint.eEave, eRotationPoint.eCentrePurlin, templatePurlin, newGroundDis);
					ComputeAfterCreaseRotation(eRotationPoint.eEave, new Vector2(LayerDistance - Overhang, EavesHeight));
					break;
				}
				case eCentrePurGroundDisAdjustPoint.eAdjustAtHeightAboutWall:
				{
					Vector2 outSidePoint = new Vector2(LayerDistance, GetCutPointHeight);
					Pitch = ComputePitch(eRotationPoint.eRoofOutSide, eRotationPoint.eCentrePurlin, templatePurlin, newGroundDis);
					ComputeAfterCreaseRotation(eRotationPoint.eRoofOutSide, outSidePoint);
					break;
				}
				case eCentrePurGroundDisAdjustPoint.eAdjustAtRidge:
				{
					Vector2 ridgePoint = new Vector2(LayerDistance + SectionWidth, GetCutPointHeight + SectionHeight);
					Pitch = ComputePitch(eRotationPoint.eRidge, eRotationPoint.eCentrePurlin, templatePurlin, newGroundDis);
					ComputeAfterCreaseRotation(eRotationPoint.eRidge, ridgePoint);
					break;
				}
				case eCentrePurGroundDisAdjustPoint.eAdjustAtRidgePurlin:
					if (ParentSection.RidgePurlin != null)
					{
						Pitch = ComputePitch(templatePurlin, ParentSection.RidgePurlin, newGroundDis);
						ComputeAfterCreaseRotation(eRotationPoint.eRidgePurlin, new Vector2(ParentSection.RidgePurlin.GroundDist, ParentSection.RidgePurlin.SuppHeight + ParentSection.RidgePurlin.Size.y));
					}
					break;
				case eCentrePurGroundDisAdjustPoint.eAdjustAtInferiorPurlin:
					if (InfPurlin != null)
					{
						Pitch = ComputePitch(templatePurlin, InfPurlin, newGroundDis);
					}
					break;
				// The support height follows from the new ground distance through GetSuppHeight,
				// which also stores it on the purlin.
				case eCentrePurGroundDisAdjustPoint.eSuppHeightVariable:
					// no rotation, only move the points
					templatePurlin.GroundDist = newGroundDis;
					GetSuppHeight(templatePurlin);
					break;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		/// <summary>
		/// Returns null for an index outside the purlin list; errors are shown and yield null.
		/// </summary>
		public TemplatePurlin CentrePurlin(int index)
		{
			try
			{
				int lastIndex = Purlins.Count - 1;
				if (index >= 0 && index <= lastIndex)
				{
					return Purlins[index];
				}
				return null;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return null;
			}
		}
		/// <summary>
		/// Direction at angle π minus pitch in the crease's y-z plane, mapped by the crease matrix
		/// as a normal: a 30° pitch gives local (0, -0.866, 0.5).
		/// </summary>
		public Vector3 GetRafterDoubleRoofCut()
		{
			Matrix34 matrix = GetMatrix();
			double angle = Math.PI - Pitch;
			return matrix.MultNormalNotNormalize(new Vector3(0, Util.Cos(angle), Util.Sin(angle)));
		}
		/// <summary>
		/// The arguments reach ComputeVarAngle in swapped order: RotPoint2 becomes the moving point
		/// and RotPoint1 the fixed one. The purlin point is raised by a vertical term p, which is
		/// tuned until cos(pitch) * p equals the plumb distance. A null purlin, or a result under
		/// 1E-05, keeps the current Pitch.
		/// </summary>
		private double ComputePitch(eRotationPoint RotPoint1, eRotationPoint RotPoint2, TemplatePurlin templatePurlin, double NewGroundDisOrNewSuppHeight)
		{
			if (templatePurlin == null)
			{
				return Pitch;
			}
			double pitch = 0.0;
			double plumbDis = templatePurlin.PlumbDis;
			double p = 0.01;
			double plumbDistance = 0.0;
			double difference = 0.0;
			// The solver starts with a plumb term of 0.01 and repeatedly adds the gap between the
			// wanted plumb distance and cos(pitch) times the term, redoing the angle each pass; it
			// stops at 1E-05 or after 999 passes.
			// With a zero plumb distance the term is reset to zero so the solver looks at the bare
			// purlin point.
			if (Util.Abs(plumbDis) < 1E-05)
			{
				p = 0.0;
			}
			pitch = ComputeVarAngle(RotPoint2, RotPoint1, templatePurlin, p, NewGroundDisOrNewSuppHeight);
			plumbDistance = CalcPlumbDistance(pitch, p);
			// If the first guess already matches, the computed angle is used unless it is near
			// zero.
			if (Util.Abs(plumbDistance - plumbDis) < 1E-05)
			{
				return pitch < 1E-05 ? Pitch : pitch;
			}
			// Take plumb distance 0.1 with a pitch near 45°. A term of 0.01 gives 0.00707, so p
			// grows by 0.0929 to 0.1029, and so on until p nears 0.1 / 0.7071 = 0.1414.
			for (int i = 1; i < 1000; i++)
			{
				difference = plumbDis - plumbDistance;
				if ((Util.Abs(difference) < 1E-05))
				{
					break;
				}
				p += difference;
				pitch = ComputeVarAngle(RotPoint2, RotPoint1, templatePurlin, p, NewGroundDisOrNewSuppHeight);
				plumbDistance = CalcPlumbDistance(pitch, p);
			}
			if (pitch < 1E-05)
			{
				return Pitch;
			}
			return pitch;
		}
		/// <summary>
		/// Two-purlin variant: the first purlin moves, the second is fixed, and each has its own
		/// vertical term (p and p2), tuned until both match their plumb distances. When both
		/// already match at the first guess, the current Pitch is returned.
		/// </summary>
		private double ComputePitch(TemplatePurlin RotPoint1, TemplatePurlin RotPoint2, double NewSuppHeight)
		{
			if (RotPoint1 == null || RotPoint2 == null)
			{
				return Pitch;
			}
			double pitch = 0.0;
			double plumbDis = RotPoint1.PlumbDis;
			double plumbDis2 = RotPoint2.PlumbDis;
			double p = 0.01;
			double p2 = 0.01;
			double plumbDistance = 0.0;
			double plumbDistance2 = 0.0;
			double difference = 0.0;
			double difference2 = 0.0;
			pitch = ComputeVarAngle(RotPoint1, RotPoint2, p, p2, NewSuppHeight);
			plumbDistance = CalcPlumbDistance(pitch, p);
			plumbDistance2 = CalcPlumbDistance(pitch, p2);
			if ((Util.Abs(plumbDistance - plumbDis) < 1E-05 && Util.Abs(plumbDistance2 - plumbDis2) < 1E-05))
			{
				return Pitch;
			}
			for (int i = 1; i < 1000; i++)
			{
				difference = plumbDis - plumbDistance;
				difference2 = plumbDis2 - plumbDistance2;
				if ((Util.Abs(difference) < 1E-05 && Util.Abs(difference2) < 1E-05))
				{
					break;
				}
				p += difference;
				p2 += difference2;
				pitch = ComputeVarAngle(RotPoint1, RotPoint2, p, p2, NewSuppHeight);
				plumbDistance = CalcPlumbDistance(pitch, p);
				plumbDistance2 = CalcPlumbDistance(pitch, p2);
			}
			if (pitch < 1E-05)
			{
				return Pitch;
			}
			return pitch;
		}
		/// <summary>
		/// Both points must be eave, ridge or outside point, else the current pitch is kept. The
		/// first argument is the moving point, placed at the given height.
		/// </summary>
		private double ComputePitch(eRotationPoint RotPoint1, eRotationPoint RotPoint2, double newSuppHeight_RidgePurline)
		{
			if (!IsPointOnCrease(RotPoint1) || !IsPointOnCrease(RotPoint2))
			{
				return Pitch;
			}
			double pitch = ComputeVarAngle(RotPoint1, RotPoint2, null, 0.0, newSuppHeight_RidgePurline);
			if (pitch < 1E-05)
			{
				return Pitch;
			}
			return pitch;
		}
		/// <summary>
		/// For purlin points, plumb-distance purlins use their top (SuppHeight + Size.y) and face
		/// purlins use SuppHeight, each plus the term; newHeight is not used for them. Crease
		/// points are the eave or ridge end at newHeight. Anything else stays at (0, 0).
		/// </summary>
		private Vector2 ComputeVariablePoint(eRotationPoint RotPoint1, double newHeight, TemplatePurlin Pur, double PlumbDistTerm)
		{
			Vector2 point = new Vector2(0.0, 0.0);
			if (!IsPointOnCrease(RotPoint1))
			{
				if (Pur == null)
				{
					return point;
				}
				if (Pur.LocationType == ePurlinLocationType.eAtPlumbDistance)
				{
					point = new Vector2(Pur.GroundDist, Pur.SuppHeight + Pur.Size.y + PlumbDistTerm);
				}
				else if (Pur.LocationType == ePurlinLocationType.eFace)
				{
					point = new Vector2(Pur.GroundDist, Pur.SuppHeight + PlumbDistTerm);
				}
			}
			else
			{
				switch (RotPoint1)
				{
				case eRotationPoint.eEave:
					point = new Vector2(LayerDistance - Projection, newHeight);
					break;
				case eRotationPoint.eRidge:
					point = new Vector2(LayerDistance + SectionWidth, newHeight);
					break;
				}
			}
			return point;
		}
		/// <summary>
		/// Uses the current geometry: the eave point, the cut point at LayerDistance, or the ridge
		/// end. Purlin points are built as in ComputeVariablePoint.
		/// </summary>
		private Vector2 ComputeFixPoint(eRotationPoint RotPoint1, TemplatePurlin Pur, double PlumbDistTerm)
		{
			Vector2 point = new Vector2(0.0, 0.0);
			if (!IsPointOnCrease(RotPoint1))
			{
				if (Pur == null)
				{
					return point;
				}
				if (Pur.LocationType == ePurlinLocationType.eAtPlumbDistance)
				{
					point = new Vector2(Pur.GroundDist, Pur.SuppHeight + Pur.Size.y + PlumbDistTerm);
				}
				else if (Pur.LocationType == ePurlinLocationType.eFace)
				{
					point = new Vector2(Pur.GroundDist, Pur.SuppHeight + PlumbDistTerm);
				}
			}
			else
			{
				switch (RotPoint1)
				{
				case eRotationPoint.eInferiorPurlin:
					break;
				case eRotationPoint.eEave:
					point = new Vector2(LayerDistance - Projection, EavesHeight);
					break;
				case eRotationPoint.eRoofOutSide:
					point = new Vector2(LayerDistance, GetCutPointHeight);
					break;
				case eRotationPoint.eRidge:
					point = new Vector2(LayerDistance + SectionWidth, GetCutPointHeight + SectionHeight);
					break;
				}
			}
			return point;
		}
		/// <summary>
		/// The angle comes from absolute differences, so it lies between 0 and 90°. Two points on
		/// one vertical fall back to the current Pitch.
		/// </summary>
		private double ComputeVarAngle(eRotationPoint RotPoint1, eRotationPoint RotPoint2, TemplatePurlin Pur, double PlumbDistanceTerm, double VarTerm)
		{
			Vector2 variablePoint = ComputeVariablePoint(RotPoint1, VarTerm, Pur, PlumbDistanceTerm);
			Vector2 fixPoint = ComputeFixPoint(RotPoint2, Pur, PlumbDistanceTerm);
			double deltaY = Util.Abs(variablePoint.y - fixPoint.y);
			double deltaX = Util.Abs(variablePoint.x - fixPoint.x);
			if (Util.Abs(deltaX) < 1E-05)
			{
				return Pitch;
			}
			return Util.Atan2(deltaY, deltaX);
		}
		/// <summary>
		/// Both points are purlin points; eCentrePurlin only selects the purlin branch.
		/// </summary>
		private double ComputeVarAngle(TemplatePurlin Pur, TemplatePurlin FixPur, double PlumbDistanceTermVariablePur, double PlumbDistanceTermFixPur, double VarTerm)
		{
			Vector2 variablePoint = ComputeVariablePoint(eRotationPoint.eCentrePurlin, VarTerm, Pur, PlumbDistanceTermVariablePur);
			Vector2 fixPoint = ComputeFixPoint(eRotationPoint.eCentrePurlin, FixPur, PlumbDistanceTermFixPur);
			double deltaY = Util.Abs(variablePoint.y - fixPoint.y);
			double deltaX = Util.Abs(variablePoint.x - fixPoint.x);
			if (Util.Abs(deltaX) < 1E-05)
			{
				return Pitch;
			}
			return Util.Atan2(deltaY, deltaX);
		}
		/// <summary>
		/// For the ridge purlin, the centre is moved from the purlin top onto the crease line by
		/// projecting it onto the line offset by the purlin's plumb distance. Then the inferior
		/// purlin is updated if there is one; otherwise the projection is recomputed for an eave
		/// rotation, and the eave height for any other rotation.
		/// </summary>
		public void ComputeAfterCreaseRotation(eRotationPoint rotationPoint, Vector2 centerOfRotation)
		{
			if (rotationPoint == eRotationPoint.eRidgePurlin && ParentSection.RidgePurlin != null)
			{
				Line2 line = GetCreaseLine(centerOfRotation, false);
				line = line.CreateParallel(-ParentSection.RidgePurlin.PlumbDis);
				centerOfRotation = line.PerpendicularPoint(centerOfRotation);
			}
			if (InfPurlin != null)
			{
				ComputeInfPur(centerOfRotation);
				return;
			}
			if (rotationPoint == eRotationPoint.eEave)
			{
				ComputeProjectionByEave();
				return;
			}
			ComputeEaveByRefPoint(centerOfRotation);
		}
		/// <summary>
		/// Turns a vertical term into a plumb distance: 0.1414 at 45° gives 0.1.
		/// </summary>
		public static double CalcPlumbDistance(double pitch, double verticalPlumbDis)
		{
			return Util.Cos(pitch) * verticalPlumbDis;
		}
		public static bool IsPointOnCrease(eRotationPoint rotPoint)
		{
			switch (rotPoint)
			{
			case eRotationPoint.eEave:
			case eRotationPoint.eRidge:
			case eRotationPoint.eRoofOutSide:
				return true;
			}
			return false;
		}
		#endregion
		
		#region properties
		/// <summary>
		/// Setting a new reference drops the cached matrix, so GetDoubleCreaseMatrix recomputes it.
		/// </summary>
		public CyRoofCreaseBase DoubleRoofCreaseReference
		{
			get
			{
				return this.mDoubleRoofCreaseReference;
			}
			set
			{
				this.mDoubleRoofCreaseReference = value;
				this.mDoubleRoofSectionMatrix = null;
			}
		}
		public CyRoofCreaseBase DoubleRoofCreaseReferenceBottom
		{
			get
			{
				return this.mDoubleRoofCreaseReferenceBottom;
			}
			set
			{
				this.mDoubleRoofCreaseReferenceBottom = value;
			}
		}

		public HallPurlins HallPurlins
		{
			get
			{
				return mHallPurlins;
			}
			set
			{
				mHallPurlins = value;
			}
		}
		/// <summary>
		/// Returns the first data set whose Create flag is set, checking trapezoidal, then
		/// corrugated, then standing seam; null when none is active.
		/// </summary>
		public ISheetProfileData CurrentSheetProfileData
		{
			get
			{
				if (mTrapezCladding != null)
				{
					if (mTrapezCladding.Create)
						return mTrapezCladding;
				}
				if (mCorrugatedSheetCladdingData != null)
				{
					if (mCorrugatedSheetCladdingData.Create)
						return mCorrugatedSheetCladdingData;
				}
				if (mStandingSeamCladdingData != null)
				{
					if (mStandingSeamCladdingData.Create)
						return mStandingSeamCladdingData;
				}
				return null;
			}
		}
		public TrapezProfileData TrapezCladding
		{
			get
			{
				return this.mTrapezCladding;
			}
			set
			{
				this.mTrapezCladding = value;
			}
		}

		public CorrugatedSheetCladdingData CorrugatedSheetCladding
		{
			get
			{
				return mCorrugatedSheetCladdingData;
			}
			set
			{
				mCorrugatedSheetCladdingData = value;
			}
		}
		public StandingSeamData StandingSeamCladding
		{
			get
			{
				return mStandingSeamCladdingData;
			}
			set
			{
				mStandingSeamCladdingData = value;
			}
		}
		public Guid BaseObjectReference
		{
			get
			{
				return mBaseObjectReference;
			}
			set
			{
				mBaseObjectReference = value;
			}
		}
		/// <summary>
		/// True when the first purlin is to be created; false for an empty list or when reading
		/// throws.
		/// </summary>
		public bool IsPurlinGarret
		{
			get
			{
				try
				{
					if (Purlins.Count < 1)
					{
						return false;
					}
					if (this.Purlins[0].ToCreate)
					{
						return true;
					}
					return false;
				}
				catch
				{
					return false;
				}
			}
		}
		/// <summary>
		/// False only for a section with exactly one crease.
		/// </summary>
		public bool IsGarret
		{
			get
			{
				if (ParentSection.RoofCreases.Count == 1)
				{
					return false;
				}
				return true;
			}
		}
		public bool WithGarretRoofPurlin
		{
			get
			{
				return mWithGarretRoofPurlin;
			}
			set
			{
				mWithGarretRoofPurlin = value;
			}
		}
		public double LayerDistance
		{
			get
			{
				return mLayerDistance;
			}
			set
			{
				mLayerDistance = value;
			}
		}
		/// <summary>
		/// Height of the crease line at x = LayerDistance: LayerHeight 3 and LayerDistance 2 at 45°
		/// give 5. A verge returns LayerHeight.
		/// </summary>
		public double GetCutPointHeight
		{
			get
			{
				if (IsVerge)
				{
					return LayerHeight;
				}
				return LayerHeight + Util.Tan(Pitch) * LayerDistance;
			}
		}
		public double LayerHeight
		{
			get
			{
				return mLayerHeight;
			}
			set
			{
				mLayerHeight = value;
			}
		}
		public override double EavesHeight
		{
			get
			{
				return this.mEavesHeight;
			}
			set
			{
				mEavesHeight = value;
			}
		}
		public double SectionWidth
		{
			get
			{
				return mSectionWidth;
			}
			set
			{
				mSectionWidth = value;
			}
		}
		/// <summary>
		/// Computed live from the current pitch, unlike the stored projection height.
		/// </summary>
		public double SectionHeight
		{
			get
			{
				return SectionWidth * Util.Tan(Pitch);
			}
		}
		public Crease JointedCrease
		{
			get
			{
				return mJointedCrease;
			}
			set
			{
				mJointedCrease = value;
			}
		}
		public bool EavesHeightFix
		{
			get
			{
				return this.mEavesHeightFix;
			}
			set
			{
				this.mEavesHeightFix = value;
			}
		}
		public EavesBoard EavesBoard
		{
			get
			{
				return this.mEavesBoard;
			}
			set
			{
				this.mEavesBoard = value;
			}
		}
		/// <summary>
		/// Also keeps the battens' projection equal to the overhang once the battens exist.
		/// </summary>
		public override double Overhang
		{
			get
			{
				return base.Overhang;
			}
			set
			{
				base.Overhang = value;
				if (mLathing != null)
				{
					mLathing.ProjectionAbout = value;
				}
			}
		}
		/// <summary>
		/// Sets the overhang without touching the battens.
		/// </summary>
		public double OverhangNotAbout
		{
			set
			{
				base.Overhang = value;
			}
		}
		public Battens Battens
		{
			get
			{
				return this.mLathing;
			}
			set
			{
				this.mLathing = value;
			}
		}
		public TiePieceCollection TiePieces
		{
			get
			{
				return this.mTiePieces;
			}
			set
			{
				this.mTiePieces = value;
			}
		}
		/// <summary>
		/// For the first crease, the section's inferior purlin. For later creases, the preceding
		/// crease's only purlin when the garret purlin flag is set. Null otherwise.
		/// </summary>
		public TemplatePurlin InfPurlin
		{
			get
			{
				int creaseIndex = ParentSection.RoofCreases.IndexOf(this);
				if (creaseIndex == 0)
				{
					return (ParentSection.InferiorPurlin);
				}
				else
				{
					if (WithGarretRoofPurlin && ParentSection.RoofCreases[creaseIndex-1].Purlins.Count == 1)
					{
						return (ParentSection.RoofCreases[creaseIndex-1].Purlins[0]);
					}
				}
				return null;
			}
		}
		/// <summary>
		/// -1 without a parent section or when the crease is not in its list.
		/// </summary>
		public int CreaseIndex
		{
			get
			{
				if (ParentSection == null)
				{
					return (-1);
				}
				return (ParentSection.RoofCreases.IndexOf(this));
			}
		}
		public bool WithDoubleRoof
		{
			get
			{
				return this.mWithDoubleRoof;
			}
			set
			{
				this.mWithDoubleRoof = value;
			}
		}
		public double DoubleRoofHeight
		{
			get
			{
				return this.mDoubleRoofHeight;
			}
			set
			{
				this.mDoubleRoofHeight = value;
			}
		}
		public double DoubleRoofWidth
		{
			get
			{
				return this.mDoubleRoofWidth;
			}
			set
			{
				this.mDoubleRoofWidth = value;
			}
		}
		public double DoubleRoofCutProjection
		{
			get
			{
				return this.mDoubleRoofCutProjection;
			}
			set
			{
				this.mDoubleRoofCutProjection = value;
			}
		}
		public double DoubleRoofDistance
		{
			get
			{
				return this.mDoubleRoofDistance;
			}
			set
			{
				this.mDoubleRoofDistance = value;
			}
		}
		public double DoubleRoofGroundDistance
		{
			get
			{
				return this.mDoubleRoofGroundDistance;
			}
			set
			{
				this.mDoubleRoofGroundDistance = value;
			}
		}
		public object Tag
		{
			get
			{
				return this.mTag;
			}
			set
			{
				this.mTag = value;
			}
		}
		#endregion

		/// <summary>
		/// Looks up the base crease by BaseObjectReference in the parent roof shape and collects
		/// its axes of the requested kind. For sheets, trapezoidal cladding takes precedence over
		/// standing seam, and other claddings give no lines. Any exception yields an empty list.
		/// </summary>
		public override Line3List GetFasteningLines(eRoofCreaseAxisType axisType)
		{
			try
			{
				BaseRoofShape baseRoofShape = this.ParentRoofElement as BaseRoofShape;
				BaseRoofCrease baseRoofCrease = baseRoofShape.FindRoofCrease(this.BaseObjectReference);
				Line3List line3List = new Line3List();
				switch (axisType)
				{
				case eRoofCreaseAxisType.eLedge:
					baseRoofCrease.CollectBattenAxes(line3List);
					break;
				case eRoofCreaseAxisType.eRafter:
					baseRoofCrease.CollectRafterAxes(line3List);
					break;
				case eRoofCreaseAxisType.eRidge:
					baseRoofCrease.PlaceRidgeAxis(line3List);
					break;
				case eRoofCreaseAxisType.eValley:
					baseRoofCrease.PlaceValleyAxis(line3List);
					break;
				case eRoofCreaseAxisType.eSheet:
					if (this.TrapezCladding.Create)
					{
						baseRoofCrease.CollectTrapezoidalAxes(line3List);
					}
					else if (this.StandingSeamCladding.Create)
					{
						baseRoofCrease.CollectStandingSeamAxes(line3List);
					}
					break;
				}
				return line3List;
			}
			catch
			{
			}
			return new Line3List();
		}
		/// <summary>
		/// Delegates to the base crease found by BaseObjectReference; returns an empty string if
		/// anything throws.
		/// </summary>
		public override string GetWindZoneUnderPos(Vector2 pos)
		{
			try
			{
				BaseRoofShape baseRoofShape = this.ParentRoofElement as BaseRoofShape;
				BaseRoofCrease baseRoofCrease = baseRoofShape.FindRoofCrease(this.BaseObjectReference);
				return baseRoofCrease.GetWindZone(pos);
			}
			catch
			{
			}
			return "";
		}
	}
}
