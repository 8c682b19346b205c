// Stand-in for the app's API server (the real one can't be had): serves, on 127.0.0.1, the
// endpoints the core's services call, reading and writing the core's own request and response
// classes with the same Newtonsoft defaults as the client. Answers are computed from the request
// and the in-memory Store seeded from seed.json.
// Start: dotnet run --project stubs/Backend -- 5080   (optional second argument: seed file)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using BRIRIBEX.Carriers.Models;
using BRIRIBEX.Carriers.Models.Enums;
using BRIRIBEX.Web.ApiMessaging;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using BRIRIBEX.Web.Models.Deals;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;
using BRIRIBEX.Web.Models.MobileContent;
using BRIRIBEX.Web.Models.Orders;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using BRIRIBEX.Web.Models.SurveyModels;
using BRIRIBEX.Web.Models.Users;
using BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary;
using BRIRIBEX.Web.NativeApi.Models.Messages;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Feed;
using Dormevel.Mobile.Core.BL.Data.Models.OrderNotes;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Newtonsoft.Json;
using AmountModel = BRIRIBEX.Web.Models.Deals.AmountModel;
using AmountNativeApiModel = Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.AmountNativeApiModel;

namespace Dormevel.Backend
{
    /// <summary>An answer with a status the client reads as a business result.</summary>
    sealed class HttpError : Exception
    {
        public readonly int Status;
        public readonly object Body;
        public HttpError(int status, string message, object body = null) : base(message) { Status = status; Body = body; }
    }

    sealed class Req
    {
        public string Method, Path, Body, Host;
        public string[] Args;
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Arg(int i) => Args.Length > i ? Args[i] : string.Empty;
        public string Q(string name) => Query.TryGetValue(name, out var v) ? v : null;
    }

    sealed class Raw { public byte[] Bytes; public string Type; }

    static class Program
    {
        static Store S;
        static readonly List<(string Verb, string[] Pattern, Func<Req, object> Handle)> Routes = new List<(string, string[], Func<Req, object>)>();

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5080;
            S = new Store(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json"));
            Register();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"listening on http://127.0.0.1:{port}");
            while (true)
            {
                var ctx = listener.GetContext();
                Task.Run(() => Serve(ctx));
            }
        }

        // ---------- HTTP plumbing ----------

        static void Serve(HttpListenerContext ctx)
        {
            int status = 200;
            object body;
            try
            {
                body = Dispatch(ctx.Request);
            }
            catch (HttpError e)
            {
                status = e.Status;
                body = e.Body ?? new ErrorBody { Message = e.Message };
            }
            catch (JsonException e)
            {
                status = 400;
                body = new ErrorBody { Message = "Invalid request body: " + e.Message };
            }
            catch (Exception e)
            {
                status = 500;
                body = new ErrorBody { Message = e.Message };
                Console.Error.WriteLine(e);
            }
            try
            {
                var res = ctx.Response;
                res.StatusCode = status;
                byte[] bytes;
                if (body is Raw raw)
                {
                    res.ContentType = raw.Type;
                    bytes = raw.Bytes;
                }
                else
                {
                    res.ContentType = "application/json; charset=utf-8";
                    bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, Answers));
                }
                res.ContentLength64 = bytes.Length;
                res.OutputStream.Write(bytes, 0, bytes.Length);
                res.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("write failed: " + e.Message);
            }
            Console.WriteLine($"{ctx.Request.HttpMethod} {ctx.Request.RawUrl?.Split('?')[0]} -> {status}");
        }

        sealed class ErrorBody { public string Message; }

        static readonly JsonSerializerSettings Answers = new JsonSerializerSettings { ContractResolver = new AnswerContract() };

        /// <summary>
        /// Leaves out what the core's classes compute from their other members (a property with no
        /// setter and no field of its own): a server does not send it, and a client reading one that
        /// returns an object it already holds fills that object again (a sector's amenities twice).
        /// </summary>
        sealed class AnswerContract : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (member is System.Reflection.PropertyInfo p && !p.CanWrite && p.DeclaringType.Assembly != typeof(Program).Assembly
                    && p.DeclaringType.GetField("<" + p.Name + ">k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
                    property.ShouldSerialize = _ => false;
                return property;
            }
        }

        static object Dispatch(HttpListenerRequest request)
        {
            var raw = request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            var path = (q < 0 ? raw : raw.Substring(0, q)).TrimStart('/');
            if (path.EndsWith("/")) path = path.Substring(0, path.Length - 1);
            var req = new Req { Method = request.HttpMethod, Path = path, Host = "http://" + request.UserHostName };
            if (q >= 0)
                foreach (var pair in raw.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    var key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    req.Query[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                req.Body = reader.ReadToEnd();
            var segments = path.Split('/');
            if (segments[0] == "fcm") return Push.Serve(req); // the push service: outside the store's lock, as it waits
            foreach (var route in Routes)
            {
                if (!route.Verb.Equals(req.Method, StringComparison.OrdinalIgnoreCase) || route.Pattern.Length != segments.Length) continue;
                var args = new List<string>();
                bool match = true;
                for (int i = 0; i < segments.Length && match; i++)
                {
                    if (route.Pattern[i] == "{}") args.Add(Uri.UnescapeDataString(segments[i]));
                    else match = route.Pattern[i].Equals(segments[i], StringComparison.OrdinalIgnoreCase);
                }
                if (!match) continue;
                req.Args = args.ToArray();
                lock (S) return route.Handle(req);
            }
            throw new HttpError(404, $"No endpoint {req.Method} /{path}");
        }

        static void On(string verb, string pattern, Func<Req, object> handle) => Routes.Add((verb, pattern.Split('/'), handle));

        static T Body<T>(Req r)
        {
            if (string.IsNullOrWhiteSpace(r.Body)) throw new HttpError(400, "Empty request");
            return JsonConvert.DeserializeObject<T>(r.Body);
        }

        static Principal Auth(Req r)
        {
            var token = r.Q("AuthToken");
            if (token != null)
            {
                if (S.Sessions.TryGetValue(token, out var user)) return new Principal { User = user };
                throw new HttpError(401, "Session expired");
            }
            if (Guid.TryParse(r.Q("Cookie") ?? string.Empty, out var cookie) && cookie != Guid.Empty)
                return new Principal { Sub = S.Subscriber(cookie, true) };
            throw new HttpError(401, "Not authorized");
        }

        static UserRec SignedIn(Req r) => Auth(r).User ?? throw new HttpError(401, "Sign-in required");

        static DateTime Now => DateTime.UtcNow;

        static Pax PaxOf(PassengerNativeApiRequest p) => new Pax { A = p?.Adults ?? 1, C = p?.Children ?? 0, I = p?.Infants ?? 0 };

        static bool IsEmail(string s) => !string.IsNullOrWhiteSpace(s) && s.Contains("@") && s.IndexOf('.', s.IndexOf('@')) > 0 && !s.Contains(" ");

        // ---------- routes ----------

        static void Register()
        {
            On("GET", "api/Svc/ServerTime", r => new ServerDateTimeModel { Local = DateTimeOffset.Now, UTC = Now, Offset = DateTimeOffset.Now.Offset });

            // sign-up, sign-in, PINs, subscribers
            On("POST", "api/Auth/Register", Register);
            On("POST", "api/Auth/SignIn", SignIn);
            On("POST", "api/Auth/VerifyEmailByPin", VerifyEmailByPin);
            On("POST", "api/v2/Auth/ResetPasswordRequest", ResetPasswordRequest);
            On("POST", "api/v2/Auth/CheckPin", r => { var p = Body<CheckPinRequest>(r); CheckPin("reset:" + p.Email, p.Pin, 400); return true; });
            On("POST", "api/v2/Auth/ResetPassword", ResetPassword);
            On("POST", "api/v2/Auth/AppleAuthCallback", AppleAuthCallback);
            On("POST", "api/v2/Auth/SubscribeNative", r =>
            {
                var cookie = string.IsNullOrWhiteSpace(r.Body) ? null : JsonConvert.DeserializeObject<string>(r.Body);
                Guid.TryParse(cookie ?? string.Empty, out var g);
                return SubscriberModelOf(S.Subscriber(g, true));
            });
            On("GET", "api/v2/Auth/LinkedSubscriber/{}", r =>
            {
                var user = S.UserById(r.Arg(0)) ?? throw new HttpError(404, "Unknown user");
                var sub = S.Subscribers.FirstOrDefault(s => s.UserId == user.Id) ?? S.Subscriber(Guid.NewGuid(), true);
                sub.UserId = user.Id;
                return SubscriberModelOf(sub);
            });

            // profile, preferences, push receipts
            On("GET", "api/v2/User/UserProfile/{}", UserProfile);
            On("GET", "api/v2/User/UserStatistics", UserStatistics);
            On("POST", "api/v2/User/Preferences", r =>
            {
                var p = Auth(r);
                var q = Body<ChangePreferencesRequest>(r);
                if (!string.IsNullOrEmpty(q.CurrencyId)) p.Data.Currency = q.CurrencyId;
                if (q.IsMetricMeasurement.HasValue) p.Data.Metric = q.IsMetricMeasurement;
                if (p.User != null) p.User.LastUpdate = Now;
                return true;
            });
            On("POST", "api/v2/User/NotificationReceived", r =>
            {
                var p = Auth(r);
                var q = Body<ReceivedPushModelRequest>(r);
                p.Data.Pushes.Add(new { q.UniqueIdentifier, q.Type, Received = Now });
                return true;
            });

            // search
            On("GET", "api/v2/Search/Locations/{}", Locations);
            On("POST", "api/Search/StartAirItinerarySearch", StartSearch);
            On("POST", "api/Search/StartAirItineraryExchangeSearch", StartExchangeSearch);
            On("POST", "api/Search/AirItinerarySearchProgress", Progress);
            On("POST", "api/Search/GetAirItineraryAlternativeDatesSearch", AlternativeDates);
            On("POST", "api/Search/GetLeg", GetLeg);
            On("POST", "api/Svc/CityName", r =>
            {
                Auth(r);
                var ids = Body<CityNameNativeApiRequest>(r).LocationIds ?? new List<string>();
                return new CityNameNativeApiResponse
                {
                    GeoLocations = ids.Select(id => S.Search.Resolve(id).FirstOrDefault()).Where(a => a != null)
                        .Select(a => new LocationCityNameNativeApiModel { LocationId = a.Id, CityName = a.CityRef.Name, MetroName = a.CityRef.Name, TimeOffsetHours = a.CityRef.Tz })
                        .ToList()
                };
            });
            On("POST", "api/Svc/AirlineName", r =>
            {
                Auth(r);
                var ids = Body<AirlineNameNativeApiRequest>(r).AirlineIds ?? new List<string>();
                return new AirlineNameNativeApiResponse
                {
                    AirlineNames = ids.Select(S.Seed.Carrier).Where(c => c != null)
                        .Select(c => new AirlineNameNativeApiModel { AirlineId = c.Id, AirlineName = c.Name }).ToList()
                };
            });

            // offers
            On("POST", "api/v2/Search/GetItinerary", GetItinerary);
            On("POST", "api/v2/Search/RepriceItinerary", r => Proceed(r, false));
            On("POST", "api/v2/Search/SelectItinerary", r => Proceed(r, true));
            On("POST", "api/v2/Search/GetFareRulesInformation", r =>
            {
                Auth(r);
                var q = Body<AirItineraryDetailsNativeApiRequest>(r);
                var s = Find(q.CacheKey);
                if (s == null) return new AirItineraryFareRulesNativeApiResponse { State = AirItineraryState.CacheKeyExpired };
                var it = ItnyIn(s, q.Id);
                return it == null ? new AirItineraryFareRulesNativeApiResponse { State = AirItineraryState.ItnyNotAvailable } : S.Search.FareRules(it, Now);
            });
            On("GET", "api/v2/Search/ContinueReservation/{}", ContinueReservation);
            On("POST", "api/v2/Search/CoronavirusWaiverOptions", r =>
            {
                Auth(r);
                var q = Body<AirItineraryDetailsNativeApiRequest>(r);
                var s = Find(q.CacheKey) ?? throw new HttpError(400, "Search expired");
                return Banner(ItnyIn(s, q.Id));
            });

            // favorites
            On("POST", "api/v2/Search/FavoriteItinerary", AddFavorite);
            On("DELETE", "api/v2/Search/FavoriteItinerary", r =>
            {
                var q = Body<FavoriteItineraryDeleteNativeApiRequest>(r);
                if (string.IsNullOrEmpty(q.ItinerarySignature)) throw new HttpError(400, "No itinerary signature");
                return Auth(r).Data.Favorites.Remove(q.ItinerarySignature);
            });
            On("POST", "api/v2/Search/FavoriteItineraries", Favorites);
            On("DELETE", "api/v2/Search/FavoriteItineraries", r =>
            {
                var data = Auth(r).Data;
                var q = Body<FavoriteItineraryListDeleteNativeApiRequest>(r);
                if (q.ItinerarySignatures == null || q.ItinerarySignatures.Count == 0) throw new HttpError(400, "No itinerary signatures");
                return q.ItinerarySignatures.Select(data.Favorites.Remove).ToList().Any(x => x);
            });
            On("POST", "api/v2/Search/GetFavoriteItinerary", GetFavorite);
            On("POST", "api/v2/Search/SelectFavoriteItinerary", SelectFavorite);
            On("POST", "api/v2/Search/GetFavoriteItineraryFareRulesInformation", r =>
            {
                var fav = Favorite(Auth(r), Body<FavoriteItineraryDetailsNativeApiRequest>(r).ItinerarySignature);
                var it = S.Search.Parse(fav.ItnyId, fav.Cabin);
                return it == null ? new AirItineraryFareRulesNativeApiResponse { State = AirItineraryState.ItnyNotAvailable } : S.Search.FareRules(it, Now);
            });
            On("POST", "api/v2/Search/FavoriteItineraryCoronavirusWaiverOptions", r =>
            {
                var fav = Favorite(Auth(r), Body<FavoriteAirItineraryDetailsNativeApiRequest>(r).ItinerarySignature);
                return Banner(S.Search.Parse(fav.ItnyId, fav.Cabin));
            });

            // past searches and the fare feed
            On("GET", "api/v2/Search/PastSearches", PastSearches);
            On("POST", "api/v2/Search/PastSearch/Remove", r => PastSearchStatus(r, AirSearchSubscriptionStatus.Removed));
            On("POST", "api/v2/Search/PastSearch/Enable", r => PastSearchStatus(r, AirSearchSubscriptionStatus.Enabled));
            On("POST", "api/v2/Search/PastSearch/Disable", r => PastSearchStatus(r, AirSearchSubscriptionStatus.Disabled));
            On("GET", "api/v2/Fare/FareFeedItems/{}", FeedItems);
            On("POST", "api/v2/Fare/RemoveFareFeedItem", r =>
            {
                var id = Body<string>(r);
                var item = Auth(r).Data.Feed.FirstOrDefault(f => f.Id == id && !f.Removed);
                if (item == null) return false;
                item.Removed = true;
                return true;
            });

            // orders
            On("GET", "api/v2/Orders/OrderIds", r => Auth(r).User == null ? new List<string>() : OwnOrders(r).Select(o => o.Id).ToList());
            On("POST", "api/v2.4/Orders", OrderModels);
            On("GET", "api/v2/Orders/Order/{}", r => S.ToModel(OwnOrder(r, r.Arg(0), 404), Now));
            On("GET", "api/v2/Orders/Summary", r => new OrdersSummaryResponse { UpcomingTripsCount = Auth(r).User == null ? 0 : OwnOrders(r).Count(o => S.IsUpcoming(o, Now)) });
            On("POST", "api/Orders/AcknowledgeSectorScheduleChange", r =>
            {
                var q = Body<AcknowledgeSectorScheduleChangeRequest>(r);
                var o = OwnOrder(r, q.OrderId, 400);
                // An empty sector id acknowledges every schedule change of the order.
                if (string.IsNullOrEmpty(q.FlightSectorId) && o.ScheduleChanges.Count > 0) o.ScheduleChanges.Clear();
                else if (!o.ScheduleChanges.Remove(q.FlightSectorId ?? string.Empty)) throw new HttpError(400, "No schedule change to acknowledge for this flight");
                return true;
            });
            On("POST", "api/v2/Orders/HandleScheduleChangeRebookingRequest/{}", r =>
            {
                var o = OwnOrder(r, r.Arg(0), 404);
                var q = Body<ScheduleChangeRebookingRequest>(r);
                // A cancel answer has the app start the trip's cancellation; the trip asks again until it is cancelled.
                if (q.Type == RequestType.Cancel) return ScheduleChangeRebookingOutcome.Success | ScheduleChangeRebookingOutcome.ClientCancelRequired;
                o.Rebooking = $"{q.Type}: {q.Flexibility} {q.SpecialRequestDescription}".Trim();
                o.Status = ReservationStatusEnum.ScheduleChangeRebookingRequested;
                S.Mail("support", "Rebooking request " + o.Id, o.Rebooking);
                return ScheduleChangeRebookingOutcome.Success | ScheduleChangeRebookingOutcome.ClientRefreshRequired;
            });
            On("POST", "api/Orders/Cancel", r => Cancel(r, false));
            On("GET", "api/v2/Orders/AirPNRVoidEligibility/{}", r => VoidEligible(OwnOrder(r, r.Arg(0), 400)));
            On("POST", "api/v2.4/Orders/AirPNRVoidAndCancel", r => Cancel(r, true));
            On("POST", "api/Svc/Email", r =>
            {
                Auth(r);
                var q = Body<SendEmailRequest>(r);
                if (string.IsNullOrEmpty(q.OrderId)) throw new HttpError(400, "No order id");
                S.Mail("support", $"{q.EmailType} for {q.OrderId}", q.Details);
                return true;
            });
            On("GET", "api/v2/Orders/PrecheckExchangePNR/{}", PrecheckExchange);
            On("GET", "api/v2/Orders/GetFareRulesInformation/{}", r =>
            {
                var o = OwnOrder(r, r.Arg(0), 404);
                return S.Search.FareRules(S.ItnyOf(o), o.BookedUtc);
            });
            On("GET", "api/v2/Orders/CoronavirusWaiverOptions/{}", r => OrderWaiver(OwnOrder(r, r.Arg(0), 404), false));
            On("GET", "api/v2/Orders/CoronavirusBookWithConfidenceOptions/{}", r => OrderWaiver(OwnOrder(r, r.Arg(0), 404), true));

            // order notes
            On("POST", "api/v2/Orders/SaveOrderNote", SaveNote);
            On("GET", "api/v2/Orders/GetOrderNotes/{}", r =>
            {
                var user = SignedIn(r);
                var o = OwnOrder(r, r.Arg(0), 404);
                return new OrderNotesNativeApiResponse
                {
                    Notes = o.Notes.OrderBy(n => n.Date).Select(n => new NoteNativeApiModel
                    {
                        Id = n.Id,
                        Text = n.Text,
                        IsOwner = n.AuthorId == user.Id,
                        DatePosted = n.Date,
                        Attachments = n.Attachments.Select(a => new NoteAttachmentNativeApiModel { Id = a.Id, FileName = a.FileName }).ToArray()
                    }).ToArray()
                };
            });
            On("GET", "api/v2/Orders/GetOrderNoteAttachment/{}/{}", r =>
            {
                var o = OwnOrder(r, r.Arg(0), 404);
                var att = o.Notes.SelectMany(n => n.Attachments).FirstOrDefault(a => a.Id == r.Arg(1)) ?? throw new HttpError(404, "No such attachment");
                return new Raw { Bytes = att.Bytes, Type = MimeOf(att.FileName) };
            });

            // shared trips
            On("GET", "api/v2/Orders/SharedTripKeys", r =>
            {
                var user = Auth(r).User;
                return user == null ? new List<string>() : SharesFor(user).Select(s => s.Key).ToList();
            });
            On("POST", "api/v2/Orders/SharedTrips", r =>
            {
                var user = Auth(r).User;
                if (user == null) return new List<SharedTripModel>();
                var q = string.IsNullOrWhiteSpace(r.Body) ? null : JsonConvert.DeserializeObject<BatchRequest>(r.Body);
                var keys = q?.Keys?.ToList();
                return SharesFor(user).Where(s => keys == null || keys.Count == 0 || keys.Contains(s.Key, StringComparer.OrdinalIgnoreCase))
                    .Select(SharedTripOf).ToList();
            });
            On("DELETE", "api/v2/Orders/SharedTrip/{}", r =>
            {
                var user = SignedIn(r);
                if (string.IsNullOrEmpty(r.Arg(0))) throw new HttpError(400, "Key is not specified");
                var share = SharesFor(user).FirstOrDefault(s => s.Key.Equals(r.Arg(0), StringComparison.OrdinalIgnoreCase));
                return share != null && share.RemovedBy.Add(user.Id);
            });
            On("GET", "api/v2/Orders/SharedTrip/{}", r =>
            {
                var key = r.Q("key") ?? r.Arg(0);
                if (string.IsNullOrEmpty(key)) throw new HttpError(400, "Key is not specified");
                var share = S.Shares.FirstOrDefault(s => s.Key.Equals(key, StringComparison.OrdinalIgnoreCase)) ?? throw new HttpError(404, "No such shared trip");
                return SharedTripOf(share);
            });
            On("POST", "api/v2/Orders/ShareTrip", ShareTrip);

            // content and reference data
            On("GET", "api/v2/Svc/Weather/{}/{}/{}", Weather);
            On("GET", "api/Svc/DynamicContent", r =>
            {
                Auth(r);
                var lang = Language(r.Q("languageId"));
                return S.Seed.Content.Where(c => lang == null || c.Language == lang).ToList();
            });
            On("GET", "api/v2/Svc/Picture/{}", r => new ContentModel { Filename = r.Arg(0) + ".png", Format = FileFormatEnum.PNG, Content = Png(r.Arg(0)) });
            On("GET", "api/v2/Svc/CMSPicture/{}", r => new ContentModel { Filename = "cms-" + r.Arg(0) + ".png", Format = FileFormatEnum.PNG, Content = Png("cms" + r.Arg(0)) });
            On("GET", "api/Svc/FAQ/{}", r => Faq(r.Arg(0), null));
            On("GET", "api/Svc/FAQ/{}/{}", r => Faq(r.Arg(0), r.Arg(1)));
            On("GET", "api/Svc/CurrencyRates", r => S.Rates());
            On("POST", "api/v2/Svc/CarrierURIs", CarrierUris);
            On("GET", "api/v2/Svc/UserTutorials", r =>
            {
                Auth(r);
                var type = Enum.TryParse<TutorialType>(r.Q("tutorialType") ?? string.Empty, true, out var t) ? t : TutorialType.UNDEFINED;
                var lang = r.Q("languageId");
                return S.Seed.Tutorials.Where(x => (type == TutorialType.UNDEFINED || x.TutorialType == type)
                                                   && (string.IsNullOrEmpty(lang) || x.LanguageID.Equals(lang, StringComparison.OrdinalIgnoreCase)))
                    .Select(Tutorial).ToList();
            });
            On("GET", "api/v2/Svc/UpdatedUserTutorial/{}/{}/{}", r =>
            {
                Auth(r);
                if (!Enum.TryParse<TutorialType>(r.Arg(0), true, out var type) || string.IsNullOrEmpty(r.Arg(1))) throw new HttpError(400, "Tutorial type and language are required");
                var found = S.Seed.Tutorials.FirstOrDefault(x => x.TutorialType == type && x.LanguageID.Equals(r.Arg(1), StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new HttpError(406, "Language is not supported");
                var current = Tutorial(found);
                return current.ContentHashKey.ToString(CultureInfo.InvariantCulture) == r.Arg(2) ? null : current;
            });

            // airline reviews
            On("GET", "api/v2/Surveys/SurveyStats/{}/{}/{}", r =>
            {
                var user = Auth(r).User;
                if (string.IsNullOrEmpty(r.Arg(0))) throw new HttpError(400, "SurveyId is required");
                return user == null ? new List<SurveyStatModel>() : user.Stats.Where(s => s.SurveyId == r.Arg(0)).ToList();
            });
            On("POST", "api/v2/Surveys/SurveyStats/{}", SurveyStats);
            On("POST", "api/v2/Surveys/SurveyPhotos/{}", SurveyPhotos);
            On("GET", "api/v2/Surveys/SurveyPhoto/{}", r =>
            {
                var photo = S.Users.SelectMany(u => u.Photos).FirstOrDefault(p => p.ExternalID == r.Arg(0)) ?? throw new HttpError(404, "No such photo");
                return new Raw { Bytes = photo.Photo ?? new byte[0], Type = "image/" + (photo.ImageType ?? "jpeg").ToLowerInvariant() };
            });
            On("GET", "api/v2/Surveys/{}/{}/{}", r =>
            {
                Auth(r);
                if (!Enum.TryParse<BRIRIBEX.MiscModels.Surveys.SurveyTypeEnum>(r.Arg(0), true, out var type) || type == 0) throw new HttpError(400, "Undefined survey type");
                bool activeOnly = !bool.TryParse(r.Arg(2), out var a) || a;
                return S.Seed.Surveys.Where(s => s.SurveyType == type && (!activeOnly || s.IsActive)).ToList();
            });

            On("POST", "api/v2/Simulator/Notification", r => Push.Simulate(S, Body<TestPushModel>(r)));
        }

        // ---------- accounts ----------

        static SignInResponse Session(UserRec user, Guid? subscriberCookie) => new SignInResponse
        {
            UserId = user.Id,
            AuthToken = S.OpenSession(user, subscriberCookie),
            Username = user.Email,
            Fullname = user.FullName,
            RefreshToken = S.NewToken()
        };

        static object Register(Req r)
        {
            var q = Body<RegisterRequest>(r);
            if (!IsEmail(q.Username)) throw new HttpError(400, "A valid e-mail is required");
            if (string.IsNullOrEmpty(q.Password) || q.Password.Length < 6) throw new HttpError(400, "The password must have at least 6 characters");
            if (S.UserByEmail(q.Username) != null) throw new HttpError(300, "This e-mail is already registered");
            var user = new UserRec { Id = S.NewId("U"), Email = q.Username.Trim(), Password = q.Password, FirstName = q.FirstName, LastName = q.LastName };
            S.Users.Add(user);
            S.Mail(user.Email, "Welcome", "Your account is ready.");
            return Session(user, q.SubscriberCookie);
        }

        static object SignIn(Req r)
        {
            var q = Body<AuthenticationUserModel>(r);
            if (q.AuthType == AuthenticationMethodType.Social)
            {
                if (string.IsNullOrEmpty(q.SocialToken)) throw new HttpError(401, "Social token expired");
                if (q.SocialNetwork == AuthenticationSocialNetwork.AppleCustom && S.Pins.Remove("apple:" + q.SocialToken, out var apple)) q.Username = apple.Pin;
                if (!IsEmail(q.Username)) throw new HttpError(406, "No e-mail from the social network");
                var network = q.SocialNetwork.ToString();
                var known = S.UserByEmail(q.Username);
                if (known == null)
                {
                    known = new UserRec { Id = S.NewId("U"), Email = q.Username.Trim(), FirstName = q.FirstName, LastName = q.LastName };
                    known.Social.Add(network);
                    S.Users.Add(known);
                }
                else if (!known.Social.Contains(network))
                {
                    // An e-mail account meets a new network: the owner confirms by the PIN we mail.
                    var pin = S.NewPin();
                    S.Pins["link:" + known.Email] = new PinRec { Pin = pin, Created = Now };
                    S.Pins["link:" + known.Email + ":network"] = new PinRec { Pin = network, Created = Now };
                    S.Mail(known.Email, "Link your account", "PIN " + pin);
                    throw new HttpError(303, "Link accounts", new AuthenticationPinResult { Message = known.Email, Data = new AuthenticationPinDataResult { Email = known.Email } });
                }
                return Session(known, q.SubscriberCookie);
            }
            if (string.IsNullOrWhiteSpace(q.Username) || string.IsNullOrEmpty(q.Password)) throw new HttpError(400, "E-mail and password are required");
            var user = S.UserByEmail(q.Username) ?? throw new HttpError(404, "No account with this e-mail");
            if (user.Password == null) throw new HttpError(302, "This account signs in with " + string.Join(", ", user.Social));
            if (user.Password != q.Password) throw new HttpError(203, "Wrong password");
            return Session(user, q.SubscriberCookie);
        }

        /// <summary>Apple's form post after its sign-in: keeps the code's e-mail (from the id_token) for the app's sign-in and shows the code as a JSON page.</summary>
        static object AppleAuthCallback(Req r)
        {
            var form = (r.Body ?? string.Empty).Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : string.Empty);
            var parts = (form.GetValueOrDefault("id_token") ?? string.Empty).Split('.');
            if (!form.TryGetValue("code", out var code) || parts.Length < 2) throw new HttpError(400, "invalid_request");
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            var claims = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))));
            S.Pins["apple:" + code] = new PinRec { Pin = claims.GetValueOrDefault("email"), Created = Now };
            var user = form.TryGetValue("user", out var u) ? Newtonsoft.Json.Linq.JObject.Parse(u) : null;
            return new { AuthorizationCode = code, FirstName = (string)user?["name"]?["firstName"], LastName = (string)user?["name"]?["lastName"] };
        }

        /// <summary>Checks a mailed PIN: 504 expired, 412 too many attempts, 409 wrong.</summary>
        static PinRec CheckPin(string key, string pin, int missingStatus)
        {
            if (!S.Pins.TryGetValue(key, out var rec)) throw new HttpError(missingStatus, "No PIN was requested for this e-mail");
            if (Now - rec.Created > TimeSpan.FromMinutes(15)) throw new HttpError(504, "The PIN has expired");
            if (rec.Failures >= 3) throw new HttpError(412, "Too many attempts");
            if (rec.Pin != pin)
            {
                rec.Failures++;
                throw new HttpError(409, "Wrong PIN");
            }
            return rec;
        }

        static object VerifyEmailByPin(Req r)
        {
            var q = Body<VerificationPinModel>(r);
            var user = S.UserByEmail(q.Email) ?? throw new HttpError(404, "No account with this e-mail");
            CheckPin("link:" + user.Email, q.Pin, 404);
            if (S.Pins.TryGetValue("link:" + user.Email + ":network", out var network)) user.Social.Add(network.Pin);
            S.Pins.Remove("link:" + user.Email);
            return Session(user, null);
        }

        static object ResetPasswordRequest(Req r)
        {
            var email = Body<string>(r);
            if (!IsEmail(email)) throw new HttpError(400, "Invalid e-mail");
            var user = S.UserByEmail(email) ?? throw new HttpError(404, "No account with this e-mail");
            var pin = S.NewPin();
            S.Pins["reset:" + user.Email] = new PinRec { Pin = pin, Created = Now };
            S.Mail(user.Email, "Password reset", "PIN " + pin);
            return true;
        }

        static object ResetPassword(Req r)
        {
            var q = Body<ResetPasswordModel>(r);
            if (string.IsNullOrEmpty(q.Email) || string.IsNullOrEmpty(q.NewPassword) || string.IsNullOrEmpty(q.Pin)) throw new HttpError(400, "E-mail, PIN and password are required");
            if (q.NewPassword != q.NewPasswordConfirm) throw new HttpError(417, "The passwords do not match");
            var user = S.UserByEmail(q.Email) ?? throw new HttpError(400, "No account with this e-mail");
            CheckPin("reset:" + user.Email, q.Pin, 400);
            user.Password = q.NewPassword;
            S.Pins.Remove("reset:" + user.Email);
            return true;
        }

        static SubscriberModel SubscriberModelOf(SubscriberRec sub)
        {
            var user = sub.UserId == null ? null : S.UserById(sub.UserId);
            var data = user?.Data ?? sub.Data;
            return new SubscriberModel
            {
                NativeSubscriberID = sub.NativeId,
                Cookie = sub.Cookie,
                CookieID = sub.CookieId,
                UserID = sub.UserId,
                Email = user?.Email,
                CurrencyId = data.Currency,
                IsMetricMeasurement = data.Metric ?? false,
                WeakSignInModel = user == null ? null : new SubscriberWeakSignInModel
                {
                    Email = user.Email,
                    Name = user.FirstName,
                    SocialNetworks = user.Social.Select(n => Enum.Parse<AuthenticationSocialNetwork>(n)).ToArray()
                }
            };
        }

        static object UserProfile(Req r)
        {
            var user = SignedIn(r);
            if (string.IsNullOrEmpty(r.Arg(0))) throw new HttpError(400, "User id is required");
            if (!user.Id.Equals(r.Arg(0), StringComparison.OrdinalIgnoreCase)) throw new HttpError(404, "No such profile");
            return new UserProfileModel
            {
                ExternalID = user.Id,
                UserInfo = new UserPersonModel
                {
                    UserID = user.Id,
                    UserName = user.Email,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    CurrencyId = user.Data.Currency,
                    IsMetricMeasurement = user.Data.Metric ?? false,
                    LanguageId = "EN",
                    LastUpdate = user.LastUpdate
                },
                Contacts = new[] { new ContactInfoSummary { ExternalID = user.Id + "-E", Value = user.Email, ContactType = ContactTypesEnum.EMail } }
            };
        }

        static object UserStatistics(Req r)
        {
            var user = SignedIn(r);
            // Moderation stand-in: a photo that belongs to a submitted review is accepted.
            foreach (var p in user.Photos.Where(p => p.AdminFlag != BRIRIBEX.MiscModels.Surveys.AdminFlagEnum.Accepted && user.Stats.Any(s => s.ExternalID == p.SurveyStatID)))
            {
                p.AdminFlag = BRIRIBEX.MiscModels.Surveys.AdminFlagEnum.Accepted;
                p.AdminFlagLastUpdated = Now;
            }
            var accepted = user.Photos.Where(p => p.AdminFlag == BRIRIBEX.MiscModels.Surveys.AdminFlagEnum.Accepted).ToList();
            return new UserStaticticsModel
            {
                HasApprovedAirlineReviewPhotos = accepted.Count > 0,
                LastApprovedPhotoDatePosted = accepted.Count > 0 ? accepted.Max(p => p.DatePosted) : (DateTime?)null
            };
        }

        // ---------- search ----------

        static object Locations(Req r)
        {
            Auth(r);
            var term = (r.Arg(0) ?? string.Empty).Trim();
            if (term.Length == 0) return new GeoLocationSearchNode[0];
            bool Matches(string text) => text != null && text.Split(' ', '-', '\'', '.').Any(w => w.StartsWith(term, StringComparison.OrdinalIgnoreCase))
                                         || text != null && text.StartsWith(term, StringComparison.OrdinalIgnoreCase);
            var nodes = new List<(int Rank, GeoLocationSearchNode Node)>();
            foreach (var city in S.Seed.Cities)
            {
                var airports = S.Seed.Airports.Where(a => a.City == city.Id).ToList();
                bool cityMatch = city.Id.Equals(term, StringComparison.OrdinalIgnoreCase) || Matches(city.Name);
                var airportMatches = airports.Where(a => a.Id.Equals(term, StringComparison.OrdinalIgnoreCase) || Matches(a.Name)).ToList();
                if (!cityMatch && airportMatches.Count == 0) continue;
                int rank = city.Id.Equals(term, StringComparison.OrdinalIgnoreCase) || airportMatches.Any(a => a.Id.Equals(term, StringComparison.OrdinalIgnoreCase)) ? 0 : 1;
                nodes.Add((rank, new GeoLocationSearchNode
                {
                    Location = Suggestion("C-" + city.Id),
                    Children = (cityMatch ? airports : airportMatches)
                        .Select(a => new GeoLocationSearchNode { Location = Suggestion("P-" + a.Id), Children = new GeoLocationSearchNode[0] }).ToArray()
                }));
            }
            return nodes.OrderBy(n => n.Rank).Select(n => n.Node).ToArray();
        }

        static Dormevel.Mobile.Core.BL.Data.Models.Search.GeoLocationModel Suggestion(string key) => Dormevel.Mobile.Core.BL.Data.Models.Search.GeoLocationModel.Map(S.Place(key));

        static void CheckLegs(IList<LegNativeApiRequest> legs)
        {
            if (legs == null || legs.Count == 0) throw new HttpError(400, "At least one flight is required");
            foreach (var l in legs)
            {
                if (S.Search.Resolve(l.DepartureLocID).Count == 0) throw new HttpError(400, "Unknown departure location " + l.DepartureLocID);
                if (S.Search.Resolve(l.ArrivalLocID).Count == 0) throw new HttpError(400, "Unknown arrival location " + l.ArrivalLocID);
                if (S.Search.MetroOrAirport(l.DepartureLocID) == S.Search.MetroOrAirport(l.ArrivalLocID)) throw new HttpError(400, "Departure and arrival are the same city");
                if (l.DepartureDate.Date < Now.Date.AddDays(-1)) throw new HttpError(400, "The departure date is in the past");
                if (l.DepartureDate.Date > Now.Date.AddDays(330)) throw new HttpError(400, "Flights can be searched up to 330 days ahead");
            }
            for (int i = 1; i < legs.Count; i++)
                if (legs[i].DepartureDate.Date < legs[i - 1].DepartureDate.Date) throw new HttpError(400, "Flights must be in date order");
        }

        static SearchRec NewSearch(List<LegNativeApiRequest> legs, int cabin, Pax pax, decimal? paid)
        {
            var s = new SearchRec
            {
                CacheKey = Guid.NewGuid().ToString("N"),
                Legs = legs,
                Cabin = cabin,
                Pax = pax,
                Created = Now,
                PaidPerAdult = paid,
                PastSignature = S.SearchSignature(legs, cabin)
            };
            s.Itineraries = S.Search.Run(legs, cabin, pax, Now);
            if (paid == null) s.Itineraries = Search.WithBagFares(s.Itineraries); // an exchange keeps the bags bought
            foreach (var it in s.Itineraries) s.Accepted[it.Id] = Search.Amount(S.Search.Price(it, pax, Now), paid);
            S.Searches[s.CacheKey] = s;
            foreach (var old in S.Searches.Values.Where(x => Now - x.Created > Store.SearchTtl).ToList()) S.Searches.Remove(old.CacheKey);
            return s;
        }

        static object StartSearch(Req r)
        {
            var p = Auth(r);
            var q = Body<AirItinerarySearchNativeApiRequest>(r);
            CheckLegs(q.Legs);
            var pax = PaxOf(q.Passengers);
            if (pax.A < 1) throw new HttpError(400, "At least one adult is required");
            if (pax.I > pax.A) throw new HttpError(400, "Each infant must travel with an adult");
            if (pax.Count > 9) throw new HttpError(400, "Up to 9 passengers can be booked together");
            int cabin = q.Cabin == 0 ? 1 : q.Cabin;
            var s = NewSearch(q.Legs.ToList(), cabin, pax, null);
            var past = S.TrackSearch(p.Data, s.Legs, cabin, pax, Now);
            var cheapest = s.Itineraries.FirstOrDefault(i => !i.IsAlt);
            // a changed price is posted at once; a steady one is left to the tracked search's checks
            if (cheapest != null && s.Accepted[cheapest.Id] != past.Current) S.NewPrice(p.Data, past, s.Accepted[cheapest.Id], Now, () => S.Search.Predict(s.Itineraries, pax, Now));
            return new AirItinerarySearchStartNativeApiResponse { CacheKey = s.CacheKey };
        }

        static object StartExchangeSearch(Req r)
        {
            var q = Body<AirItineraryExchangeSearchStartNativeApiRequest>(r);
            var o = OwnOrder(r, q.OrderId, 400);
            if (o.IsCancelled || o.FirstDepUtc <= Now) throw new HttpError(400, "This trip can no longer be changed");
            CheckLegs(q.Legs);
            var pax = new Pax
            {
                A = o.Passengers.Count(x => x.Type == "ADT"),
                C = o.Passengers.Count(x => x.Type == "CHD" || x.Type == "CNN"),
                I = o.Passengers.Count(x => x.Type == "INF")
            };
            var s = NewSearch(q.Legs.ToList(), o.Cabin, pax, o.PaidPerAdult);
            return new AirItineraryExchangeSearchStartNativeApiResponse { CacheKey = s.CacheKey, State = AirItineraryExchangeSearchStartState.OK };
        }

        static SearchRec Find(string cacheKey) =>
            cacheKey != null && S.Searches.TryGetValue(cacheKey, out var s) && Now - s.Created <= Store.SearchTtl ? s : null;

        static Itny ItnyIn(SearchRec s, string id) =>
            s.Itineraries.Concat(s.Alternatives ?? new List<Itny>()).FirstOrDefault(i => i.Id == id) ?? S.Search.Parse(id, s.Cabin);

        static TimeSpan Ttl(SearchRec s) => s.Created + Store.SearchTtl - Now;

        /// <summary>
        /// The first poll reports the search half done with its nonstop results; from the second
        /// poll (or three seconds after the start) it is completed with every itinerary.
        /// </summary>
        static object Progress(Req r)
        {
            Auth(r);
            var q = Body<AirItinerarySearchProgressNativeApiRequest>(r);
            var s = Find(q.CacheKey);
            if (s == null) return new AirItinerarySearchProgressNativeApiResponse { State = AirItinerarySearchState.Failed, Progress = 100 };
            s.Polls++;
            bool done = s.Polls >= 2 || Now - s.Created >= TimeSpan.FromSeconds(3);
            var shown = done ? s.Itineraries : s.Itineraries.Where(i => i.Legs.All(l => l.Hops.Length == 1)).ToList();
            var response = new AirItinerarySearchProgressNativeApiResponse
            {
                State = done ? AirItinerarySearchState.Completed : AirItinerarySearchState.InProgress,
                Progress = done ? 100 : 50,
                Result = S.Search.Result(shown, s.Pax, Now, s.PaidPerAdult),
                PricePrediction = done && s.PaidPerAdult == null ? S.Search.Predict(s.Itineraries, s.Pax, Now) : null
            };
            if (done && Search.IsFlexible(s.Legs))
            {
                var best = s.Itineraries.FirstOrDefault();
                if (best != null) response.PreselectedDates = best.Legs.Select(l => l.Hops[0].Dep.Date).ToList();
            }
            return response;
        }

        static object AlternativeDates(Req r)
        {
            Auth(r);
            var q = Body<AirItinerarySearchProgressNativeApiRequest>(r);
            var s = Find(q.CacheKey);
            if (s == null) return new AirItinerarySearchAltDatesNativeApiResponse { State = AirItinerarySearchState.Failed };
            if (s.Alternatives == null)
            {
                s.Alternatives = S.Search.Alternatives(s.Legs, s.Cabin, s.Pax, Now);
                foreach (var it in s.Alternatives) s.Accepted[it.Id] = Search.Amount(S.Search.Price(it, s.Pax, Now), s.PaidPerAdult);
            }
            return new AirItinerarySearchAltDatesNativeApiResponse
            {
                State = AirItinerarySearchState.Completed,
                Result = S.Search.Result(s.Alternatives, s.Pax, Now, s.PaidPerAdult)
            };
        }

        static object GetLeg(Req r)
        {
            Auth(r);
            var q = Body<AirFlightLegDetailsNativeApiRequest>(r);
            var s = Find(q.CacheKey);
            if (s == null) return new AirFlightLegDetailsNativeApiResponse { State = AirFlightLegState.CacheKeyExpired };
            var it = ItnyIn(s, q.ItineraryId);
            if (it == null || q.LegIndex < 0 || q.LegIndex >= it.Legs.Length) return new AirFlightLegDetailsNativeApiResponse { State = AirFlightLegState.ItnyNotAvailable };
            return new AirFlightLegDetailsNativeApiResponse { State = AirFlightLegState.OK, AirItinerary = S.Search.Detail(it, s.Pax, Now, s.PaidPerAdult), Ttl = Ttl(s) };
        }

        /// <summary>Fills the fields every itinerary answer shares.</summary>
        static T Fill<T>(T response, Itny it, Pax pax, decimal? paid, TimeSpan ttl) where T : AirItineraryResponseBase
        {
            response.AirItinerary = S.Search.Detail(it, pax, Now, paid);
            response.ItinerarySignature = it.Signature;
            response.ItnyHash = it.Id;
            response.ItineraryId = it.Id;
            response.Ttl = ttl;
            response.ShowCovidRestrictionsBanner = Search.EntersAnotherCountry(it);
            if (it.Legs.Length == 2)
            {
                var stay = it.Legs[1].DepUtc - it.Legs[0].ArrUtc;
                if (stay < TimeSpan.FromHours(24))
                    response.ShortStayWarning = new ShortStayWarningNativeApiModel { Hours = Math.Round(stay.TotalHours, 1), Location = S.Search.Geo(it.Legs[0].Hops.Last().To) };
            }
            return response;
        }

        static object GetItinerary(Req r)
        {
            Auth(r);
            var q = Body<AirItineraryDetailsNativeApiRequest>(r);
            if (string.IsNullOrEmpty(q.CacheKey) || string.IsNullOrEmpty(q.Id)) throw new HttpError(400, "CacheKey and Id are required");
            var s = Find(q.CacheKey);
            if (s == null) return new AirItineraryDetailsNativeApiResponse { State = AirItineraryState.CacheKeyExpired, ItineraryId = q.Id };
            var it = ItnyIn(s, q.Id);
            if (it == null) return new AirItineraryDetailsNativeApiResponse { State = AirItineraryState.ItnyNotAvailable, ItineraryId = q.Id };
            return Fill(new AirItineraryDetailsNativeApiResponse { State = AirItineraryState.OK }, it, s.Pax, s.PaidPerAdult, Ttl(s));
        }

        static AirItineraryState PriceState(decimal before, decimal now) =>
            now == before ? AirItineraryState.OK : now > before ? AirItineraryState.PriceRise : AirItineraryState.PriceDrop;

        /// <summary>
        /// Reprice/select: the price now against the one the user last saw. A changed price is
        /// reported (and becomes the seen one); an unchanged select opens a reservation whose key
        /// the app puts into the checkout URL.
        /// </summary>
        static object Proceed(Req r, bool select)
        {
            var p = Auth(r);
            var q = Body<AirItineraryDetailsNativeApiRequest>(r);
            if (string.IsNullOrEmpty(q.CacheKey) || string.IsNullOrEmpty(q.Id)) throw new HttpError(400, "CacheKey and Id are required");
            var s = Find(q.CacheKey);
            AirItineraryProceedResponseBase response = select ? new AirItinerarySelectNativeApiResponse() : new AirItineraryRepriceNativeApiResponse();
            if (s == null)
            {
                response.State = AirItineraryState.CacheKeyExpired;
                response.ItineraryId = q.Id;
                return response;
            }
            var it = ItnyIn(s, q.Id);
            if (it == null)
            {
                response.State = AirItineraryState.SoldOut;
                response.ItineraryId = q.Id;
                if (response is AirItinerarySelectNativeApiResponse removed) removed.RemovedItineraryIds = new List<string> { q.Id };
                return response;
            }
            var amount = Search.Amount(S.Search.Price(it, s.Pax, Now), s.PaidPerAdult);
            var seen = s.Accepted.TryGetValue(it.Id, out var a) ? a : amount;
            response.State = PriceState(seen, amount);
            response.FareDifference = new AmountNativeApiModel { AmountValue = amount - seen, Currency = Search.Currency };
            s.Accepted[it.Id] = amount;
            Fill(response, it, s.Pax, s.PaidPerAdult, Ttl(s));
            if (select && response.State == AirItineraryState.OK)
            {
                var key = ((AirItinerarySelectNativeApiResponse)response).ReservationCacheKey = Reserve(p, it, s.Pax, amount);
                if (s.PaidPerAdult == null) Push.RemindOfPurchase(S, p, key); // an exchange is no purchase to remind of
            }
            return response;
        }

        static string Reserve(Principal p, Itny it, Pax pax, decimal amount)
        {
            var res = new ReservationRec { Key = "R" + Guid.NewGuid().ToString("N"), PrincipalId = p.Id, ItnyId = it.Id, Cabin = it.Cabin, Pax = pax, Amount = amount, Created = Now };
            S.Reservations[res.Key] = res;
            return res.Key;
        }

        static object ContinueReservation(Req r)
        {
            var p = Auth(r);
            if (!S.Reservations.TryGetValue(r.Arg(0), out var res) || res.PrincipalId != p.Id) throw new HttpError(400, "No unfinished booking with this id");
            var it = S.Search.Parse(res.ItnyId, res.Cabin);
            if (it == null || it.Legs[0].DepUtc <= Now)
                return new AirItinerarySelectNativeApiResponse { State = AirItineraryState.SoldOut, ItineraryId = res.ItnyId, RemovedItineraryIds = new List<string> { res.ItnyId } };
            var amount = S.Search.Price(it, res.Pax, Now).PerAdult;
            var response = Fill(new AirItinerarySelectNativeApiResponse
            {
                State = PriceState(res.Amount, amount),
                FareDifference = new AmountNativeApiModel { AmountValue = amount - res.Amount, Currency = Search.Currency },
                ReservationCacheKey = res.Key
            }, it, res.Pax, null, TimeSpan.FromHours(2));
            res.Amount = amount;
            return response;
        }

        static OfferBannerInfo Banner(Itny it)
        {
            var carriers = it?.Legs.Select(l => S.Seed.Carrier(l.Carrier)).Distinct().ToList() ?? new List<CarrierSeed>();
            if (carriers.Count == 0 || !carriers.All(c => c.Waiver))
                return new OfferBannerInfo { State = AirItineraryState.WaiverOptionsNotAvailable };
            return new OfferBannerInfo
            {
                State = AirItineraryState.OK,
                Title = S.Seed.Waiver.Title,
                FormattedText = S.Seed.Waiver.Html.Replace("{carriers}", string.Join(" and ", carriers.Select(c => c.Name)))
            };
        }

        // ---------- favorites ----------

        static object AddFavorite(Req r)
        {
            var p = Auth(r);
            var q = Body<FavoriteItineraryAddNativeApiRequest>(r);
            if (string.IsNullOrEmpty(q.CacheKey) || string.IsNullOrEmpty(q.ItineraryId)) throw new HttpError(400, "CacheKey and ItineraryId are required");
            var s = Find(q.CacheKey) ?? throw new HttpError(410, "Search expired");
            var it = ItnyIn(s, q.ItineraryId) ?? throw new HttpError(400, "Unknown itinerary");
            p.Data.Favorites[it.Signature] = new FavRec
            {
                Signature = it.Signature,
                ItnyId = it.Id,
                Cabin = it.Cabin,
                Pax = s.Pax,
                SearchSignature = s.PastSignature,
                DatePosted = Now,
                Amount = S.Search.Price(it, s.Pax, Now).PerAdult
            };
            return true;
        }

        static FavRec Favorite(Principal p, string signature) =>
            signature != null && p.Data.Favorites.TryGetValue(signature, out var fav) ? fav : throw new HttpError(400, "No such favorite itinerary");

        static object Favorites(Req r)
        {
            var data = Auth(r).Data;
            var q = string.IsNullOrWhiteSpace(r.Body) ? null : JsonConvert.DeserializeObject<FavoriteItineraryListNativeApiRequest>(r.Body);
            foreach (var gone in data.Favorites.Values.Where(f => S.Search.Parse(f.ItnyId, f.Cabin)?.Legs[0].DepUtc > Now != true).ToList())
                data.Favorites.Remove(gone.Signature);
            var wanted = q?.ItinerarySignatures;
            var favs = data.Favorites.Values.Where(f => wanted == null || wanted.Count == 0 || wanted.Contains(f.Signature, StringComparer.OrdinalIgnoreCase))
                .OrderByDescending(f => f.DatePosted).ToList();
            var itnies = favs.Select(f => (Fav: f, Itny: S.Search.Parse(f.ItnyId, f.Cabin))).ToList();
            int legCount = itnies.Count == 0 ? 0 : itnies.Max(x => x.Itny.Legs.Length);
            return new FavoriteItineraryHeadersNativeApiResponse
            {
                FavoriteItineraries = new FavoriteItineraryHeaderListNativeApiModel
                {
                    Itineraries = itnies.Select(x => new FavoriteItineraryHeaderNativeApiModel
                    {
                        ItinerarySignature = x.Fav.Signature,
                        DatePosted = x.Fav.DatePosted,
                        Legs = S.Search.LegRefs(x.Itny),
                        Prices = S.Search.Prices(S.Search.Price(x.Itny, x.Fav.Pax, Now), null),
                        Tags = S.Search.WaiverTags(x.Itny)
                    }).ToArray(),
                    Legs = Enumerable.Range(0, legCount).Select(k => (IList<AirFlightLegHeaderNativeApiModel>)itnies
                        .Where(x => x.Itny.Legs.Length > k)
                        .GroupBy(x => x.Itny.Legs[k].Signature)
                        .Select(g => S.Search.LegHeader(g.First().Itny.Legs[k], g.First().Itny.Cabin)).ToList()).ToList(),
                    ItnyGroups = favs.Select(f => new FavoriteItineraryGroupNativeApiModel { ItinerarySignature = f.Signature, SearchSignature = f.SearchSignature }).ToList()
                }
            };
        }

        static object GetFavorite(Req r)
        {
            var fav = Favorite(Auth(r), Body<FavoriteItineraryDetailsNativeApiRequest>(r).ItinerarySignature);
            var it = S.Search.Parse(fav.ItnyId, fav.Cabin);
            if (it == null || it.Legs[0].DepUtc <= Now)
                return new FavoriteItineraryDetailsNativeApiResponse { State = AirItineraryState.ItnyNotAvailable, DateUpdated = Now, ItinerarySignature = fav.Signature };
            var amount = S.Search.Price(it, fav.Pax, Now).PerAdult;
            return Fill(new FavoriteItineraryDetailsNativeApiResponse { State = PriceState(fav.Amount, amount), DateUpdated = Now }, it, fav.Pax, null, TimeSpan.FromHours(2));
        }

        static object SelectFavorite(Req r)
        {
            var p = Auth(r);
            var q = Body<FavoriteItineraryRepriceNativeApiRequest>(r);
            var fav = Favorite(p, q.ItinerarySignature);
            var pax = q.Adults > 0 ? new Pax { A = q.Adults, C = q.Children, I = q.Infants } : fav.Pax;
            var it = S.Search.Parse(fav.ItnyId, fav.Cabin);
            if (it == null || it.Legs[0].DepUtc <= Now)
                return new FavoriteItinerarySelectNativeApiResponse { State = AirItineraryState.SoldOut, DateUpdated = Now, RemovedItineraryIds = new List<string> { fav.ItnyId } };
            var amount = S.Search.Price(it, pax, Now).PerAdult;
            var response = Fill(new FavoriteItinerarySelectNativeApiResponse
            {
                State = PriceState(fav.Amount, amount),
                DateUpdated = Now,
                FareDifference = new AmountNativeApiModel { AmountValue = amount - fav.Amount, Currency = Search.Currency }
            }, it, pax, null, TimeSpan.FromHours(2));
            if (response.State == AirItineraryState.OK) response.ReservationCacheKey = Reserve(p, it, pax, amount);
            fav.Amount = amount;
            return response;
        }

        // ---------- past searches and feed ----------

        static DateTime? DateArg(string text) =>
            DateTime.TryParse(text ?? string.Empty, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d.Date : (DateTime?)null;

        static object PastSearches(Req r)
        {
            var data = Auth(r).Data;
            S.RefreshPastSearches(data, Now);
            var from = DateArg(r.Q("pricePostedFrom"));
            var currency = string.IsNullOrEmpty(r.Q("currency")) ? data.Currency : r.Q("currency");
            return data.PastSearches.Values
                .Where(p => p.Status != AirSearchSubscriptionStatus.Removed && (from == null || p.DatePosted >= from))
                .OrderByDescending(p => p.DatePosted)
                .Select(p => S.ToModel(p, currency)).ToList();
        }

        static object PastSearchStatus(Req r, AirSearchSubscriptionStatus status)
        {
            var data = Auth(r).Data;
            var signature = Body<string>(r);
            if (signature == null || !data.PastSearches.TryGetValue(signature, out var ps) || ps.Status == AirSearchSubscriptionStatus.Removed) return false;
            if (status == AirSearchSubscriptionStatus.Enabled && ps.Status != status) ps.Checked = DateTime.MinValue; // tracking starts with a check of its fares
            ps.Status = status;
            if (status == AirSearchSubscriptionStatus.Removed)
                data.Feed.Where(f => f.Signature == signature).ToList().ForEach(f => f.Removed = true);
            return true;
        }

        static object FeedItems(Req r)
        {
            var p = Auth(r);
            S.RefreshPastSearches(p.Data, Now);
            var from = DateArg(r.Arg(0));
            var rate = S.Rate(p.Data.Currency);
            AmountModel Amount(decimal usd) => new AmountModel { AmountValue = Math.Round(usd * rate.Value, 2), Currency = rate.Key };
            return p.Data.Feed.Where(f => !f.Removed && (from == null || f.DatePosted >= from))
                .OrderByDescending(f => f.DatePosted)
                .Select(f => new FareFeedModel
                {
                    Id = f.Id,
                    UserID = p.Id,
                    DatePosted = f.DatePosted,
                    FeedElement = new AirFareFeedElementModel
                    {
                        Signature = f.Signature,
                        Type = f.Type,
                        PredictionAdvice = f.Advice == null ? null : new FarePredictionAdviceElementModel { AdviceText = f.Advice.FareAdvice, AdviceType = (global::Core.BL.Data.Models.PricePredict.DTO.PricePredictFareAdviceType)f.Advice.FareAdviceType },
                        AmountCurrent = Amount(f.Current),
                        AmountPrevious = Amount(f.Previous),
                        AmountDelta = Amount(f.Current - f.Previous)
                    }
                }).ToList();
        }

        // ---------- orders ----------

        static IEnumerable<OrderRec> OwnOrders(Req r)
        {
            var user = SignedIn(r);
            return S.Orders.Where(o => o.OwnerId == user.Id);
        }

        static OrderRec OwnOrder(Req r, string id, int missingStatus)
        {
            var user = SignedIn(r);
            if (string.IsNullOrEmpty(id)) throw new HttpError(400, "Order id is required");
            return S.Orders.FirstOrDefault(o => o.OwnerId == user.Id && o.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                   ?? throw new HttpError(missingStatus, $"Order {id} was not found");
        }

        /// <summary>Asked orders by key, else the past ones (with the upcoming ones when asked too), else the upcoming ones.</summary>
        static object OrderModels(Req r)
        {
            if (Auth(r).User == null) return new List<OrderModel>();
            var q = string.IsNullOrWhiteSpace(r.Body) ? null : JsonConvert.DeserializeObject<BatchRequest>(r.Body);
            var keys = q?.Keys?.ToList();
            IEnumerable<OrderRec> orders = OwnOrders(r);
            if (keys != null && keys.Count > 0) orders = orders.Where(o => keys.Contains(o.Id, StringComparer.OrdinalIgnoreCase));
            else if (q?.IncludePastOrders != true) orders = orders.Where(o => S.IsUpcoming(o, Now));
            else if (q.IncludeUpcomingOrders != true) orders = orders.Where(o => !S.IsUpcoming(o, Now));
            orders = orders.OrderBy(o => o.FirstDepUtc);
            if (q?.PageSize > 0) orders = orders.Skip(q.PageSize.Value * Math.Max(0, (q.PageNumber ?? 1) - 1)).Take(q.PageSize.Value);
            return orders.Select(o => S.ToModel(o, Now)).ToList();
        }

        static bool VoidEligible(OrderRec o) => !o.IsCancelled && Now - o.BookedUtc < TimeSpan.FromHours(24) && o.FirstDepUtc > Now;

        static object Cancel(Req r, bool isVoid)
        {
            var user = SignedIn(r);
            var q = Body<CancelOrderRequest>(r);
            var o = OwnOrder(r, q.OrderId, isVoid ? 404 : 400);
            if (user.Password != null && q.AuthType != AuthenticationMethodType.Social && q.Password != user.Password) throw new HttpError(203, "Wrong password");
            if (q.AuthType == AuthenticationMethodType.Social && string.IsNullOrEmpty(q.SocialToken)) throw new HttpError(203, "Sign-in confirmation missing");
            if (o.IsCancelled) throw new HttpError(400, "This trip is already cancelled");
            if (o.FirstDepUtc <= Now) throw new HttpError(400, "This trip has already started");
            if (isVoid && !VoidEligible(o)) throw new HttpError(412, "The 24-hour free cancellation period has passed");
            // A non-refundable fare is not cancelled online: the answer is false and the app mails support.
            if (!isVoid && !S.ItnyOf(o).Legs.All(l => S.Seed.Carrier(l.Carrier).Refundable)) return false;
            o.Status = isVoid ? ReservationStatusEnum.CancelledByCustomer_RequestedVoid : ReservationStatusEnum.Cancelled;
            S.Mail(user.Email, "Trip cancelled", $"Order {o.Id} ({o.Locator}) is cancelled.");
            Push.OrderCancelled(o);
            return isVoid ? new VoidPNRResponse { CancelSucceeded = true, IsTicketlessCxr = false } : (object)true;
        }

        static object PrecheckExchange(Req r)
        {
            var o = OwnOrder(r, r.Arg(0), 404);
            if (o.FirstDepUtc <= Now && !o.IsCancelled) throw new HttpError(405, "This trip has already started and can't be changed in the app");
            var carriers = S.ItnyOf(o).Legs.Select(l => S.Seed.Carrier(l.Carrier)).ToList();
            bool waiver = carriers.All(c => c.Waiver);
            return new PrecheckExchangePNRNativeApiResponse
            {
                State = o.IsCancelled ? PrecheckExchangePNRState.ReservationAlreadyRefunded : PrecheckExchangePNRState.OK,
                AccessibleFlags = ExchangePreCheckValidationState.Success,
                ExchangePNREligibility = new ExchangePNREligibilityNativeApiModel
                {
                    ModifyRsvData = o.Legs.Select(l => new ModifyRsvNativeApiModel { Eligible = !o.IsCancelled && l[0].DepUtc > Now }).ToArray()
                },
                Penalties = new FarePenaltiesNativeApiModel
                {
                    Waiver = waiver ? new WaiverNativeApiModel { SeasonalityNewStart = Now.Date, SeasonalityNewEnd = Now.Date.AddDays(180) } : null,
                    ApproximateExchangeTotalAmount = new BRIRIBEX.Web.ApiMessaging.AmountNativeApiModel { AmountValue = carriers.Max(Search.ChangeFee) * o.Passengers.Count, Currency = Search.Currency }
                }
            };
        }

        static object OrderWaiver(OrderRec o, bool bookWithConfidence)
        {
            var carriers = S.ItnyOf(o).Legs.Select(l => S.Seed.Carrier(l.Carrier)).Distinct().ToList();
            var waived = carriers.Where(c => c.Waiver).ToList();
            return new CoronavirusOptionsNativeApiResponse
            {
                Title = S.Seed.Waiver.Title,
                FormattedText = waived.Count == 0
                    ? $"<p>No fee waiver applies to trip {o.Locator}. {string.Join(" and ", carriers.Select(c => $"{c.Name} charges {c.ChangeFee} {Search.Currency}"))} per change.</p>"
                    : S.Seed.Waiver.Html.Replace("{carriers}", string.Join(" and ", waived.Select(c => c.Name)))
                      + (bookWithConfidence ? $"<p>Trip {o.Locator}: changes are possible until {o.FirstDepUtc:MMM d, yyyy}.</p>" : string.Empty)
            };
        }

        static object SaveNote(Req r)
        {
            var user = SignedIn(r);
            var q = Body<SaveOrderNoteNativeApiRequest>(r);
            var o = OwnOrder(r, q.OrderId, 404);
            var attachments = q.Attachments ?? new SaveNoteAttachmentNativeApiModel[0];
            if (string.IsNullOrWhiteSpace(q.Text) && attachments.Length == 0) throw new HttpError(400, "The note is empty");
            var note = new NoteRec { Id = S.NewId("N"), OrderId = o.Id, AuthorId = user.Id, Text = q.Text, Date = Now, PaymentDocs = q.ContainsPaymentDocs, ReplyRequired = q.IsReplyRequired };
            foreach (var a in attachments)
            {
                byte[] bytes;
                try { bytes = Convert.FromBase64String(a.Content ?? string.Empty); }
                catch (FormatException) { throw new HttpError(400, "Attachment " + a.FileName + " is not base64"); }
                note.Attachments.Add(new AttachmentRec { Id = S.NewId("A"), FileName = a.FileName, Bytes = bytes });
            }
            o.Notes.Add(note);
            if (q.IsReplyRequired) S.Mail("support", "Reply requested on " + o.Id, q.Text);
            return new SaveOrderNoteNativeApiResponse
            {
                NoteId = note.Id,
                Attachments = note.Attachments.Select(a => new NoteAttachmentNativeApiModel { Id = a.Id, FileName = a.FileName }).ToArray()
            };
        }

        static string MimeOf(string file)
        {
            switch (Path.GetExtension(file ?? string.Empty).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".pdf": return "application/pdf";
                case ".txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }

        // ---------- shared trips ----------

        static IEnumerable<ShareRec> SharesFor(UserRec user) =>
            S.Shares.Where(s => s.OwnerId != user.Id && !s.RemovedBy.Contains(user.Id) && s.Emails.Contains(user.Email, StringComparer.OrdinalIgnoreCase));

        static SharedTripModel SharedTripOf(ShareRec s)
        {
            var o = S.Orders.First(x => x.Id == s.OrderId);
            var owner = S.UserById(s.OwnerId);
            var model = S.ToModel(o, Now);
            return new SharedTripModel
            {
                Key = s.Key,
                OrderId = o.Id,
                Order = s.LegNumber.HasValue ? null : model, // a shared flight carries its sector only
                Sector = s.LegNumber.HasValue && s.LegNumber.Value >= 0 && s.LegNumber.Value < model.AirItinerary.Legs.Length
                    ? model.AirItinerary.Legs[s.LegNumber.Value].Sectors[0] : null,
                ContactInfo = new[]
                {
                    new ContactInfoSummary { ExternalID = owner.Id + "-N", Value = owner.FullName, ContactType = ContactTypesEnum.Name | ContactTypesEnum.Traveler },
                    new ContactInfoSummary { ExternalID = owner.Id + "-E", Value = owner.Email, ContactType = ContactTypesEnum.EMail }
                }
            };
        }

        static object ShareTrip(Req r)
        {
            var user = SignedIn(r);
            var q = Body<ShareTripRequest>(r);
            var o = OwnOrder(r, q.OrderId, 404);
            var emails = (q.Emails ?? new string[0]).Where(e => !string.IsNullOrWhiteSpace(e)).Select(e => e.Trim()).ToList();
            var phone = q.Contacts?.FirstOrDefault(c => c.ContactType.HasFlag(ContactTypesEnum.Phone))?.Value;
            if (emails.Count == 0 && string.IsNullOrEmpty(phone)) throw new HttpError(400, "Give an e-mail or a phone number to share with");
            if (emails.Any(e => !IsEmail(e))) throw new HttpError(400, "Invalid e-mail " + emails.First(e => !IsEmail(e)));
            if (emails.Contains(user.Email, StringComparer.OrdinalIgnoreCase)) throw new HttpError(409, "You can't share a trip with yourself");
            var share = S.Shares.FirstOrDefault(s => s.OrderId == o.Id && s.LegNumber == q.LegNumber);
            if (share == null) S.Shares.Add(share = new ShareRec { Key = S.NewId("SH"), OrderId = o.Id, OwnerId = user.Id, LegNumber = q.LegNumber });
            // shared again with someone who removed it: it comes back to them
            var already = emails.Where(e => share.Emails.Contains(e, StringComparer.OrdinalIgnoreCase) && !(S.UserByEmail(e) is UserRec u && share.RemovedBy.Contains(u.Id))).ToList();
            foreach (var e in emails.Except(already, StringComparer.OrdinalIgnoreCase))
            {
                if (!share.Emails.Contains(e, StringComparer.OrdinalIgnoreCase)) share.Emails.Add(e);
                S.Mail(e, user.FullName + " shared a trip", $"Trip {o.Locator}, key {share.Key}");
                if (S.UserByEmail(e) is UserRec with) { share.RemovedBy.Remove(with.Id); Push.TripShared(share, o, user, with); }
            }
            if (!string.IsNullOrEmpty(phone))
            {
                share.Phone = phone;
                S.Mail("sms:" + phone, user.FullName + " shared a trip", $"Trip {o.Locator}, key {share.Key}");
            }
            return new ShareTripResponse { Key = share.Key, AlreadySharedWithEmails = already };
        }

        // ---------- content ----------

        /// <summary>
        /// Daily forecast from latitude and day of year (warm near the equator, seasons opposite
        /// south of it) with a steady per-day variation; imperial units for "US".
        /// </summary>
        static object Weather(Req r)
        {
            Auth(r);
            var airport = S.Search.Resolve(r.Arg(0)).FirstOrDefault() ?? throw new HttpError(404, "Unknown location " + r.Arg(0));
            var city = airport.CityRef;
            bool imperial = r.Arg(1).Equals("US", StringComparison.OrdinalIgnoreCase);
            int days = int.TryParse(r.Arg(2), out var n) ? Math.Min(Math.Max(n, 1), 30) : 15;
            var today = Now.AddHours(city.Tz).Date;
            string[] directions = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };
            var details = Enumerable.Range(0, days).Select(k =>
            {
                var date = today.AddDays(k);
                var seasonal = Math.Cos(2 * Math.PI * (date.DayOfYear - 15) / 365.0) * (city.Lat >= 0 ? 1 : -1);
                var mean = 26 - 0.3 * Math.Abs(city.Lat) - 0.25 * Math.Abs(city.Lat) * seasonal + (Search.Hash(city.Id + date.ToString("yyyyMMdd")) % 7 - 3);
                int sky = Search.Hash(city.Id + "sky" + date.ToString("yyyyMMdd")) % 10;
                double wind = 5 + Search.Hash(city.Id + "wind" + date.ToString("yyyyMMdd")) % 25;
                double dir = Search.Hash(city.Id + "dir" + date.ToString("yyyyMMdd")) % 360;
                double T(double c) => Math.Round(imperial ? c * 9 / 5 + 32 : c, 1);
                return new WeatherDetails
                {
                    DateStart = date,
                    DateEnd = date.AddDays(1),
                    Description = sky < 4 ? "Sunny" : sky < 7 ? "Partly cloudy" : sky < 9 ? "Cloudy" : mean < 1 ? "Snow" : "Rain",
                    IconName = sky < 4 ? "sunny" : sky < 7 ? "partly_cloudy" : sky < 9 ? "cloudy" : mean < 1 ? "snow" : "rain",
                    Temperature = T(mean + 4),
                    TemperatureLow = T(mean - 4),
                    TemperatureComfort = T(mean + 4 - wind / 10),
                    WindSpeed = Math.Round(imperial ? wind / 1.609 : wind, 1),
                    WindDirection = dir,
                    WindDirectionShort = directions[(int)((dir + 22.5) / 45) % 8]
                };
            }).ToArray();
            return new WeatherResponse { LocationCode = r.Arg(0), DateReceived = Now, DateStart = today, DateEnd = today.AddDays(days), WeatherDetails = details };
        }

        static SupportedLanguages? Language(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            if (!Enum.TryParse<SupportedLanguages>(text, true, out var lang) || !Enum.IsDefined(typeof(SupportedLanguages), lang)) throw new HttpError(406, "Language is not supported");
            if (!S.Seed.Content.Any(c => c.Language == lang)) throw new HttpError(406, "Language is not supported");
            return lang;
        }

        static object Faq(string key, string lang)
        {
            Language(string.IsNullOrEmpty(lang) ? null : lang);
            var items = S.Seed.Faq.Where(f => f.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).ToList();
            var item = items.FirstOrDefault(f => f.Language.Equals(lang ?? "EN", StringComparison.OrdinalIgnoreCase)) ?? items.FirstOrDefault(f => f.Language == "EN")
                       ?? throw new HttpError(404, "No such FAQ topic");
            return new FAQTopicNativeApiResponse { Title = item.Title, FormattedText = item.Html };
        }

        static int StableHash(object o) => Search.Hash(JsonConvert.SerializeObject(o));

        static object CarrierUris(Req r)
        {
            Auth(r);
            var q = Body<CarrierUrisRequest>(r);
            var ids = q.CarrierIds?.ToList();
            var types = q.ResourceType == CarrierUriResourceType.UNDEFINED
                ? new[] { CarrierUriResourceType.OnlineCheckInUri, CarrierUriResourceType.BaggageGeneralUri }
                : new[] { q.ResourceType };
            var models = S.Seed.Carriers.Where(c => ids == null || ids.Count == 0 || ids.Contains(c.Id, StringComparer.OrdinalIgnoreCase))
                .SelectMany(c => types.Select(t => new CarrierUriModel
                {
                    CarrierId = c.Id,
                    ResourceType = t,
                    Data = t == CarrierUriResourceType.OnlineCheckInUri ? c.CheckInUrl : c.BaggageUrl,
                    Properties = new CarrierUriPropModel[0]
                })).ToList();
            int hash = StableHash(models);
            if (q.Hash == hash) throw new HttpError(302, "Carrier URIs were not changed");
            return new CarrierUrisResponse { CarrierUriModels = models, Hash = hash };
        }

        static UserTutorialModel Tutorial(UserTutorialModel t)
        {
            var copy = JsonConvert.DeserializeObject<UserTutorialModel>(JsonConvert.SerializeObject(t));
            copy.ContentHashKey = 0;
            copy.ContentHashKey = StableHash(copy);
            return copy;
        }

        /// <summary>A small PNG whose colours follow from the name (place covers, CMS pictures).</summary>
        static byte[] Png(string name)
        {
            const int w = 64, h = 40;
            int hash = Search.Hash(name ?? string.Empty);
            byte[] c1 = { (byte)(hash & 0xff), (byte)((hash >> 8) & 0xff), (byte)((hash >> 16) & 0xff) };
            byte[] c2 = { (byte)(255 - c1[1]), (byte)(255 - c1[2]), (byte)(255 - c1[0]) };
            var pixels = new MemoryStream();
            for (int y = 0; y < h; y++)
            {
                pixels.WriteByte(0);
                for (int x = 0; x < w; x++)
                    for (int k = 0; k < 3; k++)
                        pixels.WriteByte((byte)((c1[k] * (h - y) + c2[k] * y) / h));
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) pixels.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            void Chunk(string type, byte[] data)
            {
                var len = BitConverter.GetBytes(data.Length);
                Array.Reverse(len);
                png.Write(len);
                var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
                png.Write(typed);
                var crc = BitConverter.GetBytes(Crc32(typed));
                Array.Reverse(crc);
                png.Write(crc);
            }
            Chunk("IHDR", new byte[] { 0, 0, 0, w, 0, 0, 0, h, 8, 2, 0, 0, 0 });
            Chunk("IDAT", idat.ToArray());
            Chunk("IEND", new byte[0]);
            return png.ToArray();
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xffffffff;
            foreach (var b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xedb88320 : crc >> 1;
            }
            return ~crc;
        }

        // ---------- airline reviews ----------

        static object SurveyStats(Req r)
        {
            var user = SignedIn(r);
            if (!Enum.TryParse<ActionEnum>(r.Arg(0), true, out var action)) throw new HttpError(405, "Unsupported action");
            var stats = Body<List<SurveyStatModel>>(r);
            if (stats == null || stats.Count == 0) throw new HttpError(400, "No survey stats");
            foreach (var stat in stats)
            {
                switch (action)
                {
                    case ActionEnum.Insert:
                    case ActionEnum.Put:
                    case ActionEnum.Edit:
                    case ActionEnum.Replace:
                        var existing = user.Stats.FirstOrDefault(s => (stat.ExternalID != null && s.ExternalID == stat.ExternalID)
                                                                      || (s.SurveyId == stat.SurveyId && s.OrderId == stat.OrderId && s.SectorId == stat.SectorId));
                        if (action == ActionEnum.Edit && existing == null) throw new HttpError(400, "No survey stat " + stat.ExternalID);
                        stat.ExternalID = existing?.ExternalID ?? S.NewId("SS");
                        stat.UserId = user.Id;
                        stat.AdminFlag = BRIRIBEX.MiscModels.Surveys.AdminFlagEnum.Pending;
                        foreach (var answer in stat.SurveyStatAnswers ?? new UserAnswer[0])
                            answer.ExternalID ??= S.NewId("UA");
                        if (existing != null) user.Stats.Remove(existing);
                        user.Stats.Add(stat);
                        break;
                    case ActionEnum.Delete:
                        user.Stats.RemoveAll(s => s.ExternalID == stat.ExternalID);
                        break;
                    default:
                        throw new HttpError(405, "Unsupported action");
                }
            }
            return stats;
        }

        static object SurveyPhotos(Req r)
        {
            var user = SignedIn(r);
            if (!Enum.TryParse<ActionEnum>(r.Arg(0), true, out var action)) throw new HttpError(405, "Unsupported action");
            var photos = Body<List<SurveyPhotoModel>>(r) ?? new List<SurveyPhotoModel>();
            foreach (var photo in photos)
            {
                var existing = user.Photos.FirstOrDefault(p => photo.ExternalID != null && p.ExternalID == photo.ExternalID);
                switch (action)
                {
                    case ActionEnum.Insert:
                        if (photo.Photo == null || photo.Photo.Length == 0) throw new HttpError(400, "The photo is empty");
                        photo.ExternalID = S.NewId("PH");
                        photo.Url = $"{r.Host}/api/v2/Surveys/SurveyPhoto/{photo.ExternalID}";
                        photo.AdminFlag = BRIRIBEX.MiscModels.Surveys.AdminFlagEnum.Pending;
                        user.Photos.Add(photo);
                        break;
                    case ActionEnum.Edit:
                        if (existing == null) throw new HttpError(400, "No photo " + photo.ExternalID);
                        existing.Comment = photo.Comment;
                        existing.CategoryID = photo.CategoryID ?? existing.CategoryID;
                        existing.PhotoRotateAngle = photo.PhotoRotateAngle;
                        break;
                    case ActionEnum.Delete:
                        if (existing != null) user.Photos.Remove(existing);
                        break;
                    default:
                        throw new HttpError(405, "Unsupported action");
                }
            }
            return photos.Select(p => user.Photos.FirstOrDefault(x => x.ExternalID == p.ExternalID) ?? p)
                .Select(p => new SurveyPhotoModel
                {
                    ExternalID = p.ExternalID,
                    CategoryID = p.CategoryID,
                    SurveyStatID = p.SurveyStatID,
                    DatePosted = p.DatePosted,
                    ImageType = p.ImageType,
                    PhotoRotateAngle = p.PhotoRotateAngle,
                    Url = p.Url,
                    Comment = p.Comment,
                    AdminFlag = p.AdminFlag
                }).ToList();
        }
    }
}
