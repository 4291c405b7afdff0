/*
 * Receives Firebase Cloud Messaging callbacks. A new registration token is reported to Adjust as
 * an event carrying the token and the device's Android ID, set as Adjust's push token, and stored
 * under "fbtoken". Each incoming message saves its "deeplink" data value under "fbdeeplink".
 * Messages with a notification payload also post a local notification whose tap opens
 * SplashActivity with every data pair as an intent extra.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.Util;
using AndroidX.Core.App;
using Com.Adjust.Sdk;
using Firebase.Messaging;
using Firebase.Iid;
using System.Collections.Generic;
using System;
using Android;

namespace BelriLor.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT", "com.google.firebase.MESSAGING_EVENT" })]
    [Obsolete]
    public class NMGFCMService : FirebaseMessagingService
    {
        const string TAG = "FCMService";
        public override void OnNewToken(string token)
        {
            #region Adjust
            AdjustEvent adjustEvent = new AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
            adjustEvent.AddCallbackParameter("deeplink", "");
            adjustEvent.AddCallbackParameter("eventValue",token);
            // The Android ID comes from the secure settings through this service's
            // ContentResolver.
            adjustEvent.AddCallbackParameter("App_To_Adjust_DeviceId", Android.Provider.Settings.Secure.GetString(this.ContentResolver, Android.Provider.Settings.Secure.AndroidId));
            Adjust.TrackEvent(adjustEvent);
            // The same token is reported both as event data and as the push token.
            Adjust.SetPushToken(token);
            #endregion

            Log.Debug(TAG, "Refreshed token: " + token);
            NMGPreference.SaveLORBEVEXValue("fbtoken", token);
            SendRegistrationToServer(token);

        }
        void SendRegistrationToServer(string token)
        {
        }
        // Data-only messages still update fbdeeplink but post no notification.
        public override void OnMessageReceived(RemoteMessage message)
        {

            Log.Debug(TAG, "From: " + message.From);

            var notification = message.GetNotification();

            // A message without "deeplink" counts as one with an empty link, which is not saved.
            String deeplink = message.Data.TryGetValue("deeplink", out var link) ? link : "";
            NMGPreference.SaveLORBEVEXValue("fbdeeplink", deeplink);

            if (notification != null)
            {
                Log.Debug(TAG, "Notification Message Body: " + message.GetNotification().Body);
                SendNotification(message.GetNotification().Body, message.Data);
            }
        }
        void SendNotification(string messageBody, IDictionary<string, string> data)
        {
            var intent = new Intent(this, typeof(SplashActivity));
            // With ClearTop, an existing SplashActivity in the task is brought forward, and the
            // activities above it are closed.
            intent.AddFlags(ActivityFlags.ClearTop);
            // Each data pair becomes a string extra under the same key, so SplashActivity can read
            // values such as deeplink from the intent.
            foreach (var key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }

            // A fixed request code means that each new notification reuses this single pending
            // intent slot, so UpdateCurrent puts this message's extras in it.
            var pendingIntent = PendingIntent.GetActivity(this, SplashActivity.NOTIFICATION_ID, intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            // The builder uses SplashActivity's channel ID. On Android 8 and later, a channel with
            // that ID must exist for the notification to appear.
            var notificationBuilder = new NotificationCompat.Builder(this, SplashActivity.CHANNEL_ID)

                .SetSmallIcon(Resource.Mipmap.appicon)
                .SetContentTitle("FCM Message")
                .SetContentText(messageBody)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(this);
            // Reusing NOTIFICATION_ID as the notification id means a newer message replaces the
            // shown one instead of adding another.
            notificationManager.Notify(SplashActivity.NOTIFICATION_ID, notificationBuilder.Build());
        }
    }
}
