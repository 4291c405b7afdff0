/*
 * Hosts the Xamarin.Forms GameMainPage, created without arguments, as a support fragment inside
 * frame_others of the "other" layout. When MainActivity's showads flag is on, it loads a bottom
 * Unity banner into the banner container. Leaving through back or the toolbar tries to show a
 * rewarded ad through MainActivity first and always ends with Finish. The nested banner listener
 * receives each loaded banner view and puts it into the container.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using BelriLor.Views;
using Xamarin.Forms.Platform.Android;
using Android.Media;
using Android.Webkit;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners.View;
using Com.Unity3d.Services.Banners;
using Android.Text;
using Android.Graphics;

namespace BelriLor.Droid
{
    [Activity(Label = "LORBEVEXGameMainActivity")]
    public class LORBEVEXGameMainActivity : AppCompatActivity
    {
        /// <summary>
        /// Taken from MainActivity.instance at construction time, so it is null if MainActivity has
        /// not set that instance.
        /// </summary>
        MainActivity main = MainActivity.instance;
        public bool showads = true;

        private AndroidX.AppCompat.Widget.Toolbar toolbar;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));

            showads = main.showads;
            
            SetContentView(Resource.Layout.other);




            // No preference is read here, unlike the list screen; the page is built the same way
            // each time.
            var fragment = new GameMainPage().CreateSupportFragment(this);



            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.frame_others, fragment, "main");
            // The back-stack entry does not keep the activity open, because OnBackPressed finishes
            // before calling the base handler.
            transaction.AddToBackStack(null);
            transaction.Commit();

            if (main.showads)
            {
                Adsbanner();

            }
        }
        public void Adsbanner()
        {
            #region Banner Ads
            // The banner is global to Unity's banner API, so the previous screen's banner is
            // destroyed and this activity's listener replaces the old one before loading.
            UnityBanners.Destroy();
            UnityBanners.BannerListener = new UnityBannerListener(this);
            UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
            FindViewById<RelativeLayout>(Resource.Id.banner).RemoveAllViews();
            UnityBanners.LoadBanner(this, "Banner_Android");
            #endregion
        }
        private void Toolbar_NavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            if (main.showads)
            {
                // InvokeIsReady gates the call; a not-ready ad or a thrown exception just skips
                // the ad.
                if (UnityAds.InvokeIsReady("Rewarded_Android"))
                {
                    try
                    {
                        UnityAds.Show(main, "Rewarded_Android");
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            Finish();
            base.OnBackPressed();
        }

        /// <summary>
        /// Back never walks the fragment back stack in practice; the activity ends after the
        /// optional ad.
        /// </summary>
        public override void OnBackPressed()
        {
            if (main.showads)
            {
                if (UnityAds.InvokeIsReady("Rewarded_Android"))
                {
                    try
                    {
                        UnityAds.Show(main, "Rewarded_Android");
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            Finish();
            base.OnBackPressed();
        }
        class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            readonly LORBEVEXGameMainActivity _activity;
            public UnityBannerListener(LORBEVEXGameMainActivity activity)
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
            /// Old child views are removed, so repeated loads leave only the newest banner.
            /// Exceptions, such as from a missing layout, are swallowed silently.
            /// </summary>
            public void OnUnityBannerLoaded(string placementId, Android.Views.View view)
            {
                try
                {
                    if (_activity.FindViewById<RelativeLayout>(Resource.Id.banner).ChildCount > 0)
                    {
                        _activity.FindViewById<RelativeLayout>(Resource.Id.banner).RemoveAllViews();
                    }

                    _activity.FindViewById<RelativeLayout>(Resource.Id.banner).Visibility = Android.Views.ViewStates.Visible;
                    _activity.FindViewById<RelativeLayout>(Resource.Id.banner).AddView(view);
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
    }
}
