/*
 * Prompt base that adds a Titles array, which subclasses set, for tabbed prompt screens.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt
{
    public abstract class TabbedSignInLessPromptViewModel : BasePromptViewModel
    {
        public string[] Titles { get; protected set; }
    }
}
