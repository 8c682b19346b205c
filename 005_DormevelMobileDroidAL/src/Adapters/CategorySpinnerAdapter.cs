/*
 * Shows a dictionary's values as spinner entries. The dictionary constructor loads the values in
 * enumeration order, Count leaves the final value out of the list, and GetView draws that final
 * value in gray when it is rendered. Every view gets the same large text size. Only the dictionary
 * constructor fills _items, which both Count and GetView read.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Application = Android.App.Application;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class CategorySpinnerAdapter : ArrayAdapter<string>
    {
        /// <summary>
        /// Source dictionary. Only its values are shown; the keys are not read in this adapter.
        /// </summary>
        private Dictionary<string, string> _items;

        public CategorySpinnerAdapter(Context context, int textViewResourceId) : base(context,
            textViewResourceId)
        {
        }

        public CategorySpinnerAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public CategorySpinnerAdapter(Context context, int textViewResourceId, string[] objects) : base(context,
            textViewResourceId, objects)
        {
        }

        public CategorySpinnerAdapter(Context context, int textViewResourceId,
            IList<string> objects) : base(context, textViewResourceId, objects)
        {
        }

        public CategorySpinnerAdapter(Context context, int resource, int textViewResourceId) : base(context, resource,
            textViewResourceId)
        {
        }

        public CategorySpinnerAdapter(Context context, int resource, int textViewResourceId,
            IList<string> objects) : base(context, resource, textViewResourceId, objects)
        {
        }

        public CategorySpinnerAdapter(Context context, int resource, int textViewResourceId,
            string[] objects) : base(context, resource, textViewResourceId, objects)
        {
        }

        public CategorySpinnerAdapter(Context context, Dictionary<string, string> items) : base(context,
            global::Android.Resource.Layout.SimpleSpinnerItem, new List<string>())
        {
            // A null dictionary fails here, before any entry is added.
            _items = items ?? throw new ArgumentNullException(nameof(items));
            // Values are added in dictionary enumeration order, so that order decides which value
            // is the last one.
            AddAll(_items.Select(p => p.Value).ToArray());
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var v = base.GetView(position, convertView, parent);

            // ReSharper disable once UseNullPropagation
            var textview = v.FindViewById<TextView>(Android.Resource.Id.Text1);
            // With three values Count is 2, so only positions 0 and 1 appear in the list; position
            // 2, the last value, is drawn gray when the spinner renders it.
            if (position == _items.Count - 1)
            {
                textview.SetTextColor(Color.ParseColor(Core.GlobalConstants.Color.GrayText));
            }

            // GetDimension already returns the resource in pixels, which is why the Px unit is
            // used below; an SP or DP unit would scale it a second time.
            var fontSize =  Application.Context.Resources.GetDimension(Resource.Dimension.text_size_large_min);
            textview.SetTextSize(ComplexUnitType.Px, fontSize);
            return v;
        }

        /// <summary>
        /// Keeps the last value out of the list; an empty dictionary gives 0 rather than -1.
        /// </summary>
        public override int Count => _items.Count > 0 ? _items.Count - 1 :  0;
    }
}
