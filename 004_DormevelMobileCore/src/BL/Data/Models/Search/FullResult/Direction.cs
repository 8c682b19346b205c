/*
 * Two directions, with Forward as the zero default and Backward.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public enum Direction
    {
        Forward,
        Backward
    }
}
