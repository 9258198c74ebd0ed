/*
 * Runs background work on a separate thread and relays its status to Windows Forms controls. A
 * ThreadBase subclass does its work in Run, which RunOuter wraps; Run checks for stop requests
 * through Wait or CheckForStopEvent and reports status through FireStatusTick. A ThreadSinkBase
 * owns the worker Thread and subscribes to that status event. Its subclasses forward each tick to
 * one listener (ThreadSink) or to many (ThreadSinkEx) with Control.BeginInvoke, and raise Done
 * once a Stopped tick arrives. ThreadController keeps the live sinks, disposes and drops each one
 * on Done, and can terminate them all, while SharedData subclasses hold the state that worker and
 * UI threads share under read/write locks.
 */
namespace Brivelin.PrilaZo.Threading
{

    #region using directives
    using System;
    using System.Threading;
    using System.Diagnostics;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    #endregion

    #region SharedProgressData
    /// <summary>
    /// <c>SharedProgressData</c> public class
    /// </summary>
    public class SharedProgressData : SharedData
    {
        #region private vars
        /// <summary>
        /// Progress is stored as raw step counts. CurrentProgress and OverallProgress convert
        /// between these counts and percentages of the matching maximum.
        /// </summary>
        private int currentMaximum;
        private int currentProgress;
        private int overallMaximum;
        private int overallProgress;
        private String overallText;
        private String currentText;
        /// <summary>
        /// Cancellation flag. Terminate sets it, and the sinks' FireStatusTick checks it on each
        /// tick to drop listeners and stop the thread.
        /// </summary>
        private bool aborted;
        #endregion

        #region public get/set methods
        ///<summary>Get/set the total number of steps for current step.</summary>
        public int CurrentMaximum
        {
            get
            {
                return LockedCopy(ref currentMaximum);
            }
            set
            {
                LockedSet(ref currentMaximum, ref value);
            }
        }

        ///<summary>Get/set the total number of overall steps.</summary>
        public int OverallMaximum
        {
            get
            {
                return LockedCopy(ref overallMaximum);
            }
            set
            {
                LockedSet(ref overallMaximum, ref value);
            }
        }

        ///<summary>Get the percentage of the current step that is complete.
        ///Set fractional (0.0-100.0) percentage of the current step that is
        ///complete.</summary>
        public int CurrentProgress
        {
            get
            {
                ReadLock();

                // A non-positive maximum is replaced by 1 before dividing, so the percentage never
                // divides by zero. The replacement stays in the field after the read.
                if (currentMaximum <= 0)
                {
                    currentMaximum = 1;
                }

                // The result is truncated. With 1 step of 3 the ratio is 33.33, which is returned
                // as 33. With the maximum forced to 1, a raw count of 1 reads as 100.
                int pct = (int)(((float)currentProgress / (float)currentMaximum) * 100);

                ReadRelease();

                return pct;
            }
            set
            {
                WriteLock();

                float newVal = (float)value;

                // The setter takes a percentage, clamps it to 0..100 and stores the matching raw
                // count, so out-of-range input never raises an error.
                if (newVal > 100.0)
                {
                    newVal = 100.0F;
                }
                if (newVal < 0.0)
                {
                    newVal = 0.0F;
                }

                // Example: with maximum 200, a value of 25 stores (25 / 100) * 200 = 50 steps, and
                // the getter reports 50 / 200 * 100 = 25. The round trip can lose precision: with
                // maximum 7, a value of 33 stores 2, which reads back as 28. With maximum 0 the
                // stored count is 0.
                currentProgress = (int)((newVal / 100.0F) * currentMaximum);

                WriteRelease();
            }
        }

        ///<summary>Get the percentage of the overall steps that is complete.
        ///Set fractional (0.0-100.0) percentage of the overall steps that is
        ///complete.</summary>
        public int OverallProgress
        {
            get
            {
                // Same conversion and non-positive-maximum replacement as CurrentProgress, applied
                // to the overall counters.
                ReadLock(); if (overallMaximum <= 0) { overallMaximum = 1; } int pct = (int)(((float)overallProgress / (float)overallMaximum) * 100);

                ReadRelease();

                return pct;
            }
            set
            {
                WriteLock();

                float newVal;

                newVal = (float)value;
                if (newVal > 100.0F) { newVal = 100.0F; }
                if (newVal < 0.0F)    { newVal = 0.0F; }

                // Example: with an overall maximum of 4, a value of 50 stores 2 completed overall
                // steps.
                overallProgress = (int)((newVal / 100.0F) * overallMaximum);

                WriteRelease();
            }
        }

        ///<summary>Get/set the current step annotation text.</summary>
        public String CurrentText
        {
            get
            {
                return LockedCopy(ref currentText);
            }
            set
            {
                LockedSet(ref currentText, ref value);
            }
        }

        ///<summary>Get/set the overall steps annotation text.</summary>
        public String OverallText
        {
            get
            {
                return LockedCopy(ref overallText);
            }
            set
            {
                LockedSet(ref overallText, ref value);
            }
        }

        ///<summary>Get/set whether abort is requested.</summary>
        public bool Aborted
        {
            get
            {
                return LockedCopy(ref aborted);
            }
            set
            {
                LockedSet(ref aborted, ref value);
            }
        }
        #endregion

        #region method Step
        /// <summary>
        /// <c>Step</c> public method
        /// </summary>
        public void Step()
        {
            WriteLock();

            // Adds one raw step with no cap. If Step is called more times than CurrentMaximum, the
            // percentage getter reports more than 100.
            currentProgress ++;

            WriteRelease();
        }
        #endregion

        #region method StepOverall
        /// <summary>
        /// <c>StepOverall</c> public method
        /// </summary>
        public void StepOverall()
        {
            WriteLock();

            overallProgress ++;
            // Finishing an overall step resets the current step's count to 0, so the inner
            // progress restarts. CurrentMaximum is left unchanged.
            currentProgress = 0;

            WriteRelease();
        }
        #endregion

        #region method SetRawProgress
        /// <summary>
        /// <c>SetRawProgress</c> public method
        /// </summary>
        public void SetRawProgress(int currentProgress)
        {
            WriteLock();

            // Stores a raw step count, not a percentage, so it bypasses the clamp and conversion
            // in the CurrentProgress setter.
            this.currentProgress = currentProgress;

            WriteRelease();
        }
        #endregion

        #region method SetRawProgressOverall
        /// <summary>
        /// <c>SetRawProgressOverall</c> public method
        /// </summary>
        public void SetRawProgressOverall(int currentOverallProgress)
        {
            WriteLock();

            // Raw overall step count, with no percentage conversion or clamping.
            this.overallProgress = currentOverallProgress;

            WriteRelease();
        }
        #endregion
    }
    #endregion

    #region ThreadBaseData
    /// <summary>
    /// <c>ThreadBaseData</c> public class
    /// </summary>
    public class ThreadBaseData : SharedData
    {
        #region private vars
        /// <summary>
        /// Stays Unknown until RunOuter marks the thread Running.
        /// </summary>
        private StatusTickEventArgs lastStatusArgs =
            new StatusTickEventArgs(ThreadBaseState.Unknown);

        /// <summary>
        /// Stop handshake. The controlling thread sets signalStopRequest, and the worker observes
        /// it in Wait. When RunOuter ends, its finally block sets signalStopAcknowledge. Both
        /// events are manual-reset and nothing here resets them, so once set they stay set.
        /// </summary>
        private ManualResetEvent signalStopRequest = new ManualResetEvent(false);
        private ManualResetEvent signalStopAcknowledge = new ManualResetEvent(false);
        #endregion

        #region public get/set methods
        /// <summary>
        /// Returned without taking the read/write lock; WaitHandle methods may be called from any
        /// thread.
        /// </summary>
        public ManualResetEvent SignalStopRequest
        {
            get
            {
                return signalStopRequest;
            }
        }

        public ManualResetEvent SignalStopAcknowledge
        {
            get
            {
                return signalStopAcknowledge;
            }
        }

        public StatusTickEventArgs LastStatus
        {
            get
            {
                // Readers get the reference current at the time of the read. Every assignment in
                // this namespace stores a new args object rather than changing the fields of the
                // old one.
                ReadLock();
                StatusTickEventArgs result = lastStatusArgs;
                ReadRelease();
                return result;
            }
            set
            {
                WriteLock();
                lastStatusArgs = value;
                WriteRelease();
            }
        }
        #endregion
    }
    #endregion

    #region class StopRequestException
    /// <summary>
    /// <c>StopRequestException</c> public class
    /// </summary>
    public class StopRequestException : BaseException
    {
        /// <summary>
        /// Thrown by ThreadBase.Wait when a stop was requested. RunOuter catches it and records a
        /// Stopped status with StopExit.
        /// </summary>
        public StopRequestException() : base("Stop requested.") {}
    }
    #endregion

    #region ThreadBase
    /// <summary>
    /// <c>ThreadBase</c> public class
    /// </summary>
    public abstract class ThreadBase
    {
        #region private vars
        /// <summary>
        /// Per-worker shared state. Sinks reach it through BaseData to request a stop and to read
        /// the last status.
        /// </summary>
        private ThreadBaseData data = new ThreadBaseData();
        /// <summary>
        /// Backing delegate for eventStatusTick, changed only by the compare-and-swap accessors
        /// below.
        /// </summary>
        private StatusTickHandler eventStatusTickhandler;
        #endregion

        #region event StatusTick
        /// <summary>
        /// <c>StatusTick</c> public event
        /// </summary>
        public event StatusTickHandler eventStatusTick
        {
            add
            {
                // Lock-free subscribe: combine the handler with the current value and publish it
                // with CompareExchange. If another thread changed the field in between, the
                // exchange fails and returns the newer value, and the loop retries against it.
                StatusTickHandler handler = eventStatusTickhandler;
                StatusTickHandler compare_handler;
                do
                {
                    compare_handler = handler;
                    StatusTickHandler new_handler =
                        (StatusTickHandler)Delegate.Combine(compare_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref eventStatusTickhandler, new_handler, compare_handler);
                }
                while (handler != compare_handler);
            }
            remove
            {
                // Same compare-and-swap retry as add, using Delegate.Remove. Removing a handler
                // that is not subscribed leaves the list unchanged.
                StatusTickHandler handler = eventStatusTickhandler;
                StatusTickHandler compare_handler;
                do
                {
                    compare_handler = handler;
                    StatusTickHandler new_handler =
                        (StatusTickHandler)Delegate.Remove(compare_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref eventStatusTickhandler, new_handler, compare_handler);
                }
                while (handler != compare_handler);
            }
        } // event StatusTick()
        #endregion

        #region method Run
        /// <summary>
        /// <c>Run</c> public abstract method
        /// </summary>
        public abstract int Run();
        #endregion

        #region public get/set methods
        /// <summary>
        /// <c>BaseData</c> public property
        /// </summary>
        public ThreadBaseData BaseData
        {
            get
            {
                return data;
            }
        }
        #endregion

        #region method RunOuter
        /// <summary>
        /// <c>RunOuter</c> public virtual method
        /// </summary>
        public virtual void RunOuter()
        {
            // Entry point of the worker thread started by ThreadSinkBase.Start. Run returning, a
            // StopRequestException or a ThreadAbortException each leave LastStatus as Stopped. Any
            // other exception propagates with the status still Running, but the finally block
            // still signals the stop acknowledgement.
            try
            {
                data.LastStatus = new StatusTickEventArgs(ThreadBaseState.Running);
                int threadExitCode = Run();
                // These assignments only set LastStatus and raise no StatusTick. Sinks therefore
                // forward a Stopped tick and raise Done only when Run itself calls FireStatusTick
                // with Stopped.
                data.LastStatus =
                    new StatusTickEventArgs(ThreadBaseState.Stopped, threadExitCode);
            }
            catch (StopRequestException)
            {
                data.LastStatus =
                    new StatusTickEventArgs(ThreadBaseState.Stopped,
                    StatusTickEventArgs.StopExit);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ThreadAbortException comes from ThreadSinkBase.Abort calling Thread.Abort. The
                // runtime raises it again after this block, so the finally below still runs and
                // the thread then ends.
                data.LastStatus =
                    new StatusTickEventArgs(ThreadBaseState.Stopped,
                    StatusTickEventArgs.AbortExit);
            }
            finally
            {
                // Releases any Stop call that is waiting on this event, including when Run ends
                // with an uncaught exception.
                data.SignalStopAcknowledge.Set();
            }
        }
        #endregion

        #region method CheckForStopEvent
        /// <summary>
        /// <c>CheckForStopEvent</c> protected method
        /// </summary>
        protected void CheckForStopEvent() { Wait(0);   }
        #endregion

        #region method Wait
        /// <summary>
        /// <c>Wait</c> protected method
        /// </summary>
        protected void Wait(int timeToWait)
        {
            // Blocks up to timeToWait milliseconds and throws StopRequestException if a stop was
            // requested. Run must call this, or CheckForStopEvent for a zero-wait poll, regularly
            // for Stop to take effect. The request event is never reset, so every later call also
            // throws.
            if (data.SignalStopRequest.WaitOne(timeToWait, false))
            {
                throw new StopRequestException();
            }
        }
        #endregion

        #region method FireStatusTick
        /// <summary>
        /// <c>FireStatusTick</c> protected method
        /// </summary>
        protected void FireStatusTick(ThreadBaseState state)
        {
            StatusTickEventArgs args = new StatusTickEventArgs(state);

            FireStatusTick(args);
        }
        #endregion

        #region method FireStatusTick
        /// <summary>
        /// <c>FireStatusTick</c> protected method
        /// </summary>
        protected void FireStatusTick(ThreadBaseState state, int exitCode)
        {
            StatusTickEventArgs args = new StatusTickEventArgs(state, exitCode);

            FireStatusTick(args);
        }
        #endregion

        #region method FireStatusTick
        /// <summary>
        /// <c>FireStatusTick</c> protected method
        /// </summary>
        protected void FireStatusTick(StatusTickEventArgs args)
        {
            // Records the status before notifying, so LastStatus is current even when nothing is
            // subscribed.
            data.LastStatus = args;

            // Handlers run synchronously on the worker thread. Each sink's FireStatusTick then
            // hands the tick to the UI thread with BeginInvoke.
            if (eventStatusTickhandler != null)
            {
                eventStatusTickhandler(args);
            }
        }
        #endregion
    }
    #endregion

    #region ThreadController
    /// <summary>
    /// <c>ThreadController</c> public class
    /// </summary>
    public class ThreadController
    {
        #region private vars
        /// <summary>
        /// Live sinks. Every access locks the list, because Done handlers remove entries from other
        /// threads.
        /// </summary>
        private readonly IList<ThreadSinkBase> threadSinks = new List<ThreadSinkBase>();
        #endregion

        #region public properties
        /// <summary>
        /// <c>AnyRunningThreads</c> property public
        /// </summary>
        public bool AnyRunningThreads
        {
            get
            {
                // Returns true as soon as one sink's last status reports running. An empty list
                // gives false.
                bool result = false;

                lock (threadSinks)
                {
                    foreach(ThreadSinkBase threadSink in threadSinks)
                    {
                        if (threadSink.LastStatus.IsRunning())
                        {
                            result = true;
                            break;
                        }
                    }
                }

                return result;
            }
        }
        #endregion

        #region method AddThreadSink
        /// <summary>
        /// <c>AddThreadSink</c> public method
        /// </summary>
        public void AddThreadSink(ThreadSinkBase threadSink)
        {
            // Done triggers OnStopAckHandler, which disposes the sink and removes it from the
            // list, so the controller takes ownership of every sink passed here.
            threadSink.Done +=
                new ThreadSinkEventHandler(OnStopAckHandler);

            lock (threadSinks)
            {
                threadSinks.Add(threadSink);
            }
        }
        #endregion

        #region method TerminateAllThreads
        /// <summary>
        /// <c>TerminateAllThreads</c> public method
        /// </summary>
        public void TerminateAllThreads(int timeout)
        {
            List<ThreadSinkBase> snapshot;
            lock (threadSinks)
            {
                // Copies the list under the lock and terminates the sinks outside it. Done
                // handlers lock the list and remove entries while termination runs, and holding
                // the lock through Terminate's waits would block them.
                snapshot = new List<ThreadSinkBase>(threadSinks);
            }
            foreach(ThreadSinkBase threadSink in snapshot)
            {
                // Sinks are terminated one at a time. Each Terminate can take up to timeout for
                // Stop plus about the same again for Abort, so ten sinks with timeout 1000 can
                // take roughly 20 seconds.
                threadSink.Terminate(timeout);
            }
        }
        #endregion

        #region method OnStopAckHandler
        /// <summary>
        /// <c>OnStopAckHandler</c> private method
        /// </summary>
        private void OnStopAckHandler(object sender,
            ThreadSinkEventArgs args)
        {
            // Done is raised with the sink as sender; any other sender is ignored.
            ThreadSinkBase localSink = sender as ThreadSinkBase;

            if (localSink == null)
            {
                return;
            }

            // Unsubscribes first, then disposes the sink, which disposes its ThreadBase if that is
            // IDisposable, then drops it from the list. This runs on whatever thread raised Done,
            // normally the worker thread.
            localSink.Done -= new ThreadSinkEventHandler(OnStopAckHandler);
            localSink.Dispose();
            lock (threadSinks)
            {
                threadSinks.Remove(localSink);
            }
        }
        #endregion
    }
    #endregion

    #region ThreadSinkData
    /// <summary>
    /// <c>ThreadSinkData</c> public class
    /// </summary>
    public class ThreadSinkData : SharedData
    {
        #region public vars
        /// <summary>
        /// Public fields. ThreadSink reads and writes them only under this object's read/write
        /// lock.
        /// </summary>
        public Control        ownerForm;
        public StatusTickHandler ownerDelegate;
        #endregion
    }
    #endregion

    #region ThreadSinkBase
    /// <summary>
    /// <c>ThreadSinkBase</c> public abstract base class
    /// </summary>
    public abstract class ThreadSinkBase : IDisposable
    {
        #region private vars
        /// <summary>
        /// Worker whose status ticks this sink forwards. Dispose sets it to null.
        /// </summary>
        private ThreadBase     baseThread;
        private ThreadStart    thrStart;
        /// <summary>
        /// Created by Start. Abort does nothing until Start has run.
        /// </summary>
        private Thread         thrSink;
        private bool           disposed = false;
        /// <summary>
        /// Backing delegate for Done, changed only by the compare-and-swap accessors below.
        /// </summary>
        private ThreadSinkEventHandler onDoneEvent;
        #endregion

        #region protected vars
        /// <summary>
        /// Milliseconds passed to Terminate when FireStatusTick sees an abort request.
        /// </summary>
        protected int          abortTerminateTimeout = 1000;
        #endregion

        #region constructors
        /// <summary>
        /// <c>ThreadSinkBase</c> public constructor
        /// </summary>
        public ThreadSinkBase(ThreadBase baseThread)
        {
            this.baseThread = baseThread;

            // A null worker is accepted. No subscription is made in that case, and Stop then
            // returns false.
            if (this.baseThread != null)
            {
                // Every StatusTick from the worker is routed to the subclass's FireStatusTick, on
                // the worker thread.
                this.baseThread.eventStatusTick +=
                    new StatusTickHandler(FireStatusTick);
            }
        }
        #endregion

        #region method Dispose
        /// <summary>
        /// <c>Dispose</c> protected method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call releases the worker, and only if disposing is true. The disposed
            // flag is set on every call, so a first call with false skips the release for good.
            if (this.disposed == false)
            {
                if (disposing == true)
                {
                    // Disposes the worker only when it implements IDisposable. It does not
                    // unsubscribe from eventStatusTick.
                    IDisposable baseDispose = this.baseThread as IDisposable;
                    if (baseDispose != null) { baseDispose.Dispose(); }
                    this.baseThread = null;
                }
            }
            this.disposed = true;
        }
        #endregion

        #region method Dispose
        /// <summary>
        /// <c>Dispose</c> public method.
        /// </summary>
        public void Dispose() { Dispose(true); }
        #endregion

        #region event Done
        public event ThreadSinkEventHandler Done
        {
            add
            {
                // Same compare-and-swap retry loop as ThreadBase.eventStatusTick.
                ThreadSinkEventHandler handler = onDoneEvent;
                ThreadSinkEventHandler compare_handler;
                do
                {
                    compare_handler = handler;
                    ThreadSinkEventHandler new_handler =
                        (ThreadSinkEventHandler)Delegate.Combine(
                        compare_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref onDoneEvent, new_handler, compare_handler);
                }
                while (handler != compare_handler);
            }
            remove
            {
                ThreadSinkEventHandler handler = onDoneEvent;
                ThreadSinkEventHandler compare_handler;
                do
                {
                    compare_handler = handler;
                    ThreadSinkEventHandler new_handler =
                        (ThreadSinkEventHandler)Delegate.Remove(
                        compare_handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref onDoneEvent, new_handler, compare_handler);
                }
                while (handler != compare_handler);
            }
        } // event Done()
        #endregion

        #region public get/sets
        /// <summary>
        /// <c>FireStatusTick</c> public abstract method
        /// </summary>
        public abstract void FireStatusTick(StatusTickEventArgs args);

        /// <summary>
        /// <c>BaseThread</c> public get method
        /// </summary>
        public ThreadBase BaseThread
        {
            get
            {
                return baseThread;
            }
        }

        /// <summary>
        /// <c>LastStatus</c> public get method
        /// </summary>
        public StatusTickEventArgs LastStatus
        {
            get
            {
                // Reads through the worker's BaseData, so it needs a worker that Dispose has not
                // yet released.
                return baseThread.BaseData.LastStatus;
            }
        }

        /// <summary>
        /// <c>AbortTerminateTimeout</c> public get/set method
        /// </summary>
        public int AbortTerminateTimeout
        {
            get
            {
                return abortTerminateTimeout;
            }
            set
            {
                abortTerminateTimeout = value;
            }
        }
        #endregion

        #region method Start
        /// <summary>
        /// <c>Start</c> public method
        /// </summary>
        public void Start()
        {
            // Each call creates and starts a new thread running RunOuter. The thread is not marked
            // as background.
            thrStart = new ThreadStart(baseThread.RunOuter);
            thrSink  = new Thread(thrStart);

            // The worker takes the application's current culture for both formatting and UI
            // resources, so text it formats uses the same culture settings as the application.
            thrSink.CurrentCulture= Application.CurrentCulture;
            thrSink.CurrentUICulture = Application.CurrentCulture;

            thrSink.Start();
        }
        #endregion

        #region method Stop
        /// <summary>
        /// <c>Stop</c> public method
        /// </summary>
        public bool Stop(int timeout)
        {
            bool result = false;

            if (baseThread != null)
            {
                // Signals the request that the worker sees in Wait, then waits up to timeout
                // milliseconds for RunOuter to set the acknowledgement. Returns false when there
                // is no worker or the wait times out. The request stays set, so the worker still
                // stops at its next check.
                baseThread.BaseData.SignalStopRequest.Set();
                if (baseThread.BaseData.SignalStopAcknowledge.WaitOne(
                        timeout, false) == true)
                {
                    result = true;
                }
            }

            return result;
        }
        #endregion

        #region method Abort
        /// <summary>
        /// <c>Abort</c> public method
        /// </summary>
        public bool Abort(long timeout)
        {
            bool   result = false;

            if (thrSink != null)
            {
                // Raises a ThreadAbortException in the worker, which RunOuter turns into a Stopped
                // status with AbortExit.
                thrSink.Abort();

            long   curTicks;
                   DateTime dt = DateTime.Now;
            // endTicks holds the start time in milliseconds, computed from DateTime.Now ticks
            // (10,000 per millisecond).
            long   endTicks = dt.Ticks / TimeSpan.TicksPerMillisecond;

                do
                {
                    // Polls every 100 ms, checking at least once, until the status is Stopped or
                    // timeout milliseconds have passed. With timeout 1000 that is about ten
                    // checks.
                    System.Threading.Thread.Sleep(100);

                    result = (baseThread.BaseData.LastStatus.State ==
                                  ThreadBaseState.Stopped);

                        dt = DateTime.Now;
                    curTicks  = dt.Ticks / TimeSpan.TicksPerMillisecond;

                }
                while ((result == false) && ((curTicks - endTicks) < timeout));
            }

            // False if Start was never called or the worker did not reach Stopped in time.
            return result;
        }
        #endregion

        #region method Terminate
        /// <summary>
        /// <c>Terminate</c> public method
        /// </summary>
        public bool Terminate(int timeout)
        {
            IProgressDataProvider progressDataProvider = this.BaseThread as IProgressDataProvider;
            if (progressDataProvider != null)
            {
                // Sets the cancellation flag first, so the sinks' FireStatusTick and any work that
                // reads ProgressData.Aborted can see it.
                progressDataProvider.ProgressData.Aborted = true;
            }

            bool result = false;

            // Cooperative stop first, and Thread.Abort only if the worker does not acknowledge
            // within timeout. In the worst case this returns after about twice timeout.
            if (Stop(timeout))
            {
                result = true;
            }
            else if (Abort(timeout))
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region method FireDone
        /// <summary>
        /// <c>FireDone</c> protected method
        /// </summary>
        protected virtual void FireDone(ThreadSinkEventArgs args)
        {
            // Handlers run on the caller's thread. For the sinks here that is the worker thread
            // delivering the Stopped tick.
            if (onDoneEvent != null)
            {
                onDoneEvent(this, args);
            }
        }
        #endregion

        #region method DoEvent
        protected static void DoEvent(Control form, Delegate formDelegate,
            StatusTickEventArgs args)
        {
            try
            {
                // BeginInvoke queues the delegate on the control's UI thread and returns at once,
                // so the worker never waits for the handler. Failures, such as a control whose
                // window handle has not been created, are logged and swallowed, so one listener's
                // failure does not stop delivery to others.
                form.BeginInvoke(formDelegate, new Object[]{args});
            }
            catch (Exception e)
            {
                Logging.Log(null, "ThreadSinkBase.DoEvent", e.ToString(),
                    LoggingType.ExceptionCaught);
            }
        }
        #endregion

        #region method EchoThread
        /// <summary>
        /// Calls to this method are compiled only in DEBUG builds. It logs the current thread's
        /// name.
        /// </summary>
        [Conditional("DEBUG")]
        protected static void EchoThread()
        {
            Logging.Log(null, "ThreadSinkBase.EchoThread",
                "working [" +
                Thread.CurrentThread.Name +
                "]\n",
                LoggingType.Debug);
        }
        #endregion
    }
    #endregion

    #region ThreadSink
    /// <summary>
    /// <c>ThreadSink</c> public class
    /// </summary>
    public class ThreadSink : ThreadSinkBase, ISingleListenerSink
    {
        #region private vars
        /// <summary>
        /// Kept separate from the base class's flag, so this override's listener cleanup runs only
        /// once.
        /// </summary>
        private bool                        disposed;
        private readonly ThreadSinkData     data = new ThreadSinkData();
        #endregion

        #region constructors
        /// <summary>
        /// <c>ThreadSink</c> public constructor
        /// </summary>
        public ThreadSink(ThreadBase baseThread) :
            base(baseThread)
        {}
        #endregion

        #region method Dispose
        /// <summary>
        /// <c>Dispose</c> protected method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.disposed == false)
                {
                    if (disposing == true)
                    {
                        if (this.data != null)
                        {
                            // When disposing, a set listener is cleared first, which closes and
                            // disposes its form, and then the base class releases the worker. The
                            // finally makes the base cleanup run even if clearing throws.
                            if ((this.data.ownerForm != null) ||
                                (this.data.ownerDelegate != null))
                            {
                                ClearListener();
                            }
                        }
                    }
                }
                this.disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region method SetListener
        /// <summary>
        /// <c>SetListener</c> public method
        /// </summary>
        public void SetListener(Control ownerForm,
            StatusTickHandler ownerDelegate)
        {
            // Replaces any previous listener. Unlike ClearListener, this does not close or dispose
            // the previous form.
            data.WriteLock();

            data.ownerForm     = ownerForm;
            data.ownerDelegate = ownerDelegate;

            data.WriteRelease();
        }
        #endregion

        #region method ClearListener
        /// <summary>
        /// <c>ClearListener</c> public method
        /// </summary>
        public void ClearListener()
        {
            data.WriteLock();

            try
            {
                if (data.ownerForm != null)
                {
                    // The sink owns the listener control. A visible Form is closed, and the
                    // control is disposed unless it is already disposing or disposed.
                    Form localForm = data.ownerForm as Form;
                    if (localForm != null)
                    {
                        if (localForm.Visible == true)
                        {
                            localForm.Close();
                        }
                    }

                    if ((data.ownerForm.Disposing == false) &&
                        (data.ownerForm.IsDisposed == false))
                    {
                        data.ownerForm.Dispose();
                    }

                    data.ownerForm = null;
                }

                // The delegate is cleared even when no form was set. The finally releases the lock
                // if closing or disposing throws.
                data.ownerDelegate = null;
            }
            finally
            {
                data.WriteRelease();
            }
        }
        #endregion

        #region method FireStatusTick
        /// <summary>
        /// <c>FireStatusTick</c> public method
        /// </summary>
        public override void FireStatusTick(StatusTickEventArgs args)
        {
            bool aborted = false;

            try
            {
                IProgressDataProvider progressDataProvider = this.BaseThread as IProgressDataProvider;
                if (progressDataProvider != null)
                {
                    // When cancellation was requested, the listener and its form are dropped and
                    // the thread is stopped before forwarding, so this tick reaches no form.
                    aborted = progressDataProvider.ProgressData.Aborted;
                    if (aborted == true)
                    {
                        ClearListener();
                        Terminate(this.abortTerminateTimeout);
                    }
                }

                data.ReadLock();

                // Forwards only when both form and delegate are set; otherwise the tick is
                // dropped.
                if ((data.ownerForm!=null) && (data.ownerDelegate!=null))
                {
                    DoEvent(data.ownerForm, data.ownerDelegate, args);
                }

                data.ReadRelease();
                // Sleep(0) gives up the rest of the worker's time slice.
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            finally
            {
                // Placed in the finally so a Stopped tick raises Done even if forwarding failed.
                // The aborted value tells handlers whether cancellation was seen.
                if (args.State == ThreadBaseState.Stopped)
                {
                    FireDone(new ThreadSinkEventArgs(args, aborted));
                }
            }
        }
        #endregion
    }
    #endregion

    #region ThreadSinkExData
    /// <summary>
    /// <c>ThreadSinkExData</c> public class
    /// </summary>
    public class ThreadSinkExData : SharedData
    {
        #region public vars
        /// <summary>
        /// Holds boxed ThreadListener values. ThreadSinkEx reads and changes it only under this
        /// object's lock.
        /// </summary>
        public ArrayList listenerList;
        #endregion

        #region constructors
        public ThreadSinkExData()
        {
            listenerList = new ArrayList();
        }
        #endregion
    }
    #endregion

    #region ThreadSinkEx
    /// <summary>
    /// <c>ThreadSinkEx</c> public class
    /// </summary>
    public class ThreadSinkEx : ThreadSinkBase, IMultiListenerSink
    {
        #region private vars
        private readonly ThreadSinkExData   data = new ThreadSinkExData();
        #endregion

        #region constructors
        public ThreadSinkEx(ThreadBase baseThread) :
            base(baseThread)
        {}
        #endregion

        #region ThreadListener
        /// <summary>
        /// <c>ThreadListener</c> internal struct
        /// </summary>
        internal struct ThreadListener
        {
            #region public vars
            /// <summary>
            /// A listener is a control plus the handler invoked on that control's thread.
            /// </summary>
            public Control        form;
            public StatusTickHandler formDelegate;
            #endregion

            #region constructors
            /// <summary>
            /// <c>ThreadListener</c> public constructor
            /// </summary>
            public ThreadListener(Control form,
                StatusTickHandler formDelegate)
            {
                this.form  = form;
                this.formDelegate = formDelegate;
            }
            #endregion

            #region Overriden methods
            /// <summary>
            /// <c>Equals</c> public overriden method
            /// </summary>
            public override bool Equals(Object other)
            {
                bool result = false;

                // Two listeners are equal when they have the same form and, if both delegates are
                // set, the same delegate. If either delegate is null, the form alone decides, so
                // (F, null) matches every entry for form F.
                if (this.form.Equals(
                        ((ThreadListener) other).form)
                        == true)
                {
                    if ((this.formDelegate != null) &&
                        (((ThreadListener) other).formDelegate != null))
                    {
                        if ((Delegate) ((ThreadListener) other).formDelegate ==
                                (Delegate) this.formDelegate)
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }

                return result;
            }

            /// <summary>
            /// <c>GetHashCode</c> overriden method
            /// </summary>
            public override int GetHashCode()
            {
                // Combines the form's and delegate's hash codes. ArrayList.IndexOf uses Equals,
                // not this method.
                return this.form.GetHashCode() ^
                       this.formDelegate.GetHashCode();
            }
            #endregion
        } // struct ThreadListener
        #endregion

        #region method AddListener
        /// <summary>
        /// <c>AddListener</c> public method
        /// </summary>
        public void AddListener(Control ownerForm,
            StatusTickHandler ownerDelegate)
        {
            try
            {
                data.WriteLock();

                // Duplicates are allowed, and each copy receives every tick.
                data.listenerList.Add(
                    new ThreadListener(ownerForm, ownerDelegate));

                data.WriteRelease();
            }
            catch (Exception e)
            {
                Logging.Log(this, "AddListener", e.ToString(),
                    LoggingType.ExceptionCaught);
            }
        }
        #endregion

        #region method RemoveListener
        /// <summary>
        /// <c>RemoveListener</c> public method
        /// </summary>
        public void RemoveListener(Control ownerForm,
            StatusTickHandler ownerDelegate)
        {
            try
            {
                data.WriteLock();

                ThreadListener listenerCopy = new ThreadListener(
                    ownerForm, ownerDelegate);
                int          listenerCopyIdx;
                do
                {
                    // IndexOf uses ThreadListener.Equals, so the loop removes every match.
                    // Example: with [(F,a),(F,b),(G,a)], removing (F,null) deletes the first two
                    // entries, while removing (F,a) deletes only the first.
                    listenerCopyIdx = data.listenerList.IndexOf(listenerCopy);
                    if (listenerCopyIdx != -1)
                    {
                        data.listenerList.RemoveAt(listenerCopyIdx);
                    }                           
                }
                while (listenerCopyIdx != -1);

                data.WriteRelease();
            }
            catch (Exception e)
            {
                Logging.Log(this, "RemoveListener", e.ToString(),
                    LoggingType.ExceptionCaught);
            }
        }
        #endregion

        #region method FireStatusTick
        /// <summary>
        /// <c>FireStatusTick</c> public method
        /// </summary>
        public override void FireStatusTick(StatusTickEventArgs args)
        {
            bool aborted = false;

            try
            {
                IProgressDataProvider progressDataProvider = this.BaseThread as IProgressDataProvider;
                if (progressDataProvider != null)
                {
                    aborted = progressDataProvider.ProgressData.Aborted;
                    if (aborted == true)
                    {
                        // Unlike ThreadSink, this only empties the list; listener forms are
                        // neither closed nor disposed.
                        ClearListeners();
                        this.Terminate(this.abortTerminateTimeout);
                    }
                }

                data.ReadLock();

                // Every listener gets the tick through DoEvent while the read lock is held.
                // BeginInvoke returns without waiting, so the lock is not held while the handlers
                // run.
                IEnumerator myEnumerator = data.listenerList.GetEnumerator();
                while (myEnumerator.MoveNext() == true)
                {
                    ThreadListener listener = (ThreadListener) myEnumerator.Current;
                    DoEvent(listener.form, listener.formDelegate, args);
                }

                data.ReadRelease();
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            finally
            {
                // Placed in the finally so a Stopped tick raises Done even if forwarding to a
                // listener failed.
                if (args.State == ThreadBaseState.Stopped)
                {
                    FireDone(new ThreadSinkEventArgs(args, aborted));
                }
            }
        }
        #endregion

        #region ClearListeners
        /// <summary>
        /// <c>ClearListeners</c> private method
        /// </summary>
        private void ClearListeners()
        {
            try
            {
                data.WriteLock();

                // Only the list is cleared; the listener forms stay open.
                data.listenerList.Clear();

                data.WriteRelease();
            }
            catch (Exception e)
            {
                Logging.Log(this, "ClearListeners", e.ToString(),
                    LoggingType.ExceptionCaught);
            }
        }
        #endregion
    }
    #endregion
}
