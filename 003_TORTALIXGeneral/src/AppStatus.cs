namespace TORTALIX.General
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;


    /// <summary>
    /// Process-wide busy state: a nesting count, a stack of messages, pausing and cancel flags, all
    /// guarded by one lock.
    /// </summary>
    public static class AppStatus
    {
        private class StatusInfo
        {
            public int BusyCnt;
            public bool CanBeCancelled;
            public bool RequestCancel;
            public bool Cancelled;
            public bool BusyPaused;
            public bool ProcessingCallFromBackgroundThread;

            /// <summary>
            /// Holds one message per busy level on top of a base entry, so the last element is
            /// always the current message.
            /// </summary>
            public List<string> Messages = new List<string>();
            /// <summary>
            /// Earliest time the next throttled message broadcast may fire.
            /// </summary>
            public DateTime NextMessageChange = DateTime.Now;
        }

        private static StatusInfo _CurrentStatus = new StatusInfo();
        private static bool? _DevelopmentMachine = null;

        static AppStatus()
        {
            lock (_CurrentStatus)
            {
                // To make message safe array so there is always an element in it.
                _CurrentStatus.Messages.Add(string.Empty);
            }
        }

        /// <summary>
        /// Checks if this is expected the main UI thread of the program.
        /// </summary>
        public static bool IsMainThread
        {
            get
            {
                // True only on a thread that runs a Windows Forms message loop. Mono sets MessageLoop
                // only after the main form's Shown event, so the thread of the open forms counts too.
                return Application.MessageLoop || (Application.OpenForms.Count > 0 && !Application.OpenForms[0].InvokeRequired);
            }
        }


        public static bool Busy
        {
            get
            {
                lock (_CurrentStatus)
                {
                    // While paused the application reports not busy even though the nesting count
                    // is still above zero.
                    if (_CurrentStatus.BusyPaused)
                        return false;
                    else
                        return (_CurrentStatus.BusyCnt > 0);
                }
            }
        }

        public static bool ProcessingCallFromBackgroundThread
        {
            get
            {
                lock (_CurrentStatus)
                {
                    return _CurrentStatus.ProcessingCallFromBackgroundThread;
                }
            }
            set
            {
                lock (_CurrentStatus)
                {
                    _CurrentStatus.ProcessingCallFromBackgroundThread = value;
                }
            }
        }

        private static void DoEvents()
        {
            // Message pumping is skipped while a call from a background thread is being handled.
            if (ProcessingCallFromBackgroundThread)
                return;

            Application.DoEvents();
        }

        //
        // [BusyOn] and [BusyOff] can be nested.  
        // This way more than one process can set the program to "show busy" or 
        // to "show not busy".

        public static void BusyOn(string Message, bool CanBeCancelled)
        {
            bool FirstLevel;

            lock (_CurrentStatus)
            {
                if (_CurrentStatus.BusyPaused)
                {
                    throw new Exception("Cannot call another BusyOn when busy is paused");
                }

                // Each BusyOn pushes a message and must be matched by one BusyOff, which pops it.
                _CurrentStatus.BusyCnt++;
                FirstLevel = (_CurrentStatus.BusyCnt == 1);

                // Cancel settings belong to the innermost level only: a nested BusyOn resets any
                // pending cancel request and replaces the outer level's cancel ability.
                _CurrentStatus.CanBeCancelled = CanBeCancelled;
                _CurrentStatus.RequestCancel = false;
                _CurrentStatus.Cancelled = false;
                _CurrentStatus.Messages.Add(Message);
            }

            // The cursor change and the busy events fire only on the transition from not busy to
            // busy.
            if (FirstLevel)
            {
                BusyTurnedOn();
            }

            // Passing false forces the broadcast past the 500 ms throttle.
            OnMessageChange(false);
        }

        // This code fires when the busy has been turned on the first time.
        private static void BusyTurnedOn()
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;

            OnBeforeAppBusy();
            OnAppBusy();
        }

        public static void BusyOn(string Message)
        {
            BusyOn(Message, false);
        }

        public static void BusyOn()
        {
            BusyOn(string.Empty, false);
        }

        // [BusyOff] must be called on the busy exit. No matter how the  
        // that it was called [BusyOn] version called no message is used.

        public static void BusyOff()
        {
            // This also throws while paused, because Busy is false then.
            if (!Busy)
                throw new Exception("BusyOff() has been called more times than BusyOn()");

            bool FinalExit;

            lock (_CurrentStatus)
            {
                if (_CurrentStatus.BusyPaused)
                {
                    throw new Exception("Cannot call BusyOff when busy is paused");
                }

                _CurrentStatus.BusyCnt--;
                // Pops the message pushed by the matching BusyOn; the base entry stays in place.
                _CurrentStatus.Messages.RemoveAt(_CurrentStatus.Messages.Count - 1);
                FinalExit = _CurrentStatus.BusyCnt == 0;
            }

            OnMessageChange(false);

            // The ready events fire only when the last nesting level ends.
            if (FinalExit)
                BusyTurnedOff();

            // Pumps messages so the cursor and display update before control returns.
            DoEvents();
        }

        // This code fires when the busy has been turned on off the last time
        // and the program should be now in "not busy" mode.
        private static void BusyTurnedOff()
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;

            OnBeforeAppReady();
            OnAppReady();
        }


        /// <summary>
        /// Pauses the busy indocation. 
        /// There need to be BusyOn before.  
        /// Only optionally BusyOff can follow.
        /// When BusyPause is called [Busy] function will return always false,
        /// until BusyContinue will be run.
        /// This is used when the busy indication need to be paused because 
        /// data requester is shown to be entered by the user.
        /// </summary>
        public static void BusyPause()
        {
            lock (_CurrentStatus)
            {
                // Pausing needs at least one active BusyOn, and the count stays unchanged while
                // paused.
                if (_CurrentStatus.BusyCnt == 0)
                {
                    throw new Exception("Cannot use BusyPause() when not busy");
                }

                _CurrentStatus.BusyPaused = true;
            }

            // Restores the normal cursor and raises the ready events even though the nesting count
            // is still above zero.
            BusyTurnedOff();

            // While paused the broadcast message is empty.
            OnMessageChange(false);

        }

        /// <summary>
        /// Contiues the busy indocation. 
        /// and must be ended with BusyOff
        /// </summary>
        public static void BusyContinue()
        {
            lock (_CurrentStatus)
            {
                if (!_CurrentStatus.BusyPaused)
                {
                    throw new Exception("Cannot use BusyContinue() when not paused");
                }

                _CurrentStatus.BusyPaused = false;
            }

            // Raises the busy events again for the level that is still open.
            BusyTurnedOn();

            OnMessageChange(false);
        }

        public static bool BusyPaused
        {
            get
            {
                lock (_CurrentStatus)
                {
                    return _CurrentStatus.BusyPaused;
                }
            }
        }

        public static event EventHandler BeforeAppBusy;
        public static event EventHandler AppBusy;
        public static event EventHandler BeforeAppReady;
        public static event EventHandler AppReady;

        private static void OnBeforeAppBusy()
        {
            if (BeforeAppBusy != null)
                BeforeAppBusy(null, (new EventArgs()));
        }

        private static void OnAppBusy()
        {
            if (AppBusy != null)
                AppBusy(null, (new EventArgs()));
        }

        private static void OnBeforeAppReady()
        {
            if (BeforeAppReady != null)
                BeforeAppReady(null, (new EventArgs()));
        }

        private static void OnAppReady()
        {
            if (AppReady != null)
                AppReady(null, (new EventArgs()));
        }

        //
        // "Could be cancelled" indication
        // ===============================
        //
        //
        // "Cancel operation" support mechanism works as follows:
        // 
        // 1. Use BusyOn(TRUE) to turn the ability to cancel operation to busy state
        //    (Use BusyOn(FALSE) if cancel should not be possible)
        // 
        // 2. Call [LongOperation] with argumment "TRUE" to allow check of cancel. 
        //    This function should be regularly called to keep 
        //    user interface spin.
        //
        // 3. The "Cancel Requested" will be switched on when CancelOperation 
        //    is called and cleared when BusyOn is called again.
        //
        // 4. Check OperationCancelled, or use LongOperationEx which throws 
        //    CancelOperationException when the operation was cancelled.
        public static bool OperationCanBeCancelled
        {
            get
            {
                lock (_CurrentStatus)
                {
                    return _CurrentStatus.CanBeCancelled;
                }
            }
        }

        public static bool OperationCancelled
        {
            get
            {
                lock (_CurrentStatus)
                {
                    return _CurrentStatus.Cancelled;
                }
            }
        }

        /// <summary>
        /// Marks the start of a long operation. Function is called on each 
        /// statement. The function has two functions:
        /// 
        /// 1) to (optionally) check if cancel process was requested (e,g, 
        ///    CancelBtn was clicked. "MaybeCancel" parameter taken
        ///    into account.
        /// 
        /// 2) to update new ProgressMessage is given
        /// 
        /// 3) this does return only control back to UI (operating 
        ///    system) when some time has passed. This is to keep processing 
        ///    as quick as possible (When update is needed always when "LongOpe
        ///      Operation" is called to much resources go to "do Events"
        ///      method)
        /// 
        /// This method does not use AppIdle event which would be a little faster
        /// because  AppIdle event could trigged on all mouse moves that it used
        /// unless carefully disabled.
        /// 
        /// There is no need to create task for the call from this to Doevets/UI
        /// since the time passed is measured from calls to "LongOperation".
        /// </summary>
        /// <param name="AllowCancel">
        /// If the operation can be cancelled</param>
        /// <param name="ProgressMessage">
        /// String send to [AppProgressMessage]</param>
        /// <returns> Returns FALSE if the operation is cancelled</returns>
        public static bool LongOperation(bool AllowCancel, string ProgressMessage)
        {
            // Returns at once when not busy or when paused, so no message update or cancel check
            // happens then.
            if (!Busy)
                return true;

            if (!IsMainThread)
            {
                // This is highly needed. If the interface is updated 
                // from another thread the application can totally
                // hang since the main thread is doing something also
                // which it continously thinks to be mandatory and never 
                // releases the thread.
                return true;
            }

            // An empty progress message leaves the current message unchanged.
            if (ProgressMessage != string.Empty)
                Message = ProgressMessage;

            DoEvents();

            if (!AllowCancel)
                return true;

            lock (_CurrentStatus)
            {
                // The request is copied into Cancelled only when the caller allows cancelling, so
                // OperationCancelled stays false until such a check runs.
                _CurrentStatus.Cancelled = _CurrentStatus.RequestCancel;
                return !_CurrentStatus.Cancelled;
            }

        }

        /// <summary>
        /// AllowCancel, ProgressString not used
        /// </summary>
        public static bool LongOperation(bool AllowCancel)
        {
            return LongOperation(AllowCancel, string.Empty);
        }

        /// <summary>
        /// Only ProgressMessage is used
        /// </summary>
        public static void LongOperation(string ProgressMessage)
        {
            LongOperation(false, ProgressMessage);
        }

        /// <summary>
        /// Neither of Parameters are used
        /// </summary>
        public static void LongOperation()
        {
            LongOperation(false, string.Empty);
        }

        /// <summary>
        /// Always allows cancel, so it throws CancelOperationException once CancelOperation has
        /// been called during the current busy level.
        /// </summary>
        public static void LongOperationEx(string ProgressMessage)
        {
            if (!LongOperation(true, ProgressMessage))
            {
                throw new CancelOperationException();
            }
        }

        public static void LongOperationEx()
        {
            if (!LongOperation(true, string.Empty))
            {
                throw new CancelOperationException();
            }

        }

        /// <summary>
        /// Can be called from CancelButton to exit the long processing.
        /// </summary>
        public static void CancelOperation()
        {
            // Only sets the request; the operation stops at its next LongOperation call that
            // allows cancel. The request is cleared by the next BusyOn.
            lock (_CurrentStatus)
            {
                _CurrentStatus.RequestCancel = true;
            }
        }

        public static string Message
        {
            get
            {
                lock (_CurrentStatus)
                {
                    // The base entry keeps the list from ever being empty, so this index is always
                    // valid.
                    return _CurrentStatus.Messages[_CurrentStatus.Messages.Count - 1].ToString();
                }
            }

            set
            {
                SetMessage(value);
            }
        }



        /// <param name="NewMessage">New message for APP busy or "ready" indicator</param>
        /// <param name="DisplayEfficient">When called again reading value (from active display or otherwise) this don't need to be the same as setted </param>
        public static void SetMessage(string NewMessage, bool DisplayEfficient = true)
        {
            lock (_CurrentStatus)
            {
                // An unchanged message raises no event.
                if (_CurrentStatus.Messages[_CurrentStatus.Messages.Count - 1] == NewMessage)
                    return;

                _CurrentStatus.Messages[_CurrentStatus.Messages.Count - 1] = NewMessage;
            }

            OnMessageChange(DisplayEfficient);
        }


        public delegate void MessageChangeEventHandler(object Sender, MessageChangeEventArgs e);
        public static event MessageChangeEventHandler MessageChange;

        /// <param name="MostEfficient">
        /// If called from LongOperation or SetMessage this is true.
        /// When exiting BusyOn or BusyOff this is false.
        /// At those locations events will fire always.
        /// </param>
        private static void OnMessageChange(bool MostEfficient)
        {
            string NewBroadCastedMessage;

            lock (_CurrentStatus)
            {
                if (_CurrentStatus.BusyPaused)
                    NewBroadCastedMessage = string.Empty;
                else
                {
                    // Efficient calls are dropped while the 500 ms window is open, so later calls
                    // may never broadcast intermediate text. The stored message is still updated.
                    if (MostEfficient && DateTime.Now < _CurrentStatus.NextMessageChange)
                        return;

                    _CurrentStatus.NextMessageChange = DateTime.Now + (new TimeSpan(0, 0, 0, 0, 500)) ;
                    NewBroadCastedMessage = _CurrentStatus.Messages[_CurrentStatus.Messages.Count - 1].ToString();
                }
            }
            // The event is raised outside the lock so that handlers can read AppStatus without
            // deadlocking.
            if (MessageChange != null)
            {
                MessageChange(null, new MessageChangeEventArgs(NewBroadCastedMessage));
            }

            DoEvents();
        }

        public static bool DevelopmentMachine
        {
            get
            {
                // Cached on first read; there is no lock, so racing threads may both check the
                // directory, but they get the same answer.
                if (_DevelopmentMachine == null)
                    _DevelopmentMachine = FileTools.DirectoryExists(@"C:\Develop\CSharp\Standard\Lib\TORTALIX.General");

                return _DevelopmentMachine.Value;
            }
        }
    }

    public class MessageChangeEventArgs : EventArgs
    {
        private string _Message;

        public MessageChangeEventArgs(string Message)
        {

            _Message = Message;
        }

        public string Message
        {
            get
            {
                return _Message;
            }
        }
    }

    public class CancelOperationException : Exception
    {
        public CancelOperationException() : base("Operation cancelled")
        {

        }
    }
}
