using Android.App;
using Android.Util;
using Firebase.Messaging;
using Dormevel.Mobile.Core.BL.ActionParser.Parsers;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;

namespace Dormevel.Mobile.Droid.AL.Services.Messaging
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Data messages go to the parser; notification-only messages are shown as plain text
            // that opens the app, as a tapped notification message does.
            if (message == null)
                return;

            if (message.Data != null && message.Data.Count > 0)
                App.IoCContainer.Resolve<PushParser>().Parse(message.Data);
            else
                App.IoCContainer.Resolve<INotificationUtils>()
                .ShowTextNotification(message.GetNotification()?.Title, message.GetNotification()?.Body, intent: new Android.Content.Intent(this, typeof(Screens.SplashActivity)));
        }

        public override void OnNewToken(string p0)
        {
            base.OnNewToken(p0);
            // The token is only logged, not sent anywhere here.
            Log.Debug(nameof(MessagingService), "Token is refreshed");
        }
    }
}
