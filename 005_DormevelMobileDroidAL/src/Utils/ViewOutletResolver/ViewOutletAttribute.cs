/*
 * Marks a property with an Android view id, so that ViewOutletResolver assigns the matching view
 * to it.
 */
using System;

namespace Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver
{
    public class ViewOutletAttribute : Attribute
    {
        public ViewOutletAttribute(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
