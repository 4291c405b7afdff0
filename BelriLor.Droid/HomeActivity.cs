/*
 * Shows a native screen with two buttons, reading shared state from the MainActivity instance
 * captured when this object is constructed. The button labelled from the sName query parameter of
 * the decoded schemaurl opens LORBEVEXSchemaActivity and is hidden when schemaurl is empty; the
 * other button stores "Games" under the "menu" preference and opens LORBEVEXGameMainActivity. When
 * showads is on, Unity Ads is started with a listener whose ready callback reloads the banner
 * through the static instance. The banner listener then places each loaded banner view into the
 * bannerTop layout.
 */
using System;
using Android;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using AndroidX;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Core.View;
using Google.Android.Material.Navigation;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Com.Unity3d.Services.Banners.View;
using Java.Net;
using System.Net;
using Android.Net;

namespace BelriLor.Droid
{
    [Activity(Label = "")]
    public class HomeActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        private readonly string _unityGameID = "YOUR_UNITY_GAME_ID"; 
        private readonly bool _isTestMode = true;      
        private readonly string _placementId = "Banner_Android";
        public bool showads = true;
        /// <summary>
        /// The field initializer reads MainActivity.instance when this object is constructed, so
        /// that instance must already exist before this activity is created.
        /// </summary>
        MainActivity main = MainActivity.instance;
        string W4DXscheurl = "";
        private DrawerLayout drawer;
        private NavigationView navigationView;
        private WebView ALRERENWebViewM;
        private AndroidX.AppCompat.Widget.Toolbar toolbar;
        string name = ""; string titlename = "";
        /// <summary>
        /// Static so that UnityAdsListener, which holds no activity reference, can reach the most
        /// recently created HomeActivity.
        /// </summary>
        internal static HomeActivity instance { get; private set; }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Must be set before nativeschema, because starting Unity Ads there can lead to
            // OnUnityAdsReady, which calls instance.Adsbanner.
            instance = this;
            // The bool is copied once here, so a later change to main.showads does not reach this
            // activity's banner logic.
            showads = main.showads;
            this.Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));
            nativeschema();

        }
        public override void OnBackPressed()
        {
            // FinishAffinity closes this activity and every activity below it in the same task, so
            // back never returns to an earlier screen.
            FinishAffinity();
        }
        /// <summary>
        /// Drops any current banner, binds a new listener to this activity and asks for a
        /// bottom-centred banner; the view arrives later in OnUnityBannerLoaded. Does nothing while
        /// showads is false.
        /// </summary>
        public void Adsbanner()
        {
            if (showads)
            {
                UnityBanners.Destroy();
                UnityBanners.BannerListener = new UnityBannerListener(this);
                UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
                UnityBanners.LoadBanner(this, _placementId);
            }
        }

        /// <summary>
        /// Only the ready callback acts, and it requests a fresh banner on every ready event.
        /// </summary>
        private class UnityAdsListener : Java.Lang.Object, IUnityAdsListener
        {
            public void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1)
            {
            }

            public void OnUnityAdsFinish(string p0, UnityAds.FinishState p1)
            {
            }

            public void OnUnityAdsReady(string p0)
            {
                instance.Adsbanner();
            }

            public void OnUnityAdsStart(string p0)
            {
            }
        }

        private class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            readonly HomeActivity _activity;
            public UnityBannerListener(HomeActivity activity)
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

            public void OnUnityBannerLoaded(string placementId, Android.Views.View view)
            {

                try
                {
                    // Clearing the container keeps one banner at a time. If bannerTop is missing
                    // from the current layout, the null result throws, and the empty catch
                    // swallows it.
                    if (_activity.FindViewById<RelativeLayout>(Resource.Id.bannerTop).ChildCount > 0)
                    {
                        _activity.FindViewById<RelativeLayout>(Resource.Id.bannerTop).RemoveAllViews();
                    }
                    // showads is checked again at load time. When it is false, the container is
                    // hidden and the loaded view is dropped.
                    if (_activity.showads)
                    {
                        _activity.FindViewById<RelativeLayout>(Resource.Id.bannerTop).Visibility = ViewStates.Visible;
                        _activity.FindViewById<RelativeLayout>(Resource.Id.bannerTop).AddView(view);
                    }
                    else {

                        _activity.FindViewById<RelativeLayout>(Resource.Id.bannerTop).Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception)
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
       
        public void nativeschema()
        {
            SetContentView(Resource.Layout.nativelay);
            var nobtn = FindViewById<Button>(Resource.Id.noBtn);
            nobtn.Click += Btn_Click;

            // Decoding first turns escapes such as %3D and %26 back into = and &, so
            // GetQueryParameter can split the query. A missing sName yields null.
            var url = WebUtility.UrlDecode(main.schemaurl);
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            var gamename = uri.GetQueryParameter("sName");

            var btnschema = FindViewById<Button>(Resource.Id.btnnschema);
            btnschema.Click += Btnschema_Click;
            btnschema.Text = gamename;

            if (showads)
            {
                // Initialization comes before the first banner request. The listener's ready
                // callback may then request the banner again.
                UnityAds.Initialize(this, _unityGameID, new UnityAdsListener(), _isTestMode);
                Adsbanner();
            }

            // The parsing above runs even for an empty schemaurl; only the button's visibility
            // depends on it.
            if (!string.IsNullOrEmpty(main.schemaurl))
            {
                btnschema.Visibility = ViewStates.Visible;
            }
            else
            {
                btnschema.Visibility = ViewStates.Gone;
            }
        }

        private void Btnschema_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(LORBEVEXSchemaActivity));
        }

        private void Btn_Click(object sender, EventArgs e)
        {
            // The value is saved before the activity starts, so it is already in preferences when
            // the next screen reads it.
            NMGPreference.SaveLORBEVEXValue("menu", "Games");

            StartActivity(typeof(LORBEVEXGameMainActivity));
        }
    }
}
