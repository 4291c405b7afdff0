/*
 * On launch, fills a local game database from an embedded JSON resource when it holds no "sports"
 * items, checks Play Services, registers a notification channel, then starts MainActivity. If the
 * launching intent carries a "deeplink" extra, it is offered to a browser chooser. Seeding runs as
 * async void, so OnCreate goes on without waiting for the saves to finish.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Widget;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using BelriLor.Models;
using BelriLor.Views;
using System;
using Android.Gms.Common;
using Android.Util;
using Android.OS;
using System.Threading.Tasks;
using BelriLor.Droid;

namespace BelriLor.Droid
{
    /// <summary>
    /// MainLauncher makes this the app's entry activity. NoHistory keeps it off the back stack once
    /// the user moves on.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity

    {
      

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Not awaited: the method returns at its first await, and its failures are swallowed
            // inside it.
            getgamedata();
            // The result is ignored here; Finish inside the check ends only this activity, and
            // MainActivity is still started below.
            IsPlayServicesAvailable();
            CreateNotificationChannel();




            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);

            Bundle extras = Intent.Extras;
            if (extras != null)
            {
                // Bundle keys are unique, so at most one "deeplink" value is passed on.
                foreach (var key in extras.KeySet())
                {
                    if (key == "deeplink")
                    {
                        OpenBrowser(Intent.Extras.GetString("deeplink"));
                    }
                }
            }
        }

        /// <summary>
        /// Id of the channel that CreateNotificationChannel registers.
        /// </summary>
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;


        public Gamemodel readgamejson()
        {

            string filename = "maniabox.json";
            Gamemodel gamemodel = new Gamemodel();

            var assembly = typeof(GameMainPage).GetTypeInfo().Assembly;
            // Resource names are the assembly name plus the file name, e.g. assembly App gives
            // "App.maniabox.json". A missing resource yields a null stream and the StreamReader
            // throws.
            Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + "." + filename);
            using (var reader = new System.IO.StreamReader(stream))
            {
                var json = reader.ReadToEnd();
                gamemodel = JsonConvert.DeserializeObject<Gamemodel>(json);
            }

            return gamemodel;
        }


        private async void getgamedata()
        {
            try
            {
                GameitemDatabase database = new GameitemDatabase();
                // An empty sports list is taken to mean the whole local list is empty.
                if ((await database.GetItemsAsync("sports")).Count <= 0)
                {


                    Gamemodel gamemodel;
                    gamemodel = readgamejson();

                    // A null category list throws here; the catch below then skips the remaining
                    // categories, but items already saved stay in the database.
                    foreach (Gamedetails gameitem in gamemodel.truck)
                    {
                        // Each save is awaited in turn, while MainActivity opens.
                        await database.SaveItemAsync(gameitem);
                    }
                    foreach (Gamedetails gameitem in gamemodel.racing)
                    {
                        await database.SaveItemAsync(gameitem);
                    }

                    foreach (Gamedetails gameitem in gamemodel.puzzle)
                    {
                        await database.SaveItemAsync(gameitem);
                    }
                    foreach (Gamedetails gameitem in gamemodel.sports)
                    {
                        await database.SaveItemAsync(gameitem);
                    }
                    foreach (Gamedetails gameitem in gamemodel.arcade)
                    {
                        await database.SaveItemAsync(gameitem);
                    }
                    foreach (Gamedetails gameitem in gamemodel.quiz)
                    {
                        await database.SaveItemAsync(gameitem);
                    }
                    foreach (Gamedetails gameitem in gamemodel.cards)
                    {
                        await database.SaveItemAsync(gameitem);
                    }
                }

            }
            catch (Exception ex) { }
        }

        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                }
                else
                {
                    Finish();
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        void CreateNotificationChannel()
        {


            // Notification channels exist only from Android 8.0 (API 26); earlier versions need
            // none and lack the class.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {

                return;
            }

            var channel = new NotificationChannel(CHANNEL_ID, "FCM Notifications", NotificationImportance.Default);
            channel.Description = "Firebase Cloud Messages appear in this channel";

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);

        }

      


        public void OpenBrowser(string uri)
        {
            try
            {
                Android.Net.Uri parsed = Android.Net.Uri.Parse(uri);
                // A null parse result leaves scheme null, which matches neither scheme and so
                // returns.
                string scheme = parsed?.Scheme;
                if (!string.Equals(scheme, "http", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(scheme, "https", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                Intent i = new Intent(Intent.ActionView, parsed);
                i.AddCategory(Intent.CategoryBrowsable);
                // The chooser asks the user to pick an app each time instead of using a default
                // browser.
                StartActivity(Intent.CreateChooser(i, "Browse with"));
            }
            catch (System.Exception)
            {
            }
        }
       
    }
}
