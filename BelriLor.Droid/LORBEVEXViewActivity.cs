/*
 * Plays the game whose address is stored under the "Content" preference by hosting a Forms
 * ViewPage with that address as a fragment. When MainActivity.showads is set, a Unity banner is
 * loaded into the bannerview container, and on back a ready rewarded ad is shown before the
 * activity finishes. UnityBannerListener inserts the banner view once Unity reports it loaded, so
 * Adsbanner must run after SetContentView.
 */
using System;

using Android.Graphics;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using BelriLor.Views;

namespace BelriLor.Droid
{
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

            // NMGPreference gives an empty string when nothing is stored, so the page is still
            // built, with an empty address.
            string url = NMGPreference.GetLORBEVEXValue("Content");
            SetContentView(BelriLor.Droid.Resource.Layout.web_view);


            var fragment = new ViewPage(url).CreateSupportFragment(this);
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.mainframeview, fragment, "main");
            transaction.AddToBackStack(null);
            transaction.Commit();

            if (main.showads)
            {
                Adsbanner();
            }
        }

        /// <summary>
        /// UnityBanners is static, so Destroy first drops whatever banner is current, and the
        /// container is emptied. Only then is a new banner requested for the "Banner_Android"
        /// placement; it appears later through the listener.
        /// </summary>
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
        /// <summary>
        /// Receives Unity's banner events for one activity; only a loaded banner is acted on, and
        /// the other callbacks ignore their events.
        /// </summary>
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


            /// <summary>
            /// Empties bannerview before adding, so a second load replaces the banner instead of
            /// stacking it, then makes the container visible. Any exception, such as one from a
            /// layout without bannerview, is swallowed and the banner is simply not shown.
            /// </summary>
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

        /// <summary>
        /// The rewarded ad is shown over MainActivity, not over this activity, which finishes right
        /// after; an ad that is not ready or fails to show is skipped silently. Finish is called
        /// first, so the activity closes even though base.OnBackPressed may only pop the fragment
        /// added to the back stack in OnCreate.
        /// </summary>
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
}
