/*
 * Runs the action of a tapped popup menu item, using the option whose index is the item id minus
 * one, so id 1 runs options[0]. The list is dropped after the first handled click, so later clicks
 * return false.
 */
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Core.Utils.Dialogs;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.Utils.Dialogs
{
    class MenuClickListener : Java.Lang.Object, PopupMenu.IOnMenuItemClickListener
    {
        IList<DialogOption> _menuOptions;

        public MenuClickListener(IList<DialogOption> options)
        {
            _menuOptions = options;
        }

        public bool OnMenuItemClick(Android.Views.IMenuItem item)
        {
            if (_menuOptions == null || _menuOptions.Count <= 0)
                return false;

            int index = item.ItemId - 1; // skip title field
            if (index >= _menuOptions.Count)
                return false;

            _menuOptions[index].OptionAction?.Invoke();
            _menuOptions = null;

            return true;
        }
    }
}
