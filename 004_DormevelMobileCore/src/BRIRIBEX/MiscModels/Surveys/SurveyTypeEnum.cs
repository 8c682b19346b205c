/*
 * Survey kinds stored as long: Undefined 0, OrderReview 1, AirlineReview 2, CustomerSatisfaction
 * 3.
 */
namespace BRIRIBEX.MiscModels.Surveys
{
    public enum SurveyTypeEnum : long
    {
        Undefined = 0,
        OrderReview = 1 << 0,
        AirlineReview = 1 << 1,
        CustomerSatisfaction = 3

    }
}
