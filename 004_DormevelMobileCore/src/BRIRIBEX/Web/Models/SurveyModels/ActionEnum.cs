/*
 * Actions numbered from Select 1 to Delete 4, then Put 7 and Replace 8.
 */
namespace BRIRIBEX.Web.Models.SurveyModels
{
    public enum ActionEnum
    {
        Select=1,
        Insert,
        Edit,
        Delete,
        Put = 7,
        Replace
    }
}
