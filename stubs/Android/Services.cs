// Stand-ins for the outside services the app calls: Adjust, Firebase Messaging,
// Unity Ads and banners, Google Play services availability and advertising id. They keep what the
// app hands them on the stand-in device and print it; an ad loads a blank banner view and reports
// ads ready. Nothing here is billing or a licence.
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public enum LogLevel
    {
        Verbose = 1,
    }

    public class AdjustAttribution { }
    public class AdjustSessionFailure { }
    public class AdjustSessionSuccess { }
    public class AdjustEventFailure { }
    public class AdjustEventSuccess { }

    public interface IOnAttributionChangedListener { void OnAttributionChanged(AdjustAttribution attribution); }
    public interface IOnSessionTrackingFailedListener { void OnFinishedSessionTrackingFailed(AdjustSessionFailure failureResponseData); }
    public interface IOnSessionTrackingSucceededListener { void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccessResponseData); }
    public interface IOnEventTrackingFailedListener { void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailureResponseData); }
    public interface IOnEventTrackingSucceededListener { void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccessResponseData); }
    public interface IOnDeeplinkResponseListener { bool LaunchReceivedDeeplink(Android.Net.Uri deeplink); }
    public interface IOnDeviceIdsRead { void OnGoogleAdIdRead(string googleAdId); }

    public class AdjustConfig
    {
        public const string EnvironmentProduction = "production";
        internal readonly string AppToken, Environment;

        public AdjustConfig(Context context, string appToken, string environment)
        {
            AppToken = appToken;
            Environment = environment;
        }

        /// <summary>
        /// The log level and all the listeners are ignored and never called in this stub, unlike
        /// the Adjust SDK, which calls the listeners as attribution, sessions, events and deep
        /// links come back.
        /// </summary>
        public void SetLogLevel(LogLevel logLevel) { }
        public void SetSendInBackground(bool sendInBackground) { }
        public void SetOnAttributionChangedListener(IOnAttributionChangedListener listener) { }
        public void SetOnSessionTrackingFailedListener(IOnSessionTrackingFailedListener listener) { }
        public void SetOnSessionTrackingSucceededListener(IOnSessionTrackingSucceededListener listener) { }
        public void SetOnEventTrackingFailedListener(IOnEventTrackingFailedListener listener) { }
        public void SetOnEventTrackingSucceededListener(IOnEventTrackingSucceededListener listener) { }
        public void SetOnDeeplinkResponseListener(IOnDeeplinkResponseListener listener) { }
    }

    public class AdjustEvent
    {
        internal readonly string Token;
        internal readonly List<string> Parameters = new List<string>();

        public AdjustEvent(string eventToken)
        {
            Token = eventToken;
        }

        public void AddCallbackParameter(string key, string value) => Parameters.Add(key + "=" + value);
    }

    public static class Adjust
    {
        /// <summary>The id Adjust gives this device once it has started.</summary>
        public static string Adid => StandInDevice.Current.AdjustAdid;

        /// <summary>Starts the SDK; its id comes with the answer to the first session, a moment later.</summary>
        public static void OnCreate(AdjustConfig config)
        {
            var device = StandInDevice.Current;
            System.Threading.Tasks.Task.Delay(200).ContinueWith(_ => device.AdjustAdid = Guid.NewGuid().ToString("N"));
            device.Print("adjust started: " + config.AppToken + " " + config.Environment);
        }

        public static void AddSessionCallbackParameter(string key, string value) { }
        /// <summary>
        /// These are empty in this stub, while the Adjust SDK uses resume and pause to start and
        /// end tracked sessions.
        /// </summary>
        public static void OnResume() { }
        public static void OnPause() { }

        public static void AppWillOpenUrl(Android.Net.Uri url, Context context)
        {
            if (url != null)
            {
                StandInDevice.Current.Print("adjust deep link " + url);
            }
        }

        /// <summary>Answers after the current callback returns, as the SDK does.</summary>
        public static void GetGoogleAdId(Context context, IOnDeviceIdsRead onDeviceIdRead) =>
            StandInDevice.Current.Post(() => onDeviceIdRead.OnGoogleAdIdRead(StandInDevice.Current.AdvertisingId));

        public static void TrackEvent(AdjustEvent adjustEvent) =>
            StandInDevice.Current.Print("adjust event " + adjustEvent.Token + " " + string.Join(" ", adjustEvent.Parameters));

        public static void SetPushToken(string token) => StandInDevice.Current.Print("adjust push token " + token);
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string token) { }

        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        internal RemoteMessage(IDictionary<string, string> data, string body)
        {
            Data = data;
            notification = body == null ? null : new Notification { Body = body };
        }

        public string From => "stand-in sender";

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => notification;

        public class Notification
        {
            public string Body { get; internal set; }
        }
    }
}

namespace Com.Unity3d.Ads
{
    public interface IUnityAdsListener
    {
        void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1);
        void OnUnityAdsFinish(string p0, UnityAds.FinishState p1);
        void OnUnityAdsReady(string p0);
        void OnUnityAdsStart(string p0);
    }

    public static class UnityAds
    {
        public enum UnityAdsError { InternalError }

        public enum FinishState { Completed }

        /// <summary>
        /// The listener and test mode are ignored and no callback is made; readiness is set at
        /// once. Unity Ads calls the listener when a placement becomes ready.
        /// </summary>
        public static void Initialize(Activity activity, string gameId, IUnityAdsListener listener, bool testMode) => StandInDevice.Current.AdsReady = true;

        public static bool InvokeIsReady(string placementId) => StandInDevice.Current.AdsReady;

        /// <summary>
        /// This only prints. Unity Ads shows the ad and reports its start and finish to the
        /// listener.
        /// </summary>
        public static void Show(Activity activity, string placementId) => StandInDevice.Current.Print("ad shown: " + placementId);
    }
}

namespace Com.Unity3d.Services.Banners.View
{
    public enum BannerPosition { BottomCenter }
}

namespace Com.Unity3d.Services.Banners
{
    public interface IUnityBannerListener
    {
        void OnUnityBannerClick(string placementId);
        void OnUnityBannerError(string placementId);
        void OnUnityBannerHide(string placementId);
        void OnUnityBannerLoaded(string placementId, Android.Views.View view);
        void OnUnityBannerShow(string placementId);
        void OnUnityBannerUnloaded(string placementId);
    }

    public static class UnityBanners
    {
        public static IUnityBannerListener BannerListener { get; set; }

        public static void SetBannerPosition(View.BannerPosition position) { }

        /// <summary>Takes the shown banner off the screen.</summary>
        public static void Destroy()
        {
            StandInDevice.Current.Banner?.Parent?.RemoveView(StandInDevice.Current.Banner);
            StandInDevice.Current.Banner = null;
        }

        /// <summary>Loads a blank banner view and hands it to the listener.</summary>
        public static void LoadBanner(Activity activity, string placementId)
        {
            StandInDevice.Current.Banner = new Android.Views.View(activity);
            StandInDevice.Current.Print("banner loaded: " + placementId);
            BannerListener?.OnUnityBannerLoaded(placementId, StandInDevice.Current.Banner);
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// This is fixed to success whatever the device, while the real call checks the installed
        /// Google Play services.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        /// <summary>
        /// This is always false, unlike the real method, which is true for errors the user can fix.
        /// </summary>
        public bool IsUserResolvableError(int errorCode) => false;
    }
}

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object { }
}

namespace Google.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static Info GetAdvertisingIdInfo(Context context) => new Info { Id = StandInDevice.Current.AdvertisingId };

        public class Info
        {
            public string Id { get; internal set; }
        }
    }
}
