/*
 * Declares the COM contract of the preview control: a dual interface whose properties and methods
 * late-bound clients reach by the DispId on each member, plus delegate types whose parameter lists
 * match the sink methods in IBrivelinPreviewEvents. Events reach a client through the single sink
 * it assigns to COMEventCollback. Several operations come in more than one form: one that takes or
 * returns Vector3 values, one with each position split into three doubles through ref or out
 * parameters, and, in the scripting region, scalar getters that each return one of those values
 * per call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.Preview
{
    #region "delegates"
    /// <summary>
    /// Handler shape for picking notifications. It carries the same args type that
    /// IBrivelinPreviewEvents passes to its object events.
    /// </summary>
    public delegate void PickedEventFunc(
        object sender,
        IObjectPickedEventArgs e);

    /// <summary>
    /// Same parameter list as MeasurementAdded on IBrivelinPreviewEvents.
    /// </summary>
    public delegate void MeasurementAddedEventFunc(
        object sender,
        IMeasurementAddedEventArgs e);

    /// <summary>
    /// Takes only the sender, because the matching PickMeasurementCanceled sink method carries no
    /// args object.
    /// </summary>
    [ComVisible(true)]
    public delegate void PickMeasurementCanceledEventFunc(object sender);

    /// <summary>
    /// The args type has a settable Abort property, so a handler can write a value back through e.
    /// </summary>
    [ComVisible(true)]
    public delegate void RaytraceProgressEventFunc(
        object sender,
        IRaytraceProgressEventArgs e);

    /// <summary>
    /// Same parameter list as SnapPointAdded on IBrivelinPreviewEvents.
    /// </summary>
    public delegate void SnapPointAddedEventFunc(
        object sender,
        ISnapPointAddedEventArgs e);
    #endregion
    #region "IBrivelinValues"
    /// <summary>
    /// Dual interface, so clients can bind either through the vtable or by dispatch ID. DispIds are
    /// not in declaration order: 80 to 87 sit beside the members they pair with, and 88 to 113 form
    /// the scripting block. Each DispId must stay unique and unchanged, because late-bound callers
    /// address members by number, so a new member takes the next unused value, 114. Inserting or
    /// reordering members shifts the vtable layout that early-bound clients were built against.
    /// </summary>
    [Guid("0D0DBF75-CF1C-4472-9927-13BB6735EF7C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IBrivelinPreview
    {
        #region "properties"

        [DispId(1)]
        bool MenuEnabled
        {
            get;
            set;
        }

        [DispId(2)]
        BackgroundMode BackgroundMode
        {
            get;
            set;
        }

        [DispId(3)]
        string BackpicURL
        {
            get;
            set;
        }

        [DispId(4)]
        Color BackgroundColor
        {
            get;
            set;
        }

        [DispId(5)]
        Color BackgroundTopColor
        {
            get;
            set;
        }

        [DispId(6)]
        Color BackgroundHighColor
        {
            get;
            set;
        }

        [DispId(7)]
        Color BackgroundLowColor
        {
            get;
            set;
        }

        [DispId(8)]
        Color BackgroundBottomColor
        {
            get;
            set;
        }

        [DispId(9)]
        string ObjectURL
        {
            get;
            set;
        }

        [DispId(10)]
        DisplayMode DisplayMode
        {
            get;
            set;
        }

        [DispId(11)]
        double Zoom
        {
            get;
            set;
        }

        [DispId(12)]
        bool Ortho
        {
            get;
            set;
        }

        [DispId(13)]
        ISceneNode CurrentObject
        {
            get;
            set;
        }

        [DispId(14)]
        ISceneGraph Scene
        {
            get;
        }

        [DispId(15)]
        ICameraNode Camera
        {
            get;
        }

        [DispId(16)]
        AntialiasMode RayAntialias
        {
            get;
            set;
        }

        [DispId(17)]
        bool InternalLightsOn
        {
            get;
            set;
        }

        [DispId(18)]
        bool ObjectsLightsOn
        {
            get;
            set;
        }

        [DispId(19)]
        bool FixedLines
        {
            get;
            set;
        }

        [DispId(20)]
        Color FixedLineColor
        {
            get;
            set;
        }

        [DispId(21)]
        bool SnapPointsVisible
        {
            get;
            set;
        }

        [DispId(22)]
        int SnapPointRadius
        {
            get;
            set;
        }

        [DispId(23)]
        Color SnapPointColor
        {
            get;
            set;
        }

        [DispId(24)]
        Color SnapPointHighlightColor
        {
            get;
            set;
        }

        [DispId(25)]
        double SnapPointTransparency
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only. The members that add or remove snap points are the index-based methods in the
        /// snap-point region.
        /// </summary>
        [DispId(26)]
        int SnapPointCount
        {
            get;
        }

        [DispId(27)]
        bool DrawSnapGhost
        {
            get;
            set;
        }

        [DispId(28)]
        double SnapRadius
        {
            get;
            set;
        }

        [DispId(29)]
        bool SnapEnabled
        {
            get;
            set;
        }

        [DispId(30)]
        bool SnapEditing
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only. Measurements are added and removed through the methods in the measurement
        /// region.
        /// </summary>
        [DispId(31)]
        int MeasurementCount
        {
            get;

        }

        [DispId(32)]
        bool MeasurementsVisible
        {
            get;
            set;
        }

        [DispId(33)]
        double MeasurementFactor
        {
            get;
            set;
        }

        [DispId(34)]
        string MeasurementLabel
        {
            get;
            set;
        }

        [DispId(35)]
        SnapFlags SnapsOn
        {
            get;
            set;
        }

        [DispId(36)]
        double PickRadius
        {
            get;
            set;
        }

        [DispId(37)]
        bool UIEnabled
        {
            get;
            set;
        }

        [DispId(38)]
        bool PhiPsiLocked
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only. This is the one sink the control calls for all IBrivelinPreviewEvents. Setting
        /// it again replaces the previous sink.
        /// </summary>
        [DispId(39)]
        IBrivelinPreviewEvents COMEventCollback
        {
            set;
        }
        #endregion
        #region "methods"
        [DispId(40)]
        bool BrowseForTexture(ref string fileName, bool forOpen);

        [DispId(41)]
        bool BrowseForObject(ref string fileName, bool forOpen);

        /// <summary>
        /// MouseToWorld2 takes the same mouse and pickingCoords inputs plus a node to ignore, and
        /// writes its result into three ref doubles instead of returning a Vector3. MouseToWorld2X,
        /// MouseToWorld2Y and MouseToWorld2Z each return one of those doubles.
        /// </summary>
        [DispId(42)]
	Vector3 MouseToWorld(int ptMouseX, int ptMouseY, bool pickingCoords);

        // alternative MouseToWorld function
        [DispId(81)]
        void MouseToWorld2(int ptMouseX, int ptMouseY, ISceneNode ignoreObject,
                            bool pickingCoords, ref double x, ref double y, ref double z);

        /// <summary>
        /// Returns a bool, and through out parameters gives a position and two nodes. PickObject2
        /// has the same parameters except that the position is split into the out doubles x, y and
        /// z.
        /// </summary>
        [DispId(43)]
        bool PickObject(int ptMouseX, int ptMouseY, out Vector3 pos,
                            out ISceneNode topNode, out ISceneNode subNode);

        // alternative PickObject function
        [DispId(82)]
        bool PickObject2(int ptMouseX, int ptMouseY, out double x, out double y, out double z,
                   out ISceneNode topNode, out ISceneNode subNode);

        [DispId(44)]
        void ShowAll();

        [DispId(45)]
        void Redraw();

        /// <summary>
        /// Takes its size and antialias mode as arguments. It does not read the RayAntialias
        /// property for this.
        /// </summary>
        [DispId(46)]
        Bitmap RaytraceToBitmap(int width,int height,AntialiasMode AAMode);

        [DispId(47)]
        void Raytrace();

        /// <summary>
        /// Its use depends on AllowBrivelinTransfer.
        /// </summary>
        [DispId(83)]
        void TransferToBrivelin();

        [DispId(84)]
        void PanView(int dx, int dy);

        [DispId(48)]
        void SelectObject(ISceneNode Node);

        /// <summary>
        /// Loads by file name. AddSolid takes a factory name instead, and both return the new
        /// ISceneNode.
        /// </summary>
        [DispId(49)]
        ISceneNode AddObject(string fileName);

        [DispId(50)]
        bool SaveObject(ISceneNode node, string fileName);

        [DispId(51)]
        void DeleteObject(ISceneNode node);

        [DispId(52)]
        void ClearScene();

        [DispId(53)]
        IGeometryNode CreateConstructor();

        [DispId(54)]
        IGroupNode CreateGroup();

        [DispId(55)]
        IMaterial CreateMaterial();

        [DispId(56)]
        ITexture LoadTexture(string fileName);

	// Load a Material from a file
        [DispId(85)]
        IMaterial LoadMaterial (string fileName);

        // get a material by its name
        [DispId(86)]
        IMaterial FindMaterial (string name);

        [DispId(57)]
        ISceneNode AddSolid(string factoryName);

        #region "Measurement and snappoint handling"
        [DispId(58)]
        void HighlightSnapPoint(int index);

        [DispId(59)]
        void AddSnapPoint(Vector3 position);

        [DispId(60)]
        void GetSnapPoint(int index, Vector3 position);

        [DispId(61)]
        void UpdateSnapPoint(int index, Vector3 newPosition);

        [DispId(62)]
        void DeleteSnapPoint(int index);

        [DispId(63)]
        void DeleteAllSnapPoints();

        [DispId(64)]
        int AddMeasurement(ISceneNode node1, Vector3 position1,
                            ISceneNode node2, Vector3 position2);
        /// <summary>
        /// Same nodes as AddMeasurement, with each endpoint given as three doubles instead of a
        /// Vector3.
        /// </summary>
        [DispId(80)]
        int AddMeasurement2(ISceneNode node1, double x1, double y1, double z1,
                    ISceneNode node2, double x2, double y2, double z2);

        [DispId(65)]
        bool ModifyMeasurement(int index,
                                Vector3 position1, Vector3 position2);

        [DispId(66)]
        bool RemoveMeasurement(int index);

        [DispId(67)]
        double GetMeasurement(int index,
                        ref ISceneNode node1, Vector3 position1,
                        ref ISceneNode node2, Vector3 position2);

	/// <summary>
	/// Returns a double and writes two nodes and six coordinates through ref parameters. The nine
	/// getters GetMeasurementNode1 through GetMeasurementLength supply these same nine values one
	/// per call.
	/// </summary>
	[DispId(87)]
        double GetMeasurement2(int index,
                ref ISceneNode node1, ref double position1X, ref double position1Y, ref double position1Z,
                ref ISceneNode node2, ref double position2X, ref double position2Y, ref double position2Z);

        [DispId(68)]
        void ClearAllMeasurements();

        /// <summary>
        /// Pairs with CancelPickMeasurement. The sink declares matching MeasurementAdded and
        /// PickMeasurementCanceled callbacks.
        /// </summary>
        [DispId(69)]
        void PickMeasurement(bool chainMeasure);

        [DispId(70)]
        void CancelPickMeasurement();

        [DispId(71)]
        bool HighlightMeasurement(int index);

        /// <summary>
        /// Unlike HighlightMeasurement, this takes an explicit selected flag.
        /// </summary>
        [DispId(72)]
        bool HighlightMeasurements(int index, bool selected);

        #endregion

        #region "Brivelin-specific members, non-standard directly"

        /// <summary>
        /// One of three base-path properties, together with ObjectBasePath and MaterialBasePath;
        /// the last of these has DispId 111 and sits in the scripting region.
        /// </summary>
        [DispId(73)]
        string TextureBasePath
        {
            get;
            set;
        }

	// Brivelin specific
        [DispId(74)]
        string ObjectBasePath
        {
            get;
            set;
        }

	[DispId(75)]
        bool ShowFaceNormals
        {
	    get;
	    set;
	}

	[DispId(76)]
        bool ShowVertexNormals
        {
	    get;
	    set;
	}

	[DispId(77)]
        bool AllowBrivelinTransfer
        {
	    get;
	    set;
	}

	/// <summary>
	/// Read-only, unlike the settable UIEnabled.
	/// </summary>
	[DispId(78)]
        bool UIBlocked
        {
	    get;
	}

	[DispId(79)]
	void InvalidateCaches();

	#endregion
	#endregion
	#region "for scripting"
        [DispId (88)]
	string GetObjectInfo (int which);
        /// <summary>
        /// Takes MouseToWorld2's inputs without the ref outputs, so reading a full point takes
        /// three calls with identical arguments, one each to the X, Y and Z variants.
        /// </summary>
        [DispId (89)]
        double MouseToWorld2X (int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords);
        [DispId (90)]
        double MouseToWorld2Y (int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords);
        [DispId (91)]
        double MouseToWorld2Z (int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords);
        /// <summary>
        /// Four rotate and six move methods follow. Each takes one amount, an angle or a speed,
        /// plus a redraw flag.
        /// </summary>
        [DispId (92)]
        void RotateViewLeft (double angle, bool redraw);
        [DispId (93)]
        void RotateViewRight (double angle, bool redraw);
        [DispId (94)]
        void RotateViewUp (double angle, bool redraw);
        [DispId (95)]
        void RotateViewDown (double angle, bool redraw);
        [DispId (96)]
        void MoveViewLeft (double speed, bool redraw);
        [DispId (97)]
        void MoveViewRight (double speed, bool redraw);
        [DispId (98)]
        void MoveViewUp (double speed, bool redraw);
        [DispId (99)]
        void MoveViewDown (double speed, bool redraw);
        [DispId (100)]
        void MoveViewForward (double speed, bool redraw);
        [DispId (101)]
        void MoveViewBack (double speed, bool redraw);

        /// <summary>
        /// Each getter takes only the measurement index, so reading one whole measurement takes
        /// nine calls.
        /// </summary>
        [DispId (102)]
	ISceneNode GetMeasurementNode1 (int index);
        [DispId (103)]
	double GetMeasurementPos1X (int index);
        [DispId (104)]
	double GetMeasurementPos1Y (int index);
        [DispId (105)]
	double GetMeasurementPos1Z (int index);
        [DispId (106)]
	ISceneNode GetMeasurementNode2 (int index);
        [DispId (107)]
	double GetMeasurementPos2X (int index);
        [DispId (108)]
	double GetMeasurementPos2Y (int index);
        [DispId (109)]
	double GetMeasurementPos2Z (int index);
        [DispId (110)]
	double GetMeasurementLength (int index);

	[DispId(111)]
        string MaterialBasePath
        {
		get;
		set;
	}

	/// <summary>
	/// Unlike RaytraceToBitmap, this takes no antialias mode.
	/// </summary>
	[DispId (112)]
	Bitmap RenderToBitmap (int width, int height);

	[DispId (113)]
	void SaveImage ();
	#endregion
    }
    #endregion
}
