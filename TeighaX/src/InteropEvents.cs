/*
 * Declares the source-event interfaces that the coclasses list and the delegates that event sinks
 * invoke, with each parameter's COM marshaling spelled out. The three event interfaces declare no
 * members, and only the host-app one is tied by ComEventInterface to a provider type. The provider
 * part here handles teardown only: Release takes a lock on the instance, unadvises each sink by
 * its cookie, releases the connection point and clears both fields. The finalizer calls Release
 * too.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.InteropServices;

    // Event side of the coclasses: the interfaces a coclass lists for its source events, and the
    // handler delegates the event sinks call. A handler receives the event's arguments unchanged.

    [ComVisible(false), ComEventInterface(typeof(_IQualenixHostAppEvents), typeof(_IQualenixHostAppEvents_EventProvider))]
    public interface _IQualenixHostAppEvents_Event
    {
    }

    [ComVisible(false)]
    public interface _DAcadApplicationEvents_Event
    {
    }

    [ComVisible(false)]
    public interface _DAcadDocumentEvents_Event
    {
    }

    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_StartEventHandler([In, MarshalAs(UnmanagedType.BStr)] string DisplayString);

    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_AuditErrorEventHandler([In, MarshalAs(UnmanagedType.BStr)] string DisplayString);

    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_AuditMessageEventHandler([In, MarshalAs(UnmanagedType.BStr)] string DisplayString);

    /// <summary>
    /// Same four strings, in the same order, as AuditErrorEx on the host-app events interface, so
    /// handlers see name, value, validation and default separately.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_AuditErrorExEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string Validation, [In, MarshalAs(UnmanagedType.BStr)] string DefaultValue);

    /// <summary>
    /// The handler must assign the password; it does not see the value the engine passed in.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_GetPasswordEventHandler([In, MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.BStr)] out string Value);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginSaveEventHandler([In, MarshalAs(UnmanagedType.BStr)] string FileName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_EndSaveEventHandler([In, MarshalAs(UnmanagedType.BStr)] string FileName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginCommandEventHandler([In, MarshalAs(UnmanagedType.BStr)] string CommandName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_EndCommandEventHandler([In, MarshalAs(UnmanagedType.BStr)] string CommandName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginLispEventHandler([In, MarshalAs(UnmanagedType.BStr)] string FirstLine);

    /// <summary>
    /// PickPoint arrives as a VARIANT boxed in object, so the handler must cast it to the type it
    /// expects.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginRightClickEventHandler([In, MarshalAs(UnmanagedType.Struct)] object PickPoint);

    /// <summary>
    /// The menu comes back through an out parameter, so every handler has to assign it, even to
    /// null.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginShortcutMenuCommandEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu, [In, MarshalAs(UnmanagedType.BStr)] string Command);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginDoubleClickEventHandler([In, MarshalAs(UnmanagedType.Struct)] object PickPoint);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginPlotEventHandler([In, MarshalAs(UnmanagedType.BStr)] string DrawingName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_EndPlotEventHandler([In, MarshalAs(UnmanagedType.BStr)] string DrawingName);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_LayoutSwitchedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string LayoutName);

    internal sealed partial class _IQualenixHostAppEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink and releases the connection point. Runs from Dispose, or from the
        /// finalizer when the provider was never disposed.
        /// </summary>
        private void Release()
        {
            // Locks on the instance itself, so any other code that locks the same provider cannot
            // interleave with teardown.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The second and later calls stop here, because a completed Release nulls the
                // connection point below. A return inside try still runs the finally block, so the
                // lock is released.
                if (this.m_ConnectionPoint == null)
                    return;
                // Each sink is unadvised with the cookie it was given when it was advised.
                foreach (_IQualenixHostAppEvents_SinkHelper sink in this.m_aEventSinkHelpers)
                    this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                // Drops this wrapper's reference on the COM connection point right away, without
                // waiting for garbage collection.
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exit sits in finally, so the lock is released on every path: early return,
                // normal completion or a swallowed exception.
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread and takes the same lock through Release.
        /// </summary>
        ~_IQualenixHostAppEvents_EventProvider()
        {
            this.Release();
        }
    }
}
