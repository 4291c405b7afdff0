// Stand-in for an Android phone: it reads the app's attributes as Android reads the manifest built
// from them, keeps the activity stack, runs what the app posts after the current callback returns,
// inflates the app's layouts, keeps preferences, notifications and the shown dialog, and takes the
// typed commands of the README, each answered with what happened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace Android
{
    public class StandInDevice
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static StandInDevice Current { get; private set; } = new StandInDevice();

        readonly StringBuilder output = new StringBuilder();
        readonly Queue<Action> posted = new Queue<Action>();
        readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<object, Xamarin.Forms.View> itemViews = new Dictionary<object, Xamarin.Forms.View>();
        internal readonly List<Activity> Stack = new List<Activity>();
        internal readonly List<Application.IActivityLifecycleCallbacks> Callbacks = new List<Application.IActivityLifecycleCallbacks>();
        internal readonly HashSet<string> Channels = new HashSet<string>();
        internal readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification>();
        internal readonly Dictionary<string, PendingIntent> PendingIntents = new Dictionary<string, PendingIntent>();
        Assembly app;
        internal Application Application;
        internal AlertDialog Dialog;
        internal bool Online = true;
        internal string PackageName;
        internal string Language = "en";
        internal string DeviceId = Guid.NewGuid().ToString("N").Substring(0, 16);
        internal string AdvertisingId = Guid.NewGuid().ToString();
        internal string AdjustAdid;
        internal bool AdsReady;
        internal View Banner;

        /// <summary>
        /// A new phone with the app installed: creates its [Application] class, calls OnCreate and
        /// opens the MainLauncher activity.
        /// </summary>
        public static StandInDevice Launch(Assembly app)
        {
            var device = Current = new StandInDevice { app = app };
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
            device.PackageName = (string)manifest.Root.Attribute("package");
            device.Run(() =>
            {
                var type = app.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                device.Application = (Application)Activator.CreateInstance(type, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer);
                device.Application.OnCreate();
                var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                device.StartActivity(new Intent(device.Application, launcher));
            });
            return device;
        }

        public Activity Top => Stack.LastOrDefault();

        /// <summary>What happened since the last call.</summary>
        public string Take()
        {
            var text = output.ToString();
            output.Clear();
            return text;
        }

        internal void Print(string line) => output.AppendLine(line);

        /// <summary>Runs after the current callback returns, as Android's main thread does.</summary>
        internal void Post(Action action) => posted.Enqueue(action);

        void Run(Action action)
        {
            try
            {
                action();
                while (posted.Count > 0)
                {
                    posted.Dequeue()();
                }
            }
            catch (Exception e)
            {
                posted.Clear();
                Print("app crashed: " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
            }
        }

        internal void StartActivity(Intent intent) => Post(() => Open(intent));

        /// <summary>The link schemes of the phone's own apps: a browser, mail and a dialler.</summary>
        static readonly string[] SystemSchemes = { "http", "https", "mailto", "tel" };

        /// <summary>
        /// Any chooser counts as handled, and the fixed schemes stand for the phone's own apps
        /// without checking what is installed.
        /// </summary>
        internal bool Handles(Intent intent) =>
            intent.Action == Intent.ActionChooser || ActivityFor(intent) != null || SystemSchemes.Contains(intent.Data?.Scheme);

        /// <summary>
        /// This matches an explicit component or else only the data scheme of an activity's intent
        /// filters. Android also weighs the filter's action, categories, host and path.
        /// </summary>
        Type ActivityFor(Intent intent) => intent.Component ?? (intent.Data == null ? null : app.GetTypes().FirstOrDefault(t =>
            t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.DataScheme != null && f.DataScheme == intent.Data.Scheme)));

        void Open(Intent intent)
        {
            if (intent.Action == Intent.ActionChooser)
            {
                Print("system chooser \"" + intent.Title + "\": " + intent.Target.Data);
                return;
            }
            var type = ActivityFor(intent);
            if (type == null)
            {
                Print("system opens " + intent.Data);
                return;
            }
            var previous = Top;
            if (previous != null)
            {
                // Only paused and resumed reach the lifecycle callbacks here. Android also reports
                // created, started, stopped and destroyed.
                Callbacks.ForEach(c => c.OnActivityPaused(previous));
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            Stack.Add(activity);
            Print("start " + type.Name + (intent.Data == null ? "" : " " + intent.Data));
            activity.Create();
            if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
            {
                Finish(previous);
            }
            if (Stack.Contains(activity))
            {
                Callbacks.ForEach(c => c.OnActivityResumed(activity));
            }
        }

        /// <summary>
        /// Finishing only drops the activity from the stack: no lifecycle callback runs, and the
        /// activity beneath is not resumed as Android would resume it.
        /// </summary>
        internal void Finish(Activity activity)
        {
            if (Stack.Remove(activity))
            {
                Print("finish " + activity.GetType().Name);
                if (Stack.Count == 0)
                {
                    Print("app closed");
                }
            }
        }

        internal ISharedPreferences Preferences(string name)
        {
            if (!preferences.TryGetValue(name, out var file))
            {
                preferences[name] = file = new SharedPreferences();
            }
            return file;
        }

        FieldInfo[] Resources(string kind) => app.GetTypes().First(t => t.FullName.EndsWith(".Resource+" + kind)).GetFields();

        internal int IdOf(string name) => (int)(Resources("Id").FirstOrDefault(f => f.Name == name)?.GetValue(null) ?? 0);

        string NameOf(int id) => Resources("Id").FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name ?? "-";

        /// <summary>Builds the views of Resources/layout/NAME.xml, each with the id of its android:id.</summary>
        internal View Inflate(int layout, Context context)
        {
            var name = Resources("Layout").First(f => (int)f.GetValue(null) == layout).Name;
            return Build(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")).Root, context);
        }

        /// <summary>
        /// Only the element's class, android:id, android:visibility and android:text are read.
        /// Every other attribute, such as sizes and layout rules, is ignored, unlike Android's
        /// inflater.
        /// </summary>
        View Build(XElement element, Context context)
        {
            var tag = element.Name.LocalName;
            var type = typeof(View).Assembly.GetTypes().First(t => typeof(View).IsAssignableFrom(t)
                && (t.Name == tag || string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase)));
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(android + "id");
            view.Id = id == null ? 0 : IdOf(id.Substring(id.IndexOf('/') + 1));
            view.Visibility = Enum.Parse<ViewStates>((string)element.Attribute(android + "visibility") ?? "visible", true);
            if (view is TextView text)
            {
                text.Text = (string)element.Attribute(android + "text");
            }
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Build(child, context));
            }
            return view;
        }

        /// <summary>One typed command of the README; answers with what happened.</summary>
        public string Command(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1].Trim() : "";
            Run(() =>
            {
                switch (words[0])
                {
                    case "screen": Screen(); break;
                    case "tap": Tap(argument); break;
                    case "item": Item(argument.Split(' ').Select(int.Parse).ToArray()); break;
                    case "nav": Navigate(argument); break;
                    case "back": Top?.OnBackPressed(); break;
                    case "open": StartActivity(new Intent(Intent.ActionView, Net.Uri.Parse(argument))); break;
                    case "token": NewToken(); break;
                    case "push": Push(argument); break;
                    case "notify": TapNotification(int.Parse(argument)); break;
                    case "net": Online = argument == "on"; Print("network " + (Online ? "on" : "off")); break;
                    default: Print("commands: screen, tap ID, item N [K], nav URL, back, open URI, token, push key=value … [body=TEXT], notify ID, net on|off, quit"); break;
                }
            });
            return Take();
        }

        void Screen()
        {
            if (Top == null)
            {
                Print("no activity");
                return;
            }
            Print(Top.GetType().Name);
            if (Top.ContentView != null)
            {
                Describe(Top.ContentView, "  ");
            }
            if (Dialog != null)
            {
                Print("dialog: " + Dialog.Message + " [" + string.Join("] [", Dialog.Buttons.Keys) + "]");
            }
        }

        void Describe(View view, string indent)
        {
            var line = indent + NameOf(view.Id) + " " + view.GetType().Name;
            if (view is TextView text)
            {
                line += " \"" + text.Text + "\"";
            }
            if (view.Visibility != ViewStates.Visible)
            {
                line += " " + view.Visibility.ToString().ToLowerInvariant();
            }
            if (view is WebView web)
            {
                line += " " + web.Url;
            }
            Print(line);
            if (view is PageView page)
            {
                DescribePage(page.Page, indent + "  ");
            }
            foreach (var child in (view as ViewGroup)?.Children ?? new List<View>())
            {
                Describe(child, indent + "  ");
            }
        }

        void DescribePage(Xamarin.Forms.Element page, string indent)
        {
            Print(indent + "page " + page.GetType().Name);
            foreach (var element in Elements(page))
            {
                if (element is Xamarin.Forms.WebView web)
                {
                    Print(indent + "  WebView " + (web.Source as Xamarin.Forms.UrlWebViewSource)?.Url);
                }
                if (element is Xamarin.Forms.CollectionView list)
                {
                    var items = list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    Print(indent + "  CollectionView, " + items.Count + " items");
                    for (int i = 0; i < items.Count; i++)
                    {
                        var shown = Elements(ItemView(list, items[i])).Select(e =>
                            e is Xamarin.Forms.Label label ? "\"" + label.Text + "\""
                            : e is Xamarin.Forms.Image image ? Source(image.Source)
                            : e is Xamarin.Forms.ImageButton button ? Source(button.Source) : null);
                        Print(indent + "    [" + i + "] " + string.Join(" ", shown.Where(s => s != null)));
                    }
                }
            }
        }

        static string Source(Xamarin.Forms.ImageSource source) =>
            (source as Xamarin.Forms.FileImageSource)?.File ?? (source as Xamarin.Forms.UriImageSource)?.Uri?.ToString() ?? "";

        static IEnumerable<Xamarin.Forms.Element> Elements(Xamarin.Forms.Element element) =>
            new[] { element }.Concat(((Xamarin.Forms.IElementController)element).LogicalChildren.SelectMany(Elements));

        /// <summary>The item's view, made once from the list's own ItemTemplate.</summary>
        Xamarin.Forms.View ItemView(Xamarin.Forms.CollectionView list, object item)
        {
            if (!itemViews.TryGetValue(item, out var view))
            {
                itemViews[item] = view = (Xamarin.Forms.View)list.ItemTemplate.CreateContent();
                view.BindingContext = item;
            }
            return view;
        }

        void Item(int[] numbers)
        {
            var page = (Top?.ContentView?.All().OfType<PageView>().FirstOrDefault())?.Page;
            var list = page == null ? null : Elements(page).OfType<Xamarin.Forms.CollectionView>().FirstOrDefault();
            if (list == null)
            {
                Print("no Forms list on the screen");
                return;
            }
            var view = ItemView(list, list.ItemsSource.Cast<object>().ElementAt(numbers[0]));
            var taps = new List<Action>();
            foreach (var element in Elements(view))
            {
                foreach (var tap in (element as Xamarin.Forms.View)?.GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>() ?? Enumerable.Empty<Xamarin.Forms.TapGestureRecognizer>())
                {
                    taps.Add(() => tap.Command?.Execute(tap.CommandParameter));
                }
                if (element is Xamarin.Forms.IButtonController button)
                {
                    taps.Add(button.SendClicked);
                }
            }
            taps[numbers.Length > 1 ? numbers[1] : 0]();
        }

        void Tap(string name)
        {
            if (Dialog != null && Dialog.Buttons.TryGetValue(name, out var handler))
            {
                var dialog = Dialog;
                Dialog = null;
                handler?.Invoke(dialog, new DialogClickEventArgs());
                return;
            }
            var view = Top?.FindViewById(IdOf(name));
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                Print("no view " + name + " on the screen");
                return;
            }
            view.PerformClick();
        }

        void Navigate(string url)
        {
            var web = Top?.ContentView?.All().OfType<WebView>().FirstOrDefault();
            if (web == null)
            {
                Print("no WebView on the screen");
                return;
            }
            if (web.Client?.ShouldOverrideUrlLoading(web, url) != true && web.Url != url)
            {
                web.LoadUrl(url);
            }
        }

        Firebase.Messaging.FirebaseMessagingService PushService() =>
            (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(app.GetTypes().First(t => t.GetCustomAttribute<ServiceAttribute>() != null));

        void NewToken()
        {
            var token = Guid.NewGuid().ToString("N");
            Print("new push token " + token);
            PushService().OnNewToken(token);
        }

        void Push(string argument)
        {
            var body = argument.IndexOf("body=", StringComparison.Ordinal);
            var data = (body < 0 ? argument : argument.Substring(0, body)).Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair.Length > 1 ? pair[1] : "");
            PushService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(data, body < 0 ? null : argument.Substring(body + 5)));
        }

        internal void Notify(int id, Notification notification)
        {
            if (!Channels.Contains(notification.ChannelId))
            {
                Print("notification dropped: no channel " + notification.ChannelId);
                return;
            }
            Notifications[id] = notification;
            Print("notification " + id + ": " + notification.Title + " - " + notification.Text);
        }

        void TapNotification(int id)
        {
            if (!Notifications.TryGetValue(id, out var notification))
            {
                Print("no notification " + id);
                return;
            }
            if (notification.AutoCancel)
            {
                Notifications.Remove(id);
            }
            notification.ContentIntent.Send();
        }

        class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public string GetString(string key, string defValue) => values.TryGetValue(key, out var value) ? value : defValue;

            /// <summary>
            /// The editor is the file itself, so each put or remove takes effect at once. Android's
            /// editor holds changes until commit or apply.
            /// </summary>
            public ISharedPreferencesEditor Edit() => this;

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                values[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                values.Remove(key);
                return this;
            }

            /// <summary>
            /// Nothing is written to storage, so preferences last only as long as this device
            /// object.
            /// </summary>
            public bool Commit() => true;
        }
    }
}
