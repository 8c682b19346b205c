/*
 * Resolves change penalties for an order: the change amount per person, the change fee accounting
 * lines, and whether a change is allowed at all.
 */
using BRIRIBEX.Web.Models;
using BRIRIBEX.Web.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Waiver
{
    public interface IOrderConfidenceChangePenaltyResolver
    {
        AmountModel GetChangeAmountPerPerson();
        AccountingLineNativeApiModel[] GetChangeFees();
        bool IsChangeable();
    }
}
