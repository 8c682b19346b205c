/*
 * Holds airline review feedback as text. It is keyed by external, survey, order and sector
 * identifiers, with separate flags for the post-flight and experience steps.
 */
namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class AirlineReviewFeedbackEntity : BaseEntity
    {
        public string ExternalId { get; set; }
        public string SurveyId { get; set; }
        public string OrderId { get; set; }
        public string SectorId { get; set; }
        public bool IsPostFlightFinished { get; set; }
        public bool IsExperienceFinished { get; set; }
        public string AirlineReviewFeedback { get; set; }
    }
}
