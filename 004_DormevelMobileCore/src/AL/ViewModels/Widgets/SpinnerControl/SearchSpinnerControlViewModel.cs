/*
 * Drives the search loading spinner. Progress arriving in LoadingProgressChanged messages is
 * clamped to the range 10 to 100, an animation duration is computed for each step, and
 * LoadingProgressFormatted is published after each call to SetProgress. A timer started by
 * StartSpinner steps through a shuffled list of loading tips and publishes ChangeSpinnerText on
 * each tick. StartSpinner and StopSpinner attach and detach the timer handler and the hub
 * subscription together, and _started makes repeated starts do nothing.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.SpinnerControl
{
	public class SearchSpinnerControlViewModel : BaseScreenViewModel,
		ISubscriber<LoadingProgressChanged>
	{
		private bool _disposed;
		private bool _started;

		public int CurrentProgress
		{
			get { return _progress; }
			internal set { SetProgress(value); }
		}

		public double AnimationDurationSec { get; private set; }
		private int _progress;
		
		private int _currentIndex;

		public string CurrentProgressText 
		{
			get { return $"{CurrentProgress}%"; }
		}

		public string CurrentTipText 
		{
			get { return SearchProgressTexts[_currentIndex]; }
		}

		public List<string> SearchProgressTexts;
		private readonly ITimerService _timer;


		public SearchSpinnerControlViewModel(ITimerService timerService)
		{
			_timer = timerService;
			_currentIndex = 0;

			// Reset calls StopSpinner, which stops the timer and unsubscribes even before any
			// start, then sets progress to 10.
			Reset();
			SearchProgressTexts = GetShuffledTips();
		}

		public void StartSpinner()
		{
			if (_started)
				return;

			// Removing the handler before adding it keeps at most one TimerTick subscription.
			_timer.ScheduledEvent -= TimerTick;
			_timer.ScheduledEvent += TimerTick;
			_timer.StartCustomTimer(8);

			EventHub.Subscribe<LoadingProgressChanged>(this);
			_started = true;
		}

		public void StopSpinner()
		{
			_timer.StopTimer();
			_timer.ScheduledEvent -= TimerTick;

			EventHub.Unsubscribe(this);
			_started = false;
		}

		public void Reset()
		{
			StopSpinner();

			// Writes _progress directly, so no LoadingProgressFormatted message is published here.
			_progress = 10;
			AnimationDurationSec = 0.2;

		}

		public void HandleEvent(LoadingProgressChanged message)
		{
			SetProgress(message.Progress);
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			// This view model owns the timer service: it is stopped, detached and disposed only on
			// an explicit Dispose.
			if (disposing && _timer != null)
			{
				_timer.StopTimer();
				_timer.ScheduledEvent -= TimerTick;
				_timer.Dispose();
			}

			_disposed = true;
			
			base.Dispose(disposing);
		}

		private void SetProgress(int value)
		{
			// Out-of-range values are clamped without changing AnimationDurationSec, and a value
			// below 10 sets progress to 10 even if it was higher. Example: going from 10 to 60
			// gives (60 - 10) / 60 + 0.2, about 1.03 seconds.
			if (value < 10)
				_progress = 10;
			else if (value > 100)
				_progress = 100;
            else
            {
                AnimationDurationSec = (double)(value - _progress) / value + 0.2;
			    _progress = value;
            }

			EventHub.Publish(new LoadingProgressFormatted());
		}

		private List<string> GetShuffledTips()
		{
			var tips = new List<string>
			{
				AppStrings.LoadingTips_2,
				AppStrings.LoadingTips_3,
				AppStrings.LoadingTips_4,
				AppStrings.LoadingTips_5,
				AppStrings.LoadingTips_6,
				AppStrings.LoadingTips_7,
				AppStrings.LoadingTips_8,
				AppStrings.LoadingTips_9,
				AppStrings.LoadingTips_10,
				AppStrings.LoadingTips_11,
				AppStrings.LoadingTips_12,
				AppStrings.LoadingTips_13,
				AppStrings.LoadingTips_14,
				AppStrings.LoadingTips_15,
			};

			var rnd = new Random();

			// Ordering by a random key for each tip gives every instance its own tip order.
			var shuffled = tips.OrderBy(tip => rnd.Next()).ToList();

			return shuffled;
		}

		private void UpdateTipTextIndex()
		{
			_currentIndex++;

			// Wraps back to the first tip after the last one.
			if (_currentIndex >= SearchProgressTexts.Count || _currentIndex < 0)
				_currentIndex = 0;
		}

		private void TimerTick(object sender, EventArgs e)
		{
			UpdateTipTextIndex();

			EventHub.Publish(new ChangeSpinnerText());
		}
	}
}
