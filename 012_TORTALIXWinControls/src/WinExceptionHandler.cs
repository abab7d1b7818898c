/*
 * Routes unhandled Windows Forms UI-thread exceptions to a modal viewer dialog. Turning Active on
 * subscribes the handler to Application.ThreadException, and turning it off unsubscribes it. The
 * handler logs the exception, then shows StoredException if one was set, otherwise the raised
 * exception. ShowException captures a screenshot, raises BeforeShowException, and pauses any busy
 * state while the dialog is open. The static Show flags are shared settings passed to every
 * dialog.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using TORTALIX.General;

#endregion

namespace TORTALIX.WinControls
{
    public static class WinExceptionHandler
    {
        private static bool _Active;
        private static bool _ShowDetails;
        private static bool _ShowCallStack;
        private static bool _ShowSystemInfo;
        private static bool _ShowScreenShot;
        private static bool _ShowEmailButton;
        /// <summary>
        /// Holds the real exception when one was delegated to the UI thread. The handler shows it
        /// once and then clears it.
        /// </summary>
        private static Exception _StoredException;

        public static bool Active
        {
            get { return _Active; }
            set
            {
                // Without this guard, setting true twice would subscribe twice, and each exception
                // would open two dialogs.
                if (_Active == value) return;
                _Active = value;
                if (_Active)
                    Application.ThreadException += ApplicationThreadException;
                else
                    Application.ThreadException -= ApplicationThreadException;
            }
        }

        public static void Start()
        {
            Active = true;
        }

        public static void Stop()
        {
            Active = false;
        }

        public static bool ShowDetails
        {
            get { return _ShowDetails; }
            set { _ShowDetails = value; }
        }

        public static bool ShowCallStack
        {
            get { return _ShowCallStack; }
            set { _ShowCallStack = value; }
        }

        public static bool ShowSystemInfo
        {
            get { return _ShowSystemInfo; }
            set { _ShowSystemInfo = value; }
        }

        public static bool ShowScreenShot
        {
            get { return _ShowScreenShot; }
            set { _ShowScreenShot = value; }
        }

        public static bool ShowEmailButton
        {
            get { return _ShowEmailButton; }
            set { _ShowEmailButton = value; }
        }

        public static Exception StoredException
        {
            get { return _StoredException; }
            set { _StoredException = value; }
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Logging.WriteException(e.Exception, null);
            // Bei delegierten Exceptions die eigentliche Exception (siehe ExecuteThreadSafe)
            if (StoredException != null)
            {
                ShowException(StoredException);
                // Cleared so that a later, unrelated exception is not replaced by this stale one.
                StoredException = null;
            }
            else
                ShowException(e.Exception);

        }

        /// <summary>
        /// Zeigt die Exception im ExceptionViewerForm an.
        /// Falls die Applikation im AppStatus Busy ist wird dafür gesorgt, dass die Exception Fehlermeldung sichtbar wird.
        /// </summary>
        public static void ShowException(Exception Ex)
        {
            // Exceptions that ExceptionHandler classifies as aborts produce no dialog and no
            // BeforeShowException event.
            if (ExceptionHandler.ExceptionIsAbort(Ex))
                return;
            try
            {
                TimeoutMonitor.HandleException(Ex);
            }
            catch (Exception e)
            {
                // If the timeout handling itself throws, that new exception replaces the original
                // one in the event and the dialog.
                Ex = e;
            }

            Image ScreenShot = null;
            try
            {
                // A failed capture is swallowed, so the event and the form may receive a null
                // screenshot.
                ScreenShot = DrawTools.CaptureScreen(true);
            }
            catch
            {
                ScreenShot = null;
            }

            OnBeforeShowException(new ShowExceptionEventArgs(Ex, ScreenShot));
            // The state is read before pausing, so the finally block resumes busy only if it was
            // busy on entry.
            var b = AppStatus.Busy;
            if (AppStatus.Busy)
                AppStatus.BusyPause();
            try
            {
                // ShowDialog blocks until the user closes the form. The form gets the local Ex and
                // ScreenShot, so changes made to the event args by handlers are not displayed.
                new ExceptionViewerForm(Ex, ShowDetails, ShowCallStack, ShowSystemInfo, ShowScreenShot, ScreenShot,
                    ShowEmailButton).ShowDialog();
            }
            finally
            {
                {
                    if (b)
                        AppStatus.BusyContinue();
                }
            }
            
        }

        public delegate void BeforeShowExceptionEventHandler(object Sender, ShowExceptionEventArgs e);

        public static event BeforeShowExceptionEventHandler BeforeShowException;

        /// <summary>
        /// The sender is always passed as null because the event is static.
        /// </summary>
        private static void OnBeforeShowException(ShowExceptionEventArgs e)
        {
            if (BeforeShowException != null)
                BeforeShowException(null, e);
        }
    }

    /// <summary>
    /// Carries the exception and optional screenshot to BeforeShowException subscribers.
    /// </summary>
    public class ShowExceptionEventArgs : EventArgs
    {
        private Exception _Ex;
        private Image _ScreenShot;

        public ShowExceptionEventArgs(Exception Ex, Image ScreenShot)
        {
            _Ex = Ex;
            _ScreenShot = ScreenShot;
        }

        public Exception Ex
        {
            get { return _Ex; }
            set { _Ex = value; }
        }

        public Image ScreenShot
        {
            get { return _ScreenShot; }
            set { _ScreenShot = value; }
        }

        public string Messages
        {
            // Computed on each read from the current Ex, so it follows any later change to Ex.
            get { return ExceptionHandler.ExceptionMessages(Ex); }
        }

        public string StackTrace
        {
            get { return ExceptionHandler.ExceptionStackTrace(Ex); }
        }

    }
}
