namespace Showcaseview
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='showcaseview']/interface[@name='IShowcaseListener']"
	[global::Android.Runtime.Register("showcaseview/IShowcaseListener", DoNotGenerateAcw=true)]
	public partial interface IShowcaseListener : global::Java.Lang.IObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='showcaseview']/interface[@name='IShowcaseListener']/method[@name='onShowcaseDismissed' and count(parameter)=1 and parameter[1][@type='showcaseview.MaterialShowcaseView']]"
		[global::Android.Runtime.Register("onShowcaseDismissed", "(Lshowcaseview/MaterialShowcaseView;)V", "GetOnShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_Handler:Showcaseview.IShowcaseListenerInvoker, ShowcaseViewBinding")]
		void OnShowcaseDismissed (global::Showcaseview.MaterialShowcaseView p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='showcaseview']/interface[@name='IShowcaseListener']/method[@name='onShowcaseDisplayed' and count(parameter)=1 and parameter[1][@type='showcaseview.MaterialShowcaseView']]"
		[global::Android.Runtime.Register("onShowcaseDisplayed", "(Lshowcaseview/MaterialShowcaseView;)V", "GetOnShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_Handler:Showcaseview.IShowcaseListenerInvoker, ShowcaseViewBinding")]
		void OnShowcaseDisplayed (global::Showcaseview.MaterialShowcaseView p0);
		
	}
}
