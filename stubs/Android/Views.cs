// Stand-in for Android's views, widgets and WebView (Mono.Android): the views that the app's
// layouts hold, found by id, clicked by the device's `tap`, and printed by its `screen`.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class Window
    {
        public Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        internal ViewGroup Parent { get; set; }

        public event EventHandler Click;

        internal virtual void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        /// <summary>This view and every view under it.</summary>
        internal virtual IEnumerable<View> All() => new[] { this };

        public View FindViewById(int id) => All().FirstOrDefault(v => v.Id == id && id != 0);
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => Children.Count;

        public void AddView(View child)
        {
            Children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            Children.Remove(child);
            child.Parent = null;
        }

        public void RemoveAllViews() => Children.ToList().ForEach(RemoveView);

        internal override IEnumerable<View> All() => base.All().Concat(Children.SelectMany(c => c.All()));
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => StandInDevice.Current.Print("toast: " + text);
    }
}

namespace Android.Webkit
{
    using Android.Views;

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    public class WebView : View
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        internal WebViewClient Client { get; private set; }

        public void SetWebViewClient(WebViewClient client) => Client = client;

        /// <summary>
        /// Android's WebView loads a page asynchronously and calls its client later, while this
        /// stub only records the address, prints it and calls OnPageFinished at once.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
            StandInDevice.Current.Print("WebView loads " + url);
            Client?.OnPageFinished(this, url);
        }
    }
}
