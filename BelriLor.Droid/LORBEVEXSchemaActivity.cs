/*
 * Shows the page named by MainActivity.schemaurl. The URL-decoded address is loaded in a WebView
 * with JavaScript and DOM storage on and file access off, and its sName query parameter becomes
 * the toolbar title. Both back and the toolbar's up arrow start HomeActivity instead of returning
 * to the previous screen.
 */
using Android.OS;
using Android.Webkit;
using Android.Widget;

namespace BelriLor.Droid
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once another activity starts, so
    /// HomeActivity does not lead back to it.
    /// </summary>
    [Android.App.Activity(Label = "LORBEVEXSchemaActivity", NoHistory = true)]
    public class LORBEVEXSchemaActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private MainActivity main = MainActivity.instance;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // WebUtility.UrlDecode also turns '+' into a space. For example, a value ending in
            // %3FsName%3DRace decodes to ?sName=Race, so the title reads Race; without sName the
            // title is null.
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
            // With a WebViewClient set, links the page follows load inside this WebView rather
            // than in an external browser.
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
          
            readonly LORBEVEXSchemaActivity activity;
            public vplschemaWebClient(LORBEVEXSchemaActivity activity)
            {
                this.activity = activity;

            }
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }
        }
    }
}
