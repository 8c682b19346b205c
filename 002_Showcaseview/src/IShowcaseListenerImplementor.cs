/*
 * Forwards the two listener callbacks to .NET event handlers. The constructor creates the Java
 * peer and stores the sender. Each callback invokes its matching handler field, if one is set,
 * with that sender and a new event-args object wrapping the view. __IsEmpty reports when neither
 * handler is attached.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Showcaseview
{
	public class ShowcaseDismissedEventArgs : global::System.EventArgs
	{
		global::Showcaseview.MaterialShowcaseView p0;

		public ShowcaseDismissedEventArgs (global::Showcaseview.MaterialShowcaseView p0)
		{
			this.p0 = p0;
		}
	}

	public class ShowcaseDisplayedEventArgs : global::System.EventArgs
	{
		global::Showcaseview.MaterialShowcaseView p0;

		public ShowcaseDisplayedEventArgs (global::Showcaseview.MaterialShowcaseView p0)
		{
			this.p0 = p0;
		}
	}

	[global::Android.Runtime.Register ("mono/showcaseview/IShowcaseListenerImplementor")]
	internal sealed class IShowcaseListenerImplementor : global::Java.Lang.Object, global::Showcaseview.IShowcaseListener {

		object sender;

		public IShowcaseListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/showcaseview/IShowcaseListenerImplementor", "()V"),
			Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			// The base call only starts creating the Java object, and FinishCreateInstance runs
			// its no-argument constructor, so the two steps must stay paired.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<global::Showcaseview.ShowcaseDismissedEventArgs> OnShowcaseDismissedHandler;

		public void OnShowcaseDismissed (global::Showcaseview.MaterialShowcaseView p0)
		{
			// Taking a local copy first means a handler cleared between the null check and the
			// call cannot cause a null invocation.
			var __h = OnShowcaseDismissedHandler;
			if (__h != null)
				__h (sender, new global::Showcaseview.ShowcaseDismissedEventArgs (p0));
		}

		public EventHandler<global::Showcaseview.ShowcaseDisplayedEventArgs> OnShowcaseDisplayedHandler;

		public void OnShowcaseDisplayed (global::Showcaseview.MaterialShowcaseView p0)
		{
			var __h = OnShowcaseDisplayedHandler;
			if (__h != null)
				__h (sender, new global::Showcaseview.ShowcaseDisplayedEventArgs (p0));
		}

		internal static bool __IsEmpty (global::Showcaseview.IShowcaseListenerImplementor __v)
		{
			// This is true only when both handlers are null, meaning the implementor no longer
			// forwards anything.
			return __v.OnShowcaseDismissedHandler == null && __v.OnShowcaseDisplayedHandler == null;
		}
	}
}
