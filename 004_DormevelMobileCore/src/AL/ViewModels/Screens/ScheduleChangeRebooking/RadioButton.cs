/*
 * Pairs an option's value with its display title; the title can be set only within this assembly.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking
{
    public class RadioButton<TValue>
    {
        public TValue Value { get; }

        public string Title { get; internal set; }

        public RadioButton(TValue value)
        {
            Value = value;
        }
    }
}
