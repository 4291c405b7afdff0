/*
 * Sets up the Adjust attribution SDK once per process when the Android application starts. It
 * registers itself as the receiver of every Adjust callback and attaches the device's Android ID
 * as a session callback parameter. A nested lifecycle listener forwards each activity pause and
 * resume to Adjust, which is how the SDK learns when the app is in use. The config must reach
 * Adjust.OnCreate before the parameter call and before any resume is forwarded. The attribution
 * and tracking callbacks do nothing, and the deeplink listener declines to open deferred links.
 */
using System;
using Android.App;
using AndroidX.Core.App;
using Android.Content;
using Com.Adjust.Sdk;
using Google.Android.Material.FloatingActionButton;
using System.IO;
using Android.Gms.Tasks;
using Java.Security.Cert;
using Javax.Security.Auth;
using IOException = Java.IO.IOException;
using Uri = Android.Net.Uri;

namespace BelriLor.Droid
{
    [Application(AllowBackup = true)]
    public class LORBEVEXAppComponent : global::Android.App.Application, IOnAttributionChangedListener, IOnSessionTrackingFailedListener, IOnSessionTrackingSucceededListener, IOnEventTrackingFailedListener, IOnEventTrackingSucceededListener, IOnDeeplinkResponseListener
    {
        /// <summary>
        /// Xamarin needs this constructor to wrap the Java-side Application object; it passes the
        /// JNI handle through unchanged.
        /// </summary>
        public LORBEVEXAppComponent(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();


            // Create adjust config
            AdjustConfig config = new AdjustConfig(this, "YOUR_ADJUST_APP_TOKEN", AdjustConfig.EnvironmentProduction);

            // Change the log level.
            config.SetLogLevel(LogLevel.Verbose);
            // Send in background.
            config.SetSendInBackground(true);


            // Set attribution delegate.
            config.SetOnAttributionChangedListener(this);

            // Set session tracking failed delegate.
            config.SetOnSessionTrackingFailedListener(this);

            // Set session tracking succeeded delegate.
            config.SetOnSessionTrackingSucceededListener(this);

            // Set event tracking failed delegate.
            config.SetOnEventTrackingFailedListener(this);

            // Set event tracking succeeded delegate.
            config.SetOnEventTrackingSucceededListener(this);

            // Set deeplink response listener.
            config.SetOnDeeplinkResponseListener(this);

            // Initialise the SDK.
            Com.Adjust.Sdk.Adjust.OnCreate(config);


            // Runs after Adjust.OnCreate so the SDK is already configured; the Android ID then
            // goes with the session data Adjust sends from here on.
            Com.Adjust.Sdk.Adjust.AddSessionCallbackParameter("App_To_Adjust_DeviceId", Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId));


            // Adjust only sees resume and pause through this registration, so without it no
            // sessions would be tracked.
            RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());

        }

        public void OnComplete(global::Android.Gms.Tasks.Task task)
        {
        }

        public void OnAttributionChanged(AdjustAttribution attribution)
        {
        }

        public void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure)
        {
        }
        public void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess)
        {
        }

        public void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure)
        {
        }

        public void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess)
        {
        }

        /// <summary>
        /// Returning false tells Adjust not to open the deferred deeplink itself; links that launch
        /// the app directly are handled by MainActivity's intent filter.
        /// </summary>
        public bool LaunchReceivedDeeplink(global::Android.Net.Uri deeplink)
        {
            return false;
        }

        /// <summary>
        /// Registered on the Application, so these callbacks fire for every activity in the
        /// process, not only MainActivity.
        /// </summary>
        class ActivityLifecycleCallbacks : Java.Lang.Object, IActivityLifecycleCallbacks
        {
            public void OnActivityPaused(Activity activity)
            {
                Com.Adjust.Sdk.Adjust.OnPause();
            }

            public void OnActivityResumed(Activity activity)
            {
                Com.Adjust.Sdk.Adjust.OnResume();
            }

            public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
            {
            }

            public void OnActivityDestroyed(Activity activity)
            {
            }

            public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState)
            {
            }


            public void OnActivityStarted(Activity activity)
            {
            }


            public void OnActivityStopped(Activity activity)
            {
            }
        }

    }
}
