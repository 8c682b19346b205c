// Stand-in for the push service (the sending side of Firebase Cloud Messaging) and the server's pushes. The server sends
// a push to a topic (a user's or subscriber's id with the app's topic suffix) in the payload the app's PushParser reads;
// each phone (the messaging stand-in, known by its token) tells which topics it takes (POST fcm/{token}/topics) and
// long-polls for the messages sent to them (GET fcm/{token}). A push reaches the phones that take its topic when sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic;
using Dormevel.Mobile.Core.BL.ActionParser;
using Newtonsoft.Json;

namespace Dormevel.Backend
{
    static class Push
    {
        sealed class Phone
        {
            public HashSet<string> Topics = new HashSet<string>();
            public readonly List<object> Queue = new List<object>();
            public int Polls;
        }

        static readonly Dictionary<string, Phone> Phones = new Dictionary<string, Phone>();
        static int _ids;

        /// <summary>How long after a reservation made for checkout its purchase reminder is sent (DORMEVEL_PURCHASE_REMINDER_SECONDS, default 10).</summary>
        static readonly TimeSpan ReminderDelay = TimeSpan.FromSeconds(double.TryParse(Environment.GetEnvironmentVariable("DORMEVEL_PURCHASE_REMINDER_SECONDS"), NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 10);

        /// <summary>fcm/{token}/topics sets the phone's topics; fcm/{token} answers its messages, waiting up to 20 s for one.</summary>
        public static object Serve(Req r)
        {
            var path = r.Path.Split('/');
            lock (Phones)
            {
                if (!Phones.TryGetValue(path[1], out var phone)) Phones[path[1]] = phone = new Phone();
                if (path.Length == 3 && path[2] == "topics" && r.Method == "POST")
                {
                    phone.Topics = new HashSet<string>(JsonConvert.DeserializeObject<List<string>>(r.Body) ?? new List<string>());
                    return true;
                }
                if (path.Length != 2 || r.Method != "GET") throw new HttpError(404, $"No endpoint {r.Method} /{r.Path}");
                var poll = ++phone.Polls; // a newer poll of the phone (after a broken connection) takes over
                var until = DateTime.UtcNow.AddSeconds(20);
                while (phone.Queue.Count == 0 && poll == phone.Polls && DateTime.UtcNow < until) Monitor.Wait(Phones, until - DateTime.UtcNow);
                if (poll != phone.Polls) return new List<object>();
                var sent = phone.Queue.ToList();
                phone.Queue.Clear();
                return sent;
            }
        }

        /// <summary>Sends a notification message with data to the topic of a user or subscriber id.</summary>
        static void Send(string id, ContentType type, string title, string body, Dictionary<string, string> data)
        {
            var topic = string.Format(GlobalConstants.PushNotifications.LastPushSubscriberVersion, id);
            data[GlobalConstants.PushNotifications.AppPushPayloadTypeKey] = type.ToString();
            data["userId"] = id;
            data["uniqueIdentifier"] = "PN" + Interlocked.Increment(ref _ids).ToString(CultureInfo.InvariantCulture);
            var message = new { to = "/topics/" + topic, notification = new { title, body }, data };
            int phones;
            lock (Phones)
            {
                var to = Phones.Values.Where(p => p.Topics.Contains(topic)).ToList();
                to.ForEach(p => p.Queue.Add(message));
                phones = to.Count;
                Monitor.PulseAll(Phones);
            }
            Console.WriteLine($"push {data["uniqueIdentifier"]} {type} to {topic} ({phones} phone(s)): {title} - {body}");
        }

        static string Price(decimal amount) => "$" + Math.Round(amount).ToString("#,0", CultureInfo.InvariantCulture);

        static string Route(List<Hop> leg) => leg[0].From.CityRef.Name + " - " + leg[leg.Count - 1].To.CityRef.Name;

        static string Dates(IEnumerable<Hop> legStarts) => string.Join(" - ", legStarts.Select(h => h.Dep.ToString("MMM d", CultureInfo.InvariantCulture)));

        /// <summary>A reservation made for checkout and not bought: its purchase reminder, from its route, dates and price, goes to its maker after ReminderDelay.</summary>
        public static void RemindOfPurchase(Store store, Principal maker, string reservation)
        {
            var id = maker.User?.Id ?? maker.Sub.NativeId;
            Task.Delay(ReminderDelay).ContinueWith(_ =>
            {
                lock (store)
                {
                    var res = store.Reservations.TryGetValue(reservation, out var r) ? r : null;
                    var it = res == null ? null : store.Search.Parse(res.ItnyId, res.Cabin);
                    if (it == null) return;
                    var first = it.Legs[0].Hops;
                    var data = new Dictionary<string, string>
                    {
                        ["orderID"] = res.Key,
                        ["dep"] = first[0].From.CityRef.Name,
                        ["arr"] = first[first.Length - 1].To.CityRef.Name,
                        ["tripDates"] = Dates(it.Legs.Select(l => l.Hops[0])),
                        ["pricePerPerson"] = Price(res.Amount),
                        ["isMultiPax"] = (res.Pax.Count > 1).ToString()
                    };
                    Send(id, ContentType.PurchaseReminder, "Book early",
                        $"{data["dep"]} - {data["arr"]}, {data["tripDates"]}: {data["pricePerPerson"]} per person. Finish your booking before the price changes.", data);
                }
            });
        }

        /// <summary>An order voided or cancelled: to its owner.</summary>
        public static void OrderCancelled(OrderRec o) =>
            Send(o.OwnerId, ContentType.OrderReservationCancelled, "Your booking has been cancelled",
                $"Your booking {o.Locator} on {Dates(new[] { o.Legs[0][0] })} from {o.Legs[0][0].From.CityRef.Name} to {o.Legs[0].Last().To.CityRef.Name} has been cancelled.",
                new Dictionary<string, string> { ["orderId"] = o.Id });

        /// <summary>A trip shared with a user: to that user.</summary>
        public static void TripShared(ShareRec share, OrderRec o, UserRec owner, UserRec with) =>
            Send(with.Id, ContentType.SharedTripCreated, owner.FullName + " shared a trip with you",
                share.LegNumber is int leg && leg >= 0 && leg < o.Legs.Count ? $"{Route(o.Legs[leg])}, {Dates(new[] { o.Legs[leg][0] })}" : $"{Route(o.Legs[0])}, {Dates(o.Legs.Select(l => l[0]))}",
                new Dictionary<string, string> { ["sharedTripKey"] = share.Key });

        /// <summary>The diagnostic screen's simulation: a favorite's price change (its price now against the one saved) to the user or subscriber.</summary>
        public static object Simulate(Store store, TestPushModel q)
        {
            if (q.NotificationType != (int)NotificationType.ItineraryPriceChangeHasOccurred) throw new HttpError(400, "Unknown notification type " + q.NotificationType);
            var data = store.UserById(q.UserId)?.Data ?? store.Subscribers.FirstOrDefault(x => x.NativeId == q.UserId)?.Data ?? throw new HttpError(404, "Unknown user");
            if (q.ItinerarySignature == null || !data.Favorites.TryGetValue(q.ItinerarySignature, out var fav)) throw new HttpError(400, "No such favorite itinerary");
            var it = store.Search.Parse(fav.ItnyId, fav.Cabin) ?? throw new HttpError(400, "The itinerary is no longer offered");
            var change = store.Search.Price(it, fav.Pax, DateTime.UtcNow).PerAdult - fav.Amount;
            var push = new Dictionary<string, string> { ["route"] = q.Route, ["dates"] = q.Dates, ["itinerarySignature"] = fav.Signature };
            if (change != 0) push["changeAmount"] = Price(Math.Abs(change));
            var title = (change > 0 ? "Price rose" : "Price dropped") + (change != 0 ? " by " + push["changeAmount"] : "");
            Send(q.UserId, change > 0 ? ContentType.FavoriteItnyPriceRiseFeed : ContentType.FavoriteItnyPriceDropFeed, title, $"{q.Route}, {q.Dates}", push);
            return new { Sent = true };
        }
    }
}
