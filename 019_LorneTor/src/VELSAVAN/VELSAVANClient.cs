/*
 * Launches VELSAVAN.exe as a hidden child process and sends it pipe commands: Start runs the
 * program, waits, and sends "start" with the volume name; GetFileName sends "getpath" and returns
 * the reply; Finish sends "end". The Running flag gates the calls, since Start refuses when it is
 * set and GetFileName refuses when it is not, and Dispose ends the session through Finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TORTALIX.General;

namespace VELSAVAN
{
	/// <summary>
	/// Drives VELSAVAN.exe from the application folder over a pipe named "VELSAVAN" plus UniqueId.
	/// The new GUID per instance keeps concurrent clients on separate pipes.
	/// </summary>
	public class VELSAVANClient : IDisposable
	{
		private bool _Disposed;
		private string _VELSAVANProgramFileName;
		private string _VolumeName;
		private bool _Running;
		/// <summary>
		/// Every command rebuilds the pipe name from this value, so changing it after Start sends
		/// later commands to a different pipe.
		/// </summary>
		private string _UniqueId = Guid.NewGuid().ToString(); 

		public VELSAVANClient(string VolumeName)
		{
			_VELSAVANProgramFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "VELSAVAN.exe");
			_VolumeName = VolumeName;
		}

		/// <summary>
		/// Passes false, so a finalized instance sends no "end" command; only an explicit Dispose
		/// does.
		/// </summary>
		~VELSAVANClient()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool Disposing)
		{
			if (_Disposed)
				return;

			if (Disposing)
				Finish();

			_Disposed = true;
		}

		public string UniqueId
		{
			get { return _UniqueId; }
			set { _UniqueId = value; }
		}

		public string VELSAVANProgramFileName
		{
			get { return _VELSAVANProgramFileName; }
			set { _VELSAVANProgramFileName = value; }
		}

		public string VolumeName
		{
			get { return _VolumeName; }
		}

		public void Start()
		{
			if (Running)
				throw new Exception("VELSAVAN is already running");

			// UniqueId is passed as the program's command line, and RunProgram returns -1 at once
			// because it does not wait for exit.
			RunProgram(VELSAVANProgramFileName, UniqueId, false);

			// Wait for named pipe server to get setup before trying to talk to it
			Thread.Sleep(2000);

			NamedPipeCmdClient Client = new NamedPipeCmdClient("VELSAVAN" + UniqueId);
			Client.Command = "start";
			Client.AddParameter("volumename", VolumeName);
			Client.ReturnRequired = true;
			
			if (!Client.SendCommand())
				throw new Exception("VELSAVAN starting: failed to send start command");

			if (!Client.Success)
				throw new Exception("VELSAVAN starting: " + Client.ReturnMessage);

			// Set only after a successful reply, so a failed start leaves Running false and Start
			// can be called again.
			_Running = true;
		}

		public static int RunProgram(string FileName, string CommandLine, bool WaitUntilExit, out string StdOut, out string StdError)
		{
			int Result = -1;

			StdOut = null;
			StdError = null;

			try
			{
				Process ExtnProc = new Process();
				ExtnProc.StartInfo.FileName = FileName;
				ExtnProc.StartInfo.Arguments = CommandLine;
				ExtnProc.StartInfo.CreateNoWindow = true;
				ExtnProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				ExtnProc.StartInfo.UseShellExecute = false;
				ExtnProc.StartInfo.RedirectStandardError = true;
				ExtnProc.StartInfo.RedirectStandardOutput = true;
				ExtnProc.Start();

				if (WaitUntilExit)
				{
					// Stderr is read asynchronously while stdout is read to the end, so neither
					// redirected pipe can fill up and block the child while the other is drained.
					var StdErrorTask = ExtnProc.StandardError.ReadToEndAsync();
					StdOut = ExtnProc.StandardOutput.ReadToEnd();
					StdError = StdErrorTask.Result;
					ExtnProc.WaitForExit();
					Result = ExtnProc.ExitCode;
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to run the program \"" + FileName + " " + CommandLine + "\"", ex);
			}

			return Result;
		}

		public static int RunProgram(string FileName, string CommandLine, bool WaitUntilExit)
		{
			string StdOut, StdError;
			return RunProgram(FileName, CommandLine, WaitUntilExit, out StdOut, out StdError);
		}

		/// <summary>
		/// The send result is ignored and Running is cleared either way; WaitForEnd only decides
		/// whether a reply is awaited.
		/// </summary>
		public void Finish(bool WaitForEnd = true)
		{
			new NamedPipeCmdClient("VELSAVAN" + UniqueId) { Command = "end", ReturnRequired = WaitForEnd }.SendCommand();
			_Running = false;
		}

		public bool Running
		{
			get
			{
				return _Running;
			}
		}

		public string GetFileName(string FileName)
		{
			if (!Running)
				throw new Exception("VELSAVAN is not running, you must call Start()");

			NamedPipeCmdClient Client = new NamedPipeCmdClient("VELSAVAN" + UniqueId);
			Client.Command = "getpath";
			Client.AddParameter("filename", FileName);
			Client.ReturnRequired = true;

			if (!Client.SendCommand())
			{
				// Clearing Running first lets Start pass its already-running check; the same
				// client is then sent once more, and a second failure throws.
				_Running = false;
				Start();

				if (!Client.SendCommand())
					throw new Exception("VELSAVAN call failed");
			}

			if (!Client.Success)
				throw new Exception("VELSAVAN getpath: " + Client.ReturnMessage);

			return Client.ReturnMessage;
		}
	}
}
