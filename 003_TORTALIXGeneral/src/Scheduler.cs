/*
 * Runs registered jobs at the due times of their triggers, using a timer whose ticks each start at
 * most one due job. Start queues every job that has a live trigger into a due list sorted by time.
 * Each tick claims a processing slot, takes the first due job that its exclusive and group rules
 * allow, and raises JobTriggered. The job is then retried after the handler's delay, queued again
 * from its next trigger time, or dropped when no triggers remain. The due list, processing count,
 * running groups and exclusive flag are shared by timer threads and are changed inside _Locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace TORTALIX.General
{
	public class Scheduler
	{
		private Locker _Locker = new Locker();

		public delegate void JobExpiredEventHandler(object Sender, JobExpiredEventArgs e);

		public delegate void JobScheduledEventHandler(object Sender, JobScheduledEventArgs e);

		public delegate void JobTriggeredEventHandler(object Sender, JobTriggeredEventArgs e);

		private System.Timers.Timer _Timer;

		/// <summary>
		/// Milliseconds between ticks. It is read only when Start creates the timer, so a change
		/// takes effect at the next Start.
		/// </summary>
		private int _TimerInterval = 10000;

		/// <summary>
		/// Jobs waiting to run, keyed by due time, with duplicate keys allowed so several jobs can
		/// share a time. ProcessNextJobDue stops at the first future key, so it relies on keys
		/// coming out in ascending order.
		/// </summary>
		private SortedListWithDuplicates<DateTime, SchedulerJob> _DueJobs = new SortedListWithDuplicates<DateTime, SchedulerJob>(false);

		public int TimerInterval
		{
			get
			{
				return _TimerInterval;
			}
			set
			{
				_TimerInterval = value;
			}
		}

		private bool _Aborted;

		/// <summary>
		/// Number of ticks currently inside ProcessNextJobDue. Stop waits for it to reach zero, and
		/// it counts against MaxParalellJobs.
		/// </summary>
		private int _Processing;

		private bool _AllowParalellJobs = true;

		private int _MaxParalellJobs = 10;

		private bool _RemoveExpiredJobs = true;

		private bool _RemoveExpiredTriggers = true;

		private bool _StopWhenNoJobs = true;

		private Dictionary<Guid, SchedulerJob> _Jobs = new Dictionary<Guid, SchedulerJob>();

		/// <summary>
		/// Groups that have a job running. Another job of the same group stays in the due list
		/// until the first one finishes.
		/// </summary>
		private HashSet<string> _GroupsRunning = new HashSet<string>();

		private bool _ExclusiveJobRunning;

		public bool AllowParalellJobs
		{
			get
			{
				return _AllowParalellJobs;
			}
			set
			{
				_AllowParalellJobs = value;
			}
		}

		public int MaxParalellJobs
		{
			get
			{
				return _MaxParalellJobs;
			}
			set
			{
				_MaxParalellJobs = value;
			}
		}

		public bool RemoveExpiredJobs
		{
			get
			{
				return _RemoveExpiredJobs;
			}
			set
			{
				_RemoveExpiredJobs = value;
			}
		}

		public bool RemoveExpiredTriggers
		{
			get
			{
				return _RemoveExpiredTriggers;
			}
			set
			{
				_RemoveExpiredTriggers = value;
			}
		}

		public bool StopWhenNoJobs
		{
			get
			{
				return _StopWhenNoJobs;
			}
			set
			{
				_StopWhenNoJobs = value;
			}
		}

		public void Start()
		{
			if (Running)
				throw new Exception("Scheduler is already running");

			_Aborted = false;

			_Locker.Enter(() => 
			{
				_DueJobs.Clear();
			});
			foreach (var Job in _Jobs.Values)
			{
				ScheduleJob(Job);
			}

			// With nothing due, no timer is created, so Running stays false and AddJob will not
			// queue new jobs until the next Start.
			if (_DueJobs.Count == 0 && StopWhenNoJobs)
				return;

			_Timer = new Timer(TimerInterval);
			_Timer.Elapsed += Timer_Elapsed;
			_Timer.Start();
		}

		private void ScheduleJob(SchedulerJob Job, DateTime? Due = null, bool IsTryingAgain = false)
		{
			var Trigger = Job.GetEarliestLiveTrigger();
			if (Trigger == null)
				return;

			// Due is only given for retries. Otherwise a RunNow trigger is due at once and any
			// other trigger is due at its own time. A job with no live trigger was never queued
			// and raises no event.
			if (Due == null)
			{
				if (Trigger.RunNow)
					Due = DateTime.Now;
				else
					Due = Trigger.DueTime;
			}

			_Locker.Enter(() => 
			{
				_DueJobs.Add(Due.Value, Job);
			});

			OnJobScheduled(new JobScheduledEventArgs(Job, Due.Value, IsTryingAgain, Trigger.RunNow));
		}

		public void Stop(bool WaitForJobsToFinish = true)
		{
			StopInternal();

			if (!WaitForJobsToFinish)
				return;

			// Polls every 250 ms until every tick that claimed a slot has released it, so a job
			// already running finishes first.
			bool IsProcessing = true;
			while (IsProcessing)
			{
				_Locker.Enter(() => 
				{
					IsProcessing = (_Processing > 0);
				});

				if (IsProcessing)
					System.Threading.Thread.Sleep(250);
			}

		}

		public void Abort()
		{
			// Only the flag is set. No new job is taken, and the next tick that finishes stops the
			// scheduler. The flag stays set until Start clears it.
			_Locker.Enter(() => 
			{
				_Aborted = true;
			});
		}

		private void StopInternal()
		{
			if (!Running)
				return;

			_Locker.Enter(() => 
			{
				_Timer.Stop();
				_Timer.Elapsed -= Timer_Elapsed;
				_Timer = null;
				// Because the due list is cleared, Start must rebuild it from _Jobs.
				_DueJobs.Clear();
			});
		}

		public bool Running
		{
			get
			{
				bool Result = false;
				_Locker.Enter(() => 
				{
					Result = (_Timer != null);
				});
				return Result;
			}
		}

		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			bool NoMoreJobs = false;
			// System.Timers.Timer raises Elapsed on pool threads, so ticks can overlap and the
			// slot count caps concurrent jobs. Example: with MaxParalellJobs 10 and 10 ticks busy,
			// an 11th tick returns without work.
			int MaxJobs = MaxParalellJobs;

			if (!AllowParalellJobs)
				MaxJobs = 1;

			bool Abort = false;

			bool CanRun = false;
			_Locker.Enter(() => 
			{
				// While an exclusive job runs, every new tick is turned away.
				CanRun = ((_Processing < MaxJobs) && !_ExclusiveJobRunning);
				if (CanRun)
					_Processing = _Processing + 1;
			});

			if (!CanRun)
				return;

			try
			{
				ProcessNextJobDue();
			}
			finally
			{
				_Locker.Enter(() => 
				{
					_Processing = _Processing - 1;
					Abort = _Aborted;
					// Jobs that TriggerJob queued again are already back in the list here, so the
					// scheduler stops on its own only when it is idle and truly empty.
					if ((_Processing == 0) && (_DueJobs.Count == 0))
						NoMoreJobs = true;
				});
			}


			if (Abort)
			{
				StopInternal();
				return;
			}

			if (NoMoreJobs && StopWhenNoJobs)
				StopInternal();
		}

		public void ClearJobs()
		{
			if (Running)
				throw new Exception("Cannot clear jobs while the sheduler is running");

			_Jobs.Clear();
		}

		public void AddJob(SchedulerJob Job)
		{
			_Locker.Enter(() => 
			{
				_Jobs.Add(Job.Id, Job);
			});

			if (Running)
				ScheduleJob(Job);
		}

		public void RemoveJob(Guid JobId)
		{
			_Locker.Enter(() => 
			{
				SchedulerJob pJob;
				// Throws for an unknown id. A job already running is not interrupted, but
				// TriggerJob checks _Jobs before retrying or queuing it again.
				if (!_Jobs.TryGetValue(JobId, out pJob))
				{
					throw new Exception("Job does not exist: "+JobId.ToString());
				}

				_DueJobs.Remove(pJob);
				_Jobs.Remove(JobId);
			});
		}

		public SchedulerJob[] ListJobs()
		{
			List<SchedulerJob> Jobs = new List<SchedulerJob>();
			_Locker.Enter(() => 
			{
				foreach (var Job in _Jobs.Values)
				{
					Jobs.Add(Job);
				}
			});

			return Jobs.ToArray();
		}

		public SchedulerJob GetJobByDescription(string Description)
		{
			SchedulerJob Result = null;
			_Locker.Enter(() => 
			{
				// When several jobs share a description, this returns the first in dictionary
				// enumeration order. It returns null if none matches.
				foreach (var Job in _Jobs.Values)
				{
					if (Job.Description == Description)
					{
						Result = Job;
						break;
					}
				}
			});
			return Result;
		}

		public bool JobExistsByDescription(string Description)
		{
			return (GetJobByDescription(Description) != null);
		}

		public bool ExclusiveJobRunning
		{
			get
			{
				bool Result = false;
				_Locker.Enter(() => 
				{
					Result = _ExclusiveJobRunning;
				});
				return Result;
			}
		}

		/// <summary>
		/// Returns false when aborted, when nothing is due, or when every due job is blocked.
		/// Otherwise it runs one job on the calling tick's thread.
		/// </summary>
		private bool ProcessNextJobDue()
		{
			bool Result = true;

			SchedulerJob Job = null;
			bool Exclusive = false;
			_Locker.Enter(() => 
			{

				if (_Aborted)
					Result = false;

				if (Result && (_DueJobs.Count == 0))
					Result = false;

				if (Result)
				{
					// Walks the due list from earliest to latest. An exclusive job is taken only
					// when this tick is the sole one processing, since _Processing includes
					// itself. Example: with two ticks busy, a due exclusive job is passed over and
					// the next allowed non-exclusive job runs instead.
					foreach (var DueJob in _DueJobs.KeysValues())
					{
						if (DueJob.Key > DateTime.Now)
						{
							Result = false;
							break;
						}

						if (DueJob.Value.Exclusive)
						{
							if (_Processing == 1)
							{
								Exclusive = true;
								_ExclusiveJobRunning = true;
								Job = DueJob.Value;
								break;
							}
							else
								continue;
						}

						// Exclusive jobs never reach this test. A non-exclusive job whose group is
						// already running is skipped.
						if ((DueJob.Value.SingleRunGroup == null) || (!_GroupsRunning.Contains(DueJob.Value.SingleRunGroup)))
						{
							Job = DueJob.Value;
							break;
						}
					}

					if (Job == null)
						Result = false;
				}

				if (Result)
				{
					// The job is removed and its group marked inside the same lock, so another
					// tick cannot pick the same job.
					_DueJobs.Remove(Job);
					if (Job.SingleRunGroup != null)
						_GroupsRunning.Add(Job.SingleRunGroup);
				}
			});

			if (!Result)
				return false;

			try
			{
				TriggerJob(Job);
			}
			finally
			{
				// The exclusive flag and the group are released even if TriggerJob throws.
				if (Exclusive)
				{
					_Locker.Enter(() => 
					{
						_ExclusiveJobRunning = false;
					});
				}

				if (Job.SingleRunGroup != null)
				{
					_Locker.Enter(() => 
					{
						_GroupsRunning.Remove(Job.SingleRunGroup);
					});
				}
			}

			return true;
		}

		public event JobScheduledEventHandler JobScheduled;

		protected virtual void OnJobScheduled(JobScheduledEventArgs e)
		{
			if (JobScheduled != null)
			{
				JobScheduled(this, e);
			}
		}

		public event JobExpiredEventHandler JobExpired;

		protected virtual void OnJobExpired(JobExpiredEventArgs e)
		{
			if (JobExpired != null)
			{
				JobExpired(this, e);
			}
		}

		public event JobTriggeredEventHandler JobTriggered;

		protected virtual void OnJobTriggered(JobTriggeredEventArgs e)
		{
			if (JobTriggered != null)
			{
				JobTriggered(this, e);
			}
		}

		private void TriggerJob(SchedulerJob Job)
		{
			var Trigger = Job.GetEarliestLiveTrigger();

			Trigger.LastTriggeredTime = DateTime.Now;

			JobTriggeredEventArgs TriggerArgs = new JobTriggeredEventArgs(Job);
			try
			{
				// A handler exception is logged, and the run is then treated like a normal one.
				OnJobTriggered(TriggerArgs);
			}
			catch (Exception ex)
			{
				Logging.WriteException(ex);
			}

			// A retry request leaves the trigger's due time and RunNow flag untouched. The regular
			// occurrence is advanced only after a run with no retry request.
			if (TriggerArgs.TryAgainTime != null)
			{
				bool JobExistsForRetry = false;
				_Locker.Enter(() => 
				{
					JobExistsForRetry = _Jobs.ContainsKey(Job.Id);
				});
				if (JobExistsForRetry)
					ScheduleJob(Job, DateTime.Now + TriggerArgs.TryAgainTime.Value, true);
				return;
			}

			DateTime? WouldHaveBeenDueAt = null;

			// RunNow is captured before IncrementDueTime clears it.
			bool RunNow = Trigger.RunNow;

			if (Trigger.Repeat)
			{
				// Returns the computed time even when it passes EndTime, in which case DueTime
				// becomes null. JobExpired reports that value.
				WouldHaveBeenDueAt = Trigger.IncrementDueTime(Job.MinimumRescheduleTime);
			}
			else
				Trigger.DueTime = null;

			// A run-now trigger that has no time left has no missed occurrence to report.
			if (RunNow && (Trigger.DueTime == null))
				WouldHaveBeenDueAt = null;

			// With RemoveExpiredTriggers off, dead triggers stay in the list, so the job never
			// expires here. ScheduleJob then simply does not queue it.
			if ((Trigger.DueTime == null) && RemoveExpiredTriggers)
				Job.Triggers.Remove(Trigger);

			if ((Job.Triggers.Count == 0) && RemoveExpiredJobs)
			{
				_Locker.Enter(() => 
				{
					_Jobs.Remove(Job.Id);
				});
				OnJobExpired(new JobExpiredEventArgs(Job, WouldHaveBeenDueAt));
				return;
			}

			// After Stop, the job keeps its advanced trigger but is not queued. Start queues it
			// again.
			if (!Running)
				return;

			bool JobStillExists = false;
			_Locker.Enter(() => 
			{
				JobStillExists = _Jobs.ContainsKey(Job.Id);
			});
			if (!JobStillExists)
				return;

			ScheduleJob(Job);
		}

	}


	public class SchedulerJob
	{
		public SchedulerJob(string Description)
		{
			_Id = Guid.NewGuid();
			_Description = Description;
		}

		private Guid _Id;

		public Guid Id
		{
			get
			{
				return _Id;
			}
		}

		private string _SingleRunGroup;

		public string SingleRunGroup
		{
			get
			{
				return _SingleRunGroup;
			}
			set
			{
				_SingleRunGroup = value;
			}
		}

		private bool _Exclusive;

		public bool Exclusive
		{
			get
			{
				return _Exclusive;
			}
			set
			{
				_Exclusive = value;
			}
		}


		private string _Description;

		public string Description
		{
			get
			{
				return _Description;
			}
		}

		/// <summary>
		/// Milliseconds. IncrementDueTime skips any occurrence that falls sooner than this from
		/// now.
		/// </summary>
		private int _MinimumRescheduleTime = 1;

		public int MinimumRescheduleTime
		{
			get
			{
				return _MinimumRescheduleTime;
			}
			set
			{
				_MinimumRescheduleTime = value;
			}
		}

		private object _Data;

		public object Data
		{
			get
			{
				return _Data;
			}
			set
			{
				_Data = value;
			}
		}


		/// <summary>
		/// Picks the trigger with the smallest non-null DueTime; on a tie, the one earlier in
		/// Triggers wins. Returns null when the list is empty or every trigger has ended.
		/// </summary>
		internal SchedulerTrigger GetEarliestLiveTrigger()
		{
			SchedulerTrigger Result = null;
			foreach (var Item in Triggers)
			{
				if (Item.DueTime != null)
				{
					if (Result != null)
					{
						if (!(Item.DueTime < Result.DueTime))
							continue;
					}
					Result = Item;
				}
			}
			return Result;
		}

		private List<SchedulerTrigger> _Triggers = new List<SchedulerTrigger>();

		public List<SchedulerTrigger> Triggers
		{
			get
			{
				return _Triggers;
			}
		}


		public override string ToString()
		{
			var trigger = GetEarliestLiveTrigger();
			if (trigger == null)
				return "Job " + Description + ", ended";
			else
				return "Job " + Description + ", next due trigger:" + trigger.ToString();
		}

	}

	public class SchedulerTrigger
	{

		public SchedulerTrigger()
		{ }

		/// <summary>
		/// Repeat is set only when RepeatType is given, so a RepeatInterval passed without a
		/// RepeatType is ignored.
		/// </summary>
		public SchedulerTrigger(DateTime StartTime, TimePeriodType? RepeatType = null, int? RepeatInterval = null)
		{
			this.StartTime = StartTime;
			if (RepeatType != null)
			{
				Repeat = true;
				this.RepeatType = RepeatType.Value;
				if (RepeatInterval != null)
					this.RepeatInterval = RepeatInterval.Value;
			}
		}

		private DateTime _StartTime;

		public DateTime StartTime
		{
			get
			{
				return _StartTime;
			}
			set
			{
				// Setting the start time also resets DueTime, which restarts the trigger's
				// sequence from here.
				_StartTime = value;
				_DueTime = value;
			}
		}

		private bool _RunNow;

		public bool RunNow
		{
			get
			{
				return _RunNow;
			}
			set
			{
				_RunNow = value;
			}
		}

		public void SetStartTimeOfToday(TimeSpan Time)
		{
			// Example: at 09:30, an 08:00 time becomes tomorrow 08:00, while 10:00 stays today.
			StartTime = DateTime.Today + Time;
			if (StartTime.TimeOfDay < DateTime.Now.TimeOfDay)
				StartTime = StartTime.AddDays(1);
		}

		public DateTime? SetStartTimeInFuture(DateTime StartAt)
		{
			// Steps past occurrences until DueTime is no longer before now, then rebases StartTime
			// on it. Returns the last computed time, or null if no step was needed. It steps by
			// RepeatType and RepeatInterval even when Repeat is false.
			MoveToAllowedDay();

			DateTime? Result = null;
			while (DueTime != null && DueTime < DateTime.Now)
				Result = IncrementDueTime();
			if (DueTime != null)
				StartTime = DueTime.Value;
			return Result;
		}

		private DateTime? _EndTime;

		public DateTime? EndTime
		{
			get
			{
				return _EndTime;
			}
			set
			{
				_EndTime = value;
			}
		}

		private DateTime? _DueTime;

		public DateTime? DueTime
		{
			get
			{
				return _DueTime;
			}
			internal set
			{
				_DueTime = value;
			}
		}

		public DateTime IncrementDueTime(int MinimumRescheduleTime = 0)
		{
			// Requires a non-null DueTime. A pending run-now uses up this call: the flag clears
			// and the scheduled time is kept.
			if (RunNow)
				RunNow = false;
			else
			{
				DueTime = DateTools.AddTimePeriod(DueTime.Value, RepeatType, RepeatInterval);
			}

			// Example: a daily 08:00 trigger, due yesterday at 08:00, with now at 09:00 and a
			// minimum of 1 ms. The first step gives today 08:00, which is still past, so the loop
			// moves on to tomorrow 08:00.
			while ((MinimumRescheduleTime > 0) && (DueTime < DateTime.Now.AddMilliseconds(MinimumRescheduleTime)))
				DueTime = DateTools.AddTimePeriod(DueTime.Value, RepeatType, RepeatInterval);

			MoveToAllowedDay();

			var Result = DueTime.Value;

			// A null EndTime makes this comparison false, so such a trigger never ends by time.
			if (DueTime > EndTime)
				DueTime = null;

			return Result;
		}

		/// <summary>
		/// Weekday filters apply only to repeat types of a day or shorter. With an interval of 7
		/// days or a multiple of 7, the weekday never changes, so a Day repeat that cannot reach a
		/// day in the set throws.
		/// </summary>
		private void MoveToAllowedDay()
		{
			switch (RepeatType)
			{
				case TimePeriodType.Second:
				case TimePeriodType.Minute:
				case TimePeriodType.Hour:
				case TimePeriodType.Day:
					if (DaysOfWeek.Count > 0)
					{
						int Steps = 0;
						// An empty DaysOfWeek allows every day. Second, Minute and Hour repeats
						// step without a cap until the weekday matches.
						while (!IsOnDayOfWeek(DueTime.Value.DayOfWeek))
						{
							// Seven Day steps visit every weekday this interval can reach, so
							// needing an eighth means no reachable day is in the set.
							if ((RepeatType == TimePeriodType.Day) && (++Steps > 7))
								throw new Exception("No day in DaysOfWeek can be reached with this RepeatInterval");
							DueTime = DateTools.AddTimePeriod(DueTime.Value, RepeatType, RepeatInterval);
						}
					}
					break;
				case TimePeriodType.Week:
				case TimePeriodType.Month:
				case TimePeriodType.Year:
					break;
				default:
					throw new Exception("Unknown RepeatType");
			}
		}

		private DateTime? _LastTriggeredTime;

		public DateTime? LastTriggeredTime
		{
			get
			{
				return _LastTriggeredTime;
			}
			internal set
			{
				_LastTriggeredTime = value;
			}
		}

		private bool _Repeat;

		public bool Repeat
		{
			get
			{
				return _Repeat;
			}
			set
			{
				_Repeat = value;
			}
		}

		private TimePeriodType _RepeatType = TimePeriodType.Day;

		public TimePeriodType RepeatType
		{
			get
			{
				return _RepeatType;
			}
			set
			{
				_RepeatType = value;
			}
		}

		private HashSet<DayOfWeek> _DaysOfWeek = new HashSet<DayOfWeek>();

		public HashSet<DayOfWeek> DaysOfWeek
		{
			get
			{
				return _DaysOfWeek;
			}
			set
			{
				_DaysOfWeek = value;
			}
		}

		public void SetDaysOfWeek(string TextDaysOfWeek)
		{
			DaysOfWeek.Clear();
			string[] DaysOfWeekList = StrTools.Split(TextDaysOfWeek.ToLower(), ",", true, true);
			foreach (var DayOfWeekToken in DaysOfWeekList)
			{
				DayOfWeek DayOfWeek;
				// Names match regardless of case. A token that is not a full name matches by
				// prefix, and when several days share a prefix the last in enum order wins, so "t"
				// gives Thursday and "s" gives Saturday.
				if (!Enum.TryParse(DayOfWeekToken, true, out DayOfWeek))
				{
					bool Found = false;
					foreach (DayOfWeek item in Enum.GetValues(typeof(DayOfWeek)))
					{
						if (item.ToString().ToLower().StartsWith(DayOfWeekToken))
						{
							DayOfWeek = item;
							Found = true;
						}
					}
					if (!Found)
						throw new Exception("Unknown day of the week: " + DayOfWeekToken);
				}

				if (!IsOnDayOfWeek(DayOfWeek))
					DaysOfWeek.Add(DayOfWeek);
			}
		}

		public bool IsOnDayOfWeek(DayOfWeek DayOfWeek)
		{
			return DaysOfWeek.Contains(DayOfWeek);
		}

		private int _RepeatInterval = 1;

		public int RepeatInterval
		{
			get
			{
				return _RepeatInterval;
			}
			set
			{
				_RepeatInterval = value;
			}
		}

		public override string ToString()
		{
			if (DueTime == null)
				return "Trigger ended";

			return "Trigger due:" + DueTime.ToString() + ", repeat:" + Repeat.ToString() + ", type:" + RepeatType.ToString() + ", interval:" + RepeatInterval.ToString();
		}
	}

	public class SchedulerJobEventArgs : EventArgs
	{
		private SchedulerJob _Job;

		public SchedulerJobEventArgs(SchedulerJob Job)
		{
			_Job = Job;
		}

		public SchedulerJob Job
		{
			get
			{
				return _Job;
			}
		}

	}

	public class JobScheduledEventArgs : SchedulerJobEventArgs
	{
		DateTime _Due;
		bool _IsTryingAgain;
		bool _IsRunNow;

		public JobScheduledEventArgs(SchedulerJob Job, DateTime Due, bool IsTryingAgain, bool IsRunNow) : base(Job)
		{
			_Due = Due;
			_IsTryingAgain = IsTryingAgain;
			_IsRunNow = IsRunNow;
		}

		public DateTime Due
		{
			get
			{
				return _Due;
			}
		}

		public bool IsTryingAgain
		{
			get
			{
				return _IsTryingAgain;
			}
		}

		public bool IsRunNow
		{
			get
			{
				return _IsRunNow;
			}
		}

	}

	public class JobExpiredEventArgs : SchedulerJobEventArgs
	{

		private DateTime? _WouldHaveBeenDue;

		public JobExpiredEventArgs(SchedulerJob Job, DateTime? WouldHaveBeenDue) : base(Job)
		{
			_WouldHaveBeenDue = WouldHaveBeenDue;
		}

		public DateTime? WouldHaveBeenDue
		{
			get
			{
				return _WouldHaveBeenDue;
			}
		}

	}

	public class JobTriggeredEventArgs : SchedulerJobEventArgs
	{

		private TimeSpan? _TryAgainTime;

		public JobTriggeredEventArgs(SchedulerJob Job) : base(Job)
		{ }

		/// <summary>
		/// A handler sets this to have the same trigger run again after the delay instead of
		/// advancing to its next time.
		/// </summary>
		public TimeSpan? TryAgainTime
		{
			get
			{
				return _TryAgainTime;
			}
			set
			{
				_TryAgainTime = value;
			}
		}
	}

}
