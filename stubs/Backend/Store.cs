// Stand-in for the app server's data: an in-memory store seeded from seed.json (airports,
// carriers, flights, users with orders and past searches, content, surveys) that keeps, per user or
// anonymous subscriber, what the app writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using BRIRIBEX.Web.Models.Deals;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using BRIRIBEX.Web.Models.Orders;
using BRIRIBEX.Web.Models.SurveyModels;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Newtonsoft.Json;
using AmountModel = BRIRIBEX.Web.Models.Deals.AmountModel;

namespace Dormevel.Backend
{
    // ---------- seed file ----------

    sealed class CitySeed
    {
        public string Id, Name, State, Country, CountryName, Zone, Area;
        public double Lat, Lon, Tz;
    }

    sealed class AirportSeed
    {
        public string Id, Name, City, Terminals;
        public double Lat, Lon;
        [JsonIgnore] public CitySeed CityRef;
    }

    sealed class CarrierSeed
    {
        public string Id, Name, Meal, Entertainment, BaggageUrl, CheckInUrl;
        public decimal ChangeFee, CancelFee;
        public bool Refundable, Wifi, Power, Waiver;
        public int CheckedBags, BagKg; // BagKg: a checked bag's allowance by weight (kg each), where the carrier gives it so
    }

    sealed class FlightSeed
    {
        public string Carrier, Number, From, To, Dep, Days, Aircraft;
        public int Minutes;
        public decimal Fare;
        /// <summary>The airline asks for a review of this flight (its sectors are marked for review reminders).</summary>
        public bool ReviewNotify;
        /// <summary>A child's fare on this flight, in percent of the adult fare.</summary>
        public decimal ChildFarePercent = 75;
    }

    sealed class FaqSeed { public string Key, Language, Title, Html; }

    sealed class WaiverSeed { public string Title, Html; }

    sealed class PassengerSeed { public string FirstName, LastName, Type; public DateTime Born; }

    sealed class OrderLegSeed { public string[] Flights; public int DayOffset, ScheduleChangeMinutes; }

    sealed class NoteSeed { public bool FromAgent; public int HoursAgo; public string Text; }

    sealed class OrderSeed
    {
        public string Id, Locator, Status;
        public int BookedHoursAgo, Cabin;
        public List<PassengerSeed> Passengers;
        public List<OrderLegSeed> Legs;
        public List<NoteSeed> Notes;
        public List<string> SharedWith;
        /// <summary>Set: only this leg's flight is shared (a shared flight), else the whole trip.</summary>
        public int? SharedLeg;
    }

    sealed class PastLegSeed { public string From, To; public int DayOffset; }

    sealed class PastSearchSeed
    {
        public List<PastLegSeed> Legs;
        public int Cabin, Adults, PostedDaysAgo;
        public bool Tracked;
    }

    /// <summary>A saved itinerary: its legs' flights by day offset, found by a search of the same legs.</summary>
    sealed class FavoriteSeed { public List<OrderLegSeed> Legs; public int Cabin, Adults, PostedDaysAgo; }

    sealed class UserSeed
    {
        public string Id, Email, Password, FirstName, LastName, Currency;
        public bool Metric;
        public List<OrderSeed> Orders;
        public List<PastSearchSeed> PastSearches;
        public List<FavoriteSeed> Favorites;
    }

    sealed class Seed
    {
        public List<CitySeed> Cities;
        public List<AirportSeed> Airports;
        public List<CarrierSeed> Carriers;
        public List<FlightSeed> Flights;
        public List<CurrencyConversionRateDTO> CurrencyRates;
        public List<MobileTopicModel> Content;
        public List<FaqSeed> Faq;
        public WaiverSeed Waiver;
        public List<UserTutorialModel> Tutorials;
        public List<UserSeed> Users;
        public List<SurveyModel> Surveys;

        public AirportSeed Airport(string id) => Airports.FirstOrDefault(a => a.Id.Equals(id, StringComparison.OrdinalIgnoreCase));
        public CarrierSeed Carrier(string id) => Carriers.FirstOrDefault(c => c.Id.Equals(id, StringComparison.OrdinalIgnoreCase));
        public CitySeed City(string id) => Cities.FirstOrDefault(c => c.Id.Equals(id, StringComparison.OrdinalIgnoreCase));
    }

    // ---------- kept state ----------

    /// <summary>What is kept per user or per anonymous subscriber.</summary>
    sealed class Data
    {
        public string Currency = "USD";
        public bool? Metric;
        public Dictionary<string, PastSearchRec> PastSearches = new Dictionary<string, PastSearchRec>(StringComparer.OrdinalIgnoreCase);
        public List<FeedRec> Feed = new List<FeedRec>();
        public Dictionary<string, FavRec> Favorites = new Dictionary<string, FavRec>(StringComparer.OrdinalIgnoreCase);
        public List<object> Pushes = new List<object>();
    }

    sealed class UserRec
    {
        public string Id, Email, Password, FirstName, LastName;
        public HashSet<string> Social = new HashSet<string>();
        public DateTime LastUpdate = DateTime.UtcNow;
        public Data Data = new Data();
        public List<SurveyStatModel> Stats = new List<SurveyStatModel>();
        public List<SurveyPhotoModel> Photos = new List<SurveyPhotoModel>();
        public string FullName => (FirstName + " " + LastName).Trim();
    }

    sealed class SubscriberRec
    {
        public Guid Cookie;
        public long CookieId;
        public string NativeId, UserId;
        public Data Data = new Data();
    }

    /// <summary>The caller of a request: a signed-in user or an anonymous subscriber.</summary>
    sealed class Principal
    {
        public UserRec User;
        public SubscriberRec Sub;
        public Data Data => User?.Data ?? Sub.Data;
        public string Id => User?.Id ?? "S" + Sub.CookieId.ToString(CultureInfo.InvariantCulture);
    }

    sealed class PastSearchRec
    {
        public long Id;
        public string Signature;
        public List<LegNativeApiRequest> Legs;
        public int Cabin, A, C, I;
        public AirSearchSubscriptionStatus Status;
        public DateTime DatePosted, OffsetPosted, Checked;
        public decimal Current, Offset;
    }

    sealed class FeedRec
    {
        public string Id, Signature;
        public DateTime DatePosted;
        public decimal Current, Previous;
        public bool Removed;
        public AirFareFeedType Type = AirFareFeedType.PriceChanged;
        /// <summary>The advice of the search's price prediction when the item was posted.</summary>
        public PredictionAdviceNativeApiResponse Advice;
    }

    sealed class FavRec
    {
        public string Signature, ItnyId, SearchSignature;
        public int Cabin;
        public Pax Pax;
        public DateTime DatePosted;
        public decimal Amount;
    }

    sealed class SearchRec
    {
        public string CacheKey, PastSignature;
        public List<LegNativeApiRequest> Legs;
        public int Cabin, Polls;
        public Pax Pax;
        public DateTime Created;
        public List<Itny> Itineraries;
        public List<Itny> Alternatives;
        public Dictionary<string, decimal> Accepted = new Dictionary<string, decimal>();
        public decimal? PaidPerAdult;
    }

    sealed class ReservationRec
    {
        public string Key, PrincipalId, ItnyId;
        public int Cabin;
        public Pax Pax;
        public decimal Amount;
        public DateTime Created;
    }

    sealed class AttachmentRec { public string Id, FileName; public byte[] Bytes; }

    sealed class NoteRec
    {
        public string Id, OrderId, AuthorId, Text;
        public DateTime Date;
        public bool PaymentDocs, ReplyRequired;
        public List<AttachmentRec> Attachments = new List<AttachmentRec>();
    }

    sealed class OrderRec
    {
        public string Id, OwnerId, Locator, Rebooking;
        public ReservationStatusEnum Status;
        public DateTime BookedUtc;
        public int Cabin;
        public List<PassengerSeed> Passengers;
        public List<List<Hop>> Legs;
        public Dictionary<string, int> ScheduleChanges = new Dictionary<string, int>();
        public List<NoteRec> Notes = new List<NoteRec>();
        public decimal PaidPerAdult;
        public IEnumerable<Hop> Hops => Legs.SelectMany(l => l);
        public DateTime FirstDepUtc => Legs[0][0].DepUtc;
        public DateTime LastArrUtc => Legs.Last().Last().ArrUtc;
        public bool IsCancelled => Status <= ReservationStatusEnum.Cancelled;
        public string SectorId(int leg, int hop) => Id + "-S" + (Legs.Take(leg).Sum(l => l.Count) + hop + 1).ToString(CultureInfo.InvariantCulture);
    }

    sealed class ShareRec
    {
        public string Key, OrderId, OwnerId, Phone;
        public int? LegNumber;
        public List<string> Emails = new List<string>();
        public HashSet<string> RemovedBy = new HashSet<string>();
    }

    sealed class PinRec { public string Pin; public DateTime Created; public int Failures; }

    sealed class Store
    {
        public readonly Seed Seed;
        public readonly Search Search;
        public readonly List<UserRec> Users = new List<UserRec>();
        public readonly List<SubscriberRec> Subscribers = new List<SubscriberRec>();
        public readonly Dictionary<string, UserRec> Sessions = new Dictionary<string, UserRec>();
        public readonly Dictionary<string, SearchRec> Searches = new Dictionary<string, SearchRec>();
        public readonly Dictionary<string, ReservationRec> Reservations = new Dictionary<string, ReservationRec>(StringComparer.OrdinalIgnoreCase);
        public readonly List<OrderRec> Orders = new List<OrderRec>();
        public readonly List<ShareRec> Shares = new List<ShareRec>();
        public readonly Dictionary<string, PinRec> Pins = new Dictionary<string, PinRec>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Outbox = new List<string>();
        readonly Random _random = new Random();
        long _ids = 1000;

        public static readonly TimeSpan SearchTtl = TimeSpan.FromMinutes(30);

        public Store(string seedPath)
        {
            Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath));
            foreach (var a in Seed.Airports) a.CityRef = Seed.City(a.City);
            Search = new Search(Seed);
            var now = DateTime.UtcNow;
            foreach (var u in Seed.Users)
            {
                var user = new UserRec { Id = u.Id, Email = u.Email, Password = u.Password, FirstName = u.FirstName, LastName = u.LastName };
                user.Data.Currency = u.Currency ?? "USD";
                user.Data.Metric = u.Metric;
                Users.Add(user);
                foreach (var ps in u.PastSearches ?? new List<PastSearchSeed>())
                {
                    var posted = now.AddDays(-ps.PostedDaysAgo);
                    var legs = ps.Legs.Select(l => new LegNativeApiRequest
                    {
                        DepartureLocID = l.From,
                        ArrivalLocID = l.To,
                        DepartureDate = DateTime.SpecifyKind(now.Date.AddDays(l.DayOffset), DateTimeKind.Utc)
                    }).ToList();
                    var rec = TrackSearch(user.Data, legs, ps.Cabin, new Pax { A = ps.Adults }, posted);
                    rec.Status = ps.Tracked ? AirSearchSubscriptionStatus.Enabled : AirSearchSubscriptionStatus.Disabled;
                }
                foreach (var fs in u.Favorites ?? new List<FavoriteSeed>())
                {
                    var legs = fs.Legs.Select(l => new LegOpt { Hops = l.Flights.Select(code => Search.MakeHop(Seed.Flights.First(f => f.Carrier + f.Number == code), now.Date.AddDays(l.DayOffset))).ToArray() }).ToArray();
                    var it = new Itny { Legs = legs, Cabin = fs.Cabin };
                    var pax = new Pax { A = fs.Adults };
                    var asked = legs.Select(l => new LegNativeApiRequest { DepartureLocID = "C-" + l.Hops[0].From.City, ArrivalLocID = "C-" + l.Hops.Last().To.City, DepartureDate = DateTime.SpecifyKind(l.Hops[0].Dep.Date, DateTimeKind.Utc) });
                    user.Data.Favorites[it.Signature] = new FavRec { Signature = it.Signature, ItnyId = it.Id, Cabin = fs.Cabin, Pax = pax, SearchSignature = SearchSignature(asked, fs.Cabin), DatePosted = now.AddDays(-fs.PostedDaysAgo), Amount = Search.Price(it, pax, now).PerAdult };
                }
            }
            foreach (var u in Seed.Users)
                foreach (var o in u.Orders ?? new List<OrderSeed>())
                    AddOrder(u, o, now);
        }

        public string NewId(string prefix) => prefix + (++_ids).ToString(CultureInfo.InvariantCulture);

        public string NewToken() => Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");

        public string NewPin() => _random.Next(0, 10000).ToString("0000", CultureInfo.InvariantCulture);

        public UserRec UserByEmail(string email) =>
            Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public UserRec UserById(string id) => Users.FirstOrDefault(u => string.Equals(u.Id, id, StringComparison.OrdinalIgnoreCase));

        public string Mail(string to, string subject, string text)
        {
            var line = $"mail to {to}: {subject} - {text}";
            Outbox.Add(line);
            Console.WriteLine(line);
            return line;
        }

        // ---------- subscribers and sessions ----------

        public SubscriberRec Subscriber(Guid cookie, bool create)
        {
            var sub = Subscribers.FirstOrDefault(s => s.Cookie == cookie);
            if (sub == null && create)
            {
                sub = new SubscriberRec { Cookie = cookie == Guid.Empty ? Guid.NewGuid() : cookie, CookieId = ++_ids };
                sub.NativeId = "NS" + sub.CookieId.ToString(CultureInfo.InvariantCulture);
                Subscribers.Add(sub);
            }
            return sub;
        }

        public string OpenSession(UserRec user, Guid? subscriberCookie)
        {
            var token = NewToken();
            Sessions[token] = user;
            if (subscriberCookie.HasValue)
            {
                var sub = Subscriber(subscriberCookie.Value, false);
                if (sub != null)
                {
                    // What the anonymous subscriber kept moves over to the account it signs into.
                    sub.UserId = user.Id;
                    foreach (var ps in sub.Data.PastSearches.Values) user.Data.PastSearches.TryAdd(ps.Signature, ps);
                    foreach (var fav in sub.Data.Favorites.Values) user.Data.Favorites.TryAdd(fav.Signature, fav);
                    sub.Data.PastSearches.Clear();
                    sub.Data.Favorites.Clear();
                }
            }
            return token;
        }

        // ---------- past searches and the fare feed ----------

        /// <summary>The app's own search signature: leg date, origin and destination (metro when known) and cabin.</summary>
        public string SearchSignature(IEnumerable<LegNativeApiRequest> legs, int cabin) =>
            string.Join(",", legs.Select(l => string.Format("{0}-{1}-{2}",
                l.DepartureDate.Date.ToString(CultureInfo.InvariantCulture),
                Search.MetroOrAirport(l.DepartureLocID), Search.MetroOrAirport(l.ArrivalLocID)))) + "|" + cabin.ToString(CultureInfo.InvariantCulture);

        /// <summary>The cheapest price per adult of a search (0 when nothing is found), and its itineraries for a prediction.</summary>
        (decimal Price, List<Itny> Found) Cheapest(List<LegNativeApiRequest> legs, int cabin, Pax pax, DateTime at)
        {
            var found = Search.Run(legs, cabin, pax, at);
            var first = found.FirstOrDefault(i => !i.IsAlt);
            return (first == null ? 0 : Search.Price(first, pax, at).PerAdult, found);
        }

        /// <summary>Records a search (or refreshes it) among the caller's past searches.</summary>
        public PastSearchRec TrackSearch(Data data, List<LegNativeApiRequest> legs, int cabin, Pax pax, DateTime now)
        {
            var signature = SearchSignature(legs, cabin);
            if (!data.PastSearches.TryGetValue(signature, out var rec) || rec.Status == AirSearchSubscriptionStatus.Removed)
            {
                var price = Cheapest(legs, cabin, pax, now).Price;
                rec = new PastSearchRec
                {
                    Id = ++_ids,
                    Signature = signature,
                    Legs = legs,
                    Cabin = cabin,
                    A = pax.A,
                    C = pax.C,
                    I = pax.I,
                    Status = AirSearchSubscriptionStatus.Enabled, // a new search is tracked, as its results screen starts
                    DatePosted = now,
                    OffsetPosted = now,
                    Checked = now,
                    Current = price,
                    Offset = price
                };
                data.PastSearches[signature] = rec;
            }
            return rec;
        }

        /// <summary>
        /// Prices the caller's upcoming past searches again (at most every ten minutes each).
        /// </summary>
        public void RefreshPastSearches(Data data, DateTime now)
        {
            foreach (var ps in data.PastSearches.Values.Where(p => p.Status != AirSearchSubscriptionStatus.Removed))
            {
                if (ps.Legs[0].DepartureDate.Date < now.Date || now - ps.Checked < TimeSpan.FromMinutes(10)) continue;
                ps.Checked = now;
                var pax = new Pax { A = ps.A, C = ps.C, I = ps.I };
                var (price, found) = Cheapest(ps.Legs, ps.Cabin, pax, now);
                NewPrice(data, ps, price, now, () => Search.Predict(found, pax, now));
            }
        }

        /// <summary>
        /// A changed price of a tracked search becomes a fare feed item with the advice of the
        /// search's prediction; an unchanged one becomes a prediction item when the prediction
        /// expects the price to stay and its advice was not the search's last item.
        /// </summary>
        public void NewPrice(Data data, PastSearchRec ps, decimal price, DateTime now, Func<PricePredictionNativeApiResponse> predict)
        {
            if (price == 0 || ps.Status != AirSearchSubscriptionStatus.Enabled && price == ps.Current) return;
            var prediction = ps.Status == AirSearchSubscriptionStatus.Enabled ? predict() : null;
            if (price == ps.Current)
            {
                var last = data.Feed.LastOrDefault(f => f.Signature == ps.Signature && !f.Removed);
                if (prediction?.FlightDatePair.RiseEffect == RiseEffects.Remains
                    && (last?.Type != AirFareFeedType.PricePrediction || last.Advice?.FareAdviceType != prediction.Advices.FareAdviceType))
                    data.Feed.Add(new FeedRec { Id = NewId("F"), Signature = ps.Signature, DatePosted = now, Current = price, Previous = price, Type = AirFareFeedType.PricePrediction, Advice = prediction.Advices });
                return;
            }
            if (ps.Status == AirSearchSubscriptionStatus.Enabled)
                data.Feed.Add(new FeedRec { Id = NewId("F"), Signature = ps.Signature, DatePosted = now, Current = price, Previous = ps.Current, Advice = prediction?.Advices });
            ps.Offset = ps.Current;
            ps.OffsetPosted = ps.DatePosted;
            ps.Current = price;
            ps.DatePosted = now;
        }

        public GeoLocationAirportModel Place(string key)
        {
            var airports = Search.Resolve(key);
            if (airports.Count == 0) return null;
            var a = airports[0];
            bool city = airports.Count > 1 || key.StartsWith("C-", StringComparison.OrdinalIgnoreCase);
            var c = a.CityRef;
            return new GeoLocationAirportModel
            {
                LocationKey = city ? "C-" + c.Id : "P-" + a.Id,
                LocationID = city ? c.Id : a.Id,
                LocationMatch = city ? LocationMatchEnum.MetroID : LocationMatchEnum.LocationID,
                CountryID = c.Country,
                MetroID = c.Id,
                StateID = c.State,
                AreaID = c.Area,
                ZoneID = c.Zone,
                TimeOffsetHrs = c.Tz,
                FullName = city ? $"{c.Name}, {c.CountryName} (all airports)" : $"{a.Name} ({a.Id}), {c.Name}, {c.CountryName}",
                ShortName = c.Name,
                Latitude = city ? c.Lat : a.Lat,
                Longitude = city ? c.Lon : a.Lon,
                Airport = city ? null : a.Name
            };
        }

        public BRIRIBEX.Web.Models.Deals.AirPastSearchModel ToModel(PastSearchRec p, string currency)
        {
            var rate = Rate(currency);
            var legs = p.Legs.Select(l => new LegSummaryModel
            {
                DepartureLocation = Place(l.DepartureLocID),
                ArrivalLocation = Place(l.ArrivalLocID),
                DepartureDate = l.DepartureDate.Date,
                DepartureDateOffsetNegative = l.DepartureDateOffsetNegative,
                DepartureDateOffsetPositive = l.DepartureDateOffsetPositive
            }).ToList();
            legs.ForEach(l => l.PopulateSignature());
            bool roundTrip = legs.Count == 2 && legs[0].DepartureLocation?.MetroID == legs[1].ArrivalLocation?.MetroID
                             && legs[0].ArrivalLocation?.MetroID == legs[1].DepartureLocation?.MetroID;
            return new BRIRIBEX.Web.Models.Deals.AirPastSearchModel
            {
                Id = p.Id,
                Signature = p.Signature,
                Legs = legs,
                CabinType = Search.CabinName(p.Cabin),
                CabinTypeValue = Search.CabinEnum(p.Cabin),
                Adults = p.A,
                Children = p.C,
                Infants = p.I,
                IsRoundTrip = roundTrip,
                DatePosted = p.DatePosted,
                AmountCurrent = new AmountModel { AmountValue = Math.Round(p.Current * rate.Value, 2), Currency = rate.Key },
                OffsetPosted = p.OffsetPosted,
                AmountOffset = new AmountModel { AmountValue = Math.Round((p.Current - p.Offset) * rate.Value, 2), Currency = rate.Key }, // the change since the price before
                Status = p.Status
            };
        }

        /// <summary>The rates between every two currencies of the seed, which gives them from USD.</summary>
        public List<CurrencyConversionRateDTO> Rates() => Seed.CurrencyRates.SelectMany(from => Seed.CurrencyRates.Select(to => new CurrencyConversionRateDTO
        {
            BaseCurrencyID = from.CounterCurrencyID,
            CounterCurrencyID = to.CounterCurrencyID,
            ExchangeRate = Math.Round(to.ExchangeRate / from.ExchangeRate, 6)
        })).ToList();

        /// <summary>Rate from the search currency (USD) to the asked one; USD when unknown.</summary>
        public KeyValuePair<string, decimal> Rate(string currency)
        {
            var r = Seed.CurrencyRates.FirstOrDefault(x => x.BaseCurrencyID == Search.Currency && string.Equals(x.CounterCurrencyID, currency, StringComparison.OrdinalIgnoreCase));
            return r == null ? new KeyValuePair<string, decimal>(Search.Currency, 1m) : new KeyValuePair<string, decimal>(r.CounterCurrencyID, r.ExchangeRate);
        }

        // ---------- orders ----------

        void AddOrder(UserSeed owner, OrderSeed o, DateTime now)
        {
            var rec = new OrderRec
            {
                Id = o.Id,
                OwnerId = owner.Id,
                Locator = o.Locator,
                Status = o.Status == "Cancelled" ? ReservationStatusEnum.Cancelled : ReservationStatusEnum.Completed_Closed,
                BookedUtc = now.AddHours(-o.BookedHoursAgo),
                Cabin = o.Cabin,
                Passengers = o.Passengers,
                Legs = new List<List<Hop>>()
            };
            foreach (var leg in o.Legs)
            {
                var hops = new List<Hop>();
                var date = now.Date.AddDays(leg.DayOffset);
                foreach (var code in leg.Flights)
                {
                    var f = Seed.Flights.First(x => x.Carrier + x.Number == code);
                    var hop = Search.MakeHop(f, hops.Count == 0 ? date : hops.Last().Arr.Date);
                    if (leg.ScheduleChangeMinutes != 0)
                    {
                        // The airline moved this flight: the order holds the new times until acknowledged.
                        hop.Dep = hop.Dep.AddMinutes(leg.ScheduleChangeMinutes);
                        hop.Arr = hop.Arr.AddMinutes(leg.ScheduleChangeMinutes);
                    }
                    hops.Add(hop);
                }
                rec.Legs.Add(hops);
                if (leg.ScheduleChangeMinutes != 0)
                    for (int h = 0; h < hops.Count; h++) rec.ScheduleChanges[rec.SectorId(rec.Legs.Count - 1, h)] = leg.ScheduleChangeMinutes;
            }
            var itny = new Itny { Cabin = rec.Cabin, Legs = rec.Legs.Select(l => new LegOpt { Hops = l.ToArray() }).ToArray() };
            rec.PaidPerAdult = Search.Price(itny, new Pax(), rec.BookedUtc).PerAdult;
            foreach (var n in o.Notes ?? new List<NoteSeed>())
                rec.Notes.Add(new NoteRec { Id = NewId("N"), OrderId = rec.Id, AuthorId = n.FromAgent ? null : owner.Id, Text = n.Text, Date = now.AddHours(-n.HoursAgo) });
            Orders.Add(rec);
            if (o.SharedWith != null && o.SharedWith.Count > 0)
                Shares.Add(new ShareRec { Key = NewId("SH"), OrderId = rec.Id, OwnerId = owner.Id, Emails = o.SharedWith.ToList(), LegNumber = o.SharedLeg });
        }

        public Itny ItnyOf(OrderRec o) => new Itny { Cabin = o.Cabin, Legs = o.Legs.Select(l => new LegOpt { Hops = l.ToArray() }).ToArray() };

        public bool IsUpcoming(OrderRec o, DateTime now) => !o.IsCancelled && o.LastArrUtc >= now;

        GeoLocationAirportModel AirportPlace(AirportSeed a) => Place("P-" + a.Id);

        static string Hours(double h) => $"{(int)h}h {(int)Math.Round((h - (int)h) * 60)}m";

        /// <summary>An order as the app reads it, with live times, gates and seats computed for now.</summary>
        public OrderModel ToModel(OrderRec o, DateTime now)
        {
            var itny = ItnyOf(o);
            var userSeed = UserById(o.OwnerId);
            var sectors = new List<ItineraryDetailsInnerSectorModel>();
            var legs = new List<ItineraryDetailsInnerLegModel>();
            for (int l = 0; l < o.Legs.Count; l++)
            {
                var leg = itny.Legs[l];
                var legSectors = new List<ItineraryDetailsInnerSectorModel>();
                for (int h = 0; h < leg.Hops.Length; h++)
                {
                    var hop = leg.Hops[h];
                    var c = Seed.Carrier(hop.F.Carrier);
                    var id = o.SectorId(l, h);
                    int delay = Search.Hash(id) % 4 == 0 ? 10 + Search.Hash(id + "d") % 35 : 0;
                    var times = new OperationalTimesModel
                    {
                        ScheduledDeparture = hop.Dep,
                        ScheduledDepartureUtc = hop.DepUtc,
                        ScheduledArrival = hop.Arr,
                        ScheduledArrivalUtc = hop.ArrUtc
                    };
                    if (!o.IsCancelled && now >= hop.DepUtc.AddHours(-3))
                    {
                        times.EstimatedDeparture = hop.Dep.AddMinutes(delay);
                        times.EstimatedDepartureUtc = hop.DepUtc.AddMinutes(delay);
                        times.EstimatedArrival = hop.Arr.AddMinutes(delay);
                        times.EstimatedArrivalUtc = hop.ArrUtc.AddMinutes(delay);
                        if (now >= hop.DepUtc.AddMinutes(delay))
                        {
                            times.ActualDeparture = times.EstimatedDeparture;
                            times.ActualDepartureUtc = times.EstimatedDepartureUtc;
                        }
                        if (now >= hop.ArrUtc.AddMinutes(delay))
                        {
                            times.ActualArrival = times.EstimatedArrival;
                            times.ActualArrivalUtc = times.EstimatedArrivalUtc;
                        }
                    }
                    bool gatesKnown = !o.IsCancelled && now >= hop.DepUtc.AddHours(-24);
                    var layover = leg.LayoverType(h);
                    legSectors.Add(new ItineraryDetailsInnerSectorModel
                    {
                        SectorId = id,
                        VirtualSectorId = id,
                        MarketingCarrierId = c.Id,
                        MarketingCarrier = c.Name,
                        OperatingCarrierId = c.Id,
                        OperatingCarrier = c.Name,
                        MarketingFlightNumber = hop.F.Number,
                        OperatingFlightNumber = hop.F.Number,
                        FareOwnerCarrierID = leg.Carrier,
                        AirlineRecordLocator = o.Locator,
                        DepartureDate = hop.Dep,
                        DepartureLocation = AirportPlace(hop.From),
                        DepartureTerminal = Search.Terminal(hop.From, hop.Code),
                        DepartureGate = gatesKnown ? "B" + (Search.Hash(id + "g") % 40 + 1).ToString(CultureInfo.InvariantCulture) : null,
                        ArrivalDate = hop.Arr,
                        ArrivalLocation = AirportPlace(hop.To),
                        ArrivalTerminal = Search.Terminal(hop.To, hop.Code),
                        ArrivalGate = gatesKnown ? "A" + (Search.Hash(id + "a") % 30 + 1).ToString(CultureInfo.InvariantCulture) : null,
                        Baggage = gatesKnown ? (Search.Hash(id + "b") % 12 + 1).ToString(CultureInfo.InvariantCulture) : null,
                        FlightDaysDifference = (hop.Arr.Date - hop.Dep.Date).Days > 0 ? "+" + (hop.Arr.Date - hop.Dep.Date).Days : null,
                        GroundDurationHours = h < leg.Hops.Length - 1 ? Math.Round(leg.Layover(h).TotalHours, 2) : 0,
                        OvernightRequired = layover.HasFlag(Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.LayoverTypeNativeApiModel.OvernightRequired),
                        AirportChangeRequired = layover.HasFlag(Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.LayoverTypeNativeApiModel.AirportChangeRequired),
                        TightConnection = layover.HasFlag(Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.LayoverTypeNativeApiModel.TightConnection),
                        IsNotLastSector = h < leg.Hops.Length - 1,
                        AmenitiesDetails = Search.Amenities(hop, o.Cabin),
                        FlightLengthMiles = (int)(Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.GeoLocationNativeApiModel.KMToMiles(
                            Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.GeoLocationNativeApiModel.DistanceVincentyMeters(Search.Geo(hop.From), Search.Geo(hop.To)) / 1000)),
                        CabinTypeValue = Search.CabinEnum(o.Cabin),
                        CheckInDate = hop.Dep.AddHours(-24),
                        OperationalTimes = times,
                        AircraftType = hop.F.Aircraft,
                        TransportType = Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.AircraftTransportType.Aircraft,
                        AllowedBaggageKnown = true,
                        BaggageAllowType = c.BagKg > 0 ? "K" : "PC",
                        BaggageAllowUnits = (c.CheckedBags + (o.Cabin == 2 || o.Cabin == 4 ? 1 : 0)) * (c.BagKg > 0 ? c.BagKg : 1),
                        BaggageAllowTypeValue = c.BagKg > 0 ? Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities.BaggageAllowanceType.Weight : Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities.BaggageAllowanceType.Unit,
                        FareBasis = Search.FareBasis(hop, o.Cabin, o.BookedUtc),
                        Status = o.IsCancelled ? "XX" : "HK",
                        SectorStatus = o.IsCancelled ? SectorStatusTypeEnum.X : SectorStatusTypeEnum.OK,
                        IsScheduleChange = o.ScheduleChanges.ContainsKey(id),
                        IsReviewNotify = hop.F.ReviewNotify,
                        Seats = string.Join(",", o.Passengers.Select((p, n) => Seat(id, n)))
                    });
                }
                sectors.AddRange(legSectors);
                legs.Add(new ItineraryDetailsInnerLegModel
                {
                    LegId = o.Id + "-L" + (l + 1).ToString(CultureInfo.InvariantCulture),
                    NumberOfStops = leg.Hops.Length - 1,
                    TotalTravelTime = Hours(leg.Hours),
                    TravelDurationHours = Math.Round(leg.Hours, 2),
                    DepartureLocation = AirportPlace(leg.Hops[0].From),
                    ArrivalLocation = AirportPlace(leg.Hops.Last().To),
                    MarketingCarrierId = leg.Carrier,
                    PrimaryFareOwnerID = leg.Carrier,
                    Sectors = legSectors.ToArray()
                });
            }
            var carriers = itny.Legs.Select(l => Seed.Carrier(l.Carrier)).ToList();
            var changeFee = carriers.Max(c => c.ChangeFee); // the fare's own penalty; a waiver in force spares it when the trip is changed
            var cancelFee = carriers.Max(c => c.CancelFee);
            bool refundable = carriers.All(c => c.Refundable);
            var passengers = o.Passengers.Select((p, n) => new PassengerModel
            {
                ExternalID = o.Id + "-P" + (n + 1).ToString(CultureInfo.InvariantCulture),
                TicketNumbers = new[] { "0" + (Search.Hash(o.Id + n) % 1000000000).ToString("000000000", CultureInfo.InvariantCulture) + n.ToString(CultureInfo.InvariantCulture) },
                BookingInfo = itny.Legs.SelectMany((leg, l) => leg.Hops.Select((hop, h) => new AirPassengerSectorModel
                {
                    CabinType = Search.CabinName(o.Cabin),
                    FareBasis = Search.FareBasis(hop, o.Cabin, o.BookedUtc),
                    FareOwnerCarrierID = leg.Carrier,
                    PTC = p.Type,
                    RBD = Search.FareBasis(hop, o.Cabin, o.BookedUtc).Substring(0, 1),
                    Seat = Seat(o.SectorId(l, h), n),
                    Status = o.IsCancelled ? "XX" : "HK",
                    Meal = "Standard",
                    ValidatingCarrierID = itny.Legs[0].Carrier
                })).ToArray(),
                Penalty = new PenaltyModel
                {
                    PenIndicator = refundable ? BRIRIBEX.Web.Models.Flights.RefundIndicator.PartiallyRefundable : BRIRIBEX.Web.Models.Flights.RefundIndicator.NonRefundable,
                    PenChangeIndicator = changeFee == 0 ? BRIRIBEX.Web.Models.Flights.ChangeIndicator.FreeChange : BRIRIBEX.Web.Models.Flights.ChangeIndicator.PaidChange,
                    CancelAmountPerPerson = new AmountModel { AmountValue = cancelFee, Currency = Search.Currency },
                    CancelAmount = cancelFee,
                    CancelCurrency = Search.Currency,
                    ChangeAmountPerPerson = new AmountModel { AmountValue = changeFee, Currency = Search.Currency },
                    ChangeAmount = changeFee,
                    ChangeCurrency = Search.Currency
                },
                Person = new PersonModel { FirstName = p.FirstName, LastName = p.LastName, Type = p.Type, DateOfBirth = p.Born }
            }).ToArray();
            bool upcoming = IsUpcoming(o, now);
            bool waiver = carriers.Any(c => c.Waiver);
            return new OrderModel
            {
                OrderId = o.Id,
                Status = o.Status,
                IsCanCancel = upcoming && o.FirstDepUtc > now,
                IsCanModify = upcoming && o.FirstDepUtc > now,
                ShouldDisplayBookWithConfidenceBanner = upcoming && waiver,
                ShouldDisplayCoronavirusWaiverOptionsInfo = upcoming && waiver,
                // A flight moved by four hours or more upsets the trip: the traveler is asked how to handle it until they answer.
                ShouldDisplayScheduleChangeRebookingRequiredDialog = upcoming && o.Rebooking == null && o.ScheduleChanges.Values.Any(m => Math.Abs(m) >= 240),
                AirItinerary = new ItineraryDetailsInnerModel
                {
                    ItineraryId = itny.Id,
                    Legs = legs.ToArray(),
                    Passengers = passengers,
                    IsRoundTrip = legs.Count == 2 && legs[0].DepartureLocation.MetroID == legs[1].ArrivalLocation.MetroID,
                    Properties = o.ScheduleChanges.Count > 0 ? ItineraryProperties.IsScheduleChange : ItineraryProperties.UNDEFINED,
                    AirlineRecordLocator = o.Locator,
                    AirlineRecordLocators = new[] { o.Locator }
                }
            };
        }

        static string Seat(string sectorId, int passenger) =>
            (Search.Hash(sectorId) % 30 + 8).ToString(CultureInfo.InvariantCulture) + "ABCDEF"[passenger % 6];
    }
}
