/*
 * Lets a screen accept a navigation parameter either as an object or as a serialized string.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts
{
    public interface INavigationParameterHandler
    {
		void HandleParameter(object paramter);

        void HandleSerializedParameter(string paramter);
	}
}
