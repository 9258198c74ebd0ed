/*
 * Models a roof as a tree of objects and links each level back to its parent. A CyRoofStyle holds
 * sections, each CyRoofSection holds creases, and each crease holds CyRoofSurface polygons plus 2D
 * hole and opening polygons. The Add methods set the child's back-reference (ParentRoof,
 * ParentSection or Crease) before they store it, and the copy helpers clone the children and point
 * them at the new owner. ComputeRoof sets a tolerance, passes the style through FillRoofNet into
 * the native roofNet, and reads surfaces back only on success. CyRoofEdgeInfo tags surface edges
 * with one of the integer EDGE_ type codes, and the drag point and spline helpers pack plain
 * values into Vector3 and Vector2 lists.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Brivelin.CyRoof
{
    public partial class Poly3W : Brivelin.CyMath.Geo3D.Poly3
    {
        /// <summary>
        /// Opaque payload held per polygon; both constructors leave it null, and this type touches
        /// it only through Tag.
        /// </summary>
        private object tag;

        /// <summary>
        /// Adds each element of src.Points, cast to Vector3, in enumeration order; an element of
        /// any other type throws InvalidCastException.
        /// </summary>
        public Poly3W(Brivelin.CyMath.Geo3D.Poly3 src)
        {
            tag = null;
            IEnumerator enumerator = src.Points.GetEnumerator();
            // The first MoveNext is tested before the do-while, so a src with no points returns at
            // once and leaves an empty polygon.
            if (!enumerator.MoveNext())
            {
                return;
            }
            do
            {
                Points.Add((Brivelin.CyMath.Vector3)enumerator.Current);
            }
            while (enumerator.MoveNext());
        }

        public Poly3W()
        {
            tag = null;
        }

        /// <summary>
        /// Calls the two-argument overload with the fixed values 1E-05 and 1E-06, so callers that
        /// need other values must call the overload themselves.
        /// </summary>
        public Poly3W DeleteAligningPoints()
        {
            return DeleteAligningPoints(1E-05, 1E-06);
        }

        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }
    }

    public partial class CyRoofSurface : Poly3W
    {
        /// <summary>
        /// Starts at -1 and is only stored and returned here.
        /// </summary>
        private int externalIndex;

        /// <summary>
        /// Stays null unless set elsewhere, so callers of Holes must handle null.
        /// </summary>
        private Brivelin.CyMath.Collections.Poly3List holes;

        /// <summary>
        /// A non-null list is what makes IsCurved true; it is null after construction.
        /// </summary>
        private Brivelin.CyMath.Collections.Poly3List rungs;

        /// <summary>
        /// Back-reference to the owning crease; AddSurface, AddExternSurface and
        /// CreaseBase.CopyValues set it, which is why the setter is internal.
        /// </summary>
        private CyRoofCreaseBase crease;

        /// <summary>
        /// Set only through SetHoleParent; together with rungIndex it decides IsHole.
        /// </summary>
        private CyRoofSurface holeParent;

        /// <summary>
        /// -1 means the surface is not a rung; any value of 0 or above makes IsRung true.
        /// </summary>
        private int rungIndex;

        public CyRoofSurface()
        {
            crease = null;
            holeParent = null;
            rungIndex = -1;
            holes = null;
            rungs = null;
            externalIndex = -1;
        }

        public int ExternalIndex
        {
            get
            {
                return externalIndex;
            }
            set
            {
                externalIndex = value;
            }
        }

        public CyRoofCreaseBase Crease
        {
            get
            {
                return crease;
            }
            internal set
            {
                crease = value;
            }
        }

        public Brivelin.CyMath.Collections.Poly3List Holes
        {
            get
            {
                return holes;
            }
        }

        public Brivelin.CyMath.Collections.Poly3List Rungs
        {
            get
            {
                return rungs;
            }
        }

        public bool IsCurved
        {
            // The U1 marshalling makes interop callers see this bool as a single byte; the other
            // bool members in this document use the same attribute.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return rungs != null;
            }
        }

        public bool IsRung
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return rungIndex >= 0;
            }
        }

        /// <summary>
        /// A rung index wins over a hole parent: with holeParent set and rungIndex 2, IsRung is
        /// true and IsHole is false, and with rungIndex -1 the same surface counts as a hole.
        /// </summary>
        public bool IsHole
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return holeParent != null && rungIndex < 0;
            }
        }

        public int RungIndex
        {
            get
            {
                return rungIndex;
            }
            set
            {
                rungIndex = value;
            }
        }

        /// <summary>
        /// Passing null clears hole status; being private, only code inside this class can make a
        /// surface a hole.
        /// </summary>
        private void SetHoleParent(CyRoofSurface parent)
        {
            holeParent = parent;
        }
    }
    public partial class CyRoofCreaseBase
    {
        /// <summary>
        /// Angle used by IsVerge and EavesHeight; it starts at π/4.
        /// </summary>
        protected double mPitch;

        protected double mWith;

        /// <summary>
        /// Only stored, copied and exposed through IsManuel here.
        /// </summary>
        protected bool mManuel;

        protected bool mWingSupported;

        protected int mExternalIndex;

        /// <summary>
        /// Created in the constructor, so AddSurface needs no null check; GetSurfaceCount and
        /// GetSurface still guard against null.
        /// </summary>
        protected ArrayList mRoofSurfaces;

        protected Brivelin.CyMath.Collections.Vector3List mCurvePoints;

        protected Brivelin.CyMath.Vector3 mSweepVector;

        protected Brivelin.CyMath.Collections.Vector3List mEavesDragPoints;

        protected CyRoofSection mParentSection;

        /// <summary>
        /// Stays null until AddExternSurface or CopyValues first creates it, so ExternSurfaces can
        /// return null.
        /// </summary>
        protected ArrayList mExternSurfaces;

        protected object mCreaseDataObject;

        protected ArrayList mRoofHoles;

        /// <summary>
        /// The y component is the crease height read by Height, EavesHeight and GetHeightAboutWall.
        /// </summary>
        protected Brivelin.CyMath.Vector2 mPos;

        /// <summary>
        /// Not set in this constructor, so it is 0.0 here; CyRoofCrease sets 0.5.
        /// </summary>
        protected double mOverhang;

        /// <summary>
        /// Curve points and sweep vector start null, and the eaves drag points and extern surfaces
        /// are left null, so their getters can return null until assigned.
        /// </summary>
        public CyRoofCreaseBase()
        {
            mWith = 0.0;
            mManuel = false;
            mWingSupported = false;
            mPos = new Brivelin.CyMath.Vector2();
            mPitch = Math.PI / 4.0;
            mRoofSurfaces = new ArrayList();
            mParentSection = null;
            mCreaseDataObject = null;
            mCurvePoints = null;
            mSweepVector = null;
            mRoofHoles = new ArrayList();
        }

        /// <summary>
        /// Copies scalar settings, position, extern surfaces and roof holes from source into
        /// crease. Overhang, Surfaces, curve points, sweep vector, drag points and ParentSection
        /// are left as they are on the target. The data object is copied by reference, and Pos gets
        /// a new Vector2.
        /// </summary>
        protected static void CopyValues(CyRoofCreaseBase crease, CyRoofCreaseBase source)
        {
            crease.mWith = source.mWith;
            crease.mManuel = source.mManuel;
            crease.mWingSupported = source.mWingSupported;
            crease.mCreaseDataObject = source.mCreaseDataObject;
            crease.mPitch = source.mPitch;
            crease.mPos = new Brivelin.CyMath.Vector2(source.mPos);
            crease.mExternalIndex = source.mExternalIndex;
            if (source.mExternSurfaces != null)
            {
                crease.mExternSurfaces = new ArrayList();
                IEnumerator enumerator = source.mExternSurfaces.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Each extern surface is cloned and its Crease is pointed at the new crease,
                    // so the copy's surfaces do not refer back to the source crease. A clone that
                    // is not a CyRoofSurface is skipped.
                    CyRoofSurface roof = (enumerator.Current as CyRoofSurface).Clone() as CyRoofSurface;
                    if (roof != null)
                    {
                        roof.Crease = crease;
                        if (crease.mExternSurfaces == null)
                        {
                            crease.mExternSurfaces = new ArrayList();
                        }
                        crease.mExternSurfaces.Add(roof);
                    }
                }
            }
            // Cloned holes are appended to the target's existing list, which its constructor
            // always creates, so holes already on the target are kept.
            if (source.mRoofHoles != null)
            {
                IEnumerator enumerator2 = source.mRoofHoles.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    Brivelin.CyMath.Geo2D.Poly2 polygon = enumerator2.Current as Brivelin.CyMath.Geo2D.Poly2;
                    crease.mRoofHoles.Add(polygon.Clone() as Brivelin.CyMath.Geo2D.Poly2);
                }
            }
        }

        public double Pitch
        {
            get
            {
                return mPitch;
            }
            set
            {
                mPitch = value;
            }
        }

        public double Width
        {
            get
            {
                return mWith;
            }
            set
            {
                mWith = value;
            }
        }

        public bool IsManuel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mManuel;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mManuel = value;
            }
        }

        /// <summary>
        /// Both accessors copy the vector, so changing a returned Pos or the value passed in never
        /// moves this crease; set Pos or Height to change it.
        /// </summary>
        public Brivelin.CyMath.Vector2 Pos
        {
            get
            {
                return new Brivelin.CyMath.Vector2(mPos);
            }
            set
            {
                mPos = new Brivelin.CyMath.Vector2(value);
            }
        }

        /// <summary>
        /// Unlike Pos, this writes straight into the stored vector.
        /// </summary>
        public double Height
        {
            get
            {
                return mPos.y;
            }
            set
            {
                mPos.y = value;
            }
        }

        public object CreaseDataReference
        {
            get
            {
                return mCreaseDataObject;
            }
            set
            {
                mCreaseDataObject = value;
            }
        }

        public int ExternalIndex
        {
            get
            {
                return mExternalIndex;
            }
            set
            {
                mExternalIndex = value;
            }
        }

        public CyRoofSection ParentSection
        {
            get
            {
                return mParentSection;
            }
            set
            {
                mParentSection = value;
            }
        }

        /// <summary>
        /// True when the magnitude of Util.Cos of the pitch is below 0.001, so a pitch of π/2
        /// counts as a verge and the default π/4 does not.
        /// </summary>
        public virtual bool IsVerge
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Brivelin.CyMath.Util.Abs(Brivelin.CyMath.Util.Cos(mPitch)) < 0.001;
            }
        }

        public virtual bool IsDormerWing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public virtual double Overhang
        {
            get
            {
                return mOverhang;
            }
            set
            {
                mOverhang = value;
            }
        }

        /// <summary>
        /// For a verge the overhang drop is skipped, which keeps Util.Tan of a near-vertical pitch
        /// out of the result.
        /// </summary>
        public virtual double EavesHeight
        {
            get
            {
                if (IsVerge)
                {
                    return mPos.y;
                }
                // Example: height 3.0, pitch π/4 and overhang 0.5 give 3.0 − 1 × 0.5 = 2.5.
                return mPos.y - Brivelin.CyMath.Util.Tan(mPitch) * mOverhang;
            }
        }

        public bool WingSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mWingSupported;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mWingSupported = value;
            }
        }

        public Brivelin.CyMath.Collections.Vector3List CurvePoints
        {
            get
            {
                return mCurvePoints;
            }
            set
            {
                mCurvePoints = value;
            }
        }

        public Brivelin.CyMath.Collections.Vector3List EavesDragPoints
        {
            get
            {
                return mEavesDragPoints;
            }
            set
            {
                mEavesDragPoints = value;
            }
        }

        public Brivelin.CyMath.Vector3 SweepVector
        {
            get
            {
                return mSweepVector;
            }
            set
            {
                mSweepVector = value;
            }
        }

        public ArrayList Surfaces
        {
            get
            {
                return mRoofSurfaces;
            }
        }

        public ArrayList ExternSurfaces
        {
            get
            {
                return mExternSurfaces;
            }
        }

        public ArrayList RoofHoles
        {
            get
            {
                return mRoofHoles;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can change it; in this class it returns the same value as Height.
        /// </summary>
        public virtual double GetHeightAboutWall()
        {
            return mPos.y;
        }

        public int GetSurfaceCount()
        {
            if (mRoofSurfaces == null)
            {
                return 0;
            }
            return mRoofSurfaces.Count;
        }

        /// <summary>
        /// A null surface is ignored; otherwise the surface is bound to this crease first, so it is
        /// never in the list with a stale Crease.
        /// </summary>
        public void AddSurface(CyRoofSurface surface)
        {
            if (surface != null)
            {
                surface.Crease = this;
                mRoofSurfaces.Add(surface);
            }
        }

        /// <summary>
        /// Creates the extern list on first use and binds the surface to this crease, as AddSurface
        /// does.
        /// </summary>
        public void AddExternSurface(CyRoofSurface surface)
        {
            if (surface != null)
            {
                surface.Crease = this;
                if (mExternSurfaces == null)
                {
                    mExternSurfaces = new ArrayList();
                }
                mExternSurfaces.Add(surface);
            }
        }

        /// <summary>
        /// Returns null for a negative index, for an index at or above the count, and when the list
        /// is null, instead of throwing.
        /// </summary>
        public CyRoofSurface GetSurface(int surfaceIndex)
        {
            if (surfaceIndex >= 0)
            {
                int count;
                if (mRoofSurfaces == null)
                {
                    count = 0;
                }
                else
                {
                    count = mRoofSurfaces.Count;
                }
                if (surfaceIndex < count)
                {
                    return (CyRoofSurface)mRoofSurfaces[surfaceIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Appends the polygon reference as given, with no null check.
        /// </summary>
        public void AddRoofHole(Brivelin.CyMath.Geo2D.Poly2 poly2)
        {
            mRoofHoles.Add(poly2);
        }

        /// <summary>
        /// Only calls GC.SuppressFinalize, so the runtime skips this object's finalizer; no lists
        /// or fields are cleared.
        /// </summary>
        public void ReleaseResources()
        {
            GC.SuppressFinalize(this);
        }
    }

    public partial class CyRoofSection
    {
        protected Brivelin.CyMath.Geo2D.Line2 baseLine;

        protected double mWallThickness;

        /// <summary>
        /// Null after the protected constructor; CopyValue, GetCreaseCount, AddCrease, GetCrease
        /// and IsVerge all read it without a null check.
        /// </summary>
        protected ArrayList roofCreases;

        protected ArrayList roofOpenings;

        protected CyRoofStyle mParentRoof;

        /// <summary>
        /// Paired section, only stored and returned here.
        /// </summary>
        protected CyRoofSection mOpposide;

        protected object mRefObject;

        /// <summary>
        /// Leaves both lists null, so code that builds a section must create them before any crease
        /// or opening is added.
        /// </summary>
        protected CyRoofSection()
        {
            baseLine = null;
            mWallThickness = 0.0;
            roofCreases = null;
            roofOpenings = null;
            mParentRoof = null;
            mOpposide = null;
        }

        /// <summary>
        /// Needs this section's roofCreases, and its roofOpenings when the source has openings, to
        /// exist already. source.roofCreases must be non-null, while a null source.roofOpenings
        /// just ends the copy after the creases.
        /// </summary>
        protected void CopyValue(CyRoofSection source)
        {
            IEnumerator enumerator = source.roofCreases.GetEnumerator();
            while (enumerator.MoveNext())
            {
                CyRoofCreaseBase cyRoofCreaseBase = (enumerator.Current as CyRoofCreaseBase).Clone();
                // Each cloned crease is reparented to this section, so it does not point back at
                // the source section.
                cyRoofCreaseBase.ParentSection = this;
                roofCreases.Add(cyRoofCreaseBase);
            }
            if (source.roofOpenings == null)
            {
                return;
            }
            enumerator = source.roofOpenings.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Brivelin.CyMath.Geo2D.Poly2 polygon = enumerator.Current as Brivelin.CyMath.Geo2D.Poly2;
                roofOpenings.Add(polygon.Clone() as Brivelin.CyMath.Geo2D.Poly2);
            }
        }

        public double WallThickness
        {
            get
            {
                return mWallThickness;
            }
            set
            {
                mWallThickness = value;
            }
        }

        public virtual bool IsDormer
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True only for a section with exactly one crease that is itself a verge; zero or two
        /// creases give false.
        /// </summary>
        public bool IsVerge
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return roofCreases.Count == 1 && ((CyRoofCreaseBase)roofCreases[0]).IsVerge;
            }
        }

        /// <summary>
        /// Base sections report no parent; CyDormerSection overrides this with its dormer parent.
        /// </summary>
        public virtual CyRoofSection ParentSection
        {
            get
            {
                return null;
            }
        }

        public CyRoofStyle ParentRoof
        {
            get
            {
                return mParentRoof;
            }
            set
            {
                mParentRoof = value;
            }
        }

        public CyRoofSection Opposide
        {
            get
            {
                return mOpposide;
            }
            set
            {
                mOpposide = value;
            }
        }

        public ArrayList RoofCreases
        {
            get
            {
                return roofCreases;
            }
        }

        public ArrayList Openings
        {
            get
            {
                return roofOpenings;
            }
        }

        public Brivelin.CyMath.Geo2D.Line2 BaseLine
        {
            get
            {
                return baseLine;
            }
        }

        public int GetCreaseCount()
        {
            return roofCreases.Count;
        }

        /// <summary>
        /// Sets ParentSection before the crease is added.
        /// </summary>
        public void AddCrease(CyRoofCreaseBase crease)
        {
            crease.ParentSection = this;
            roofCreases.Add(crease);
        }

        public void AddOpening(Brivelin.CyMath.Geo2D.Poly2 poly2)
        {
            roofOpenings.Add(poly2);
        }

        /// <summary>
        /// No range check here, so an index outside 0..count-1 throws ArgumentOutOfRangeException
        /// from ArrayList.
        /// </summary>
        public CyRoofCreaseBase GetCrease(int creaseIndex)
        {
            return (CyRoofCreaseBase)roofCreases[creaseIndex];
        }
    }
    public class CyDormerSection : CyRoofSection
    {
        private CyRoofSection mDormerParent;

        private int mDormerIndex;

        /// <summary>
        /// Passes the line to the base constructor, then records the parent section and the dormer
        /// index.
        /// </summary>
        public CyDormerSection(Brivelin.CyMath.Geo3D.Line3 line, CyRoofSection parentSection, int dormerIndex)
            : base(line)
        {
            mDormerIndex = dormerIndex;
            mDormerParent = parentSection;
        }

        public override bool IsDormer
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public override CyRoofSection ParentSection
        {
            get
            {
                return mDormerParent;
            }
        }

        public int DormerIndex
        {
            get
            {
                return mDormerIndex;
            }
            set
            {
                mDormerIndex = value;
            }
        }
    }
    public partial class CyRoofCrease : CyRoofCreaseBase
    {
        /// <summary>
        /// Runs the shared CopyValues first and then copies mOverhang, the one field CopyValues
        /// leaves out.
        /// </summary>
        private static void CopyRoofCreaseValues(CyRoofCrease crease, CyRoofCrease source)
        {
            CopyValues(crease, source);
            crease.mOverhang = source.mOverhang;
        }

        public CyRoofCrease()
        {
            // constructed is set only after all fields are set, so ReleaseResources runs only when
            // construction throws on the way.
            bool constructed = false;
            try
            {
                // Default overhang for ordinary creases; the base class and the dormer creases
                // leave it at 0.0.
                mOverhang = 0.5;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        /// <summary>
        /// Like ReleaseResources, this only suppresses finalization.
        /// </summary>
        public void ReleaseRoofCrease()
        {
            GC.SuppressFinalize(this);
        }
    }
    public class CyDormerCreaseTriangle : CyRoofCreaseBase
    {
        /// <summary>
        /// Only stores the parent section; the crease is not added to that section's crease list,
        /// so callers still need AddCrease.
        /// </summary>
        public CyDormerCreaseTriangle(CyRoofSection parentSection)
        {
            bool constructed = false;
            try
            {
                mParentSection = parentSection;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        public void ReleaseTriangle()
        {
            GC.SuppressFinalize(this);
        }
    }
    public class CyDormerCreaseShed : CyRoofCreaseBase
    {
        public CyDormerCreaseShed(CyRoofSection parentSection)
        {
            bool constructed = false;
            try
            {
                mParentSection = parentSection;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        /// <summary>
        /// The base copy runs first, so these two writes replace whatever it stored at those
        /// offsets. The pointer must address at least 264 bytes, because the int at offset 260 uses
        /// bytes 260 to 263.
        /// </summary>
        public override unsafe void CopyValuesToCPP(void* pWAPI_PROFILE_ptr)
        {
            base.CopyValuesToCPP(pWAPI_PROFILE_ptr);
            *(int*)((byte*)pWAPI_PROFILE_ptr + 260) = 2;
            *(int*)((byte*)pWAPI_PROFILE_ptr + 252) = 2;
        }

        public void ReleaseShed()
        {
            GC.SuppressFinalize(this);
        }
    }
    public class CyDormerCreaseTrapezoidal : CyRoofCreaseBase
    {
        public CyDormerCreaseTrapezoidal(CyRoofSection parentSection)
        {
            bool constructed = false;
            try
            {
                mParentSection = parentSection;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        /// <summary>
        /// True for the trapezoidal, arc and eyebrow creases; the triangle and shed creases keep
        /// the base false.
        /// </summary>
        public override bool IsDormerWing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public void ReleaseTrapezoidal()
        {
            GC.SuppressFinalize(this);
        }
    }
    public class CyDormerCreaseArc : CyRoofCreaseBase
    {
        /// <summary>
        /// These public fields are set in the constructor: mEavesLevel 0.0, mPrick 1.0 and
        /// mMaxRungPrick 0.005.
        /// </summary>
        public double mEavesLevel;

        public double mPrick;

        public double mMaxRungPrick;

        public CyDormerCreaseArc(CyRoofSection parentSection)
        {
            bool constructed = false;
            try
            {
                mParentSection = parentSection;
                mEavesLevel = 0.0;
                mPrick = 1.0;
                mMaxRungPrick = 0.005;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        public override bool IsDormerWing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public void ReleaseArc()
        {
            GC.SuppressFinalize(this);
        }
    }
    public class CyDormerCreaseEyebrow : CyRoofCreaseBase
    {
        /// <summary>
        /// Starts at 0; mLocalDirection and mEavesLevel start at 0.0 and mMaxRungPrick at 0.005.
        /// </summary>
        public int mFormTyp;

        public double mLocalDirection;

        public double mEavesLevel;

		public double mMaxRungPrick;

        public CyDormerCreaseEyebrow(CyRoofSection parentSection)
        {
            bool constructed = false;
            try
            {
                mParentSection = parentSection;
                mFormTyp = 0;
                mLocalDirection = 0.0;
                mEavesLevel = 0.0;
                mMaxRungPrick = 0.005;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }

        public override bool IsDormerWing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public void ReleaseEyebrow()
        {
            GC.SuppressFinalize(this);
        }
    }
}

namespace Brivelin.CyRoof
{
    /// <summary>
    /// Three flags, all false by default; of them, CloneForLayer reads only withoutEavesbreaks.
    /// </summary>
    public class CyRoofLayerProperties
    {
        public bool claddingLayer;

        public bool withWallDistances;

        public bool withoutEavesbreaks;

        public CyRoofLayerProperties()
        {
            claddingLayer = false;
            withWallDistances = false;
            withoutEavesbreaks = false;
        }
    }
    /// <summary>
    /// Plain holder whose fields start as null, 0.0 and false.
    /// </summary>
    public class CyRoofLayerDistance
    {
        public CyRoofCreaseBase creaseReference;

        public double distance;

        public bool projectionZero;

        public CyRoofLayerDistance()
        {
            creaseReference = null;
            distance = 0.0;
            projectionZero = false;
        }
    }
    public partial class CyRoofStyle
    {
        private ArrayList sections;

        /// <summary>
        /// Native net pointer used by Clear and ComputeRoof.
        /// </summary>
        private unsafe RoofCalc.CRoofNet* roofNet;

        private Brivelin.CyMath.Vector3 min;

        private Brivelin.CyMath.Vector3 max;

        private object baseObjectReference;

        /// <summary>
        /// Empties the section list, then passes roofNet to Module1.dM when it is non-null.
        /// </summary>
        public unsafe void Clear()
        {
            if (sections != null)
            {
                sections.Clear();
            }
            RoofCalc.CRoofNet* ptr = roofNet;
            if (ptr != null)
            {
                Module1.dM(ptr);
            }
        }

        /// <summary>
        /// Silently does nothing when the section list is null or the section is null; otherwise it
        /// sets ParentRoof before adding.
        /// </summary>
        public void AddSection(CyRoofSection section)
        {
            if (sections != null && section != null)
            {
                section.ParentRoof = this;
                sections.Add(section);
            }
        }

        public int GetSectionCount()
        {
            if (sections != null)
            {
                return sections.Count;
            }
            return 0;
        }

        /// <summary>
        /// Returns null for any out-of-range index, or when there are no sections.
        /// </summary>
        public CyRoofSection GetSection(int sectionIndex)
        {
            if (sectionIndex >= 0)
            {
                int count;
                if (sections != null)
                {
                    count = sections.Count;
                }
                else
                {
                    count = 0;
                }
                if (sectionIndex < count)
                {
                    return (CyRoofSection)sections[sectionIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Order matters: the tolerance is set before FillRoofNet, and only when Module1.dc returns
        /// true for the filled net are the surfaces read back with the flag false. On false,
        /// nothing is read and false is returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ComputeRoof()
        {
            SetKernelTolerance(1E-05);
            FillRoofNet(this, roofNet);
            if (!Module1.dc(roofNet))
            {
                return false;
            }
            ReadRoofNetSurfaces(this, roofNet, false);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AnalyseTheEdges()
        {
            // Module1.Cq(4u) supplies memory; when it is non-null, Module1.dO builds edgeNet on
            // it, and when it is null edgeNet stays null.
            RoofCalc.CRoofNet* memory = (RoofCalc.CRoofNet*)Module1.Cq(4u);
            bool constructed = false;
            RoofCalc.CRoofNet* edgeNet;
            try
            {
                if (memory != null)
                {
                    edgeNet = Module1.dO(memory);
                    constructed = true;
                }
                else
                {
                    edgeNet = null;
                    constructed = true;
                }
            }
            finally
            {
                // The finally block releases the raw memory only when the net construction threw
                // before constructed was set, so a built net is never released here.
                if (!constructed)
                {
                    Module1.c3((void*)memory);
                }
            }
            // FillRoofNet is called even when edgeNet is null.
            FillRoofNet(this, edgeNet);
            int sectionCount = GetSectionCount();
            for (int sectionIndex = 0; sectionIndex < sectionCount; sectionIndex++)
            {
                CyRoofSection cyRoofSection = GetSection(sectionIndex);
                int creaseCount = cyRoofSection.GetCreaseCount();
                for (int creaseIndex = 0; creaseIndex < creaseCount; creaseIndex++)
                {
                    cyRoofSection.GetCrease(creaseIndex);
                }
            }
            // A non-null edgeNet is passed to Module1.dM first and then to Module1.c3. The method
            // returns true on every path shown.
            if (edgeNet != null)
            {
                Module1.dM(edgeNet);
                Module1.c3((void*)edgeNet);
            }
            return true;
        }

        /// <summary>
        /// Collects every surface of every crease of every section, in section, crease, surface
        /// order. It reads sections.Count directly, so the section list must exist. Each index
        /// stays below GetSurfaceCount, so no null is added.
        /// </summary>
        public Brivelin.CyMath.Collections.Poly3List GetRoofPolygons()
        {
            Brivelin.CyMath.Collections.Poly3List poly3List = new Brivelin.CyMath.Collections.Poly3List();
            for (int i = 0; i < sections.Count; i++)
            {
                for (int j = 0; j < ((CyRoofSection)sections[i]).GetCreaseCount(); j++)
                {
                    for (int k = 0; k < ((CyRoofSection)sections[i]).GetCrease(j).GetSurfaceCount(); k++)
                    {
                        poly3List.Add(((CyRoofSection)sections[i]).GetCrease(j).GetSurface(k));
                    }
                }
            }
            return poly3List;
        }

        public Brivelin.CyMath.Vector3 Min
        {
            get
            {
                // A null min yields a new default Vector3 that is not stored, so changing it does
                // not change this style; Max works the same way.
                return min ?? new Brivelin.CyMath.Vector3();
            }
            set
            {
                min = value;
            }
        }

        public Brivelin.CyMath.Vector3 Max
        {
            get
            {
                return max ?? new Brivelin.CyMath.Vector3();
            }
            set
            {
                max = value;
            }
        }

        public ArrayList Sections
        {
            get
            {
                return sections;
            }
        }

        public object BaseObjectReference
        {
            get
            {
                return baseObjectReference;
            }
            set
            {
                baseObjectReference = value;
            }
        }

        /// <summary>
        /// Clones the whole style. When withoutEavesbreaks is set, it empties the Openings list of
        /// every section in the clone; sections whose Openings is null are skipped. The source
        /// style is not changed by this step.
        /// </summary>
        private static CyRoofStyle CloneForLayer(CyRoofStyle source, CyRoofLayerProperties properties)
        {
            CyRoofStyle cyRoofStyle = source.Clone();
            if (properties.withoutEavesbreaks)
            {
                int sectionCount = cyRoofStyle.GetSectionCount();
                for (int sectionIndex = 0; sectionIndex < sectionCount; sectionIndex++)
                {
                    CyRoofSection cyRoofSection = cyRoofStyle.GetSection(sectionIndex);
                    if (cyRoofSection.Openings != null)
                    {
                        cyRoofSection.Openings.Clear();
                    }
                }
            }
            return cyRoofStyle;
        }

        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void ReleaseResources()
        {
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Per-edge data: a type code, an active flag, and links to the neighbouring edge and surface,
    /// the owning surface, a cross-referenced edge and an opaque component.
    /// </summary>
    public class CyRoofEdgeInfo
    {
        private int typeId;

        private bool isActive;

        private CyRoofEdge neighbourEdge;

        private CyRoofSurface parentSurface;

        private CyRoofSurface neighbourSurface;

        private object ncComponent;

        private CyRoofEdge crossReference;

        /// <summary>
        /// TypeID holds one of these codes, from 0 to 13; 0 means no type and is what the
        /// one-argument constructor and Reset use.
        /// </summary>
        public const int EDGE_Nothing = 0;

        public const int EDGE_Eaves = 1;

        public const int EDGE_Ridge = 2;

        public const int EDGE_HalfRidge = 3;

        public const int EDGE_Verge = 4;

        public const int EDGE_Crease = 5;

        public const int EDGE_Angle = 6;

        public const int EDGE_AngleValley = 7;

        public const int EDGE_Valley = 8;

        public const int EDGE_ValleyBoard = 9;

        public const int EDGE_Aufschiebung = 10;

        public const int EDGE_Hole = 11;

        public const int EDGE_Replacement = 12;

        public const int EDGE_RoundSegment = 13;

        /// <summary>
        /// The edge types above by name (TypeID), as the roof pages ask for them.
        /// </summary>
        public enum RoofEdgeTypeID
        {
            Eaves = EDGE_Eaves, Crease = EDGE_Crease, AUFSCHIEBLING = EDGE_Aufschiebung
        }

        /// <summary>
        /// typ is stored unchecked, so values outside the EDGE_ constants are kept as given.
        /// </summary>
        public CyRoofEdgeInfo(CyRoofSurface parent, int typ)
        {
            isActive = true;
            neighbourEdge = null;
            neighbourSurface = null;
            ncComponent = null;
            crossReference = null;
            parentSurface = parent;
            typeId = typ;
        }

        /// <summary>
        /// Same as the other constructor with typ 0.
        /// </summary>
        public CyRoofEdgeInfo(CyRoofSurface parent)
        {
            typeId = 0;
            isActive = true;
            neighbourEdge = null;
            neighbourSurface = null;
            ncComponent = null;
            crossReference = null;
            parentSurface = parent;
        }

        public CyRoofEdge CrossReference
        {
            get
            {
                return crossReference;
            }
            set
            {
                crossReference = value;
            }
        }

        public object NcComponent
        {
            get
            {
                return ncComponent;
            }
            set
            {
                ncComponent = value;
            }
        }

        public int TypeID
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
            }
        }

        public bool IsActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isActive;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                isActive = value;
            }
        }

        public CyRoofEdge NeighbourEdge
        {
            get
            {
                return neighbourEdge;
            }
            set
            {
                neighbourEdge = value;
            }
        }

        public CyRoofSurface ParentSurface
        {
            get
            {
                return parentSurface;
            }
            set
            {
                parentSurface = value;
            }
        }

        public CyRoofSurface NeighbourSurface
        {
            get
            {
                return neighbourSurface;
            }
            set
            {
                neighbourSurface = value;
            }
        }

        /// <summary>
        /// Restores the constructor defaults but keeps parentSurface, so the edge stays tied to its
        /// surface.
        /// </summary>
        private void Reset()
        {
            typeId = 0;
            isActive = true;
            neighbourEdge = null;
            neighbourSurface = null;
            ncComponent = null;
            crossReference = null;
        }
    }
    public partial class CyRoofEdge : Brivelin.CyMath.Vector3
    {
        /// <summary>
        /// All four values, including the tag t, are passed to the base Vector3 constructor.
        /// </summary>
        public CyRoofEdge(double x, double y, double z, object t)
            : base(x, y, z, t)
        {
        }

        /// <summary>
        /// Compares Info.TypeID with typ; for example, IsTyp(CyRoofEdgeInfo.EDGE_Ridge) is true
        /// when TypeID is 2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTyp(int typ)
        {
            return Info.TypeID == typ;
        }
    }
    /// <summary>
    /// Packs a drag point into a Vector3: distance in x, overhang in y, angle in z, and the point
    /// type in Tag.
    /// </summary>
    public class CyRoofDragPoint : Brivelin.CyMath.Vector3
    {
        public CyRoofDragPoint(double distanceX, double overhangY, double angle, eCyRoofDragPointType type)
        {
            x = distanceX;
            y = overhangY;
            z = angle;
            // The enum goes through int to double before it is wrapped, so a type whose value is 3
            // is stored as a DoubleObject holding 3.0.
            base.Tag = new Brivelin.CyMath.DoubleObject((double)(int)type);
        }

        public double DistanceX
        {
            get
            {
                return x;
            }
        }

        public double OverhangY
        {
            get
            {
                return y;
            }
        }

        public double Angle
        {
            get
            {
                return z;
            }
        }
    }
    public partial class CySplineInterPara3
    {
        /// <summary>
        /// Passes 1 together with left and right to Interpolate.
        /// </summary>
        public static Brivelin.CyMath.Collections.Vector2List Create(Brivelin.CyMath.Vector2 left, Brivelin.CyMath.Vector2 right, int cntPoints, Brivelin.CyMath.Collections.Vector2List Points)
        {
            return Interpolate(1, left, right, cntPoints, Points);
        }

        /// <summary>
        /// Passes 0 and null for both end values to Interpolate, so only cntPoints and Points are
        /// given.
        /// </summary>
        public static Brivelin.CyMath.Collections.Vector2List Create(int cntPoints, Brivelin.CyMath.Collections.Vector2List Points)
        {
            return Interpolate(0, null, null, cntPoints, Points);
        }

        public CySplineInterPara3()
        {
        }

        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void ReleaseResources()
        {
            GC.SuppressFinalize(this);
        }
    }
}
