/*
 * Shows a radio button with a title, colouring the title blue when selected and dark grey
 * otherwise. SetSelected sets both from code without raising OnSelected. A tap on either the
 * button or the title raises OnSelected with the resulting checked state.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using static Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.VariantView")]
    public class VariantView : ConstraintLayout
    {
        public event EventHandler<bool> OnSelected;

        private TextView Title { get; set; }
        private RadioButton RadioButton { get; set; }


        public VariantView(Context context) : base(context) { Init(); }
        public VariantView(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public VariantView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }

        public void Bind(string title)
        {
            Title.Text = title;
        }

        /// <summary>
        /// Updates the check and colour only; OnSelected is not raised.
        /// </summary>
        public void SetSelected(bool selected)
        {
            RadioButton.Checked = selected;
            Title.SetTextColor(Android.Graphics.Color.ParseColor(selected ? Color.Blue : Color.DarkGrayText));
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.AL_variant_radio_button, this);

            Title = FindViewById<TextView>(Resource.Id.title);
            RadioButton = FindViewById<RadioButton>(Resource.Id.radioButton);

            RadioButton.Click += RadioButton_Click;
            Title.Click += Title_Click;
        }

        /// <summary>
        /// By the time Click fires the button has applied its own check change, so the event
        /// reports the new state; a tap on a checked radio button leaves it checked.
        /// </summary>
        private void RadioButton_Click(object sender, EventArgs e)
        {
            OnSelected?.Invoke(this, RadioButton.Checked);
            Title.SetTextColor(Android.Graphics.Color.ParseColor(RadioButton.Checked ? Color.Blue : Color.DarkGrayText));
        }

        /// <summary>
        /// Inverts the current state, so unlike a tap on the button itself, a tap on the title can
        /// also clear the selection.
        /// </summary>
        private void Title_Click(object sender, EventArgs e)
        {
            var selected = !RadioButton.Checked;
            SetSelected(selected);
            OnSelected?.Invoke(this, selected);
        }
    }
}
