/*
 * Maps a current step index to the previous or next step, returning a StepIndexResult.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface IStepIndexResolver
    {
        StepIndexResult GetPreviousStepIndex(int currentStepIndex);
        StepIndexResult GetNextStepIndex(int currentStepIndex);
    }
}
