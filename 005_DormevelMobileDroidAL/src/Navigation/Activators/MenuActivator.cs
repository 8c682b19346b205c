/*
 * Shows a popup menu anchored to a view, with a fixed gravity and click handler given at
 * construction. Each ShowMenu call builds a fresh PopupMenu, inflates the requested menu resource
 * into it and attaches the handler. HideMenu dismisses only the most recent popup, and does
 * nothing if none has been shown.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
namespace Dormevel.Mobile.Droid.AL.Navigation.Activators
{
    public class MenuActivator : IMenuActivator
    {
        private Context _context;
        private View _anchor;
        private int _gravity;
        private EventHandler<PopupMenu.MenuItemClickEventArgs> _handler;
        private PopupMenu _popupMenu;
        public MenuActivator(Context context, View anchor, int gravity, EventHandler<PopupMenu.MenuItemClickEventArgs> handler)
        {
            _context = context;
            _anchor = anchor;
            _gravity = gravity;
            _handler = handler;
        }

        public void ShowMenu(int menuResourceId)
        {
            _popupMenu = new PopupMenu(_context, _anchor);
            _popupMenu.Gravity = _gravity;
            _popupMenu.Inflate(menuResourceId);
            _popupMenu.MenuItemClick += _handler;
            _popupMenu.Show();
        }

        public void HideMenu()
        {
            _popupMenu?.Dismiss();
        }
    }
}
