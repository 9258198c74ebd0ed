/*
 * Bridges COM connection-point events to .NET delegates. A sink helper implements an event
 * interface and forwards each incoming call to the delegate stored for that event, or does nothing
 * when that delegate is null. The event provider wraps an object it casts to
 * IConnectionPointContainer. When no connection point is held, an add looks it up first; every add
 * then advises a new sink helper carrying just that one handler and records the helper with its
 * cookie in a shared list. A remove finds the first helper holding an equal delegate and unadvises
 * it, and when that helper was the last one it releases the connection point so the next add
 * starts over; all adds and removes lock on the provider instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace TeighaX {
    
    /// <summary>
    /// COM-visible sink for the host-app event interface. ClassInterfaceType.None means COM sees it
    /// only through the interface it implements, and FHidden hides it from type-library browsers.
    /// The provider advises a separate instance for each registered handler, so the source calls
    /// every method on each instance, and only the method whose delegate field was filled in does
    /// anything.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IQualenixHostAppEvents_SinkHelper : _IQualenixHostAppEvents {
        
        /// <summary>
        /// The delegate fields are public so the provider can set them after Advise returns. Each
        /// starts null, and each add method of the provider assigns exactly one of them on the new
        /// helper it creates.
        /// </summary>
        public _IQualenixHostAppEvents_StepEventHandler m_StepDelegate;
        
        public _IQualenixHostAppEvents_StartEventHandler m_StartDelegate;
        
        public _IQualenixHostAppEvents_StopEventHandler m_StopDelegate;
        
        public _IQualenixHostAppEvents_SetLimitEventHandler m_SetLimitDelegate;
        
        public _IQualenixHostAppEvents_AuditErrorEventHandler m_AuditErrorDelegate;
        
        public _IQualenixHostAppEvents_AuditMessageEventHandler m_AuditMessageDelegate;
        
        public _IQualenixHostAppEvents_AuditErrorExEventHandler m_AuditErrorExDelegate;
        
        /// <summary>
        /// Target of GetPassword. Its second parameter is out, so any handler must assign the
        /// password before returning.
        /// </summary>
        public _IQualenixHostAppEvents_GetPasswordEventHandler m_GetPasswordDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper. It starts at 0 and is set
        /// right after Advise, and the remove methods pass it to Unadvise, so it must stay
        /// unchanged while the helper is advised.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called by the event source for each progress step. It forwards to the Step handler if
        /// this helper carries one; otherwise it returns without effect, which is what happens on
        /// helpers registered for other events.
        /// </summary>
        public void Step() {
            if ((this.m_StepDelegate != null)) {
                this.m_StepDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Passes the display string through unchanged, including null.
        /// </summary>
        public void Start(string displayString) {
            if ((this.m_StartDelegate != null)) {
                this.m_StartDelegate(displayString);
                return;
            }
        }
        
        /// <summary>
        /// Stop carries no data; it only forwards the call when a Stop handler is set.
        /// </summary>
        public void Stop() {
            if ((this.m_StopDelegate != null)) {
                this.m_StopDelegate();
                return;
            }
        }
        
        /// <summary>
        /// The limit value is forwarded as is; no range check is done here.
        /// </summary>
        public void SetLimit(int limit) {
            if ((this.m_SetLimitDelegate != null)) {
                this.m_SetLimitDelegate(limit);
                return;
            }
        }
        
        /// <summary>
        /// AuditError and AuditMessage each forward one message string to their own delegate,
        /// unchanged.
        /// </summary>
        public void AuditError(string message) {
            if ((this.m_AuditErrorDelegate != null)) {
                this.m_AuditErrorDelegate(message);
                return;
            }
        }
        
        public void AuditMessage(string message) {
            if ((this.m_AuditMessageDelegate != null)) {
                this.m_AuditMessageDelegate(message);
                return;
            }
        }
        
        /// <summary>
        /// Forwards all four strings in the order the source supplied them.
        /// </summary>
        public void AuditErrorEx(string name, string value, string validation, string defaultValue) {
            if ((this.m_AuditErrorExDelegate != null)) {
                this.m_AuditErrorExDelegate(name, value, validation, defaultValue);
                return;
            }
        }
        
        /// <summary>
        /// The source's ref password is handed to the delegate as out. When a handler is set, it
        /// cannot read the incoming value and must assign one, which the source then receives. With
        /// no handler, the password is left as the caller passed it.
        /// </summary>
        public void GetPassword(string drawingName, ref string password) {
            if ((this.m_GetPasswordDelegate != null)) {
                this.m_GetPasswordDelegate(drawingName, out password);
                return;
            }
        }
        
        /// <summary>
        /// The constructor is internal, so only this assembly creates helpers. It sets the cookie
        /// to 0 and all 8 delegates to null, the same values the fields would hold by default.
        /// </summary>
        internal _IQualenixHostAppEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_StepDelegate = null;
            this.m_StartDelegate = null;
            this.m_StopDelegate = null;
            this.m_SetLimitDelegate = null;
            this.m_AuditErrorDelegate = null;
            this.m_AuditMessageDelegate = null;
            this.m_AuditErrorExDelegate = null;
            this.m_GetPasswordDelegate = null;
        }
    }
    
    internal sealed partial class _IQualenixHostAppEvents_EventProvider : _IQualenixHostAppEvents_Event, IDisposable {
        
        /// <summary>
        /// COM object supplied to the constructor; only Init uses it, to look up the connection
        /// point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Every helper this provider has advised and not yet removed, across all event kinds, in
        /// advise order. It is null until the first add and null again after the last helper is
        /// removed, so the remove methods test for null before scanning.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the event interface. A null value means not initialized, and each
        /// add takes that as its cue to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// Only the add methods call it, while they hold the lock. A failed lookup surfaces as an
        /// exception from FindConnectionPoint before either field is set, so the provider stays
        /// uninitialized and the next add tries again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            // Interface identifier of the event interface, written as its 16 raw bytes in the Guid
            // byte-array layout. The container is asked for the connection point that matches this
            // identifier.
            System.Guid tmpGuid = new System.Guid(new byte[] { 207, 65, 23, 140, 77, 236, 45, 76, 187, 140, 49, 67, 228, 73, 110, 184 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
            // The cast repeats the declared type and changes nothing.
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pConnectionPoint));
            // Init runs only while m_ConnectionPoint is null, the same state in which a remove
            // leaves the list null, so a fresh list is started here.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Registers a Step handler. Under the lock it initializes on first use, advises a new
        /// helper with the connection point, then stores the cookie and the handler on that helper
        /// and appends it to the list. Adding the same handler twice advises two helpers, so the
        /// handler is called twice per event and needs two removes. A null handler still gets a
        /// helper advised, but that helper never fires because Step checks for null.
        /// </summary>
        public void add_Step(_IQualenixHostAppEvents_StepEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                // Enter takes the lockTaken flag so the finally block exits only if the lock was
                // actually acquired.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Lazy setup: the connection point is looked up on the first add, and again after
                // the last remove has released it.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                // Advise runs before the handler is stored, so the source can briefly hold a
                // helper whose delegate is still null, and any call in that gap does nothing. If
                // Advise throws, the helper is dropped and never enters the list.
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                // The cookie must be kept on the helper because it is the only key Unadvise
                // accepts later.
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_StepDelegate = handler;
                // The helper is appended last, so the list holds only helpers that Advise
                // accepted.
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unregisters one Step handler. Under the lock it scans the list in advise order for the
        /// first helper whose Step delegate equals the handler, removes and unadvises that helper,
        /// and stops. A handler that is not found, or a list that is null or empty, leaves
        /// everything unchanged. Delegate.Equals compares target and method, so a new delegate
        /// built from the same method and object also matches.
        /// </summary>
        public void remove_Step(_IQualenixHostAppEvents_StepEventHandler handler) {
            try {
                // This uses the same lock object as the add methods, so adds and removes never
                // interleave.
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    // cnt is the list size before removal and counts helpers of every event kind,
                    // not only Step ones.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Helpers registered for other events have a null Step delegate, so
                            // the null test skips them.
                            if (((rtEventSinkHelper.m_StepDelegate != null) 
                                        && rtEventSinkHelper.m_StepDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The helper is already out of the list; Unadvise, keyed by its
                                // cookie, tells the source to stop calling it.
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                // If other helpers remain (cnt was 2 or more), the connection
                                // point stays in use. Example: with helpers for Step and Start,
                                // cnt is 2, so removing the Step one breaks here and leaves the
                                // Start helper advised.
                                if ((cnt > 1)) {
                                    break;
                                }
                                // cnt was 1, so the removed helper was the last. The connection
                                // point's runtime callable wrapper is released and both fields are
                                // nulled, returning the provider to its starting state so the next
                                // add calls Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            // No match at this index, so the scan advances and stops after the
                            // last element.
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_Step, except the handler goes into the Start delegate field of a new
        /// helper.
        /// </summary>
        public void add_Start(_IQualenixHostAppEvents_StartEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                // As in add_Step, Advise comes before the handler is stored, and a throw here
                // keeps the helper out of the list.
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_StartDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same scan as remove_Step, matching on the Start delegate. Because the count is shared,
        /// the connection point is released only when this was the last helper of any kind.
        /// </summary>
        public void remove_Start(_IQualenixHostAppEvents_StartEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_StartDelegate != null) 
                                        && rtEventSinkHelper.m_StartDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                // Example: with a Start helper and a Stop helper, cnt is 2, so
                                // removing the Start one keeps the connection point.
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a Stop handler on its own newly advised helper, following the add_Step steps.
        /// </summary>
        public void add_Stop(_IQualenixHostAppEvents_StopEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_StopDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose Stop delegate equals the handler and stops after that one
        /// match.
        /// </summary>
        public void remove_Stop(_IQualenixHostAppEvents_StopEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_StopDelegate != null) 
                                        && rtEventSinkHelper.m_StopDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                // With more than one helper, only this helper's cookie is
                                // unadvised and the rest keep receiving events.
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a SetLimit handler. Each call advises another helper, even for a handler that
        /// is already registered.
        /// </summary>
        public void add_SetLimit(_IQualenixHostAppEvents_SetLimitEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_SetLimitDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one SetLimit registration. If the handler was added twice, one helper stays
        /// advised and still fires.
        /// </summary>
        public void remove_SetLimit(_IQualenixHostAppEvents_SetLimitEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_SetLimitDelegate != null) 
                                        && rtEventSinkHelper.m_SetLimitDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an AuditError handler on a new helper, with the same lazy Init and
        /// Advise-then-store order as the other adds.
        /// </summary>
        public void add_AuditError(_IQualenixHostAppEvents_AuditErrorEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_AuditErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper holding an equal AuditError delegate; helpers for other events
        /// in the list are skipped.
        /// </summary>
        public void remove_AuditError(_IQualenixHostAppEvents_AuditErrorEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_AuditErrorDelegate != null) 
                                        && rtEventSinkHelper.m_AuditErrorDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an AuditMessage handler on a new helper and records its cookie for a later
        /// remove.
        /// </summary>
        public void add_AuditMessage(_IQualenixHostAppEvents_AuditMessageEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_AuditMessageDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one AuditMessage registration. When the list held only this helper, the
        /// connection point is released and both fields are reset to null.
        /// </summary>
        public void remove_AuditMessage(_IQualenixHostAppEvents_AuditMessageEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_AuditMessageDelegate != null) 
                                        && rtEventSinkHelper.m_AuditMessageDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an AuditErrorEx handler, which will receive all four strings from the source.
        /// </summary>
        public void add_AuditErrorEx(_IQualenixHostAppEvents_AuditErrorExEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_AuditErrorExDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first matching AuditErrorEx helper, keyed by delegate equality, and
        /// unadvises it by its cookie.
        /// </summary>
        public void remove_AuditErrorEx(_IQualenixHostAppEvents_AuditErrorExEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_AuditErrorExDelegate != null) 
                                        && rtEventSinkHelper.m_AuditErrorExDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a GetPassword handler. The helper passes the source's ref password to it as an
        /// out parameter.
        /// </summary>
        public void add_GetPassword(_IQualenixHostAppEvents_GetPasswordEventHandler handler) {
            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper;
            int dwCookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                rtEventSinkHelper = new _IQualenixHostAppEvents_SinkHelper();
                dwCookie = 0;
                this.m_ConnectionPoint.Advise(rtEventSinkHelper, out dwCookie);
                rtEventSinkHelper.m_dwCookie = dwCookie;
                rtEventSinkHelper.m_GetPasswordDelegate = handler;
                this.m_aEventSinkHelpers.Add(rtEventSinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one GetPassword registration. When it was the only helper, the connection point
        /// is released.
        /// </summary>
        public void remove_GetPassword(_IQualenixHostAppEvents_GetPasswordEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < cnt)) {
                        while (true) {
                            _IQualenixHostAppEvents_SinkHelper rtEventSinkHelper = ((_IQualenixHostAppEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((rtEventSinkHelper.m_GetPasswordDelegate != null) 
                                        && rtEventSinkHelper.m_GetPasswordDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(rtEventSinkHelper.m_dwCookie);
                                if ((cnt > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                            if ((index >= cnt)) {
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Stores the container only; nothing is looked up or advised until the first add. The cast
        /// throws InvalidCastException if the object does not implement IConnectionPointContainer.
        /// </summary>
        public _IQualenixHostAppEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs Release for cleanup, then tells the garbage collector not to run a finalizer for
        /// this instance.
        /// </summary>
        public void Dispose() {
            this.Release();
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// COM-visible sink for the document event interface, built like the host-app sink: one
    /// delegate field per event method, a cookie, and methods that forward to their delegate or do
    /// nothing when it is null. The same two attributes keep it out of class-interface generation
    /// and hidden in type libraries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DAcadDocumentEvents_SinkHelper : _DAcadDocumentEvents {
        
        /// <summary>
        /// Delegate fields start null; whoever advises the helper sets the ones it should serve.
        /// </summary>
        public _DAcadDocumentEvents_BeginSaveEventHandler m_BeginSaveDelegate;
        
        public _DAcadDocumentEvents_EndSaveEventHandler m_EndSaveDelegate;
        
        public _DAcadDocumentEvents_BeginCommandEventHandler m_BeginCommandDelegate;
        
        public _DAcadDocumentEvents_EndCommandEventHandler m_EndCommandDelegate;
        
        public _DAcadDocumentEvents_BeginLispEventHandler m_BeginLispDelegate;
        
        public _DAcadDocumentEvents_EndLispEventHandler m_EndLispDelegate;
        
        public _DAcadDocumentEvents_LispCancelledEventHandler m_LispCancelledDelegate;
        
        public _DAcadDocumentEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        
        public _DAcadDocumentEvents_ActivateEventHandler m_ActivateDelegate;
        
        public _DAcadDocumentEvents_DeactivateEventHandler m_DeactivateDelegate;
        
        public _DAcadDocumentEvents_BeginRightClickEventHandler m_BeginRightClickDelegate;
        
        public _DAcadDocumentEvents_BeginShortcutMenuDefaultEventHandler m_BeginShortcutMenuDefaultDelegate;
        
        public _DAcadDocumentEvents_BeginShortcutMenuEditEventHandler m_BeginShortcutMenuEditDelegate;
        
        public _DAcadDocumentEvents_BeginShortcutMenuCommandEventHandler m_BeginShortcutMenuCommandDelegate;
        
        public _DAcadDocumentEvents_BeginShortcutMenuGripEventHandler m_BeginShortcutMenuGripDelegate;
        
        public _DAcadDocumentEvents_BeginShortcutMenuOsnapEventHandler m_BeginShortcutMenuOsnapDelegate;
        
        public _DAcadDocumentEvents_EndShortcutMenuEventHandler m_EndShortcutMenuDelegate;
        
        public _DAcadDocumentEvents_BeginDoubleClickEventHandler m_BeginDoubleClickDelegate;
        
        public _DAcadDocumentEvents_ObjectAddedEventHandler m_ObjectAddedDelegate;
        
        public _DAcadDocumentEvents_ObjectErasedEventHandler m_ObjectErasedDelegate;
        
        public _DAcadDocumentEvents_ObjectModifiedEventHandler m_ObjectModifiedDelegate;
        
        public _DAcadDocumentEvents_BeginPlotEventHandler m_BeginPlotDelegate;
        
        public _DAcadDocumentEvents_EndPlotEventHandler m_EndPlotDelegate;
        
        public _DAcadDocumentEvents_WindowMovedOrResizedEventHandler m_WindowMovedOrResizedDelegate;
        
        public _DAcadDocumentEvents_LayoutSwitchedEventHandler m_LayoutSwitchedDelegate;
        
        public _DAcadDocumentEvents_WindowChangedEventHandler m_WindowChangedDelegate;
        
        public _DAcadDocumentEvents_BeginCloseEventHandler m_BeginCloseDelegate;
        
        public _DAcadDocumentEvents_BeginDocCloseEventHandler m_BeginDocCloseDelegate;
        
        /// <summary>
        /// Cookie from Advise, kept so the same helper can later be passed to Unadvise.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// BeginSave and EndSave each forward the file name string unchanged to their own delegate.
        /// </summary>
        public void BeginSave(string FileName) {
            if ((this.m_BeginSaveDelegate != null)) {
                this.m_BeginSaveDelegate(FileName);
                return;
            }
        }
        
        public void EndSave(string FileName) {
            if ((this.m_EndSaveDelegate != null)) {
                this.m_EndSaveDelegate(FileName);
                return;
            }
        }
        
        /// <summary>
        /// BeginCommand and EndCommand each forward the command name unchanged to their own
        /// delegate.
        /// </summary>
        public void BeginCommand(string CommandName) {
            if ((this.m_BeginCommandDelegate != null)) {
                this.m_BeginCommandDelegate(CommandName);
                return;
            }
        }
        
        public void EndCommand(string CommandName) {
            if ((this.m_EndCommandDelegate != null)) {
                this.m_EndCommandDelegate(CommandName);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the first-line string. EndLisp and LispCancelled, below, carry no data.
        /// </summary>
        public void BeginLisp(string FirstLine) {
            if ((this.m_BeginLispDelegate != null)) {
                this.m_BeginLispDelegate(FirstLine);
                return;
            }
        }
        
        public void EndLisp() {
            if ((this.m_EndLispDelegate != null)) {
                this.m_EndLispDelegate();
                return;
            }
        }
        
        public void LispCancelled() {
            if ((this.m_LispCancelledDelegate != null)) {
                this.m_LispCancelledDelegate();
                return;
            }
        }
        
        /// <summary>
        /// SelectionChanged, Activate and Deactivate take no arguments and only forward the call
        /// when a handler is set.
        /// </summary>
        public void SelectionChanged() {
            if ((this.m_SelectionChangedDelegate != null)) {
                this.m_SelectionChangedDelegate();
                return;
            }
        }
        
        public void Activate() {
            if ((this.m_ActivateDelegate != null)) {
                this.m_ActivateDelegate();
                return;
            }
        }
        
        public void Deactivate() {
            if ((this.m_DeactivateDelegate != null)) {
                this.m_DeactivateDelegate();
                return;
            }
        }
        
        /// <summary>
        /// The point arrives as an object and is passed on without conversion, so the handler must
        /// unpack it.
        /// </summary>
        public void BeginRightClick(object RightClickPoint) {
            if ((this.m_BeginRightClickDelegate != null)) {
                this.m_BeginRightClickDelegate(RightClickPoint);
                return;
            }
        }
        
        /// <summary>
        /// The source's ref MenuObject is passed to the delegate as out, so a set handler must
        /// assign it and cannot read the incoming value. With no handler, the reference is left
        /// untouched.
        /// </summary>
        public void BeginShortcutMenuDefault(ref object MenuObject) {
            if ((this.m_BeginShortcutMenuDefaultDelegate != null)) {
                this.m_BeginShortcutMenuDefaultDelegate(out MenuObject);
                return;
            }
        }
        
        /// <summary>
        /// Both ref arguments become out arguments of the delegate, and the handler must assign
        /// each of them.
        /// </summary>
        public void BeginShortcutMenuEdit(ref object MenuObject, ref object ContextOptionList) {
            if ((this.m_BeginShortcutMenuEditDelegate != null)) {
                this.m_BeginShortcutMenuEditDelegate(out MenuObject, out ContextOptionList);
                return;
            }
        }
        
        /// <summary>
        /// Only MenuObject is out; CommandName is passed in by value.
        /// </summary>
        public void BeginShortcutMenuCommand(ref object MenuObject, string CommandName) {
            if ((this.m_BeginShortcutMenuCommandDelegate != null)) {
                this.m_BeginShortcutMenuCommandDelegate(out MenuObject, CommandName);
                return;
            }
        }
        
        public void BeginShortcutMenuGrip(ref object MenuObject) {
            if ((this.m_BeginShortcutMenuGripDelegate != null)) {
                this.m_BeginShortcutMenuGripDelegate(out MenuObject);
                return;
            }
        }
        
        public void BeginShortcutMenuOsnap(ref object MenuObject) {
            if ((this.m_BeginShortcutMenuOsnapDelegate != null)) {
                this.m_BeginShortcutMenuOsnapDelegate(out MenuObject);
                return;
            }
        }
        
        /// <summary>
        /// Same ref-to-out forwarding of MenuObject as the BeginShortcutMenu methods.
        /// </summary>
        public void EndShortcutMenu(ref object MenuObject) {
            if ((this.m_EndShortcutMenuDelegate != null)) {
                this.m_EndShortcutMenuDelegate(out MenuObject);
                return;
            }
        }
        
        public void BeginDoubleClick(object PickPoint) {
            if ((this.m_BeginDoubleClickDelegate != null)) {
                this.m_BeginDoubleClickDelegate(PickPoint);
                return;
            }
        }
        
        public void ObjectAdded(object ObjectAdded) {
            if ((this.m_ObjectAddedDelegate != null)) {
                this.m_ObjectAddedDelegate(ObjectAdded);
                return;
            }
        }
        
        /// <summary>
        /// ObjectAdded and ObjectModified pass an object, but this method passes an int identifier.
        /// </summary>
        public void ObjectErased(int ObjectId) {
            if ((this.m_ObjectErasedDelegate != null)) {
                this.m_ObjectErasedDelegate(ObjectId);
                return;
            }
        }
        
        public void ObjectModified(object ModifiedObject) {
            if ((this.m_ObjectModifiedDelegate != null)) {
                this.m_ObjectModifiedDelegate(ModifiedObject);
                return;
            }
        }
        
        public void BeginPlot(string PlotName) {
            if ((this.m_BeginPlotDelegate != null)) {
                this.m_BeginPlotDelegate(PlotName);
                return;
            }
        }
        
        public void EndPlot(string PlotName) {
            if ((this.m_EndPlotDelegate != null)) {
                this.m_EndPlotDelegate(PlotName);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the int handle and the bool flag unchanged, in source order.
        /// </summary>
        public void WindowMovedOrResized(int WindowHandle, bool bBlockGraphicWindow) {
            if ((this.m_WindowMovedOrResizedDelegate != null)) {
                this.m_WindowMovedOrResizedDelegate(WindowHandle, bBlockGraphicWindow);
                return;
            }
        }
        
        public void LayoutSwitched(string LayoutName) {
            if ((this.m_LayoutSwitchedDelegate != null)) {
                this.m_LayoutSwitchedDelegate(LayoutName);
                return;
            }
        }
        
        /// <summary>
        /// Passes the AcWindowState value through as is.
        /// </summary>
        public void WindowChanged(AcWindowState wState) {
            if ((this.m_WindowChangedDelegate != null)) {
                this.m_WindowChangedDelegate(wState);
                return;
            }
        }
        
        public void BeginClose() {
            if ((this.m_BeginCloseDelegate != null)) {
                this.m_BeginCloseDelegate();
                return;
            }
        }
        
        /// <summary>
        /// vbCancel stays ref, so the handler can read the incoming flag and set it, and the source
        /// sees the new value. With no handler, the flag keeps its incoming value.
        /// </summary>
        public void BeginDocClose(ref bool vbCancel) {
            if ((this.m_BeginDocCloseDelegate != null)) {
                this.m_BeginDocCloseDelegate(ref vbCancel);
                return;
            }
        }
        
        /// <summary>
        /// Internal constructor. It sets the cookie to 0 and all 28 delegates to null, the same
        /// values the fields would hold by default.
        /// </summary>
        internal _DAcadDocumentEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_BeginSaveDelegate = null;
            this.m_EndSaveDelegate = null;
            this.m_BeginCommandDelegate = null;
            this.m_EndCommandDelegate = null;
            this.m_BeginLispDelegate = null;
            this.m_EndLispDelegate = null;
            this.m_LispCancelledDelegate = null;
            this.m_SelectionChangedDelegate = null;
            this.m_ActivateDelegate = null;
            this.m_DeactivateDelegate = null;
            this.m_BeginRightClickDelegate = null;
            this.m_BeginShortcutMenuDefaultDelegate = null;
            this.m_BeginShortcutMenuEditDelegate = null;
            this.m_BeginShortcutMenuCommandDelegate = null;
            this.m_BeginShortcutMenuGripDelegate = null;
            this.m_BeginShortcutMenuOsnapDelegate = null;
            this.m_EndShortcutMenuDelegate = null;
            this.m_BeginDoubleClickDelegate = null;
            this.m_ObjectAddedDelegate = null;
            this.m_ObjectErasedDelegate = null;
            this.m_ObjectModifiedDelegate = null;
            this.m_BeginPlotDelegate = null;
            this.m_EndPlotDelegate = null;
            this.m_WindowMovedOrResizedDelegate = null;
            this.m_LayoutSwitchedDelegate = null;
            this.m_WindowChangedDelegate = null;
            this.m_BeginCloseDelegate = null;
            this.m_BeginDocCloseDelegate = null;
        }
    }
}
