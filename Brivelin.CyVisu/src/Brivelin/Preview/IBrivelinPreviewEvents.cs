/*
 * Defines the callback side of the preview control's COM contract: the sink interface whose
 * methods the control invokes, the argument interfaces passed to those methods, and bit flags for
 * mouse and key state. The seven object events share IObjectPickedEventArgs. Snap-point,
 * measurement and raytrace events each have their own args interface, and mouse and key events
 * pass plain ints. Every args interface that carries a position gives it both as a Vector3 and as
 * separate X, Y and Z doubles.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.Preview
{
    #region "enums"
    /// <summary>
    /// The values are distinct powers of two, so they combine with OR into one int. For example,
    /// LeftButton | ShiftKey gives 1 + 8 = 9, and 9 &amp; 8 is nonzero, so the ShiftKey bit can be
    /// tested on its own.
    /// </summary>
    public enum MouseEventFlags
    {
        LeftButton = 1,
        RightButton = 2,
        AltKey = 4,
        ShiftKey = 8,
        ControlKey = 16
    };
    #endregion
    #region "interfaces and events"

    /// <summary>
    /// Flags is a plain int rather than a MouseEventFlags value.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("7834613E-1812-41cf-8585-E2347077FE00")]
    public interface IObjectPickedEventArgs
    {
        [DispId(1)]
        ISceneNode TopNode { get; }

        [DispId(2)]
        ISceneNode SubNode { get; }

        [DispId(3)]
        Vector3 Position { get; }

        [DispId(4)]
        bool Snapped { get; }

        [DispId(5)]
        double PositionX
        {
            get;
        }

        [DispId(6)]
        double PositionY
        {
            get;
        }

        [DispId(7)]
        double PositionZ
        {
            get;
        }

        [DispId(8)]
        int Flags
        {
            get;
        }
    }
    #endregion
    #region "IBrivelinPreviewEvents"
    /// <summary>
    /// Sink DispIds run contiguously from 0x1000 to 0x1010, which covers all 17 methods. New
    /// methods take 0x1011 onward, and existing numbers must not be changed.
    /// </summary>
    [Guid("F7D9F64B-F134-47e4-B3A9-BCC37F2644D0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IBrivelinPreviewEvents
    {
        #region "events"
        [DispId(0x1000)]
        void ObjectPicked(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1001)]
        void ObjectClicked(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1002)]
        void ObjectMoved(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1003)]
        void ObjectBeginMove(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1004)]
        void ObjectEndMove(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1005)]
        void ObjectAdded(object sender,
               IObjectPickedEventArgs e);

        [DispId(0x1006)]
        void ObjectSnapped(object sender,
               IObjectPickedEventArgs e);

        /// <summary>
        /// The args carry a settable Abort property, so the handler's reply travels back through e.
        /// </summary>
        [DispId(0x1007)]
        void RaytraceProgressAbort(object sender,
               IRaytraceProgressEventArgs e);

        [DispId(0x1008)]
        void SnapPointAdded(object sender,
               ISnapPointAddedEventArgs e);

        [DispId(0x1009)]
        void MeasurementAdded(object sender,
               IMeasurementAddedEventArgs e);

        [DispId(0x100a)]
        void PickMeasurementCanceled(object sender);

        /// <summary>
        /// The five mouse callbacks share one shape: sender, x and y as ints, and an int of flags.
        /// </summary>
        [DispId(0x100b)]
        void MouseMove(object sender, int x, int y, int flags);

        [DispId(0x100c)]
        void MouseDown(object sender, int x, int y, int flags);

        [DispId(0x100d)]
        void MouseUp(object sender, int x, int y, int flags);

        [DispId(0x100e)]
        void MouseEnter(object sender, int x, int y, int flags);

        [DispId(0x100f)]
        void MouseLeave(object sender, int x, int y, int flags);

        /// <summary>
        /// KeyDown and KeyUp pass a key code and a flags int, with no position.
        /// </summary>
        [DispId(0x1010)]
        void KeyDown(object sender, int keyCode, int flags);

        [DispId(0x1011)]
        void KeyUp(object sender, int keyCode, int flags);

        #endregion
    }
    #endregion
    #region "ISnapPointAddedEventArgs"
    [Guid("C5C9E835-F18E-4110-BF93-A3660D8D1F67")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISnapPointAddedEventArgs
    {
        #region "members"
        [DispId(1)]
        ISceneNode PickedNode { get; }

        [DispId(2)]
        Vector3 Position { get; }

        [DispId(3)]
        double PositionX
        {
            get;
        }

        [DispId(4)]
        double PositionY
        {
            get;
        }

        [DispId(5)]
        double PositionZ
        {
            get;
        }

        #endregion
    }
    #endregion
    #region "IMeasurementAddedEventArgs"
    /// <summary>
    /// Holds two endpoints, each with a node, a Vector3 and three doubles. DispIds 1 to 5 cover the
    /// first endpoint and 6 to 10 the second.
    /// </summary>
    [Guid("3E91BFF6-BAE2-4803-BED9-83FCC6B403D8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IMeasurementAddedEventArgs
    {
        #region "members"
        [DispId(1)]
        ISceneNode PickedNode1 { get; }

        [DispId(2)]
        Vector3 Position1 { get; }

        [DispId(3)]
        double Position1X
        {
            get;
        }

        [DispId(4)]
        double Position1Y
        {
            get;
        }

        [DispId(5)]
        double Position1Z
        {
            get;
        }

        [DispId(6)]
        ISceneNode PickedNode2 { get; }

        [DispId(7)]
        Vector3 Position2 { get; }

        [DispId(8)]
        double Position2X
        {
            get;
        }

        [DispId(9)]
        double Position2Y
        {
            get;
        }

        [DispId(10)]
        double Position2Z
        {
            get;
        }
        #endregion
    }
    #endregion
    #region "IRaytraceProgressEventArgs"
    /// <summary>
    /// Unlike the other args interfaces, its members carry no DispId, so their dispatch IDs are
    /// assigned by the interop runtime. Both properties have setters.
    /// </summary>
    [Guid("23F52833-1044-463c-B1E0-12E6B13ABF05")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IRaytraceProgressEventArgs
    {
        #region "members"
        bool Abort { get; set; }

        double Progress { get; set; }
        #endregion
    }
    #endregion
}
