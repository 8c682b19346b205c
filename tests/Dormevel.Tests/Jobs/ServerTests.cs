using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>The server stand-in answers the core's own services, as the app's container joins them.</summary>
    [Collection("app")]
    public class ServerTests
    {
        readonly AppFixture _app;
        public ServerTests(AppFixture app) => _app = app;

        [Fact]
        public async Task Sign_in_checks_the_password_and_a_search_completes_with_itineraries()
        {
            var auth = App.IoCContainer.Resolve<IAuthenticationManager>();
            await Assert.ThrowsAnyAsync<Exception>(() => auth.Login(new AuthenticationUserModel
                { AuthType = AuthenticationMethodType.Custom, Username = "traveler@example.com", Password = "wrong" }));
            Assert.False(auth.IsLoggedIn);
            await auth.Login(new AuthenticationUserModel
                { AuthType = AuthenticationMethodType.Custom, Username = "traveler@example.com", Password = "Trav3ler!pass" });
            Assert.True(auth.IsLoggedIn);
            _app.Device.Settle(); // the sign-in's updates (profile) end before the sign-out, else later sign-ins skip the profile
            await auth.Logout();

            var search = App.IoCContainer.Resolve<ISearchService>();
            var depart = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(30), DateTimeKind.Utc);
            var started = await search.StartAirItinerarySearch(new AirItinerarySearchNativeApiRequest
            {
                ClientKey = GlobalConstants.WebSite.SearchClientKey,
                Cabin = 1,
                Passengers = new PassengerNativeApiRequest { Adults = 1 },
                Legs = new List<LegNativeApiRequest>
                {
                    new LegNativeApiRequest { DepartureLocID = "C-NYC", ArrivalLocID = "C-LON", DepartureDate = depart },
                },
            }, RequestPriority.UserInitiated, CancellationToken.None);
            AirItinerarySearchProgressNativeApiResponse progress;
            do progress = await search.AirItinerarySearchProgress(started.CacheKey, SearchResultsType.Package, RequestPriority.UserInitiated);
            while (progress.State != AirItinerarySearchState.Completed);
            Assert.NotEmpty(progress.Result.Itineraries);
        }
    }
}
