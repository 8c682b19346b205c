/*
 * Checks the core models under pushes and local notifications. A push content model is built from
 * a string dictionary through Push and resolves its kind from the "type" entry, formats texts from
 * named payload keys and falls back to a plain text when the price change is absent. Local
 * notification models are compared by their ids and notification type, so two models differing
 * only in title are equal and hash alike.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.BL.ActionParser;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The core's rules that pushes and local notifications rest on.</summary>
    public class PushRulesTests
    {
        /// <summary>
        /// Later pairs with a key already given overwrite the earlier value in the dictionary.
        /// </summary>
        static PushContentModel Push(params (string Key, string Value)[] pairs)
        {
            var data = new Dictionary<string, string>();
            foreach (var p in pairs) data[p.Key] = p.Value;
            return new PushContentModel(data);
        }

        [Fact]
        public void A_push_names_its_kind_by_its_type_and_its_texts_take_what_the_payload_has()
        {
            // The kind is read either by enum name or by its number, as "17" gives OrderNote too.
            Assert.Equal(ContentType.OrderNote, Push(("type", "OrderNote")).Type);
            Assert.Equal(ContentType.OrderNote, Push(("type", "17")).Type);
            // An unknown name, an empty string or no "type" key at all each give Undefined.
            Assert.Equal(ContentType.Undefined, Push(("type", "Bogus")).Type);
            Assert.Equal(ContentType.Undefined, Push(("type", "")).Type);
            Assert.Equal(ContentType.Undefined, Push().Type);

            var drop = Push(("dep", "JFK"), ("changeAmount", "$42"));
            // A key missing from the payload fills its slot with an empty string: "arr" is absent,
            // so the text ends in "JFK - ".
            Assert.Equal("JFK - ", drop.ParseAndFormat("{0} - {1}", "dep", "arr"));
            // With "changeAmount" present the amount fills the first template; without it the
            // second, plain text is returned as is.
            Assert.Equal("Price dropped by $42", drop.GetFormattedPriceChange("Price dropped by {0}", "Price dropped"));
            Assert.Equal("Price dropped", Push().GetFormattedPriceChange("Price dropped by {0}", "Price dropped"));
        }

        [Fact]
        public void Local_notifications_are_the_same_by_their_ids_and_kind_whatever_their_text_or_time()
        {
            // Every model shares the same ids, so only title and type differ between them.
            LocalNotificationModel Model(string title, LocalNotificationTypeEnum type) => new LocalNotificationModel
                { Id = "ORD-1", OrderId = "ORD-1", SectorId = "S1", SectorVirtualId = "S1", Title = title, NotificationType = type };
            var a = Model("Gate changed", LocalNotificationTypeEnum.DepatureGateChange);
            var b = Model("Gate changed again", LocalNotificationTypeEnum.DepatureGateChange);
            // Titles differ but ids and type match, so the models are equal and their hash codes
            // agree.
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // Same ids and title with another notification type are not equal.
            Assert.False(a.Equals(Model("Gate changed", LocalNotificationTypeEnum.FlightLanded)));
        }
    }
}
