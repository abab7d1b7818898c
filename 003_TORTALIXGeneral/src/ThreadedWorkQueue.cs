/*
 * Runs queued objects through the DoWork event on thread-pool threads, with at most MaxThreads
 * items in progress at once. Objects sit in a waiting queue until the main loop thread, started by
 * Start, moves them into the working queue and hands each to the pool. The main loop watches the
 * head of the working queue: once that item is finished it is dequeued and either raised through
 * Finished or stored for GetFinishedItem, and while it is unfinished its latest progress message
 * may be raised through Progress. Stop and Abort only set flags that the loop checks, and the loop
 * clears _MainLoopThread on exit, which is what Running reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace TORTALIX.General
{
	public class ThreadedWorkQueue
	{
		public delegate void ThreadedWorkQueueDoWorkEventHandler(Object Sender, ThreadedWorkQueueDoWorkEventArgs e);
		public delegate void ThreadedWorkQueueFinishedEventHandler(Object Sender, ThreadedWorkQueueFinishedEventArgs e);
		public delegate void ProgressEventHandler(Object Sender, ThreadedWorkQueueProgressEventArgs e);

		/// <summary>
		/// Left unset this is the enum default, Lowest, and it applies only to the main loop
		/// thread, not to the pool threads running DoWork.
		/// </summary>
		private ThreadPriority _ThreadPriority;
		private string _ThreadName = "ThreadedWorkQueue";

		/// <summary>
		/// Non-null exactly while MainLoop runs; MainLoop nulls it as its last step, and both
		/// Running and the wait in Stop depend on that.
		/// </summary>
		private Thread _MainLoopThread;
		/// <summary>
		/// Makes MainLoop exit on its next pass even while items are still waiting or in flight.
		/// </summary>
		private bool _MainLoopStopNow;
		/// <summary>
		/// Makes MainLoop exit only once the waiting and working queues are both empty.
		/// </summary>
		private bool _MainLoopStopWhenQueueEmpty;
		private bool _Aborted;

		private bool _QueueFinishedItems = false;

		private Queue<Object> _WaitingQueue = new Queue<Object>();
		/// <summary>
		/// Items handed to the pool, in start order; an item stays here after finishing until the
		/// main loop dequeues it from the head.
		/// </summary>
		private Queue<ThreadedWorkQueueWorkItem> _WorkingQueue = new Queue<ThreadedWorkQueueWorkItem>();
		private Queue<ThreadedWorkQueueFinishedEventArgs> _FinishedQueue = new Queue<ThreadedWorkQueueFinishedEventArgs>();

		/// <summary>
		/// Guards _MainLoopThread, the stop flags, _Aborted and _ThreadCount; each queue is locked
		/// on itself instead.
		/// </summary>
		private object _LockToken = new object();

		/// <summary>
		/// Items started on the pool whose WorkProcess has not yet ended, compared against
		/// MaxThreads.
		/// </summary>
		private int _ThreadCount;

		private int _MaxThreads = 8;

		public ThreadedWorkQueue()
		{
			this.MaxThreads = SystemInfo.ProcessorCount;
		}

		public ThreadPriority ThreadPriority { get { return _ThreadPriority; } set { _ThreadPriority = value; } }

		public string ThreadName { get { return _ThreadName; } set { _ThreadName = value; } }

		public void Clear()
		{
			// Waits for every queued item to run before emptying the queues, so results not yet
			// read with GetFinishedItem are discarded too.
			Stop(true, true);
			_WaitingQueue.Clear();
			_WorkingQueue.Clear();
			_FinishedQueue.Clear();
		}

		public bool Running { get { lock (_LockToken) return (_MainLoopThread != null); } }

		public bool Aborted { get { lock (_LockToken) { return _Aborted; } } }

		// gets the number of work items in process
		public int Count
		{
			get
			{
				// Includes finished items the main loop has not yet dequeued, so this can exceed
				// CountRemaining.
				int Count = 0;

				lock (_WaitingQueue)
					Count = _WaitingQueue.Count;

				lock (_WorkingQueue)
					Count += _WorkingQueue.Count;

				return Count;
			}
		}

		// gets the entire count of the work items remaing, that is those
		// in the waiting queue and those run by the threads 
		public int CountRemaining
		{
			get
			{
				int Count = 0;

				lock (_WaitingQueue)
					Count = _WaitingQueue.Count;

				// _ThreadCount drops as soon as a worker ends, before its item is dequeued, so
				// this total can be lower than Count.
				lock (_LockToken)
					Count += _ThreadCount;

				return Count;
			}
		}

		// runs all work items to end and clears
		public void RunAll()
		{
			Start();
			// Blocks until the waiting and working queues are both empty and every finished item
			// has been delivered.
			Stop(true, true);
		}

		public void Start()
		{
			if (Running)
				return;

			lock (_LockToken)
			{
				_MainLoopStopWhenQueueEmpty = false;
				_MainLoopStopNow = false;
				_MainLoopThread = new System.Threading.Thread(new System.Threading.ThreadStart(MainLoop));
				_MainLoopThread.IsBackground = true;
				_MainLoopThread.Priority = this.ThreadPriority;
				_Aborted = false;
				_MainLoopThread.Name = this.ThreadName + " main";
				_MainLoopThread.Start();
			}
		}

		public void Stop(bool FinishAllWorkItems = true, bool WaitForStop = true)
		{
			if (Running == false)
				return;

			lock (_LockToken)
			{
				_MainLoopStopWhenQueueEmpty = true;

				if (FinishAllWorkItems == false)
					_MainLoopStopNow = true;
			}

			// optionally wait...
			if (WaitForStop == true)
				while (Running == true)
				{
					// Polls every 250 ms on the caller's thread, raising Waiting each time, until
					// MainLoop clears _MainLoopThread.
					Thread.Sleep(250);
					OnWaiting();
				}
		}

		public void Abort(bool WaitForStop = false)
		{
			lock (_LockToken)
			{
				// Set before stopping so DoWork handlers polling Aborted see it while their items
				// are still running.
				_Aborted = true;
			}

			Stop(FinishAllWorkItems: false, WaitForStop: WaitForStop);
		}

		private void MainLoop()
		{

			int FinishedCount = 0;
			// Progress is raised at most once per 250 ms across all items.
			DateTime NextProgressReport = DateTime.Now.AddMilliseconds(250);

			while (_MainLoopStopNow == false)
			{
				// Starts at most one item per pass: with MaxThreads 4 and ten waiting items, the
				// first four passes start one each, later ones only after a worker ends.
				this.StartWorkingOnItem();

				// get the next queued line...
				ThreadedWorkQueueWorkItem WorkItem = null;
				bool Finished = false;
				string ProgressMessage = null;
				lock (_WorkingQueue)
				{
					// With nothing in progress the loop exits only if a stop was requested and
					// nothing is waiting; otherwise it loops again.
					if (_WorkingQueue.Count == 0)
					{
						if (_MainLoopStopWhenQueueEmpty == true)
						{
							lock (_WaitingQueue)
								if (_WaitingQueue.Count == 0)
									break;
						}
					}
					else
					{
						// Only the head is examined, so items leave in start order and a finished
						// item waits behind an unfinished one ahead of it.
						WorkItem = _WorkingQueue.Peek();

						// Read under the item's lock because the worker thread writes these fields
						// under the same lock.
						lock (WorkItem)
						{
							Finished = WorkItem.Finished;
							ProgressMessage = WorkItem.ProgressMessage;
						}

						if (Finished == true)
							WorkItem = _WorkingQueue.Dequeue();
					}
				}

				// processing...
				if (Finished == true)
				{
					// An exception from DoWork arrives here in the args instead of being rethrown,
					// and Finished handlers run on the main loop thread.
					ThreadedWorkQueueFinishedEventArgs e = new ThreadedWorkQueueFinishedEventArgs(WorkItem.Data, WorkItem.Exception);

					if (QueueFinishedItems == true)
					{
						lock (_FinishedQueue)
							_FinishedQueue.Enqueue(e);
					}
					else
						OnFinished(e);

					FinishedCount++;
				}
				else if ((ProgressMessage != null) && (DateTime.Now > NextProgressReport))
				{
					// FinishedCount counts items already delivered, not the head item being
					// reported.
					ThreadedWorkQueueProgressEventArgs e = new ThreadedWorkQueueProgressEventArgs(FinishedCount, WorkItem, ProgressMessage);
					OnProgress(e);
					NextProgressReport = DateTime.Now.AddMilliseconds(250);

					// WaitForStop must stay false here, since this thread would otherwise wait for
					// itself to clear _MainLoopThread.
					if (e.Abort == true)
						Abort(WaitForStop: false);
				}
			}

			// signal to caller we are done
			lock (_LockToken)
				_MainLoopThread = null;
		}

		public void AddWorkItem(object Data)
		{
			lock (_WaitingQueue)
				_WaitingQueue.Enqueue(Data);
		}

		public void AddWorkItems(params object[] Data)
		{
			lock (_WaitingQueue)
			{
				foreach (object o in Data)
					_WaitingQueue.Enqueue(o);
			}
		}

		public bool QueueFinishedItems { get { return _QueueFinishedItems; } set { _QueueFinishedItems = value; } }

		/// <summary>
		/// Returns null when nothing is stored, which holds whenever QueueFinishedItems was false
		/// as items finished.
		/// </summary>
		public ThreadedWorkQueueFinishedEventArgs GetFinishedItem()
		{
			lock (_FinishedQueue)
			{
				if (_FinishedQueue.Count == 0)
					return null;

				return _FinishedQueue.Dequeue();
			}
		}

		public int MaxThreads { get { return _MaxThreads; } set { _MaxThreads = value; } }

		// if we can start another thread, do so...
		private void StartWorkingOnItem()
		{
			lock (_LockToken)
				if (_ThreadCount >= MaxThreads)
					return;

			object o;
			lock (_WaitingQueue)
			{
				if (_WaitingQueue.Count == 0)
					return;

				o = _WaitingQueue.Dequeue();
			}

			ThreadedWorkQueueWorkItem WorkItem = new ThreadedWorkQueueWorkItem(o);

			lock (_WorkingQueue)
				_WorkingQueue.Enqueue(WorkItem);

			// Counted before the pool call so the cap holds on the next pass even if the worker
			// has not yet started.
			lock (_LockToken)
				_ThreadCount++;

			ThreadPool.QueueUserWorkItem(new WaitCallback(WorkProcess), WorkItem);
		}

		// this is file thread proc...
		private void WorkProcess(Object StateInfo)
		{
			ThreadedWorkQueueWorkItem WorkItem = ((ThreadedWorkQueueWorkItem)StateInfo);

			// An exception from DoWork is stored on the item instead of escaping the pool thread,
			// and Finished is set only afterwards so the main loop sees both together.
			try
			{
				// pass the dataline, and this thread obect id 
				OnDoWork(new ThreadedWorkQueueDoWorkEventArgs(this, WorkItem));
			}
			catch (System.Exception Ex)
			{
				// pass the exception to the parent thread to re-raise in the correct context
				lock (WorkItem)
					WorkItem.Exception = Ex;
			}

			// indicate we are done...
			lock (WorkItem)
				WorkItem.Finished = true;

			// lock the thread count while decrementing it
			lock (_LockToken)
				_ThreadCount--;
		}

		/// <summary>
		/// Raised on a pool thread, possibly on several at once.
		/// </summary>
		protected virtual void OnDoWork(ThreadedWorkQueueDoWorkEventArgs e)
		{
			if (DoWork != null)
				DoWork(this, e);
		}
		public event ThreadedWorkQueueDoWorkEventHandler DoWork;

		protected virtual void OnProgress(ThreadedWorkQueueProgressEventArgs e)
		{
			if (Progress != null)
				Progress(this, e);
		}
		public event ProgressEventHandler Progress;

		protected virtual void OnFinished(ThreadedWorkQueueFinishedEventArgs e)
		{
			if (Finished != null)
				Finished(this, e);
		}
		public event ThreadedWorkQueueFinishedEventHandler Finished;

		protected virtual void OnWaiting()
		{
			if (Waiting != null)
				Waiting(this, new EventArgs());
		}
		public event EventHandler Waiting;

	}
	/// <summary>
	/// Shared by one worker and the main loop; its mutable fields are read and written under a lock
	/// on the item itself.
	/// </summary>
	internal class ThreadedWorkQueueWorkItem
	{
		public ThreadedWorkQueueWorkItem(object Data)
		{
			this._Data = Data;
		}

		private bool _Finished;
		private object _Data;
		private Exception _Exception;
		private string _ProgressMessage;

		public bool Finished { get { return _Finished; } set { _Finished = value; } }
		public object Data { get { return _Data; } }
		public Exception Exception { get { return _Exception; } set { _Exception = value; } }
		public string ProgressMessage { get { return _ProgressMessage; } set { _ProgressMessage = value; } }

	}

	public class ThreadedWorkQueueDoWorkEventArgs : EventArgs
	{
		internal ThreadedWorkQueueDoWorkEventArgs(ThreadedWorkQueue Queue, ThreadedWorkQueueWorkItem WorkItem)
		{
			_Queue = Queue;
			_WorkItem = WorkItem;
		}
		private ThreadedWorkQueue _Queue;
		private ThreadedWorkQueueWorkItem _WorkItem;

		public object Data { get { return _WorkItem.Data; } }

		/// <summary>
		/// Only the latest message is seen, and only while this item heads the working queue and
		/// 250 ms have passed since the last report.
		/// </summary>
		public void ReportProgress(string Message)
		{
			lock (_WorkItem)
				_WorkItem.ProgressMessage = Message;
		}

		/// <summary>
		/// Lets a DoWork handler poll for an abort requested through Abort or a Progress handler.
		/// </summary>
		public bool Aborted { get { return _Queue.Aborted; } }
	}

	public class ThreadedWorkQueueProgressEventArgs : EventArgs
	{
		private ThreadedWorkQueueWorkItem _WorkItem;
		private int _ItemCount;
		private string _Message;
		private bool _Abort;

		internal ThreadedWorkQueueProgressEventArgs(int ItemCount, ThreadedWorkQueueWorkItem WorkItem, string Message)
		{
			_ItemCount = ItemCount;
			_WorkItem = WorkItem;
			_Message = Message;
		}

		public int ItemCount { get { return this._ItemCount; } }

		public string Message { get { return this._Message; } }

		/// <summary>
		/// Setting this true in a Progress handler makes the main loop call Abort once the handler
		/// returns.
		/// </summary>
		public bool Abort { get { return _Abort; } set { _Abort = value; } }

		public object Data { get { return _WorkItem.Data; } }

	}

	public class ThreadedWorkQueueFinishedEventArgs : EventArgs
	{
		public ThreadedWorkQueueFinishedEventArgs(object Data, Exception Exception)
		{
			this._Data = Data;
			this._Exception = Exception;
		}

		private object _Data;
		private Exception _Exception;

		public object Data { get { return this._Data; } }
		/// <summary>
		/// Null when DoWork returned normally.
		/// </summary>
		public Exception Exception { get { return this._Exception; } set { _Exception = value; } }

	}
}
