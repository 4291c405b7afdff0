// Stand-in for the Android and Java APIs that the app calls (Mono.Android): the members called,
// each handing its work to the stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public static Context Context => StandInDevice.Current.Application;

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => StandInDevice.Current.Callbacks.Add(callback);

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        internal View ContentView { get; private set; }

        internal void Create() => OnCreate(null);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public void Finish() => StandInDevice.Current.Finish(this);

        public void FinishAffinity() => StandInDevice.Current.Stack.ToList().ForEach(StandInDevice.Current.Finish);

        public void SetContentView(int layoutResID) => ContentView = StandInDevice.Current.Inflate(layoutResID, this);

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class Service : Context
    {
    }

    public class AlertDialog
    {
        internal string Message;
        internal readonly Dictionary<string, EventHandler<DialogClickEventArgs>> Buttons = new Dictionary<string, EventHandler<DialogClickEventArgs>>();

        public void SetMessage(string message) => Message = message;

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons[text] = handler;

        public void Show()
        {
            StandInDevice.Current.Dialog = this;
            StandInDevice.Current.Print("dialog: " + Message + " [" + string.Join("] [", Buttons.Keys) + "]");
        }

        public class Builder
        {
            public Builder(Context context)
            {
            }

            public AlertDialog Create() => new AlertDialog();
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal string ChannelId, Title, Text;
        internal int SmallIcon;
        internal bool AutoCancel;
        internal PendingIntent ContentIntent;
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public class NotificationChannel
    {
        internal readonly string Id;

        /// <summary>
        /// This stub keeps only the id; Android also stores the name and importance shown to the
        /// user.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) => StandInDevice.Current.Channels.Add(channel.Id);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 67108864,
        UpdateCurrent = 134217728,
        OneShot = 1073741824,
    }

    public class PendingIntent
    {
        internal Intent Intent;
        PendingIntentFlags flags;
        string key;

        /// <summary>The pending intent already made for this request code and screen, with its first
        /// extras unless UpdateCurrent is given; a OneShot one is dropped once sent.</summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            var made = StandInDevice.Current.PendingIntents;
            var key = requestCode + " " + intent.Component;
            if (!made.TryGetValue(key, out var pending))
            {
                made[key] = pending = new PendingIntent { Intent = intent, flags = flags, key = key };
            }
            else if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
            {
                pending.Intent = intent;
            }
            return pending;
        }

        internal void Send()
        {
            if (flags.HasFlag(PendingIntentFlags.OneShot))
            {
                StandInDevice.Current.PendingIntents.Remove(key);
            }
            StandInDevice.Current.StartActivity(Intent);
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public string PackageName => StandInDevice.Current.PackageName;

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => StandInDevice.Current.Preferences(name);

        public void StartActivity(Intent intent)
        {
            if (!StandInDevice.Current.Handles(intent))
            {
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Data);
            }
            StandInDevice.Current.StartActivity(intent);
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>
        /// Only the notification service exists here, and any other name gives null, while Android
        /// returns many system services.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? new Android.App.NotificationManager() : null;
    }

    public class ContentResolver
    {
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        internal const string ActionChooser = "android.intent.action.CHOOSER";
        Bundle extras;

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public Bundle Extras => extras;
        internal Type Component { get; }
        internal Intent Target { get; private set; }
        internal string Title { get; private set; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser) { Target = target, Title = title };

        /// <summary>
        /// This stub ignores the argument and returns the intent unchanged, while Android adds the
        /// category to the intent.
        /// </summary>
        public Intent AddCategory(string category) => this;

        /// <summary>
        /// Flags are dropped in this stub, so ClearTop has no effect here; Android adds them to the
        /// intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value)
        {
            (extras ??= new Bundle()).Values[name] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.OS
{
    public class Bundle
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public ICollection<string> KeySet() => Values.Keys;

        public string GetString(string key) => Values.TryGetValue(key, out var value) ? value : null;
    }

    public enum BuildVersionCodes
    {
        O = 26,
        R = 30,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always R in this stub, while Android reports the device's own API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    /// <summary>Runs its background work once the current callback has returned, as a worker thread
    /// may, then posts OnPostExecute to the main thread.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        protected abstract TResult RunInBackground(params TParams[] @params);

        protected virtual void OnPostExecute(TResult result)
        {
        }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            StandInDevice.Current.Post(() =>
            {
                var result = RunInBackground(@params);
                StandInDevice.Current.Post(() => OnPostExecute(result));
            });
            return this;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme
        {
            get
            {
                int colon = text.IndexOf(':');
                return colon > 0 && text.IndexOfAny(new[] { '/', '?', '#' }, 0, colon) < 0 ? text.Substring(0, colon) : null;
            }
        }

        public string GetQueryParameter(string key)
        {
            int start = text.IndexOf('?');
            if (start < 0)
            {
                return null;
            }
            foreach (var pair in text.Substring(start + 1).Split('#')[0].Split('&'))
            {
                var parts = pair.Split('=', 2);
                if (System.Uri.UnescapeDataString(parts[0]) == key)
                {
                    return parts.Length > 1 ? System.Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
                }
            }
            return null;
        }

        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? StandInDevice.Current.DeviceId : null;
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            StandInDevice.Current.Print("log " + tag + ": " + msg);
            // Returns 0 in this stub, while Android's Log.d returns the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>Library resources would be renumbered here; the app has none.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public byte R, G, B;

        /// <summary>
        /// Keeps no alpha in this stub, while Android's Color.Rgb gives an opaque colour with alpha
        /// 255.
        /// </summary>
        public static Color Rgb(int red, int green, int blue) => new Color { R = (byte)red, G = (byte)green, B = (byte)blue };
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    public class IOException : System.Exception
    {
    }
}

namespace Java.Util
{
    public class Locale
    {
        public static Locale Default => new Locale();

        public string Language => global::Android.StandInDevice.Current.Language;
    }
}
