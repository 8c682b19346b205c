/*
 * Runs a caller-supplied validator on an EditText's text, then shows or clears the error on its
 * TextInputLayout.
 */
using Android.Graphics;
using Android.Widget;
using Google.Android.Material.TextField;
using System;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class TextFieldUtils
    {
        public static bool IsFieldValid(TextInputLayout box, EditText field, Func<string, (bool, string)> validateFunc)
        {
            // The validator returns whether the text is valid and the error message to show when
            // it is not.
            var (isValid, text) = validateFunc(field.Text);
            if (!isValid)
            {
                box.Error = text;
                field.SetTextColor(Color.ParseColor(Core.GlobalConstants.Color.Red));
                return false;
            }
            box.ErrorEnabled = false;
            box.Error = string.Empty;
            return true;
        }
    }
}
