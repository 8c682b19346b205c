/*
 * Estimates the server's current time from one reply of IServerDateTimeService. While no reply is
 * stored, reading ServerUtcNow, ServerLocalTime or Offset starts TryRetrieveServerDateTime in the
 * background. Meanwhile those reads return the device clock or a default offset. After a reply is
 * stored, times are the reply's values plus the seconds elapsed on IMonotonicTimeProvider since it
 * arrived. Changes to the device clock therefore do not shift them. Services are resolved lazily
 * from App.IoCContainer.
 */
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.Utils.Time
{
    public class ServerDateTime : IServerDateTime
    {
        private ILogger _logger;
        private IServerDateTimeService _serverDatetimeService;
        private IMonotonicTimeProvider _monotonicTimeProvider;

        /// <summary>
        /// Monotonic reading, in seconds, taken right after the reply arrived; elapsed time is
        /// measured from it.
        /// </summary>
        private double _serverTimeRetrievedTimeStamp;
        private ServerDateTimeModel _serverDateTimeModel;

        private string _caller => nameof(ServerDateTime);

        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
        private IServerDateTimeService ServerDatetimeService => _serverDatetimeService ?? (_serverDatetimeService = App.IoCContainer.Resolve<IServerDateTimeService>());
        private IMonotonicTimeProvider MonotonicTimeProvider => _monotonicTimeProvider ?? (_monotonicTimeProvider = App.IoCContainer.Resolve<IMonotonicTimeProvider>());

        public bool IsResolved => _serverDateTimeModel != null;

        public DateTime ServerUtcNow
        {
            get
            {
                if (_serverDateTimeModel == null)
                {
                    TryRetrieveServerDateTime();
                    return DateTime.UtcNow;
                }

                // E.g. a stored UTC of 12:00:00.200 with a timestamp of 100 s, read when the
                // provider shows 130 s, gives 12:00:30.200.
                return _serverDateTimeModel.UTC
                    .AddSeconds(MonotonicTimeProvider.Seconds - _serverTimeRetrievedTimeStamp);
            }
        }

        public DateTime ServerLocalTime
        {
            get
            {
                if (_serverDateTimeModel == null)
                {
                    TryRetrieveServerDateTime();
                    return DateTime.Now;
                }

                // Advances the server's local wall time by the same elapsed seconds; unlike
                // ServerUtcNow, this value does not include the 200 ms added to UTC.
                return _serverDateTimeModel.Local.DateTime
                    .AddSeconds(MonotonicTimeProvider.Seconds - _serverTimeRetrievedTimeStamp);
            }
        }

        public TimeSpan Offset
        {
            get
            {
                if (_serverDateTimeModel == null)
                {
                    TryRetrieveServerDateTime();
                    return GlobalConstants.Api.DefaultServerTimeOffset;
                }
                return _serverDateTimeModel.Offset;
            }
        }

        /// <summary>
        /// Returns at once; the fetch runs on the thread pool and is not awaited, so callers see
        /// success only through IsResolved. While nothing is stored, each call starts another
        /// fetch.
        /// </summary>
        public void TryRetrieveServerDateTime()
        {
            if (_serverDateTimeModel != null)
                return;

            Task.Run(async () =>
            {
                try
                {
                    // The model is kept only after the checks below, so a MinValue or MaxValue reply
                    // leaves IsResolved false.
                    var serverDateTimeModel = await ServerDatetimeService.GetServerDateTime(RequestPriority.UserInitiated);
                    // The timestamp is taken before validation so it marks the moment the reply
                    // was received.
                    var retrievedTimeStamp = MonotonicTimeProvider.Seconds;

                    if (serverDateTimeModel == null || serverDateTimeModel.UTC == DateTime.MinValue || serverDateTimeModel.UTC == DateTime.MaxValue)
                        return;

                    // The timestamp is stored before the model, so a getter that sees the model
                    // already has its matching timestamp in program order.
                    _serverTimeRetrievedTimeStamp = retrievedTimeStamp;
                    _serverDateTimeModel = serverDateTimeModel;

                    // compensate difference between client and server
                    _serverDateTimeModel.UTC = _serverDateTimeModel.UTC.AddMilliseconds(200); 

                    Logger.Info(_caller, $"Current server UTC time : {_serverDateTimeModel.UTC:MMMM dd, yyyy __ h:mm:ss:fff}");
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the model stays null, so the next getter read
                    // tries again.
                    Logger.Error(_caller, ex.Message, ex);
                }
            });
        }
    }
}
