/*
 * Coordinates updater runs. A full update picks an update sequence from onboarding status and the
 * sequence type, then runs it while holding a one-slot semaphore. Overlapping Update calls
 * therefore run one after another. ForceUpdate bypasses that semaphore and runs a single updater
 * found in the registry. Post-processing walks every registered updater on the thread pool. The
 * outdated and offline checks delegate to the updater deposit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.UpdateOrder;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Managers
{
	//Updater is blocked by update queue (_sequenceSemaphore)
	public sealed class UpdateManager : IUpdateManager
	{
		#region Private fields

		private const string Caller = "UpdateManager";

		private readonly IUpdatersRegistry _updatersRegistry;
		private readonly IBackgroundUpdateOrder _updateOrder;
		private readonly IUpdaterDeposit _updaterDeposit;
		private readonly ILogger _logger;
		private IAuthenticationManager _authManager;

		private IAuthenticationManager AuthManager =>
			_authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

		/// <summary>
		/// The semaphore is created with one slot, so only one sequence runs at a time. A later
		/// Update call waits for the current one to release.
		/// </summary>
		private readonly SemaphoreSlim _sequenceSemaphore;

		#endregion

		#region Constructor

		public UpdateManager(IUpdatersRegistry updatersRegistry, IBackgroundUpdateOrder updateOrder, IUpdaterDeposit updaterDeposit, ILogger logger)
		{
			_updatersRegistry = updatersRegistry;
			_updateOrder = updateOrder;
			_updaterDeposit = updaterDeposit;
			_logger = logger;

			_sequenceSemaphore = new SemaphoreSlim(1);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// The semaphore is not taken here, so a forced update can run alongside a full sequence.
		/// An unknown type is skipped without error, and any exception is logged rather than
		/// rethrown.
		/// </summary>
		public async Task ForceUpdate(UpdateType updateType, RequestPriority priority, bool isUpdatingEvents, bool generateNotifications = false,
			params object[] args)
		{
			try
			{
				_logger.Info($"{Caller}.{nameof(ForceUpdate)}({updateType}, {args})", "Start");

				var updater = FindUpdater(updateType);
				if (updater != null)
				{
					await updater.ForceUpdate(priority, isUpdatingEvents, args).ConfigureAwait(false);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("UpdateManager.ForceUpdate", ex.Message, ex);
			}
		}

		public async Task Update(CancellationToken token, RequestPriority priority, bool isUpdatingEvents,
			UpdateSequenceType sequenceType = UpdateSequenceType.Undefined)
		{
			// The wait takes no token, so a cancelled caller still queues behind a running
			// sequence. Cancellation is observed only inside ProceedUpdates.
			await _sequenceSemaphore.WaitAsync();
			try
			{
				_logger.Info($"{Caller}.{nameof(Update)}({priority}, {isUpdatingEvents}, {sequenceType})", "Start");
				var updateSequence = GetUpdateSequence(sequenceType);
				await updateSequence.ProceedUpdates(token, priority, isUpdatingEvents).ConfigureAwait(false);
			}
			finally
			{
				// Releasing in finally keeps later Update calls from blocking forever when a
				// sequence throws. The exception itself still reaches the caller.
				_sequenceSemaphore.Release();
			}
		}

		/// <summary>
		/// Only updaters that implement IPostProcessable are called, in registry order. The rest
		/// are skipped by the null-conditional cast.
		/// </summary>
		public Task PostUpdateProcessing()
		{
			return Task.Run(() =>
			{
				foreach (var updater in _updatersRegistry)
				{
					(updater as IPostProcessable)?.PostUpdateProcessing();
				}
			});
		}

		/// <summary>
		/// With no deposit, data counts as outdated, so callers lean toward updating.
		/// </summary>
		public bool IsDataOutdated(TimeSpan syncInterval)
		{
			if (_updaterDeposit == null)
			{
				return true;
			}

			return _updaterDeposit.IsDataOutdated(syncInterval);
		}

		/// <summary>
		/// With no deposit, the device is never reported as offline too long.
		/// </summary>
		public bool IsOfflineMoreThan(TimeSpan syncInterval)
		{
			if (_updaterDeposit == null)
			{
				return false;
			}

			return _updaterDeposit.IsOfflineMoreThan(syncInterval);
		}

		/// <summary>
		///     For testing purpose
		/// </summary>
		internal IUpdater FindUpdater(UpdateType updaterType)
		{
			return _updatersRegistry.FindUpdater(updaterType);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Subscriber status is checked first and overrides a Login request. Subscriber and Login
		/// sets are built fresh on each call. Any other case reuses the injected update order.
		/// </summary>
		private IBackgroundUpdateOrder GetUpdateSequence(UpdateSequenceType sequenceType)
		{
			var isSubscriber = AuthManager.OnboardingStatus.IsSubscriber();
			if (isSubscriber)
			{
				return new SubscriberUpdatersSet(_updatersRegistry, _logger);
			}

			if (sequenceType == UpdateSequenceType.Login)
			{
				return new LoginUpdatersSet(_updatersRegistry, _logger);
			}

			return _updateOrder;
		}

		#endregion
	}
}
