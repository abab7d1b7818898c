/*
 * Extends WebClient with blocking transfer methods that still report progress. Each public method
 * resets the shared state, starts a thread that launches the matching WebClient async operation,
 * then polls every 100 ms on the calling thread. Progress and completion overrides record byte
 * counts, the result, cancellation or an exception under a single lock. The polling loop raises
 * TransferProgress and ends once the completion handler clears the transferring flag. All
 * transfers share the same fields, so an instance runs one transfer at a time.
 */
using System;
using System.Threading;

namespace TORTALIX.General
{
	/// <summary>
	/// Summary description for AdvancedWebClient.
	/// </summary>
	public class AdvancedWebClient : System.Net.WebClient
	{
		public byte[] UploadDataWithProgress(Uri Address, string Method, byte[] Data)
		{
			SetupTransfer();
			// The thread only starts the async call; any exception thrown while starting it is
			// stored and ends the wait, so it is rethrown on the caller's thread.
			Thread UploadThread = new Thread(delegate ()
			{
				try
				{
					UploadDataAsync(Address, Method, Data);
				}
				catch (Exception ex)
				{
					lock (_LockToken)
					{
						_Exception = ex;
						_Transferring = false;
					}
				}
				return;
			});

			UploadThread.Start();
			// Returns the server response bytes, or null if the transfer was cancelled.
			return WaitForTransferProcess();
		}

		public byte[] UploadDataWithProgress(string Address, string Method, byte[] Data)
		{
			return UploadDataWithProgress(new Uri(Address), Method, Data);
		}

		public byte[] UploadFileWithProgress(Uri Address, string Method, string FileName)
		{
			SetupTransfer();
			Thread UploadThread = new Thread(delegate ()
			{
				try
				{
					UploadFileAsync(Address, Method, FileName);
				}
				catch (Exception ex)
				{
					lock (_LockToken)
					{
						_Exception = ex;
						_Transferring = false;
					}
				}
				return;
			});

			UploadThread.Start();
			return WaitForTransferProcess();
		}
		public byte[] UploadFileWithProgress(string Address, string Method, string FileName)
		{
			return UploadFileWithProgress(new Uri(Address), Method, FileName);
		}


		public byte[] DownloadDataWithProgress(Uri Address, string Method, byte[] Data)
		{
			SetupTransfer();
			Thread UploadThread = new Thread(delegate ()
			{
				try
				{
					DownloadDataAsync(Address);
				}
				catch (Exception ex)
				{
					lock (_LockToken)
					{
						_Exception = ex;
						_Transferring = false;
					}
				}
				return;
			});

			UploadThread.Start();
			return WaitForTransferProcess();
		}
		public byte[] DownloadDataWithProgress(string Address, string Method, byte[] Data)
		{
			return DownloadDataWithProgress(new Uri(Address), Method, Data);
		}


		public void DownloadFileWithProgress(Uri Address, string FileName)
		{
			SetupTransfer();
			Thread UploadThread = new Thread(delegate ()
			{
				try
				{
					DownloadFileAsync(Address, FileName);
				}
				catch (Exception ex)
				{
					lock (_LockToken)
					{
						_Exception = ex;
						_Transferring = false;
					}
				}
				return;
			});

			UploadThread.Start();
			// The return value is discarded; a file download records no result bytes.
			WaitForTransferProcess();
		}
		public void DownloadFileWithProgress(string Address, string FileName)
		{
			DownloadFileWithProgress(new Uri(Address), FileName);
		}


		/// <summary>
		/// Must run before the worker thread starts; otherwise a Transferring flag left false by an
		/// earlier call would end the wait at once.
		/// </summary>
		private void SetupTransfer()
		{
			_Abort = false;
			_Transferring = true;
			_Cancelled = false;
			_ProgressUpdated = false;
			_Exception = null;
		}

		/// <summary>
		/// Progress values are copied under the lock and the event is raised outside it, so a slow
		/// handler does not block the transfer callbacks. Several progress callbacks between two
		/// polls collapse into one event carrying the latest counts.
		/// </summary>
		private byte[] WaitForTransferProcess()
		{                                                
			while (true)
			{            
				Thread.Sleep(100);
				long TotalBytes;
				long BytesProcessed;
				bool ProgressUpdated;

				lock (_LockToken)
				{
					if (!_Transferring)
					{
						break;                        
					}
					ProgressUpdated = _ProgressUpdated;
					TotalBytes = _TotalBytes;
					BytesProcessed = _BytesProcessed;
					_ProgressUpdated = false;
				}

				if (ProgressUpdated)
				{
					AdvancedWebClientTransferProgressEventArgs ex = new AdvancedWebClientTransferProgressEventArgs(TotalBytes, BytesProcessed);
					OnTransferProgress(ex);
					// Cancellation is not immediate. Abort is only seen by the next progress
					// callback, which then calls CancelAsync. When completion arrives with
					// Cancelled set, the method returns null.
					if (ex.Cancel)
					{
						lock (_LockToken)
						{
							_Abort = true;
						}
					}
				}         
			}

			// If both an exception and cancellation were recorded, the exception wins.
			if (_Exception != null)
			{
				throw _Exception;
			}
			else if (_Cancelled)
			{
				return null;
			}
			else
			{
				return _TransferResult;
			}
		}

		/// <summary>
		/// Both progress overrides call the base method first, so the normal WebClient progress
		/// events still fire.
		/// </summary>
		protected override void OnUploadProgressChanged(System.Net.UploadProgressChangedEventArgs e)
		{
			base.OnUploadProgressChanged(e);
			TransferProgressChanged(e.TotalBytesToSend, e.BytesSent);
		}

		protected override void OnDownloadProgressChanged(System.Net.DownloadProgressChangedEventArgs e)
		{
			base.OnDownloadProgressChanged(e);
			TransferProgressChanged(e.TotalBytesToReceive, e.BytesReceived);
		}

		private void TransferProgressChanged(long TotalBytes, long BytesProcessed)
		{
			bool CancelRequested = false;

			lock (_LockToken)
			{
				_TotalBytes = TotalBytes;
				_BytesProcessed = BytesProcessed;
				_ProgressUpdated = true;
				if (_Abort)
				{
					CancelRequested = true;
				}
			}

			if (CancelRequested)
			{
				CancelAsync();
			}
		}

		/// <summary>
		/// Result is read only when the transfer was not cancelled. Reading it throws if the
		/// transfer failed; that exception goes to TransferFailed and is rethrown to the waiting
		/// caller.
		/// </summary>
		protected override void OnUploadDataCompleted(System.Net.UploadDataCompletedEventArgs e)
		{
			try
			{
				base.OnUploadDataCompleted(e);
				TransferCompleted(e.Cancelled, e.Cancelled ? null : e.Result);
			}
			catch (Exception ex)
			{
				TransferFailed(ex);
			}
		}

		protected override void OnUploadFileCompleted(System.Net.UploadFileCompletedEventArgs e)
		{
			try
			{
				base.OnUploadFileCompleted(e);
				TransferCompleted(e.Cancelled, e.Cancelled ? null : e.Result);
			}
			catch (Exception ex)
			{
				TransferFailed(ex);
			}
		}

		protected override void OnDownloadDataCompleted(System.Net.DownloadDataCompletedEventArgs e)
		{
			try
			{
				base.OnDownloadDataCompleted(e);
				TransferCompleted(e.Cancelled, e.Cancelled ? null : e.Result);
			}
			catch (Exception ex)
			{
				TransferFailed(ex);
			}
		}

		/// <summary>
		/// File downloads have no result bytes, so null is recorded even on success.
		/// </summary>
		protected override void OnDownloadFileCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
		{
			try
			{
				base.OnDownloadFileCompleted(e);
				TransferCompleted(e.Cancelled, null);
			}
			catch (Exception ex)
			{
				TransferFailed(ex);
			}
		}

		private void TransferCompleted(bool Cancelled, byte[] Result)
		{
			lock (_LockToken)
			{
				_Cancelled = Cancelled;
				if (Cancelled)
				{
					_TransferResult = null;
				}
				else
				{
					_TransferResult = Result;
				}
				_Transferring = false;
			}
		}

		private void TransferFailed(Exception Ex)
		{
			lock (_LockToken)
			{
				_Exception = Ex;
				_Transferring = false;
			}
		}

		protected virtual void OnTransferProgress(AdvancedWebClientTransferProgressEventArgs e)
		{
			if (TransferProgress != null)
			{
				TransferProgress(this, e);
			}
		}
		public delegate void TransferProgressEventHandler(object Sender, AdvancedWebClientTransferProgressEventArgs e);

		public event TransferProgressEventHandler TransferProgress;

		/// <summary>
		/// Guards every field below, which both the polling thread and WebClient's callback thread
		/// use.
		/// </summary>
		private object _LockToken = new object();
		private bool _Transferring;
		private byte[] _TransferResult;
		private bool _Abort;
		private bool _Cancelled;
		private Exception _Exception;

		private long _TotalBytes;
		private long _BytesProcessed;
		private bool _ProgressUpdated;
	}
}
