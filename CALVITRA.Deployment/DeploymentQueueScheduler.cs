/*
 * Keeps one process-wide System.Timers.Timer that raises TaskToRun on each tick, with a static
 * _canStart flag deciding whether StartScheduler may start it. GetInstance builds the timer once
 * and sets _canStart on every call. PauseScheduler clears the flag so later StartScheduler calls
 * do nothing until ResumeScheduler or AllowStart sets it again, whereas StopScheduler only halts
 * the timer and leaves the flag alone. Elapsed handlers run on thread-pool threads, so subscribers
 * must handle their own locking.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Timers;

using log4net;

namespace CALVITRA.Deployment
{
	public class DeploymentQueueScheduler
	{
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Static and volatile so that a pause or resume made on one thread is seen by
		/// StartScheduler on another.
		/// </summary>
		private static volatile bool _canStart = false;
		private static readonly object _schedulerLock = new object();
		private readonly Timer _timer;
		private static DeploymentQueueScheduler _deploymentQueueScheduler;

		private DeploymentQueueScheduler(int interval)
		{
			_logger.Debug("Scheduler set to interval:" + interval.ToString());
			_timer = new Timer(interval);
			_timer.Elapsed += TimerOnElapsed;
		}

		private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			// The event starts with an empty delegate, so this check matters only once every
			// handler has been removed.
			if (TaskToRun != null) TaskToRun(this, new EventArgs());
		}

		public event EventHandler TaskToRun = delegate { };

		private static int DeploymentHistoryQueueCheckInterval
		{
			get
			{
				int interval;
				Int32.TryParse(ConfigurationManager.AppSettings["DeploymentHistoryQueueCheckInterval"], out interval);
				// Clamps to at least 5000 ms: a missing setting (TryParse gives 0) or a value of
				// 2000 becomes 5000, while 30000 is kept.
				return interval < 5000 ? 5000 : interval;
			}
		}

		public static DeploymentQueueScheduler GetInstance()
		{
			return GetInstance(DeploymentHistoryQueueCheckInterval);
		}

		public static DeploymentQueueScheduler GetInstance(int withInterval)
		{
			_canStart = true;
			// The interval is used only by the first call that creates the instance; a later
			// GetInstance(1000) returns the existing timer unchanged, but still sets _canStart.
			return _deploymentQueueScheduler ??
				(_deploymentQueueScheduler = new DeploymentQueueScheduler(withInterval));
		}

		public void StartScheduler()
		{
			// Checking Enabled makes a repeated start a no-op. Checking _canStart lets a pause
			// block restarts from tick handlers.
			if (!_timer.Enabled && _canStart) _timer.Start();
		}

		public void StopScheduler()
		{
			_timer.Stop();
		}

		public void PauseScheduler()
		{
			lock (_schedulerLock)
			{
				_canStart = false;
				// The flag is cleared before stopping, so a handler finishing just afterwards
				// cannot restart the timer through StartScheduler.
				_timer.Stop();
			}

		}

		public void ResumeScheduler()
		{
			lock (_schedulerLock)
			{
				_canStart = true;
				// Unlike StartScheduler, this starts the timer unconditionally.
				_timer.Start();
			}
		}

		public void AllowStart()
		{
			lock (_schedulerLock)
			{
				_canStart = true;
			}
		}
	}
}
