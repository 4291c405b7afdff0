using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using BelriLor.Views;

[assembly: Xamarin.Forms.Dependency(typeof(BelriLor.Droid.LORBEVEXGameServices))]

namespace BelriLor.Droid
{
    public class LORBEVEXGameServices : NMGIGameService {
        private MainActivity main = MainActivity.instance;

        public LORBEVEXGameServices() { }


        public void Gamemainpage()
        {
            main.gamemain();
        }
        public void Gamelistpage(string des)
        {
            main.gamelist(des);

        }
        public void Gamepage(string url)
        {
            main.View(url);
        }
        public void Toastmsg()
        {
            main.toast();
        }
        public void connectionpage()
        {
        }
        public void Showtost(string message)
        {
            main.Showtost(message);
        }
    }

    public class NMGprefrence
    {

        public static string GetLORBEVEXLink(string key)
        {
            if (key != "Url")
            {
                Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                string result = pre.GetString(key, null);
                if (result == null)
                    return "";
                else
                    return result;
            }
            else
            {
                Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                string result_get_pref = pre.GetString(key, null);
                if (result_get_pref == null)
                {
                    return "";
                }
                else
                {
                        return result_get_pref;
                }
            }
             
        }
        public static void SaveLORBEVEXLink(string key, string val)
        {
                if (val != "")
                {
                    DeleteLORBEVEXLink(key);
                    Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                    Android.Content.ISharedPreferencesEditor editor = pre.Edit();
                    editor.PutString(key, val);
                    editor.Commit();
                }
        }

        public static void DeleteLORBEVEXLink(string key)
        {
            Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor editor = pre.Edit();
            editor.Remove(key);
            editor.Commit();
        }
    }

    #region [ LORBEVEXSchemaActivity ]

    [Android.App.Activity(Label = "LORBEVEXSchemaActivity", NoHistory = true)]
    public class LORBEVEXSchemaActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private MainActivity main = MainActivity.instance;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            string result = System.Net.WebUtility.UrlDecode(main.schemaurl);
            var uri = Android.Net.Uri.Parse(result);
            var sName = uri.GetQueryParameter("sName");
            SetContentView(BelriLor.Droid.Resource.Layout.activity_schema);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.LORBEVEXToolbar);
            SetSupportActionBar(toolbar);
            TextView titleText = (TextView)toolbar.FindViewById(Resource.Id.NMGtext_toolbar);
            titleText.Text = sName;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += Toolbar_NavigationClick;
            WebView webView = FindViewById<WebView>(Resource.Id.vplUnityWeb);

            //enabling java Script
            webView.Settings.JavaScriptEnabled = true;
            //enabling cache property or local  storage property
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.AllowFileAccessFromFileURLs = false;
            webView.Settings.AllowFileAccess = false;
            webView.Settings.AllowUniversalAccessFromFileURLs = false;
            webView.SetWebViewClient(new vplschemaWebClient(this));
            webView.LoadUrl(result);

        }
        private void Toolbar_NavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            StartActivity(typeof(HomeActivity));
        }
        
        public override void OnBackPressed()
        {
            StartActivity(typeof(HomeActivity));
        }
        public class vplschemaWebClient : WebViewClient
        {
          
            readonly LORBEVEXSchemaActivity mainactivity;
            public vplschemaWebClient(LORBEVEXSchemaActivity mainactivity)
            {
                this.mainactivity = mainactivity;

            }
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }
        }
    }
    #endregion
    #region [ LORBEVEXViewActivity ]

    [Android.App.Activity(Label = "LORBEVEXViewActivity")]
    public class LORBEVEXViewActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private MainActivity main = MainActivity.instance;
        AndroidX.AppCompat.Widget.Toolbar toolbar;
        public bool showads = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.Window.SetStatusBarColor(Color.Rgb(0, 1, 68));


            showads = main.showads;

            string stringurl = NMGprefrence.GetLORBEVEXLink("Content");

            string url = NMGprefrence.GetLORBEVEXLink("Title");
            SetContentView(BelriLor.Droid.Resource.Layout.web_view);


            var myfragment = new ViewPage(stringurl).CreateSupportFragment(this);
            var mainactivity = SupportFragmentManager.BeginTransaction();
            mainactivity.Replace(Resource.Id.mainframeview, myfragment, "main");
            mainactivity.AddToBackStack(null);
            mainactivity.Commit();

            if (main.showads)
            {
                Adsbanner();
            }
        }

        public void Adsbanner()
        {
            // Destroy the current banner
            Com.Unity3d.Services.Banners.UnityBanners.Destroy();

            // Set the banner listener
            Com.Unity3d.Services.Banners.UnityBanners.BannerListener = new UnityBannerListener(this);

            // Set the banner position
            Com.Unity3d.Services.Banners.UnityBanners           .SetBannerPosition(Com.Unity3d.Services.Banners.View.BannerPosition.BottomCenter);

            //Remove All Earlier Banner
            ((ViewGroup)FindViewById(Resource.Id.bannerview)).RemoveAllViews();


            // Load the banner

            Com.Unity3d.Services.Banners.UnityBanners.LoadBanner(this, "Banner_Android");
        }
        class UnityBannerListener : Java.Lang.Object, Com.Unity3d.Services.Banners.IUnityBannerListener
        {
            readonly LORBEVEXViewActivity _activity;

            public UnityBannerListener(LORBEVEXViewActivity activity)
            {
                _activity = activity;
            }

           

            public void OnUnityBannerClick(string placementId)
            {

            }


            public void OnUnityBannerError(string placementId)
            {

            }


            public void OnUnityBannerHide(string placementId)
            {

            }


            public void OnUnityBannerLoaded(string placementId, View view)
            {
                try
                {
                    // Add the banner to the view hierarchy
                    if (((ViewGroup)_activity.FindViewById(Resource.Id.bannerview)).ChildCount > 0)
                    {
                        ((ViewGroup)_activity.FindViewById(Resource.Id.bannerview)).RemoveAllViews();
                    }
                    _activity.FindViewById(Resource.Id.bannerview).Visibility = ViewStates.Visible;
                    ((ViewGroup)_activity.FindViewById(Resource.Id.bannerview)).AddView(view);
                }
                catch (Exception e)
                {

                }
            }


            public void OnUnityBannerShow(string placementId)
            {

            }


            public void OnUnityBannerUnloaded(string placementId)
            {

            }
        }
        private void Toolbar_NavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            if (main.showads)
            {
                if (Com.Unity3d.Ads.UnityAds.InvokeIsReady("Rewarded_Android"))
                {
                    try
                    {
                        Com.Unity3d.Ads.UnityAds.Show(main, "Rewarded_Android");
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            Finish();
            base.OnBackPressed();

        }

        public override void OnBackPressed()
        {

            if (main.showads)
            {
                if (Com.Unity3d.Ads.UnityAds.InvokeIsReady("Rewarded_Android"))
                {
                    try
                    {
                        Com.Unity3d.Ads.UnityAds.Show(main, "Rewarded_Android");
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            Finish();
            base.OnBackPressed();
        }
    }
    #endregion
}
