/*
 * Settings for the range-end decorators: a circle radius and three colour resource ids.
 */
namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class SelectedDayDecorationParams
    {
        public float SelectorCircleRadius;
        public int CircleBackgroundColor;
        public int TextColor;
        public int RangeLineColor;
    }
}
