/*
 * Extension methods that set an amenity icon on an ImageView and tint it blue when the amenity
 * counts as available and light grey otherwise. There is one overload per amenity enum, and each
 * sets the drawable first and then the tint.
 */
using Android.Graphics;
using Android.Widget;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    public static class AmenityIconHelper
    {
        private static int _baggageRes { get => Resource.Drawable.ic_luggage_vector; }
        private static int _mealRes { get => Resource.Drawable.ic_food_astrk_vector; }
        private static int _legroomRes { get => Resource.Drawable.ic_legroom; }
        private static int _internetRes { get => Resource.Drawable.ic_wifi_vector; }
        /// <summary>
        /// Both colours are parsed again on every access, because these are getters rather than
        /// stored fields.
        /// </summary>
        private static Color _activeColor { get => Color.ParseColor(Core.GlobalConstants.Color.Blue); }
        private static Color _inactiveColor { get => Color.ParseColor("#D8D8D8"); }

        public static void SetupAmenityImage(this ImageView view, BaggageType amenity)
        {
            view.SetImageResource(_baggageRes);
            // Partial baggage is shown as available, the same as fully included baggage.
            if (amenity == BaggageType.Included || amenity == BaggageType.Partial)
                view.SetColorFilter(_activeColor);
            else
                view.SetColorFilter(_inactiveColor);
        }

        public static void SetupAmenityImage(this ImageView view, MealType amenity)
        {
            view.SetImageResource(_mealRes);
            // Only a free meal counts as available; any other meal value is shown as inactive.
            if (amenity == MealType.Free)
                view.SetColorFilter(_activeColor);
            else
                view.SetColorFilter(_inactiveColor);
        }

        public static void SetupAmenityImage(this ImageView view, LegroomType amenity)
        {
            view.SetImageResource(_legroomRes);
            // Both below-average and extra legroom count as available; any other value is shown as inactive.
            if (amenity == LegroomType.BelowAverage || amenity == LegroomType.ExtraLegroom)
                view.SetColorFilter(_activeColor);
            else
                view.SetColorFilter(_inactiveColor);
        }

        public static void SetupAmenityImage(this ImageView view, InternetType amenity)
        {
            view.SetImageResource(_internetRes);
            // Only Available lights the icon; every other value is shown grey.
            if (amenity == InternetType.Available)
                view.SetColorFilter(_activeColor);
            else
                view.SetColorFilter(_inactiveColor);
        }
    }
}
