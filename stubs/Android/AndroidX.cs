// Stand-in for AndroidX (AppCompat, Fragment, Core notifications, DrawerLayout), Material's
// NavigationView, Xamarin.Forms' Android platform (FormsAppCompatActivity, Forms.Init,
// CreateSupportFragment), Xamarin.Essentials' Platform and Connectivity (the served package has no
// working implementation off a device) and Plugin.CurrentActivity: the members that the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
        /// <summary>
        /// Each access builds a new manager in this stub, while AndroidX returns the activity's one
        /// manager.
        /// </summary>
        public AndroidX.Fragment.App.FragmentManager SupportFragmentManager => new AndroidX.Fragment.App.FragmentManager(this);

        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }

    public class ActionBar
    {
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => toolbar.UpShown = showHomeAsUp;
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        internal bool UpShown { get; set; }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>A tap on the toolbar is a tap on its up arrow, when it shows one.</summary>
        internal override void PerformClick()
        {
            if (UpShown)
            {
                NavigationClick?.Invoke(this, new NavigationClickEventArgs());
            }
        }

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal View View;
    }

    public class FragmentManager
    {
        readonly Activity activity;

        internal FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(activity);
    }

    public class FragmentTransaction
    {
        readonly Activity activity;
        int containerViewId;
        Fragment fragment;

        internal FragmentTransaction(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            this.containerViewId = containerViewId;
            this.fragment = fragment;
            return this;
        }

        /// <summary>
        /// The back stack is not kept in this stub: the name is ignored and back does not pop the
        /// fragment, unlike AndroidX.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;

        /// <summary>Puts the fragment into its container after the current callback returns.</summary>
        public int Commit()
        {
            StandInDevice.Current.Post(() =>
            {
                var container = (ViewGroup)activity.FindViewById(containerViewId);
                container.RemoveAllViews();
                container.AddView(fragment.View);
                (fragment.View as Xamarin.Forms.Platform.Android.PageView)?.Page.SendAppearing();
            });
            // Always 0 here; AndroidX returns the back stack entry's id, or a negative number
            // without AddToBackStack.
            return 0;
        }
    }
}

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetSmallIcon(int icon)
            {
                notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public void Notify(int id, Notification notification) => StandInDevice.Current.Notify(id, notification);
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
    }

    public static class PageExtensions
    {
        public static AndroidX.Fragment.App.Fragment CreateSupportFragment(this ContentPage view, Context context) =>
            new AndroidX.Fragment.App.Fragment { View = new PageView(context, view) };
    }

    /// <summary>The native view that shows a Forms page.</summary>
    class PageView : global::Android.Views.View
    {
        internal readonly Page Page;

        internal PageView(Context context, Page page) : base(context)
        {
            Page = page;
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            if (!IsInitialized)
            {
                Device.PlatformServices = new PlatformServices();
                Device.SetIdiom(TargetIdiom.Phone);
                IsInitialized = true;
            }
        }

        /// <summary>Main-thread calls run inline; the loaded assemblies carry the [assembly: Dependency] registrations.</summary>
        class PlatformServices : Internals.IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always Light in this stub, whatever the device's dark mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            /// <summary>
            /// Every named size is 14 in this stub, while Xamarin.Forms on Android gives different
            /// sizes for Micro, Small, Large and the others.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// Animations, timers and quitting throw NotSupportedException in this stub, so
            /// Device.StartTimer and animation calls fail instead of running.
            /// </summary>
            public Internals.Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));

            /// <summary>
            /// Image downloads through UriImageSource fail here, since fetching any URI throws.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public Internals.IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();

            public void OpenUriAction(Uri uri) => StandInDevice.Current.Print("system opens " + uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }

        /// <summary>The app's own storage, where UriImageSource keeps its image cache.</summary>
        class UserStore : Internals.IIsolatedStorageFile
        {
            readonly IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();

            public Task CreateDirectoryAsync(string path) => Task.Run(() => store.CreateDirectory(path));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(store.DirectoryExists(path));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(store.FileExists(path));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(store.GetLastWriteTime(path));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(store.OpenFile(path, mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(store.OpenFile(path, mode, access, share));
        }
    }
}

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4,
    }

    public static class Connectivity
    {
        /// <summary>
        /// Only Internet or None here; Xamarin.Essentials can also report Local,
        /// ConstrainedInternet or Unknown.
        /// </summary>
        public static NetworkAccess NetworkAccess => StandInDevice.Current.Online ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; private set; }

        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}
