using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Text;
using System.Net;
using Com.Adjust.Sdk;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using Google.Android.Material.Navigation;
using BelriLor;        
using Android.Webkit;
using Android.Net;
using BelriLor.Droid;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Android.Graphics;
using Google.Ads.Identifier;

namespace BelriLor.Droid
{
    [Activity(Label = "Max Mobile Games", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]

    [IntentFilter(new[] { Intent.ActionView },
              Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
              DataScheme = "belrilor")]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IOnDeviceIdsRead
    {
        // Set in OnCreate, so it points at the most recently created MainActivity.
        internal static MainActivity instance { get; private set; }
        DrawerLayout drawer;
        NavigationView navigationView;
        MainActivity main = instance;
        WebView W4DXWebViewM;
        // Cleared whenever navigation leaves the portal for the schema screen or an external app.
        public bool showads = true;
        string W4DXscheurl = "";
        public string schemaurl = "";
        string vplpackagename;
        public string vplAdid = "";
        string name = "";
        string titlename = "";

        AndroidX.AppCompat.Widget.Toolbar toolbar;
        protected override void OnCreate(Bundle savedInstanceState)
        {
          
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 1, 68));
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);
            instance = this;
            // Intent.Data is the belrilor URI when the intent filter launched the activity, and
            // null on a plain launch.
            Android.Net.Uri deeplink = Intent.Data;
            Com.Adjust.Sdk.Adjust.AppWillOpenUrl(deeplink, this);
            // Asynchronous; the ID arrives later in OnGoogleAdIdRead.
            Com.Adjust.Sdk.Adjust.GetGoogleAdId(this, this);
            PackageNameDroid packagenamedroid = new PackageNameDroid();
            vplpackagename = packagenamedroid.PackageName;

            try
            {
                if(deeplink!=null&& deeplink.ToString() != "")
                {
                    NMGPreference.SaveLORBEVEXValue("referringLink", WebUtility.UrlEncode(deeplink.ToString()));
                }
            }
            catch (Exception ex)
            {
            }

           vplAdid = NMGPreference.GetLORBEVEXValue("GPSADDID");

            if ( vplAdid== ""||vplAdid==null)
            {


                // GetAdvertisingIdInfo must not be called on the main thread, so the lookup runs
                // in an AsyncTask.
                MainActivity.GetmaniaTask getTask = new MainActivity.GetmaniaTask(this);

                getTask.Execute();
                // The portal opens from the task's OnPostExecute, once the ad id is saved.
                return;
            }

            var networkaccess = Connectivity.NetworkAccess;

            if (networkaccess == NetworkAccess.Internet)
            {
                gotovplLink();

            }
            else
            {
                offlinedialog();
            }

        }
 
     
        


        // Retry path behind the offline dialog's OK button; each failed check shows another dialog
        // whose OK leads back to offlinedialog.
        public void checkinternet()
        {
            var networkaccess = Connectivity.NetworkAccess;

            if (networkaccess == NetworkAccess.Internet)
            {
                gotovplLink();

            }
            else
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog dialog = alert.Create();
                dialog.SetMessage("Internet not available, Cross check your internet connectivity and try again");
                dialog.SetButton("OK", (c, ev) =>
                {
                    offlinedialog();
                    // Event For Button. 
                });
                dialog.Show();
            }

        }
        public class macchemaClient : WebViewClient

         {
             MainActivity maActivity;

             public macchemaClient(MainActivity maActivity)
             {
                 this.maActivity = maActivity;
             }
         }

        public class GetmaniaTask : AsyncTask<string, Java.Lang.Object, string>
        {

            private readonly MainActivity mamainactivity;
            public GetmaniaTask(MainActivity mamainactivity)
            {
                this.mamainactivity = mamainactivity;
            }
            /// <summary>
            /// Runs on a worker thread; on any exception nothing is saved, so GPSADDID stays empty
            /// and the next launch tries the lookup again.
            /// </summary>
            protected override string RunInBackground(params string[] @params)
            {
                try
                {
                    var adinfo = AdvertisingIdClient.GetAdvertisingIdInfo(mamainactivity);
                    var adid = adinfo.Id;
                    mamainactivity.vplAdid = adid;
                    NMGPreference.SaveLORBEVEXValue("GPSADDID", adid);
                    return adid;
                }
                catch
                {
                    return "Error";
                }
            }
            /// <summary>
            /// Runs on the UI thread and ignores the result, because gotovplLink rereads GPSADDID
            /// from preferences.
            /// </summary>
            protected override void OnPostExecute(string result)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    mamainactivity.gotovplLink();
                }
                else
                {
                    mamainactivity.offlinedialog();
                }
            }
        }
        public void gotovplLink()
        {
            // Reread because GetmaniaTask or OnGoogleAdIdRead may have saved it since OnCreate
            // read it.
            vplAdid = NMGPreference.GetLORBEVEXValue("GPSADDID");
            string portalurl = "";
            // Can hold the UI for about six seconds while Adjust has no ID yet.
            string adjustid = getvpladjustid();

          
            String language = Java.Util.Locale.Default.Language;
            portalurl = portalurl + "http://portal.example/?packageName=" + vplpackagename +
                 "&lang=" + language;
            portalurl = portalurl + "&deviceId=" + Android.Provider.Settings.Secure.GetString(this.ContentResolver, Android.Provider.Settings.Secure.AndroidId);

            // referringLink is already encoded when saved, so it is appended as is.
            portalurl = portalurl + "&isPremium=false&referringLink=" + NMGPreference.GetLORBEVEXValue("referringLink") +
                   "&gpsAdid=" + vplAdid + "&adjustId=" + adjustid;

            portalurl =portalurl+ "&fScheme=belrilor%3A%2F%2Fgame%3F";
            // Goes through the shared "Content" key, which View also writes, so vplopenwebview
            // loads whatever was saved last.
            NMGPreference.SaveLORBEVEXValue("Content", portalurl);
            vplopenwebview();

        }

        public void vplopenwebview()
        {

            // Replaces the Forms content with the WebView layout.
            SetContentView(Resource.Layout.ObbeBexWebLayoutid);
            var myWebView = FindViewById<WebView>(Resource.Id.webView);
            myWebView.Settings.JavaScriptEnabled = true;//JS enable
            myWebView.Settings.DomStorageEnabled = true;
            myWebView.Settings.AllowFileAccessFromFileURLs = false;//file
            myWebView.Settings.AllowFileAccess = false;
            myWebView.Settings.AllowUniversalAccessFromFileURLs = false;

            myWebView.SetWebViewClient(new maniaWebClient(this));
            myWebView.LoadUrl(NMGPreference.GetLORBEVEXValue("Content"));
        }

        public class maniaWebClient : WebViewClient
        {
            private readonly MainActivity mainactivity;
            public maniaWebClient(MainActivity mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            /// <summary>
            /// Only if the base call throws does the user fall back to the home screen.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {

                try
                {
                    base.OnPageFinished(view, url);
                }
                catch
                {
                    mainactivity.nativevpl();
                }
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                if (url.StartsWith("belrilor://"))
                {

                    string tmpurl = url.Replace("belrilor://game", "");
                    if (tmpurl != ""&& tmpurl!="?")
                    {

                        if (tmpurl.StartsWith("?"))
                        {
                            tmpurl = tmpurl.Remove(0, 1);
                        }

                        mainactivity.schemaurl = tmpurl;
                      
                        mainactivity.showads = false;
                        mainactivity.vplSchemalayout();
                    }
                    else
                    {
                        mainactivity.nativevpl();
                    }

                    return true;
                }
                else if (url.StartsWith("http"))
                {
                    view.LoadUrl(url);
                    return false;
                }
                
                // Reached for any scheme other than belrilor and http(s): the home screen opens
                // first, then the URL is offered to another app.
                mainactivity.nativevpl();
                Intent i1 = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(url));
                    try
                    {
                        // ActivityNotFoundException is swallowed when no installed app handles the
                        // scheme, leaving the user on the home screen.
                        mainactivity.StartActivity(i1);
                    }
                    catch (ActivityNotFoundException)
                    {
                    }
                    mainactivity.showads = false;
                    return true;
                
            }
        }

        // Adjust.Adid is empty until the SDK gets its ID from the server, so this polls. Traced:
        // one read, then each pass waits a second and rereads, breaking after the pass where i is
        // 5, so at most six waits and seven reads. Wait() blocks the calling thread. If the ID
        // never arrives, null can be returned, which string concatenation in gotovplLink turns
        // into empty text.
        public string getvpladjustid()
        {
            try
            {
                string adid = "";
                adid = Com.Adjust.Sdk.Adjust.Adid;
                int i = 0;
                while (adid == null || adid == "")
                {
                    System.Threading.Tasks.Task.Delay(1000).Wait();
                    adid = Com.Adjust.Sdk.Adjust.Adid;
                    if (i == 5)
                        break;
                    i++;
                }
                return adid;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        public void OnGoogleAdIdRead(string googleAdId)
        {

            // Only fills an empty slot, so an ID already saved by GetmaniaTask is not replaced.
            if (NMGPreference.GetLORBEVEXValue("GPSADDID") == "" && googleAdId != "")
            {
                NMGPreference.SaveLORBEVEXValue("GPSADDID", googleAdId);
            }
        }

        public void homepage()
        {
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));

            Intent intent = new Intent(this, typeof(HomeActivity));
            StartActivity(intent);
        }


        public void gamemain()
        {
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));
            Intent intent = new Intent(this, typeof(LORBEVEXGameMainActivity));
            StartActivity(intent);
        }
        public void gamelist(string des)
        {
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 65));
            // The intent carries no extras, so the "GMenu" preference is the only value passed
            // from here to the list screen.
            NMGPreference.SaveLORBEVEXValue("GMenu", des);
            Intent intent = new Intent(this, typeof(LORBEVEXGameListActivity));
            StartActivity(intent);
        }
        public void View(string url)
        {
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 0));
            // Same "Content" key the portal WebView loads from.
            NMGPreference.SaveLORBEVEXValue("Content", url);
            Intent intent = new Intent(this, typeof(LORBEVEXViewActivity));
            StartActivity(intent);
        }

        public void Showtoast(string message)
        {
            // Uses the application context so the toast does not depend on this activity staying
            // alive.
            Android.Widget.Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void nativevpl()

        {
            StartActivity(typeof(HomeActivity));
        }

        public void vplSchemalayout()
        {
            StartActivity(typeof(LORBEVEXSchemaActivity));
        }

        // Empty override: the back button does nothing on this screen, not even finish the
        // activity.
        public override void OnBackPressed()
        {
        }

        public void offlinedialog()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog dialog = alert.Create();
            dialog.SetMessage("Internet not available, Cross check your internet connectivity and try again");
            dialog.SetButton("OK", (c, ev) =>
            {
                 checkinternet();
                // Event For Button. 
            });
            dialog.Show();
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwarded first so Xamarin.Essentials can complete its own pending permission
            // requests.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public interface IPackageName
        {
            string PackageName { get; }
        }

        public class PackageNameDroid:IPackageName
        {
            /// <summary>
            /// Supplies the packageName value of the portal URL.
            /// </summary>
            public string PackageName => Application.Context.PackageName;
        }
    }
}
