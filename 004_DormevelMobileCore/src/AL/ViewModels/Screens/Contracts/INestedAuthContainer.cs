/*
 * Supplies the label and button text for an embedded auth prompt, plus a click handler with the
 * standard EventHandler signature.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts
{
    public interface INestedAuthContainer
    {
        string AuthLabelText { get; }
        string AuthButtonTitle { get; }
        void AuthButtonClick(object sender, EventArgs e);
    }
}
