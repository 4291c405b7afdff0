/*
 * Hosts a Xamarin.Forms GameListPage, built from the name stored under the "GMenu" preference, as
 * a support fragment inside frame_others of the shared "other" layout. When MainActivity's showads
 * flag is set, it also shows a bottom Unity banner in the banner layout. Back navigation first
 * tries to show a rewarded ad through MainActivity and then finishes. The nested listener puts
 * each loaded banner view into the container.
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
    [Activity(Label = "LORBEVEXGameListActivity")]
    public class LORBEVEXGameListActivity : AppCompatActivity
    {
        /// <summary>
        /// Read during construction, so MainActivity.instance has to be set before this activity
        /// starts.
        /// </summary>
        MainActivity main = MainActivity.instance;
        public bool showads = true;

        private AndroidX.AppCompat.Widget.Toolbar toolbar;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));

            showads = main.showads;
            // Read before the fragment is built, so the page receives whatever was last saved
            // under "GMenu".
            var name = NMGPreference.GetLORBEVEXValue("GMenu");
            SetContentView(Resource.Layout.other);




            // CreateSupportFragment wraps the Forms page so the AndroidX fragment manager can
            // place it.
            var fragment = new GameListPage(name).CreateSupportFragment(this);



            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.frame_others, fragment, "main");
            // The transaction goes on the back stack, but OnBackPressed calls Finish first, so the
            // activity still closes on back.
            transaction.AddToBackStack(null);
            transaction.Commit();

            // This checks main.showads directly rather than the local copy made above.
            if (main.showads)
            {
                Adsbanner();

            }
        }
        public void Adsbanner()
        {
            #region Banner Ads
            // Destroying first removes a banner left from a previous screen. The container is also
            // emptied before the new load, so a stale view never shows while loading.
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
                // The rewarded ad is shown against MainActivity, not this activity. Any failure is
                // ignored, and Finish runs whether or not an ad appears.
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
        /// Same sequence as the toolbar handler: an optional rewarded ad, then Finish, then the
        /// base back handling.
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
            readonly LORBEVEXGameListActivity _activity;
            public UnityBannerListener(LORBEVEXGameListActivity activity)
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
            /// Unlike HomeActivity's listener, this one does not recheck showads, so any loaded
            /// view is always made visible. A missing banner layout throws, and the empty catch
            /// absorbs it.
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
