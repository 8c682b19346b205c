/*
 * Persists an airline review as one text value on top of the inherited BaseEntity members.
 */
namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class AirlineReviewEntity : BaseEntity
    {
        public string AirlineReview { get; set; }
    }
}
