using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace TORTALIX.General
{
	/// <summary>
	/// Watches one thread per instance and stops it with Thread.Abort.
	/// </summary>
	public class TimeoutMonitor
	{
		public class MonitorData
		{
			public bool Abort;
			public Thread ThreadToMonitor;
			public DateTime StartedTime;
			public int MaxSecondsToRun;
			public string Description;
			public int PauseCnt;
			public DateTime PauseStarted;
		};

		private MonitorData _MonitorData = new MonitorData();

		private Thread _MonitorThread;
		public bool Running { get { return (_MonitorThread != null); } }

		// starts this TimeoutMonitor monitoring ThreadToMonitor
		// times out and raises an exception in the monitored thread if it runs longer than 'MaxSecondsToRun'
		// 'Description' message is used by Handle
		public void Start(Thread ThreadToMonitor, string Description, int MaxSecondsToRun)
		{
			if (MaxSecondsToRun < 1)
				throw new Exception("MaxSecondsToRun must be > 0");

			if (this.Running == true)
				throw new Exception("TimeoutMonitor is already runing");

			_MonitorData.Abort = false;
			_MonitorData.ThreadToMonitor = ThreadToMonitor;
			_MonitorData.StartedTime = DateTime.Now;
			_MonitorData.MaxSecondsToRun = MaxSecondsToRun;
			_MonitorData.Description = Description;
			_MonitorData.PauseCnt = 0;

			// On a failed start the field is reset, so Running is false and Start can be retried.
			_MonitorThread = new Thread(new ThreadStart(MonitorLoop));
			try
			{
				_MonitorThread.Name = "TimeoutMonitor monitor thread";
				_MonitorThread.IsBackground = true;
				_MonitorThread.Priority = ThreadPriority.AboveNormal;
				_MonitorThread.Start();
			}
			catch
			{
				_MonitorThread = null;
				throw;
			}
		}

		// this will raise (ie. throw) a ThreadAbortException in the current thread after MaxSecondsToRun.
		public void Start(string Description, int MaxSecondsToRun)
		{
			Start(Thread.CurrentThread, Description, MaxSecondsToRun);
		}

		public void Stop()
		{
			if (this.Running == false)
				throw new Exception("Stop() called when not runing");

			lock (_MonitorData)
			{
				// Every Pause needs a matching UnPause before Stop.
				if (_MonitorData.PauseCnt > 0)
					throw new Exception("Stop() called while paused");

				_MonitorData.Abort = true;
			}

			// Returns at once if the timeout already fired; Running stays true until Stop is
			// called.
			_MonitorThread.Join();
			_MonitorThread = null;
		}

		private void MonitorLoop()
		{
			while (true)
			{
				// Checks every 50 ms, so a timeout fires up to about 50 ms late.
				Thread.Sleep(50);

				lock (_MonitorData)
				{
					if (_MonitorData.PauseCnt > 0)
						continue;

					if (_MonitorData.Abort == true)
						return;

					// Example: with MaxSecondsToRun 30, the abort comes on the first check after
					// 30 seconds have elapsed.
					if ((DateTime.Now - _MonitorData.StartedTime) > new TimeSpan(0, 0, _MonitorData.MaxSecondsToRun))
					{
						// abort by exception and pass state...
						_MonitorData.ThreadToMonitor.Abort(new TimeoutMonitorState(_MonitorData.Description, _MonitorData.MaxSecondsToRun));
						return;
					}
				}
			}
		}

		// call this to suspend time checking, useful for long operations that need to execute
		// outside of this normal time constraing, or for allowing interactive time for the user.
		public void Pause()
		{
			if (this.Running == false)
				throw new Exception("Pause() called when not runing");

			lock (_MonitorData)
			{
				// Nested pauses are counted; only the first records the pause start.
				_MonitorData.PauseCnt++;
				if (_MonitorData.PauseCnt == 1)
					_MonitorData.PauseStarted = DateTime.Now;
			}
		}

		public void UnPause()
		{
			if (this.Running == false)
				throw new Exception("UnPause() called when not runing");

			lock (_MonitorData)
			{
				if (_MonitorData.PauseCnt < 1)
					throw new Exception("UnPause() called too many times");

				_MonitorData.PauseCnt--;

				// Shifts the start forward by the paused time: 5 s used, then a 20 s pause, leaves
				// 5 s counted.
				if (_MonitorData.PauseCnt == 0)
					_MonitorData.StartedTime = _MonitorData.StartedTime.Add(DateTime.Now - _MonitorData.PauseStarted);
			}
		}

		// returns false if not ours, otherwise throws with the timeout message....
		public static bool HandleException(Exception Ex)
		{
			// get the inner most exception...
			Exception InnerMostEx = Ex;

			// The abort may arrive wrapped by other exceptions, so the innermost one is checked.
			while (InnerMostEx.InnerException != null)
				InnerMostEx = InnerMostEx.InnerException;

			// if this wasn't a thread abort, it isn't us...
			if (InnerMostEx is ThreadAbortException == false)
				return false;

			// get the thread abort exception...
			var ThreadAbortEx = (ThreadAbortException)InnerMostEx;

			// Aborts raised without a state object come from elsewhere.
			if (ThreadAbortEx.ExceptionState == null)
				return false;

			// if the exception state isn't maxtimeexceeded, it isn't us...
			if (ThreadAbortEx.ExceptionState is TimeoutMonitorState == false)
				return false;

			// this is us.
			var MaxTimeState = (TimeoutMonitorState)ThreadAbortEx.ExceptionState;

			// Cancels the pending abort so the thread carries on; without it the abort is raised
			// again at the end of the catch block. It works only on the aborted thread itself.
			Thread.ResetAbort();
			// return the custom message to the caller...
			throw new Exception(MaxTimeState.Message, Ex);

		}
	}

	public class TimeoutMonitorState
	{
		private int _MaxSeconds;
		private string _Description;
		public TimeoutMonitorState(string Description, int MaxSeconds)
		{
			_Description = Description;
			_MaxSeconds = MaxSeconds;
		}

		public int MaxSeconds { get { return _MaxSeconds; } }

		public string Description { get { return _Description; } }

		/// <summary>
		/// Example: "Import took longer than the allowed number of seconds: 30".
		/// </summary>
		public string Message { get { return Description + " took longer than the allowed number of seconds: " + _MaxSeconds.ToString(); } }

	}

	internal class Shell32
	{
		internal static uint SEE_MASK_NOCLOSEPROCESS = 0x40;
		internal static uint SEE_MASK_INVOKEIDLIST = 12;
		internal static uint SEE_MASK_FLAG_NO_UI = 0x00000400;
		internal static int SW_SHOW = 5;

		/// <summary>
		/// CharSet.Auto matches ShellExecuteEx below, so the strings are marshalled as Unicode.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHELLEXECUTEINFO
		{
			/// <summary>
			/// Must be set to Marshal.SizeOf of this struct before calling ShellExecuteEx.
			/// </summary>
			public int cbSize;
			public uint fMask;
			public IntPtr hwnd;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpVerb;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpFile;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpParameters;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpDirectory;
			public int nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon;
			/// <summary>
			/// Filled only with SEE_MASK_NOCLOSEPROCESS; the caller must then close the handle.
			/// </summary>
			public IntPtr hProcess;
		}

		/// <summary>
		/// The returned icon handle must be freed with DestroyIcon.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "ExtractAssociatedIcon")]
		internal static extern IntPtr ExtractAssociatedIcon(IntPtr hInst, System.Text.StringBuilder lpIconPath, out ushort lpiIcon);

		[DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal extern static bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

		[DllImport("shell32.dll")]
		internal static extern bool IsUserAnAdmin();
	}
}
