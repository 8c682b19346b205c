/*
 * Navigation pattern that, when executed, hands its stored SingleScreen to NavService.BackTo to
 * return to that screen rather than opening a new one.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class BackToScreenNavigation : BasePattern
    {
        private readonly SingleScreen _backToPoint;

        public BackToScreenNavigation(SingleScreen backToPoint)
        {
            this._backToPoint = backToPoint;
        }

        public override void ExecutePattern()
        {
            NavService.BackTo(_backToPoint);
        }
    }
}
