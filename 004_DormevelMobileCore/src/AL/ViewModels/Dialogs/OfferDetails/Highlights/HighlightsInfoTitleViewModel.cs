/*
 * Header of the highlights dialog; every display value comes from the single gist given at
 * construction, and the icon is hidden for Neutral.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights
{
    public class HighlightsInfoTitleViewModel
    {
        internal HighlightGist TitleGist { get; }

        public bool IconVisiblity => TitleGist != HighlightGist.Neutral;
        public string IconResourceName => TitleGist.GetIconName();
        public string ForeColor => TitleGist.GetColorCode();

        public string Text => TitleGist.GetDialogTitle();

        public HighlightsInfoTitleViewModel(HighlightGist titleGist)
        {
            TitleGist = titleGist;
        }
    }
}
