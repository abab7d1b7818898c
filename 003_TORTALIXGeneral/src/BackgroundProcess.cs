/*
 * Runs the DoWork handlers on a dedicated worker thread and sends status reports and completion
 * back to the thread that owns a given control, through that control's BeginInvoke. Run returns at
 * once, and results arrive through the Finished event. RunAndWait blocks the main thread, polling
 * until the run ends, then returns the result and rethrows any captured exception. Fields shared
 * between the threads are guarded by _DataLock, and the status queue has its own lock. Running
 * turns false only when ProcessFinished executes on the control's thread, so that call marks the
 * end of every run.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

namespace TORTALIX.General
{
    public class BackgroundProcess
    {
        private bool _Running = false;
        private bool _CancelProcess = false;
        private Thread _BackgroundThread;
        private object _Input = null;
        private string _ThreadName = @"Background process";
        private ThreadPriority _ThreadPriority = ThreadPriority.BelowNormal;
        private bool _ThrowException = true;
        /// <summary>
        /// Exception from a DoWork handler, captured on the worker thread and passed to Finished;
        /// RunAndWait also rethrows it.
        /// </summary>
        private Exception _BackgroundException = null;
        /// <summary>
        /// Guards the fields shared between the worker thread and the main thread.
        /// </summary>
        private object _DataLock = new object();
        /// <summary>
        /// True only during RunAndWait. It tells ProcessFinished to leave _Result and
        /// _BackgroundException in place so RunAndWait can collect them.
        /// </summary>
        private bool _Waiting = false;
        /// <summary>
        /// Control whose BeginInvoke carries status reports and completion to the thread that owns
        /// it.
        /// </summary>
        private Control _MainThreadControl;
        private object _Result = null;
        /// <summary>
        /// For each TimeSavingName, the earliest time at which the next status report under that
        /// name is passed on.
        /// </summary>
        private Dictionary<string, DateTime> _NextStatusChange = new Dictionary<string, DateTime>();
        /// <summary>
        /// Status items waiting for the main thread, one for each BeginInvoke queued by
        /// ReportStatusChange.
        /// </summary>
        private Queue<object> _StatusDataQueue = new Queue<object>();

        public string ThreadName { get { return _ThreadName; } set { _ThreadName = value; } }

        public ThreadPriority ThreadPriority { get { return _ThreadPriority; } set { _ThreadPriority = value; } }

        public bool Running
        {
            get
            {
                lock (_DataLock)
                    return _Running;
            }
        }

        public bool CancelProcess
        {
            get
            {   
                lock (_DataLock)
                    return _CancelProcess; 
            }
            set 
            {   
                lock (_DataLock)
                    _CancelProcess = value;
            }
        }

        /// <summary>
        /// Only sets the flag; nothing here stops the thread, so DoWork code has to poll
        /// CancelProcess and return on its own.
        /// </summary>
        public void Cancel()
        {
            CancelProcess = true;
        }

        public void CancelAndWait()
        {
            CancelProcess = true;
            WaitForFinish();
        }

        public void WaitForFinish()
        {
            // Returns once ProcessFinished has cleared Running, which happens before Finished is
            // raised.
            while (Running)
                // Sleep(0) doesn't seem to work here, we need a delay of some kind.
                // It needs to be constantly checking AppStatus.LongOperation so that
                // if a long process is cancelled, the long process is stopped.
                AppStatus.LongOperation();
        }

        public bool ThrowException
        {
            get { return _ThrowException; }
            set { _ThrowException = value; }
        }

        private void SetupThread(Control MainThreadControl, Object Input)
        {
            if (MainThreadControl == null)
                throw new Exception("You must pass a control from the main thread");

            // Checked before any field is reset, so calling Run again during an active run throws
            // without disturbing that run.
            if (Running)
                throw new Exception("Process is already running");

            _BackgroundThread = new Thread(new ThreadStart(BackgroundProcessMain));
            _BackgroundThread.Name = ThreadName;
            // A background thread does not keep the process alive on exit.
            _BackgroundThread.IsBackground = true;
            _BackgroundThread.Priority = ThreadPriority;

            _MainThreadControl = MainThreadControl;

            // The state is reset for a new run. The thread is created here but not started; the
            // callers set _Running and then start it.
            _CancelProcess = false;
            _BackgroundException = null;
            _Input = Input;
            _Waiting = false;
            _Result = null;
            _NextStatusChange.Clear();
        }

        public void Run(Control MainThreadControl, object Input)
        {
            SetupThread(MainThreadControl, Input);

            // Running is set before Start, so a caller checking Running right after Run sees true
            // even if the thread has not begun yet.
            _Running = true;
            _BackgroundThread.Start();
        }

        public void Run(Control MainThreadControl)
        {
            Run(MainThreadControl, null);
        }

        public object RunAndWait(Control FocusControl, object Input, int MillisecondsSleepTime)
        {
            if (!AppStatus.Busy)
                throw new Exception("You can only use RunAndWait when AppStatus.Busy is true");

            if (!AppStatus.IsMainThread)
                throw new Exception("You can only use RunAndWait on the main thread");

            // FocusControl also serves as the control that receives the status and finish calls.
            SetupThread(FocusControl, Input);

            _Waiting = true;
            _Running = true;
            _BackgroundThread.Start();

            // Keep form active.
            FocusControl.Focus();

            // Running becomes false only inside ProcessFinished, which BeginInvoke queues to this
            // same thread. This loop therefore relies on that queued call being dispatched while
            // it polls.
            while (Running)
            {
                System.Threading.Thread.Sleep(MillisecondsSleepTime);
                // Stop if the user presses cacnel.
                AppStatus.LongOperation();
            }
            // This allows you to cancel AppStatus.Busy right at the end, if the
            // user is still trying to hit Cancel when the background thread has finished
            AppStatus.LongOperation();

            // ProcessFinished kept the result and error because _Waiting is true; they are taken
            // and cleared here.
            object r = _Result;
            _Result = null;

            Exception e = _BackgroundException;
            _BackgroundException = null;
            // With ThrowException false, the error is dropped here and whatever Result the handler
            // set before failing is returned. The Finished event has already received the error.
            if (e != null && this.ThrowException)
                throw new Exception("Exception thrown in background", e);
            return r;
        }

        public object RunAndWait(Control FocusControl, object Input)
        {
            return RunAndWait(FocusControl, Input, 250);
        }

        delegate object FinishedMethod();

        /// <summary>
        /// Runs on the control's thread. Values are copied under the lock, and Finished is raised
        /// outside it, after Running is already false.
        /// </summary>
        object ProcessFinished()
        {
            Exception e;
            object i;
            object r;
            lock (_DataLock)
            {
                _Running = false;
                _BackgroundThread = null;
                e = _BackgroundException;
                i = _Input;
                r = _Result;
                _Input = null;
                if (!_Waiting)
                {
                    _BackgroundException = null;
                    _Result = null;
                }
            }
            OnFinished(new BackgroundProcessFinishedEventArgs(i, r, e));
            return r;
        }

        void BackgroundProcessMain()
        {
            object input;
            lock (_DataLock)
                input = _Input;

            // The same args object goes to the handlers, which store their output in its Result.
            BackgroundProcessDoWorkEventArgs e = new BackgroundProcessDoWorkEventArgs(input);
            try
            {
                OnDoWork(e);
            }
            catch (Exception x)
            {
                lock (_DataLock)
                    _BackgroundException = x;
            }
            // Result is read even after an exception, so Finished receives whatever the handler
            // set before it failed.
            lock (_DataLock)
                _Result = e.Result;

            // BeginInvoke queues the call without waiting, so the worker thread ends without
            // blocking on the main thread.
            _MainThreadControl.BeginInvoke(new FinishedMethod(this.ProcessFinished));
        }

        // StatusData should be immutable or copied
        public void ReportStatusChange(object StatusData, string TimeSavingName)
        {
            // Reports that share a TimeSavingName are thinned to one per 500 ms. The first report
            // for a name always passes. Calls at 0, 200 and 600 ms pass, drop and pass, and the
            // next window then opens at 1100 ms.
            if (TimeSavingName != null)
            {
                DateTime NextTime;
                if (_NextStatusChange.TryGetValue(TimeSavingName, out NextTime))
                {
                    if (DateTime.Now < NextTime)
                        return;   // Too soon, don't update
                    // ... otherwise update
                    _NextStatusChange[TimeSavingName] = DateTime.Now + new TimeSpan(0, 0, 0, 0, 500);
                }
                else
                    // If it doesn't exist, create it.
                    _NextStatusChange.Add(TimeSavingName, DateTime.Now + new TimeSpan(0, 0, 0, 0, 500));
            }
            // Each report is queued before its BeginInvoke, so every callback on the main thread
            // finds one item to dequeue.
            lock (_StatusDataQueue)
                _StatusDataQueue.Enqueue(StatusData);
            _MainThreadControl.BeginInvoke(new ReportStatusMethod(this.ReportStatusChangeMainThread));
        }

        public void ReportStatusChange(object StatusData)
        {
            ReportStatusChange(StatusData, null);
        }

        private delegate void ReportStatusMethod();

        private void ReportStatusChangeMainThread()
        {
            object statusdata;
            lock (_StatusDataQueue)
                statusdata = _StatusDataQueue.Dequeue();

            BackgroundProcessStatusChangeEventArgs e = new BackgroundProcessStatusChangeEventArgs(statusdata);
            OnStatusChange(e);
            // A StatusChange handler requests a cancel by setting CanceProcess on the args.
            if (e.CanceProcess)
                CancelProcess = true;
        }

        public delegate void DoWorkEventHandler(Object Sender, BackgroundProcessDoWorkEventArgs e);
        public event DoWorkEventHandler DoWork;
        /// <summary>
        /// Called on the worker thread; exceptions escaping the handlers are caught in
        /// BackgroundProcessMain.
        /// </summary>
        protected virtual void OnDoWork(BackgroundProcessDoWorkEventArgs e)
        {
            if (DoWork != null)
                DoWork(this, e);
        }

        public delegate void StatusChangeEventHandler(Object Sender, BackgroundProcessStatusChangeEventArgs e);
        public event StatusChangeEventHandler StatusChange;
        /// <summary>
        /// Called on the thread that owns the main control.
        /// </summary>
        protected virtual void OnStatusChange(BackgroundProcessStatusChangeEventArgs e)
        {
            if (StatusChange != null)
                StatusChange(this, e);
        }

        public delegate void FinishedEventHandler(Object Sender, BackgroundProcessFinishedEventArgs e);
        public event FinishedEventHandler Finished;
        /// <summary>
        /// Called on the thread that owns the main control, after Running has become false.
        /// </summary>
        protected virtual void OnFinished(BackgroundProcessFinishedEventArgs e)
        {
            if (Finished != null)
                Finished(this, e);
        }
    }

    /// <summary>
    /// Carries Input to the DoWork handlers and Result back from them.
    /// </summary>
    public class BackgroundProcessDoWorkEventArgs : EventArgs
    {
        private object _Input;
        private object _Result;

        public BackgroundProcessDoWorkEventArgs(object Input)
        {
            _Input = Input;
        }

        public object Input
        {
            get { return _Input; }
            set { _Input = value; }
        }

        public object Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
    }

    public class BackgroundProcessStatusChangeEventArgs : EventArgs
    {
        private object _StatusData;
        private bool _CanceProcess = false;

        public BackgroundProcessStatusChangeEventArgs(object StatusData)
        {
            _StatusData = StatusData;
        }

        public object StatusData
        {
            get { return _StatusData; }
            set { _StatusData = value; }
        }

        public bool CanceProcess
        {
            get { return _CanceProcess; }
            set { _CanceProcess = value; }
        }
    }

    /// <summary>
    /// Passed to Finished; Error is the exception thrown by DoWork, or null.
    /// </summary>
    public class BackgroundProcessFinishedEventArgs : EventArgs
    {
        private object _Input;
        private object _Result;
        private Exception _Error;

        public BackgroundProcessFinishedEventArgs(object Input, object Result, Exception Error)
        {
            _Input = Input;
            _Result = Result;
            _Error = Error;
        }

        public object Input
        {
            get { return _Input; }
            set { _Input = value; }
        }

        public object Result
        {
            get { return _Result; }
        }

        public Exception Error
        {
            get { return _Error; }
        }
    }
}
