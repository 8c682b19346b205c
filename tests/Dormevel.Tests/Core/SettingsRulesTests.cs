/*
 * Checks, on an in-memory store, the rules behind the rate-app prompt, the calendar sync offer and
 * its failed-sync and tips screens, the offline-for-a-day check, and the app update prompt.
 * Dependencies are interfaces faked through Fake, a dispatch proxy that answers each call by the
 * member's name from a lambda, so a test can flip a captured local and see the next call answer
 * differently. Most managers are built afresh for each check, so anything they remember between
 * checks must live in the shared repository or database handed to them. The update prompt runs
 * against an in-memory SQLite connection holding at most one trip at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.Calendar.Managers;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The rules behind the rate-app prompt and the calendar-sync offer, on a store in memory.</summary>
    public class SettingsRulesTests
    {
        /// <summary>An interface whose members answer by name (else their type's default).</summary>
        public class Fake<T> : DispatchProxy
        {
            /// <summary>
            /// Looked up by member name on every call; null means no answer was given for that
            /// name.
            /// </summary>
            Func<string, object> _answer;
            protected override object Invoke(MethodInfo m, object[] args)
            {
                // Property reads arrive under their getter names, such as
                // "get_HasInternetConnection", so lambdas match those.
                var r = _answer?.Invoke(m.Name);
                // With no answer, a value-type result gets its default, for example false or 0,
                // and reference types and void get null.
                return r ?? (m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null);
            }
            public static T Of(Func<string, object> answer = null)
            {
                // DispatchProxy builds a class implementing T over Fake<T>, so T has to be an
                // interface; the cast through object reaches the proxy's own field.
                var p = Create<T, Fake<T>>();
                ((Fake<T>)(object)p)._answer = answer;
                return p;
            }
        }

        [Fact]
        public void Rate_app_asks_after_the_second_search_or_a_landed_leg_while_online_and_never_after_rated()
        {
            bool online = false, searchedBefore = false;
            RecentLandedSectorInfoModel landed = null;
            // Each call makes a new manager over the given store with the same fakes, which read
            // the captured online, searchedBefore and landed at call time.
            RateAppManager Manager(Repository<DepositEntity> store) => new RateAppManager(Fake<ILogger>.Of(), store,
                Fake<IOrderManager>.Of(n => n == "GetRecentLastLandedSectorInfo" ? landed : null),
                Fake<IInternetReachability>.Of(n => n == "get_HasInternetConnection" ? online : null),
                Fake<IOneShotActionManager>.Of(n => n == "GetIsDone" ? searchedBefore : null));
            // Counts how many times the manager asked through the callback.
            var asked = 0;
            void Ask(RateAppModel m) => asked++;

            var deposits = new Repository<DepositEntity>(new InMemoryDatabaseManager());
            // A second search while offline does not ask.
            Assert.False(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.Performed2ndSearch)); // offline
            online = true;
            Assert.False(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.Performed2ndSearch)); // first search
            searchedBefore = true;
            // Online with an earlier search done, the prompt is asked once.
            Assert.True(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.Performed2ndSearch));
            Assert.Equal(1, asked);

            // A fresh store starts the landed-leg checks with no record of earlier prompts.
            deposits = new Repository<DepositEntity>(new InMemoryDatabaseManager());
            Assert.False(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.LegLanded)); // after start, nothing landed
            // The fake now reports this leg as the most recent landed one.
            landed = new RecentLandedSectorInfoModel { Id = "ORD-1", SectorVirtualId = "S1", ArrivalDateUtc = DateTime.UtcNow.AddHours(1) };
            Assert.True(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.LegLanded));
            // A fresh manager refuses the same order and sector again, so the leg already asked
            // about is remembered across managers.
            Assert.False(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.LegLanded)); // same leg again
            Manager(deposits).SaveRateDialogResult(new RateAppModel { Id = "ORD-1", SectorVirtualId = "S1", RateDialogueResult = RateDialogOptionsEnum.Rate });
            // Once a Rate answer is saved for that leg, a later trigger no longer asks; two
            // prompts were shown in all.
            Assert.False(Manager(deposits).RateAppIfNeeded(Ask, RateDialogTriggerType.ReviewPassed));
            Assert.Equal(2, asked);
        }

        [Fact]
        public void Calendar_sync_offer_shows_while_sync_is_off_once_per_upcoming_trip_and_the_tips_once()
        {
            // The same settings object is returned on every call, so setting IsCalendarSyncFlight
            // later is seen by the manager.
            var settings = new AppSettings();
            // The fake returns this list from Where, so swapping its element switches the upcoming
            // trip the manager sees.
            var orders = new List<OrderEntity> { new OrderEntity { OrderId = "ORD-1", Order = "{}" } };
            var deposits = new Repository<DepositEntity>(new InMemoryDatabaseManager());
            // The first constructor argument is passed as null, as none of these checks reach it.
            var sync = new CalendarSyncManager(null, Fake<ICalendarManager>.Of(), Fake<IOrderManager>.Of(),
                Fake<IRepository<OrderEntity>>.Of(n => n == "Where" ? orders : null),
                Fake<IAppSettingsManager>.Of(n => n == "GetSettings" ? settings : null), Fake<ILogger>.Of(), deposits);

            Assert.True(sync.IsNeedToShowCalendarSyncDialog());
            sync.MarkSyncDialogAsShowed();
            Assert.False(sync.IsNeedToShowCalendarSyncDialog()); // shown for this trip
            orders[0] = new OrderEntity { OrderId = "ORD-2", Order = "{}" };
            // A different order id makes the offer due again even though it was shown for ORD-1.
            Assert.True(sync.IsNeedToShowCalendarSyncDialog());
            settings.IsCalendarSyncFlight = true;
            // With sync turned on the offer is not shown, even for a trip not yet offered.
            Assert.False(sync.IsNeedToShowCalendarSyncDialog());

            // The failed-sync screen is due only after it is requested, and showing it clears the
            // request.
            Assert.False(sync.IsNeedToShowFailedSyncDialog());
            sync.SetNeedToShowFailedSyncDialog();
            Assert.True(sync.IsNeedToShowFailedSyncDialog());
            sync.MarkFailedSyncDialogAsShowed();
            Assert.False(sync.IsNeedToShowFailedSyncDialog());

            // The tips screen is due on the first ask only; asking consumes it.
            Assert.True(sync.IsNeedToShowTipsScreen());
            Assert.False(sync.IsNeedToShowTipsScreen());
        }
    
        [Fact]
        public void Offline_more_than_a_day_means_the_last_update_failed_over_a_day_ago()
        {
            var deposits = new Repository<DepositEntity>(new InMemoryDatabaseManager());
            var updates = new UpdatersDepositUtils(deposits, Fake<ILogger>.Of());
            var day = TimeSpan.FromHours(24);
            // With no record under the last-update label the app is not counted as offline.
            Assert.False(updates.IsOfflineMoreThan(day)); // never updated

            // The record carries the last-successful-update label but a Fail result, dated 25
            // hours back, which is over the one-day span.
            var last = new DepositEntity { Label = Dormevel.Mobile.Core.GlobalConstants.DepositLabel.LastSuccessfulUpdateDateLabel, UpdateDateUtc = DateTime.UtcNow.AddHours(-25), UpdateResult = UpdateResult.Fail };
            deposits.Insert(last);
            Assert.True(updates.IsOfflineMoreThan(day));
            updates.RecordLastUpdateDate(false); // failed again just now: the last success stays 25 hours ago
            Assert.True(updates.IsOfflineMoreThan(day));
            // The same 25-hour-old date with a Success result is not offline, so age alone does
            // not decide; the stored result does.
            last.UpdateDateUtc = DateTime.UtcNow.AddHours(-25);
            last.UpdateResult = UpdateResult.Success;
            deposits.Update(last);
            Assert.False(updates.IsOfflineMoreThan(day));
        }

        /// <summary>
        /// OpenStore is emptied so an offered update does not leave the test to open a store; the
        /// logger is faked here.
        /// </summary>
        sealed class VersionChecker : AppVersionChecker
        {
            public VersionChecker(IAlertHelper alerts, IConnectionCheckUtil connection, IDeviceInfoService device, IRemoteConfigManager config, SQLite.SQLiteConnection db)
                : base(Fake<ILogger>.Of(), alerts, connection, device, config, db) { }
            protected override void OpenStore() { }
        }

        [Fact]
        public void The_update_prompt_is_skipped_offline_within_a_day_of_a_flight_or_en_route_on_a_too_old_os_and_for_no_newer_version_of_this_platform()
        {
            var online = true;
            // The database is in memory and shared by every check below, holding the trip that
            // Flight writes.
            var db = new SQLite.SQLiteConnection(":memory:");
            db.CreateTable<OrderEntity>();
            // A fresh checker per call, so no earlier prompt is remembered; the prompt counts as
            // offered when ShowOptionsDialog is called exactly once.
            bool Offered(string versions) // a fresh check of the running Android 1.0 on OS 10 against these versions
            {
                var asked = 0;
                new VersionChecker(Fake<IAlertHelper>.Of(n => n == "ShowOptionsDialog" ? asked++ : (object)null),
                    Fake<IConnectionCheckUtil>.Of(n => n == "CheckIsDeviceConnected" ? online : null),
                    Fake<IDeviceInfoService>.Of(n => n switch { "GetAppVersionShort" => "1.0", "GetDeviceType" => "Android", "GetOSVersionShort" => "10", _ => null }),
                    Fake<IRemoteConfigManager>.Of(n => n == "GetString" ? versions : null), db).CheckForUpdate().Wait();
                return asked == 1;
            }
            void Flight(double departsInHours, double arrivesInHours) // the only trip: one flight
            {
                // Clearing the table first keeps exactly one order stored, a single confirmed
                // sector with the given scheduled times.
                db.DeleteAll<OrderEntity>();
                var now = DateTime.UtcNow;
                var order = new OrderViewModel { Air = new OrderAirViewModel { AirItinerary = new OrderAirItineraryViewModel { Legs = new[] { new OrderAirItineraryLegViewModel { Sectors = new[] {
                    new OrderAirItinerarySectorViewModel { Status = "HK", OperationalTimes = new OperationalTimesModel { ScheduledDepartureUtc = now.AddHours(departsInHours), ScheduledArrivalUtc = now.AddHours(arrivesInHours) } } } } } } } };
                db.Insert(new OrderEntity { OrderId = "O1", Order = Newtonsoft.Json.JsonConvert.SerializeObject(order), ArrivalDateBestUtc = now.AddHours(arrivesInHours) });
            }
            // One Android entry offering 1.1 on OS 8.0 or later, against the running 1.0 on OS 10.
            const string newer = "[{\"Version\":\"1.1\",\"ForceUpdate\":false,\"MinimumOsVersion\":\"8.0\",\"Platform\":\"Android\"}]";
            Assert.True(Offered(newer));
            // Each variant removes one condition: another platform, the same version 1.0, a
            // minimum OS 11.0 above 10, and no entries at all.
            Assert.False(Offered(newer.Replace("Android", "iOS")));
            Assert.False(Offered(newer.Replace("1.1", "1.0")));
            Assert.False(Offered(newer.Replace("8.0", "11.0")));
            Assert.False(Offered("[]"));
            online = false;
            Assert.False(Offered(newer));
            online = true;
            // A trip departing in 5 hours, one in the air, and one landed 3 hours ago each hold
            // the prompt back; one 48 hours away does not.
            Flight(5, 13); // departs in 5 hours
            Assert.False(Offered(newer));
            Flight(-2, 6); // en route
            Assert.False(Offered(newer));
            Flight(-11, -3); // landed 3 hours ago
            Assert.False(Offered(newer));
            Flight(48, 56); // two days away
            Assert.True(Offered(newer));
        }
    }
}
