// Stand-in for the app server's flight search: builds itineraries, prices, leg details and fare
// rules from the seeded flight table (seed.json), in the core's own request/response classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRIRIBEX.Web.Models.Amenities;
using BRIRIBEX.Web.Models.Enums;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Backend
{
    /// <summary>One scheduled flight on one date, times local to each airport.</summary>
    sealed class Hop
    {
        public FlightSeed F;
        public AirportSeed From, To;
        public DateTime Dep, Arr;
        public string Code => F.Carrier + F.Number;
        public string Key => Code + "-" + Dep.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        public DateTime DepUtc => DateTime.SpecifyKind(Dep.AddHours(-From.CityRef.Tz), DateTimeKind.Utc);
        public DateTime ArrUtc => DateTime.SpecifyKind(Arr.AddHours(-To.CityRef.Tz), DateTimeKind.Utc);
        public double Hours => F.Minutes / 60.0;
    }

    /// <summary>One leg: a direct flight or a connection.</summary>
    sealed class LegOpt
    {
        public Hop[] Hops;
        public DateTime DepUtc => Hops[0].DepUtc;
        public DateTime ArrUtc => Hops[Hops.Length - 1].ArrUtc;
        public double Hours => (ArrUtc - DepUtc).TotalHours;
        public int Primary => Array.IndexOf(Hops, Hops.OrderByDescending(h => h.F.Minutes).First());
        public string Carrier => Hops[Primary].F.Carrier;

        // Same text as AirFlightLegNativeApiModel.GetLegSignature(true) of the detailed leg.
        public string Signature => Hops[0].Dep.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + string.Concat(Hops.Select(h =>
            ":" + h.From.Id + h.Dep.ToString("HHmm", CultureInfo.InvariantCulture) + "-" + h.To.Id + h.Arr.ToString("HHmm", CultureInfo.InvariantCulture)));

        public TimeSpan Layover(int i) => Hops[i + 1].DepUtc - Hops[i].ArrUtc;

        public LayoverTypeNativeApiModel LayoverType(int i)
        {
            var t = LayoverTypeNativeApiModel.Normal;
            if (i < 0 || i >= Hops.Length - 1) return t;
            if (Layover(i).TotalMinutes < 75) t |= LayoverTypeNativeApiModel.TightConnection;
            if (Hops[i + 1].Dep.Date > Hops[i].Arr.Date) t |= LayoverTypeNativeApiModel.OvernightRequired;
            if (Hops[i + 1].From != Hops[i].To) t |= LayoverTypeNativeApiModel.AirportChangeRequired;
            return t;
        }
    }

    /// <summary>An itinerary; its Id lists the flights and dates so it can be rebuilt from it.</summary>
    sealed class Itny
    {
        public LegOpt[] Legs;
        public int Cabin;
        public bool IsAlt;
        /// <summary>Checked bags on each flight on top of the carrier's, bought with the fare.</summary>
        public int ExtraBags;
        public string Id => string.Join("_", Legs.Select(l => string.Join(".", l.Hops.Select(h => h.Key)))) + (ExtraBags > 0 ? "~B" + ExtraBags.ToString(CultureInfo.InvariantCulture) : "");
        /// <summary>The same flights at the fare without extra bags.</summary>
        public Itny Base => ExtraBags == 0 ? this : new Itny { Legs = Legs, Cabin = Cabin, IsAlt = IsAlt };
        public string Signature => Id + "~" + Cabin.ToString(CultureInfo.InvariantCulture);
        public IEnumerable<Hop> Hops => Legs.SelectMany(l => l.Hops);
        public double Hours => Legs.Sum(l => l.Hours);
    }

    sealed class Pax
    {
        public int A = 1, C, I;
        public int Count => A + C + I;
    }

    /// <summary>Prices per passenger type for one itinerary at one moment.</summary>
    sealed class Quote
    {
        public decimal AdtBase, AdtTax, ChdBase, ChdTax, InfBase, InfTax, ChangeFee;
        public Pax Pax;
        public decimal PerAdult => AdtBase + AdtTax;
        public decimal Total => Sum(own => own);
        /// <summary>The sum over the passengers of each one's amount, given from that passenger's own fare and tax.</summary>
        public decimal Sum(Func<decimal, decimal> amount) => Pax.A * amount(PerAdult) + Pax.C * amount(ChdBase + ChdTax) + Pax.I * amount(InfBase + InfTax);
    }

    sealed class Search
    {
        public const string Currency = "USD";
        const int MaxOptionsPerLeg = 10, MaxItineraries = 60, AltDays = 3;
        readonly Seed _seed;

        public Search(Seed seed) => _seed = seed;

        public static int Hash(string s)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in s) { h ^= c; h *= 16777619; }
                return (int)(h & 0x7fffffff);
            }
        }

        // ---------- locations ----------

        /// <summary>Airports named by a location key ("P-JFK", "C-NYC") or a bare code.</summary>
        public List<AirportSeed> Resolve(string key)
        {
            if (string.IsNullOrEmpty(key)) return new List<AirportSeed>();
            string code = key.Length > 2 && key[1] == '-' ? key.Substring(2) : key;
            bool city = key.StartsWith("C-", StringComparison.OrdinalIgnoreCase);
            var airport = _seed.Airports.FirstOrDefault(a => a.Id.Equals(code, StringComparison.OrdinalIgnoreCase));
            if (airport != null && !city) return new List<AirportSeed> { airport };
            return _seed.Airports.Where(a => a.City.Equals(code, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>The id a leg signature uses for a location: its metro, else the airport.</summary>
        public string MetroOrAirport(string key)
        {
            var airports = Resolve(key);
            return airports.Count == 0 ? key : airports[0].City;
        }

        public GeoLocationNativeApiModel Geo(AirportSeed a) => new GeoLocationNativeApiModel
        {
            LocationId = a.Id,
            LocationKey = "P-" + a.Id,
            LocationMatch = LocationMatch.LocationID,
            CountryId = a.CityRef.Country,
            MetroId = a.City,
            StateId = a.CityRef.State,
            AreaId = a.CityRef.Area,
            ZoneId = a.CityRef.Zone,
            Latitude = a.Lat,
            Longitude = a.Lon,
            TimeZoneName = "UTC" + (a.CityRef.Tz < 0 ? "-" : "+") + Math.Abs(a.CityRef.Tz).ToString("00", CultureInfo.InvariantCulture) + ":00",
            TimeOffsetHours = a.CityRef.Tz,
            AirportName = a.Name,
            CountryName = a.CityRef.CountryName,
            MetroName = a.CityRef.Name
        };

        // ---------- flights ----------

        static bool Operates(FlightSeed f, DateTime date)
        {
            int iso = date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
            return f.Days.Contains(iso.ToString(CultureInfo.InvariantCulture));
        }

        public Hop MakeHop(FlightSeed f, DateTime date)
        {
            var from = _seed.Airport(f.From);
            var to = _seed.Airport(f.To);
            var dep = date.Date.Add(TimeSpan.Parse(f.Dep, CultureInfo.InvariantCulture));
            dep = DateTime.SpecifyKind(dep, DateTimeKind.Unspecified);
            var arr = dep.AddHours(-from.CityRef.Tz).AddMinutes(f.Minutes).AddHours(to.CityRef.Tz);
            return new Hop { F = f, From = from, To = to, Dep = dep, Arr = arr };
        }

        /// <summary>A hop from its key "NW100-20250501"; null when the flight does not operate then.</summary>
        public Hop ParseHop(string key)
        {
            var parts = key.Split('-');
            if (parts.Length != 2) return null;
            var f = _seed.Flights.FirstOrDefault(x => (x.Carrier + x.Number).Equals(parts[0], StringComparison.OrdinalIgnoreCase));
            if (f == null || !DateTime.TryParseExact(parts[1], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return null;
            return Operates(f, d) ? MakeHop(f, d) : null;
        }

        /// <summary>Rebuilds an itinerary from its Id; null when any flight is unknown.</summary>
        public Itny Parse(string id, int cabin)
        {
            if (string.IsNullOrEmpty(id)) return null;
            int extraBags = 0, b = id.IndexOf("~B", StringComparison.Ordinal);
            if (b > 0 && !int.TryParse(id.Substring(b + 2), NumberStyles.None, CultureInfo.InvariantCulture, out extraBags)) return null;
            if (b > 0) id = id.Substring(0, b);
            var legs = new List<LegOpt>();
            foreach (var leg in id.Split('_'))
            {
                var hops = leg.Split('.').Select(ParseHop).ToArray();
                if (hops.Length == 0 || hops.Any(h => h == null)) return null;
                legs.Add(new LegOpt { Hops = hops });
            }
            return new Itny { Legs = legs.ToArray(), Cabin = cabin, ExtraBags = extraBags };
        }

        /// <summary>Direct flights and one-stop connections between two locations on a date.</summary>
        public List<LegOpt> LegOptions(string fromKey, string toKey, DateTime date, int cabin, DateTime now)
        {
            var origins = Resolve(fromKey);
            var dests = Resolve(toKey);
            var result = new List<LegOpt>();
            date = date.Date;
            foreach (var f in _seed.Flights.Where(f => Operates(f, date) && origins.Any(o => o.Id == f.From)))
            {
                var first = MakeHop(f, date);
                if (first.DepUtc < now.AddHours(1)) continue;
                if (dests.Any(d => d.Id == f.To))
                {
                    result.Add(new LegOpt { Hops = new[] { first } });
                    continue;
                }
                if (origins.Any(o => o.City == first.To.City)) continue;
                foreach (var g in _seed.Flights.Where(g => dests.Any(d => d.Id == g.To) && _seed.Airport(g.From).City == first.To.City && g != f))
                {
                    for (int day = 0; day <= 1; day++)
                    {
                        var d2 = first.Arr.Date.AddDays(day);
                        if (!Operates(g, d2)) continue;
                        var second = MakeHop(g, d2);
                        var layover = (second.DepUtc - first.ArrUtc).TotalMinutes;
                        var min = second.From == first.To ? 45 : 180;
                        if (layover >= min && layover <= 18 * 60)
                            result.Add(new LegOpt { Hops = new[] { first, second } });
                    }
                }
            }
            return result
                .OrderBy(o => o.Hops.Sum(h => HopFare(h, cabin, now)))
                .ThenBy(o => o.Hours)
                .Take(MaxOptionsPerLeg)
                .ToList();
        }

        // ---------- prices ----------

        static decimal CabinFactor(int cabin) => cabin switch { 2 => 3.2m, 4 => 5m, 8 => 1.6m, _ => 1m };

        public static AircraftCabinEnum CabinEnum(int cabin) => cabin switch
        {
            2 => AircraftCabinEnum.BusinessClass,
            4 => AircraftCabinEnum.FirstClass,
            8 => AircraftCabinEnum.PremimumEconomyClass,
            _ => AircraftCabinEnum.EconomyClass
        };

        public static string CabinName(int cabin) => cabin switch { 2 => "Business", 4 => "First", 8 => "Premium Economy", _ => "Economy" };

        static string BookingCode(int cabin) => cabin switch { 2 => "J", 4 => "F", 8 => "W", _ => "Y" };

        /// <summary>
        /// Adult base fare of one flight: the seeded fare times the cabin factor, raised as the
        /// departure nears and on busy weekdays, and moved by up to ±5% every six hours.
        /// </summary>
        public decimal HopFare(Hop h, int cabin, DateTime now)
        {
            int daysOut = (h.Dep.Date - now.Date).Days;
            decimal demand = daysOut < 7 ? 1.35m : daysOut < 14 ? 1.2m : daysOut < 21 ? 1.1m : 1m;
            decimal weekday = h.Dep.DayOfWeek == DayOfWeek.Friday || h.Dep.DayOfWeek == DayOfWeek.Sunday ? 1.08m : 1m;
            long bucket = now.Ticks / TimeSpan.FromHours(6).Ticks;
            int swing = Hash(h.Key + "/" + bucket.ToString(CultureInfo.InvariantCulture)) % 11 - 5;
            return Math.Round(h.F.Fare * CabinFactor(cabin) * demand * weekday * (1 + swing / 100m));
        }

        /// <summary>A carrier with a fee waiver in force charges nothing for a change.</summary>
        const decimal BagFee = 35m;

        /// <summary>
        /// Round-trip and multi-city fares come also as a bundle with one more checked bag on each
        /// flight, at the bag fee per flight.
        /// </summary>
        public static List<Itny> WithBagFares(List<Itny> itnies) => itnies
            .Concat(itnies.Where(i => !i.IsAlt && i.Legs.Length > 1).Select(i => new Itny { Legs = i.Legs, Cabin = i.Cabin, ExtraBags = 1 }))
            .ToList();

        public static decimal ChangeFee(CarrierSeed c) => c.Waiver ? 0 : c.ChangeFee;

        static decimal HopTax(decimal fare) => Math.Round(5.60m + fare * 0.075m, 2);

        public Quote Price(Itny it, Pax pax, DateTime now)
        {
            var q = new Quote { Pax = pax };
            foreach (var h in it.Hops)
            {
                var fare = HopFare(h, it.Cabin, now);
                q.AdtBase += fare;
                q.AdtTax += HopTax(fare);
                q.ChdBase += Math.Round(fare * h.F.ChildFarePercent / 100m, 2);
                q.ChdTax += HopTax(fare);
                q.InfBase += Math.Round(fare * 0.10m, 2);
            }
            // extra bags are paid per flight, for each passenger with a seat
            decimal bagFees = BagFee * it.ExtraBags * it.Hops.Count();
            q.AdtBase += bagFees;
            q.ChdBase += bagFees;
            q.ChangeFee = it.Legs.Max(l => ChangeFee(_seed.Carrier(l.Carrier)));
            return q;
        }

        // ---------- search ----------

        sealed class LegReq
        {
            public string From, To;
            public DateTime Date;
            public int Neg, Pos;
        }

        static List<LegReq> Legs(IEnumerable<LegNativeApiRequest> legs) => legs.Select(l => new LegReq
        {
            From = l.DepartureLocID,
            To = l.ArrivalLocID,
            Date = l.DepartureDate.Date,
            Neg = l.DepartureDateOffsetNegative,
            Pos = l.DepartureDateOffsetPositive
        }).ToList();

        public static bool IsFlexible(IEnumerable<LegNativeApiRequest> legs) =>
            legs.Any(l => l.DepartureDateOffsetNegative > 0 || l.DepartureDateOffsetPositive > 0);

        /// <summary>Date combinations, one date per leg, never earlier than the leg before.</summary>
        static IEnumerable<DateTime[]> Combos(IList<DateTime[]> datesPerLeg, int index = 0, DateTime[] prefix = null)
        {
            prefix ??= new DateTime[0];
            if (index == datesPerLeg.Count)
            {
                yield return prefix;
                yield break;
            }
            foreach (var d in datesPerLeg[index])
            {
                if (prefix.Length > 0 && d < prefix[prefix.Length - 1]) continue;
                foreach (var c in Combos(datesPerLeg, index + 1, prefix.Append(d).ToArray()))
                    yield return c;
            }
        }

        /// <summary>Every itinerary for the given dates whose legs follow one another.</summary>
        IEnumerable<Itny> ForDates(List<LegReq> legs, DateTime[] dates, int cabin, DateTime now, Dictionary<string, List<LegOpt>> cache, int perLeg)
        {
            var options = new List<List<LegOpt>>();
            for (int i = 0; i < legs.Count; i++)
            {
                var key = i + "|" + dates[i].ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                if (!cache.TryGetValue(key, out var opts))
                    cache[key] = opts = LegOptions(legs[i].From, legs[i].To, dates[i], cabin, now);
                options.Add(opts.Take(perLeg).ToList());
            }
            IEnumerable<LegOpt[]> product = new[] { new LegOpt[0] };
            foreach (var opts in options)
            {
                var current = opts;
                product = product.SelectMany(p => current
                    .Where(o => p.Length == 0 || o.DepUtc >= p[p.Length - 1].ArrUtc.AddHours(2))
                    .Select(o => p.Append(o).ToArray()));
            }
            return product.Select(p => new Itny { Legs = p, Cabin = cabin });
        }

        /// <summary>
        /// Main results: itineraries on the asked dates (the whole flexible range, when given),
        /// cheapest first, plus the cheapest itinerary on nearby dates when it costs less.
        /// </summary>
        public List<Itny> Run(IList<LegNativeApiRequest> request, int cabin, Pax pax, DateTime now)
        {
            var legs = Legs(request);
            var cache = new Dictionary<string, List<LegOpt>>();
            var dates = legs.Select(l => Enumerable.Range(-l.Neg, l.Neg + l.Pos + 1)
                .Select(k => l.Date.AddDays(k)).Where(d => d >= now.Date).ToArray()).ToList();
            var found = Combos(dates)
                .SelectMany(c => ForDates(legs, c, cabin, now, cache, MaxOptionsPerLeg))
                .GroupBy(i => i.Id).Select(g => g.First())
                .Select(i => (Itny: i, Price: Price(i, pax, now).PerAdult))
                .OrderBy(x => x.Price).ThenBy(x => x.Itny.Hours)
                .Take(MaxItineraries)
                .ToList();
            if (!IsFlexible(request))
            {
                var alt = Alternatives(request, cabin, pax, now)
                    .Select(i => (Itny: i, Price: Price(i, pax, now).PerAdult))
                    .OrderBy(x => x.Price).FirstOrDefault();
                if (alt.Itny != null && (found.Count == 0 || alt.Price < found[0].Price))
                {
                    alt.Itny.IsAlt = true;
                    found.Add(alt);
                }
            }
            return found.Select(x => x.Itny).ToList();
        }

        /// <summary>The cheapest itinerary of each other date combination within ±3 days.</summary>
        public List<Itny> Alternatives(IList<LegNativeApiRequest> request, int cabin, Pax pax, DateTime now)
        {
            var legs = Legs(request);
            var cache = new Dictionary<string, List<LegOpt>>();
            var dates = legs.Select(l => Enumerable.Range(-AltDays, 2 * AltDays + 1)
                .Select(k => l.Date.AddDays(k)).Where(d => d >= now.Date).ToArray()).ToList();
            var asked = legs.Select(l => l.Date).ToArray();
            var result = new List<Itny>();
            foreach (var combo in Combos(dates).Where(c => !c.SequenceEqual(asked)))
            {
                var best = ForDates(legs, combo, cabin, now, cache, 3)
                    .OrderBy(i => Price(i, pax, now).PerAdult).FirstOrDefault();
                if (best != null) result.Add(best);
            }
            return result;
        }

        // ---------- response models ----------

        public AmenitiesNativeApiResponse Amenities(Hop h, int cabin)
        {
            var c = _seed.Carrier(h.F.Carrier);
            bool premium = cabin == 2 || cabin == 4;
            var a = new AmenitiesNativeApiResponse
            {
                CabinType = CabinEnum(cabin),
                Aircraft = new AircraftAmenitiesNativeApiResponse
                {
                    Model = h.F.Aircraft,
                    AircraftType = h.F.Aircraft.StartsWith("7") && h.F.Aircraft != "738" ? AircraftTypeNativeApiResponse.WideBody
                        : h.F.Aircraft.StartsWith("E") ? AircraftTypeNativeApiResponse.SmallerRegionalJet : AircraftTypeNativeApiResponse.Narrowbody
                },
                Seat = new SeatNativeApiResponse
                {
                    Legroom = premium ? LegroomNativeApiResponse.More : LegroomNativeApiResponse.Standard,
                    Pitch = premium ? 60 : cabin == 8 ? 36 : 31,
                    Flatness = premium && h.F.Minutes > 300 ? FlatnessNativeApiResponse.FullFlat : FlatnessNativeApiResponse.NotFlat
                },
                Food = new FoodNativeApiResponse
                {
                    CostType = premium || c.Meal == "Free" ? CostTypeNativeApiResponse.Free : CostTypeNativeApiResponse.Paid,
                    AircraftMealTypes = h.F.Minutes >= 150 ? MealTypesNativeApiResponse.Meal | MealTypesNativeApiResponse.Hot : MealTypesNativeApiResponse.Snack
                },
                WiFi = new WiFiNativeApiResponse
                {
                    CostType = CostTypeNativeApiResponse.Paid,
                    ConnectivityAvailableType = c.Wifi ? ConnectivityAvailableTypeNativeApiResponse.WiFi : ConnectivityAvailableTypeNativeApiResponse.None
                }
            };
            if (c.Power)
                a.Power = new PowerNativeApiResponse { CostType = CostTypeNativeApiResponse.Free, OutletTypes = OutletTypesNativeApiResponse.AC110 | OutletTypesNativeApiResponse.USB };
            if (c.Entertainment != "None")
                a.Entertainment = new List<EntertainmentNativeApiResponse>
                {
                    new EntertainmentNativeApiResponse
                    {
                        CostType = c.Entertainment == "Free" ? CostTypeNativeApiResponse.Free : CostTypeNativeApiResponse.Paid,
                        TheBestEntertainmentType = EntertainmentTypeNativeApiResponse.Seatback,
                        // each type names its screen, its content and how it is watched
                        EntertainmentTypes = new[]
                        {
                            EntertainmentTypeNativeApiResponse.Seatback | EntertainmentTypeNativeApiResponse.Movies | EntertainmentTypeNativeApiResponse.OnDemand,
                            EntertainmentTypeNativeApiResponse.Seatback | EntertainmentTypeNativeApiResponse.TVshows | EntertainmentTypeNativeApiResponse.OnDemand
                        }
                    }
                };
            return a;
        }

        int Bags(string carrier, int cabin) => _seed.Carrier(carrier).CheckedBags + (cabin == 2 || cabin == 4 ? 1 : 0);

        public AirFlightLegHeaderNativeApiModel LegHeader(LegOpt l, int cabin) => new AirFlightLegHeaderNativeApiModel
        {
            Signature = l.Signature,
            DepartureDate = l.Hops[0].Dep,
            ArrivalDate = l.Hops[l.Hops.Length - 1].Arr,
            DepartureLocationId = l.Hops[0].From.Id,
            ArrivalLocationId = l.Hops[l.Hops.Length - 1].To.Id,
            TravelDurationHours = Math.Round(l.Hours, 2),
            Stops = Enumerable.Range(0, l.Hops.Length - 1).Select(i => new StopInfoSearchNativeApiModel
            {
                StartStopLocationId = l.Hops[i].To.Id,
                EndStopLocationId = l.Hops[i + 1].From.Id,
                LayoverType = l.LayoverType(i),
                IsIntermediateStop = false
            }).ToList(),
            Amenities = Amenities(l.Hops[l.Primary], cabin)
        };

        /// <summary>Price per adult; for an exchange the fare difference to what was paid plus the change fee.</summary>
        public static decimal Amount(Quote q, decimal? paidPerAdult) =>
            paidPerAdult.HasValue ? Difference(q, q.PerAdult, paidPerAdult.Value) + q.ChangeFee : q.PerAdult;

        /// <summary>A passenger's fare difference: its own fare and tax less its share of what was paid per adult.</summary>
        static decimal Difference(Quote q, decimal own, decimal paidPerAdult) =>
            Math.Max(0, Math.Round(own - paidPerAdult * own / Math.Max(1, q.PerAdult), 2));

        public List<PriceNativeApiModel> Prices(Quote q, decimal? paidPerAdult)
        {
            var per = Amount(q, paidPerAdult);
            var total = paidPerAdult.HasValue ? q.Sum(own => Difference(q, own, paidPerAdult.Value) + q.ChangeFee) : q.Total;
            var avg = Math.Round(total / Math.Max(1, q.Pax.Count), 2);
            return new List<PriceNativeApiModel>
            {
                new PriceNativeApiModel { Amount = per, Currency = Currency, Applicability = PriceApplicabilityNativeApiModel.PerFirstADTPax },
                new PriceNativeApiModel { Amount = per, Currency = Currency, Applicability = PriceApplicabilityNativeApiModel.PerFirstPax },
                new PriceNativeApiModel { Amount = avg, Currency = Currency, Applicability = PriceApplicabilityNativeApiModel.AvgAllPax },
                new PriceNativeApiModel { Amount = total, Currency = Currency, Applicability = PriceApplicabilityNativeApiModel.TotalAllPax },
                new PriceNativeApiModel { Amount = q.ChangeFee, Currency = Currency, Applicability = PriceApplicabilityNativeApiModel.PenaltyPerFirstPax }
            };
        }

        /// <summary>
        /// Tags: the cheapest itinerary is the lowest price, the best price per hour a good value;
        /// an itinerary whose carriers all waive their change fees carries the waiver tag.
        /// </summary>
        Dictionary<string, List<ItineraryTagKeyNativeApiModel>> TagsFor(List<Itny> itnies, Func<Itny, decimal> price)
        {
            var tags = itnies.GroupBy(i => i.Id).ToDictionary(g => g.Key, g => Waived(g.First())
                ? new List<ItineraryTagKeyNativeApiModel> { ItineraryTagKeyNativeApiModel.CoronavirusWaiver } : new List<ItineraryTagKeyNativeApiModel>());
            var regular = itnies.Where(i => !i.IsAlt).ToList();
            if (regular.Count == 0) return tags;
            tags[regular.OrderBy(price).First().Id].Add(ItineraryTagKeyNativeApiModel.LowestPrice);
            var value = regular.OrderBy(i => price(i) * (decimal)i.Hours).First();
            if (tags[value.Id].All(t => t == ItineraryTagKeyNativeApiModel.CoronavirusWaiver)) tags[value.Id].Add(ItineraryTagKeyNativeApiModel.GoodValue);
            return tags;
        }

        /// <summary>Every carrier of the itinerary waives its change fee.</summary>
        public bool Waived(Itny i) => i.Legs.All(l => _seed.Carrier(l.Carrier).Waiver);

        /// <summary>A flight of the itinerary enters another country, whose entry rules apply.</summary>
        public static bool EntersAnotherCountry(Itny i) => i.Hops.Any(h => h.From.CityRef.Country != h.To.CityRef.Country);

        public List<ItineraryTagNativeApiModel<int?>> WaiverTags(Itny i) => Waived(i)
            ? new List<ItineraryTagNativeApiModel<int?>> { new ItineraryTagNativeApiModel<int?> { Key = ItineraryTagKeyNativeApiModel.CoronavirusWaiver.ToString(), OrigKey = ItineraryTagKeyNativeApiModel.CoronavirusWaiver } }
            : new List<ItineraryTagNativeApiModel<int?>>();

        static int Score(decimal price, double hours) => (int)Math.Max(1, 100000m / (price + 40m * (decimal)hours));

        /// <summary>Headers and legs of a result list, as the progress and alternative-dates calls return them.</summary>
        public AirItinerarySearchResultNativeApiModel Result(List<Itny> itnies, Pax pax, DateTime now, decimal? paidPerAdult = null)
        {
            var quotes = itnies.ToDictionary(i => i, i => Price(i, pax, now));
            var tags = TagsFor(itnies, i => Amount(quotes[i], paidPerAdult));
            int legCount = itnies.Count == 0 ? 0 : itnies.Max(i => i.Legs.Length);
            var legs = Enumerable.Range(0, legCount).Select(k => (IList<AirFlightLegHeaderNativeApiModel>)itnies
                .Where(i => i.Legs.Length > k).Select(i => i.Legs[k])
                .GroupBy(l => l.Signature).Select(g => LegHeader(g.First(), itnies[0].Cabin)).ToList()).ToList();
            var groups = itnies
                // a bag bundle stands in the group of the fare without it
                .GroupBy(i => Amount(i.ExtraBags == 0 ? quotes[i] : Price(i.Base, pax, now), paidPerAdult) + "|" + string.Join(",", i.Legs.Select(l => string.Join("+", l.Hops.Select(h => h.F.Carrier)))))
                .SelectMany((g, n) => g.Select(i => new AirItineraryGroupSearchNativeApiModel { ItineraryId = i.Id, GroupId = n + 1 }))
                .ToList();
            return new AirItinerarySearchResultNativeApiModel
            {
                Itineraries = itnies.Select(i => new AirItineraryHeaderNativeApiModel
                {
                    Id = i.Id,
                    ItinerarySignature = i.Signature,
                    IsAlternativeDate = i.IsAlt,
                    Value = Score(quotes[i].PerAdult, i.Hours),
                    Prices = Prices(quotes[i], paidPerAdult),
                    Legs = LegRefs(i),
                    Tags = tags[i.Id].Select(t => new ItineraryTagNativeApiModel<int?> { Key = t.ToString(), OrigKey = t }).ToList()
                }).ToArray(),
                Legs = legs,
                ItnyGroups = groups,
                ShowCovidRestrictionsBanner = itnies.Any(EntersAnotherCountry)
            };
        }

        public IList<AirItineraryLegHeaderNativeApiModel> LegRefs(Itny i) => i.Legs.Select(l => new AirItineraryLegHeaderNativeApiModel
        {
            Signature = l.Signature,
            FareOwnerId = l.Carrier,
            CheckedBaggage = new BaggageInfoNativeApiModel { Pcs = Bags(l.Carrier, i.Cabin) + i.ExtraBags, WeightPerPcs = 23, WeightUnit = WeightUnitNativeApiModel.Kg }
        }).ToList();

        public string Terminal(AirportSeed a, string flight)
        {
            var terminals = (a.Terminals ?? "1").Split(',');
            return terminals[Hash(a.Id + flight) % terminals.Length];
        }

        public FlightSectorNativeApiModel Sector(LegOpt l, int i, int cabin)
        {
            var h = l.Hops[i];
            var c = _seed.Carrier(h.F.Carrier);
            return new FlightSectorNativeApiModel
            {
                MarketingFlightNumber = h.F.Number,
                MarketingCarrierId = c.Id,
                MarketingCarrier = c.Name,
                OperatingCarrierId = c.Id,
                OperatingCarrier = c.Name,
                DepartureDate = h.Dep,
                ArrivalDate = h.Arr,
                DepartureLocation = Geo(h.From),
                ArrivalLocation = Geo(h.To),
                DepartureTerminal = Terminal(h.From, h.Code),
                ArrivalTerminal = Terminal(h.To, h.Code),
                AircraftType = h.F.Aircraft,
                FlightDurationHours = Math.Round(h.Hours, 2),
                GroundDurationHours = i < l.Hops.Length - 1 ? Math.Round(l.Layover(i).TotalHours, 2) : 0,
                LayoverType = l.LayoverType(i),
                TransportType = AircraftTransportType.Aircraft,
                Stops = new List<StopInfoNativeApiModel>(),
                Amenities = Amenities(h, cabin)
            };
        }

        public string FareBasis(Hop h, int cabin, DateTime booked)
        {
            int advance = (h.Dep.Date - booked.Date).Days;
            return BookingCode(cabin) + (advance >= 21 ? "LAP21" : advance >= 14 ? "LAP14" : advance >= 7 ? "LAP7" : "OW") + h.F.Carrier;
        }

        /// <summary>
        /// Full itinerary with sectors and one entry per passenger (booking info per sector and
        /// accounting lines). With a paid amount the lines carry the exchange difference instead.
        /// </summary>
        public AirItineraryNativeApiModel Detail(Itny it, Pax pax, DateTime now, decimal? paidPerAdult = null)
        {
            var q = Price(it, pax, now);
            var booking = it.Legs.SelectMany(l => l.Hops.Select(h => new AirPassengerSectorNativeApiModel
            {
                Cabin = CabinEnum(it.Cabin),
                FareBasis = FareBasis(h, it.Cabin, now),
                BaggageInfo = new BaggageInfoNativeApiModel { Pcs = Bags(l.Carrier, it.Cabin) + it.ExtraBags, WeightPerPcs = 23, WeightUnit = WeightUnitNativeApiModel.Kg }
            })).ToArray();
            var passengers = new List<AirPassengerNativeApiModel>();
            void Add(int count, string code, PassengerTypes type, PassengerStatuses status, decimal fare, decimal tax)
            {
                for (int n = 0; n < count; n++)
                {
                    var lines = new List<AccountingLineNativeApiModel>();
                    if (paidPerAdult.HasValue)
                    {
                        lines.Add(new AccountingLineNativeApiModel { ItemTypeId = AccItemTypes.Air_BaseFare_RepriceDiff, Amount = Difference(q, fare + tax, paidPerAdult.Value), Currency = Currency });
                        lines.Add(new AccountingLineNativeApiModel { ItemTypeId = AccItemTypes.Air_PenaltyChg, Amount = q.ChangeFee, Currency = Currency });
                    }
                    else
                    {
                        lines.Add(new AccountingLineNativeApiModel { ItemTypeId = AccItemTypes.Air_BaseFare, Amount = fare, Currency = Currency });
                        lines.Add(new AccountingLineNativeApiModel { ItemTypeId = AccItemTypes.Air_Tax, Amount = tax, Currency = Currency });
                    }
                    passengers.Add(new AirPassengerNativeApiModel
                    {
                        BookingInfo = booking,
                        AccountingLines = lines.ToArray(),
                        Person = new PersonNativeApiModel { DefaultPtc = new PtcNativeApiModel { Code = code, Type = type, Status = status } }
                    });
                }
            }
            Add(pax.A, "ADT", PassengerTypes.Adult, PassengerStatuses.EMPTY, q.AdtBase, q.AdtTax);
            Add(pax.C, "CNN", PassengerTypes.Child, PassengerStatuses.EMPTY, q.ChdBase, q.ChdTax);
            // An infant is a child without a seat.
            Add(pax.I, "INF", PassengerTypes.Child, PassengerStatuses.NoSeat, q.InfBase, q.InfTax);
            return new AirItineraryNativeApiModel
            {
                Value = Score(q.PerAdult, it.Hours),
                Legs = it.Legs.Select(l => new AirFlightLegNativeApiModel
                {
                    PrimarySectorIndex = l.Primary,
                    TravelDurationHours = Math.Round(l.Hours, 2),
                    Sectors = Enumerable.Range(0, l.Hops.Length).Select(i => Sector(l, i, it.Cabin)).ToArray()
                }).ToArray(),
                Tags = Waived(it) ? new List<ItineraryTag<int?>> { new ItineraryTag<int?> { Key = ItineraryTagKeyNativeApiModel.CoronavirusWaiver.ToString(), OrigKey = ItineraryTagKeyNativeApiModel.CoronavirusWaiver } } : new List<ItineraryTag<int?>>(),
                Passengers = passengers.ToArray()
            };
        }

        /// <summary>Fare rules per leg, from the carrier's change and cancellation terms.</summary>
        public AirItineraryFareRulesNativeApiResponse FareRules(Itny it, DateTime booked)
        {
            var rules = it.Legs.Select(l =>
            {
                var h = l.Hops[l.Primary];
                var c = _seed.Carrier(l.Carrier);
                int advance = (l.Hops[0].Dep.Date - booked.Date).Days;
                return new FareRulesDispNativeApiModel
                {
                    FareBasis = FareBasis(h, it.Cabin, booked),
                    AuxiliaryData = new FareRulesAuxDataNativeApiModel
                    {
                        CarrierId = c.Id,
                        Carrier = c.Name,
                        BookingCode = BookingCode(it.Cabin),
                        DepartureLocation = Geo(l.Hops[0].From),
                        ArrivalLocation = Geo(l.Hops[l.Hops.Length - 1].To)
                    },
                    Rules = new[]
                    {
                        new FareRuleDispNativeApiModel { RuleType = Types.AdvancePurchase, Text = new[] { $"Ticketed {advance} days before departure." } },
                        new FareRuleDispNativeApiModel { RuleType = Types.VoluntaryChanges, Text = new[] { ChangeFee(c) == 0
                            ? (c.Waiver ? $"The {c.ChangeFee} {Currency} change fee is waived. Fare difference applies." : "Changes permitted free of charge. Fare difference applies.")
                            : $"Changes permitted for {c.ChangeFee} {Currency} per ticket. Fare difference applies." } },
                        new FareRuleDispNativeApiModel { RuleType = Types.Penalties, Text = new[] { c.Refundable
                            ? $"Refundable. Cancellation fee {c.CancelFee} {Currency} per ticket."
                            : "Non-refundable. Taxes are refunded on cancellation." } }
                    }
                };
            }).ToArray();
            var change = it.Legs.Max(l => ChangeFee(_seed.Carrier(l.Carrier)));
            var refundable = it.Legs.All(l => _seed.Carrier(l.Carrier).Refundable);
            var cancel = it.Legs.Max(l => _seed.Carrier(l.Carrier).CancelFee);
            IDictionary<string, IList<AmountNativeApiModel>> Amount(decimal v) => new Dictionary<string, IList<AmountNativeApiModel>>
            {
                ["ADT"] = new List<AmountNativeApiModel> { new AmountNativeApiModel { AmountValue = v, Currency = Currency } }
            };
            return new AirItineraryFareRulesNativeApiResponse
            {
                State = AirItineraryState.OK,
                FareRules = rules,
                PnrExchangeAccountingLines = new AccountingLineNativeApiModel[0], // no exchange of the booking is accounted here
                Penalties = new[]
                {
                    new FareRulePenaltyInfoNativeApiModel { PenaltyType = PenaltyTypes.Change | PenaltyTypes.PerTicket, Penalties = Amount(change), PenaltyApplicability = Applicability.Journey },
                    refundable
                        ? new FareRulePenaltyInfoNativeApiModel { PenaltyType = PenaltyTypes.Cancellation | PenaltyTypes.PerTicket, Penalties = Amount(cancel), PenaltyApplicability = Applicability.Journey }
                        : new FareRulePenaltyInfoNativeApiModel { PenaltyType = PenaltyTypes.Cancellation | PenaltyTypes.NonRefundable, Penalties = Amount(0), PenaltyApplicability = Applicability.Journey }
                }
            };
        }

        // ---------- price prediction ----------

        /// <summary>
        /// The price prediction of a search: its cheapest itinerary priced by this store as if bought
        /// on each day around today (a week back and ahead for the short series, a month back and two
        /// ahead for the long one, never past the day before departure); the advice is to wait when a
        /// forecast day is cheaper than today by more than a negligible change, else to buy now.
        /// </summary>
        public PricePredictionNativeApiResponse Predict(List<Itny> itnies, Pax pax, DateTime now)
        {
            var found = itnies.Where(i => !i.IsAlt).ToList();
            if (found.Count == 0) return null;
            var today = now.Date;
            int ahead = Math.Max(0, (found.Min(i => i.Legs[0].Hops[0].Dep.Date) - today).Days - 1);
            DayAmount Day(int k) => new DayAmount(today.AddDays(k), today, found.Min(i => Price(i, pax, k == 0 ? now : today.AddDays(k).AddHours(12)).PerAdult))
                { Confidence = (byte)(k > 0 ? Math.Max(50, 95 - k) : 0) };
            DayAmount[] Days(int back, int forward) => Enumerable.Range(-back, back + 1 + Math.Min(forward, ahead)).Select(Day).ToArray();
            var shortSeries = Days(7, 7);
            var longSeries = Days(30, 60);
            var now0 = shortSeries.First(d => d.IsToday).Amount;
            var nextWeek = shortSeries.Last().Amount;
            decimal negligibleUsd = 5m, negligibleRate = 0.02m, negligible = Math.Max(negligibleUsd, Math.Round(now0 * negligibleRate, 2));
            RiseEffects Effect(decimal later) => later > now0 + negligible ? RiseEffects.Rise : later < now0 - negligible ? RiseEffects.Drop : RiseEffects.Remains;
            var low = longSeries.Where(d => d.IsForecast).OrderBy(d => d.Amount).FirstOrDefault();
            bool wait = low != null && low.Amount < now0 - negligible;
            string Money(decimal v) => "$" + v.ToString("N0", CultureInfo.InvariantCulture);
            var depart = found[0].Legs[0].Hops[0].Dep.Date;
            DateTime? back = found[0].Legs.Length == 2 ? found[0].Legs[1].Hops[0].Dep.Date : null;
            return new PricePredictionNativeApiResponse
            {
                FlightDatePair = new FlightDatePair
                {
                    CurrencyId = Currency,
                    DepartDate = depart,
                    ReturnDate = back,
                    Status = Statuses.Complete,
                    TravelDates = depart.ToString("MMM d", CultureInfo.InvariantCulture) + (back == null ? "" : " - " + back.Value.ToString("MMM d", CultureInfo.InvariantCulture)),
                    RiseEffect = Effect(nextWeek),
                    Period = shortSeries.Count(d => d.IsForecast),
                    RiseByAmount = nextWeek - now0,
                    NextWeekAmount = nextWeek,
                    AdviceBasedOn = GraphTypes.UseInterval,
                    Short = new ShortPrediction { Amounts = shortSeries, RiseEffect = Effect(nextWeek), RiseByAmount = nextWeek - now0, Confidence = shortSeries.Last().Confidence },
                    Long = new LongPrediction
                    {
                        CurrentSeries = longSeries.Where(d => !d.IsForecast).ToArray(),
                        Forecast = longSeries.Where(d => d.IsForecast).ToArray(),
                        RiseEffect = Effect(longSeries.Last().Amount),
                        Confidence = low?.Confidence ?? 0
                    }
                },
                Config = new PredictionConfigNativeApiModel
                {
                    NegligibleFareChangeAmountUSD = negligibleUsd,
                    NegligibleFareChangeRate = negligibleRate,
                    Confidence = new PredictionConfidenceConfigNativeApiModel
                    {
                        Short = new PredictionConfienceCategoriesNativeApiModel { High = 80, Moderate = 65, Fair = 50 },
                        Long = new PredictionConfienceCategoriesNativeApiModel { High = 80, Moderate = 65, Fair = 50 }
                    }
                },
                Advices = new PredictionAdviceNativeApiResponse
                {
                    FareAdvice = wait ? "Wait" : "Buy now",
                    FareAdviceType = (int)(wait ? PricePredictFareAdviceType.Wait : PricePredictFareAdviceType.BuyNow),
                    FareDescription = wait
                        ? $"The price is expected to drop to {Money(low.Amount)} by {low.Day.ToString("MMMM d", CultureInfo.InvariantCulture)}."
                        : $"The price of {Money(now0)} is not expected to drop before departure.",
                    LongTermOutlook = Effect(longSeries.Last().Amount).ToString(),
                    ConfidenceNotes = new Dictionary<int, string> { [0] = "Fair confidence in this forecast: {{confidence}}", [65] = "Moderate confidence in this forecast: {{confidence}}", [80] = "High confidence in this forecast: {{confidence}}" }
                }
            };
        }
    }
}
