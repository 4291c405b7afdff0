using System.Net;
using System.Text.RegularExpressions;
using BelriLor.Droid;
using Xunit;

namespace BelriLor.Tests
{
    /// <summary>The Android app's own screens: start, portal, links, Home, schema screen, preferences.</summary>
    public class AppTests
    {
        const string GameLink = "https://play.example/game?id=7&sName=Space+Blast";

        [Fact]
        public void LaunchStartsAdjustThenSplashThenThePortal()
        {
            var device = Phone.Launch();

            // The launch must print in this order: Adjust start, SplashActivity, MainActivity,
            // SplashActivity finishing, then the portal load. The gpsAdid is 36 characters (hex
            // digits and dashes) and the adjustId is 32 hex digits.
            Assert.Matches("^adjust started: .*\nstart SplashActivity\nstart MainActivity\nfinish SplashActivity\n"
                + "WebView loads http://portal.example/.*&gpsAdid=[0-9a-f-]{36}&adjustId=[0-9a-f]{32}&", device.Take());
            Assert.StartsWith("MainActivity\n", device.Command("screen"));
        }

        [Fact]
        public void PortalAddressCarriesTheDeviceAndTheLinkTheAppWasOpenedWith()
        {
            var device = Phone.Launch();

            var shown = device.Command("open belrilor://game?x=1");

            Assert.Matches("start MainActivity belrilor://game\\?x=1\n(.*\n)?WebView loads http://portal.example/\\?packageName=com.companyname.belrilor&lang=en"
                + "&deviceId=[0-9a-f]{16}&isPremium=false&referringLink=belrilor%3A%2F%2Fgame%3Fx%3D1&gpsAdid=[0-9a-f-]{36}&adjustId=[0-9a-f]{32}"
                + "&fScheme=belrilor%3A%2F%2Fgame%3F\n", shown);
        }

        [Fact]
        public void OfflineThePortalWaitsForTheDialogsOk()
        {
            var device = Phone.Launch();
            device.Command("net off");

            var shown = device.Command("open belrilor://game?x=1");
            // The network is back on before OK is tapped, so the portal load that follows the tap
            // can go ahead.
            device.Command("net on");

            Assert.Contains("dialog: Internet not available, Cross check your internet connectivity and try again [OK]", shown);
            Assert.DoesNotContain("WebView loads", shown);
            Assert.Contains("WebView loads http://portal.example/", device.Command("tap OK"));
        }

        [Fact]
        public void PortalLinksOpenTheSchemaScreenHomeTheWebViewOrTheSystem()
        {
            var device = Phone.Launch();
            Assert.Contains("start LORBEVEXSchemaActivity", device.Command("nav belrilor://game?" + WebUtility.UrlEncode(GameLink)));

            device = Phone.Launch();
            Assert.Contains("start HomeActivity", device.Command("nav belrilor://game"));

            device = Phone.Launch();
            // Take drops the launch output so that the next Equal compares only what the nav
            // command printed.
            device.Take();
            Assert.Equal("WebView loads https://games.example/\n", device.Command("nav https://games.example/"));
            // mailto opens Home and then hands the address to the system; any lines may come
            // between.
            Assert.Matches("start HomeActivity\n(.*\n)*system opens mailto:help@games.example\n", device.Command("nav mailto:help@games.example"));

            device = Phone.Launch();
            device.Take();
            // An unknown scheme such as chess only starts HomeActivity, with nothing loaded or
            // handed on.
            Assert.Equal("start HomeActivity\n", device.Command("nav chess://board/7"));
        }

        [Fact]
        public void HomeOpensTheGamesShowsABannerAndBackClosesTheApp()
        {
            var device = Phone.Launch();

            var shown = device.Command("nav belrilor://game") + device.Command("screen");

            // With ads on, the schema button is hidden with empty text and the top banner holds
            // one child view.
            Assert.Contains("btnnschema Button \"\" gone", shown);
            Assert.Contains("bannerTop RelativeLayout\n      - View\n", shown);
            Assert.Contains("start LORBEVEXGameMainActivity", device.Command("tap noBtn"));
            Assert.Equal("Games", NMGPreference.GetLORBEVEXValue("menu"));
            // The first back leaves the games screen for Home; the second finishes Home and closes
            // the app.
            device.Command("back");
            Assert.EndsWith("finish HomeActivity\napp closed\n", device.Command("back"));
        }

        [Fact]
        public void SchemaScreenShowsTheGameAndLeadsHomeWhereAdsAreOff()
        {
            var device = Phone.Launch();
            device.Command("nav belrilor://game?" + WebUtility.UrlEncode(GameLink));

            var screen = device.Command("screen");
            // Back from the schema screen leads to Home, which then shows the game name on the
            // schema button and no banner child.
            var home = device.Command("back") + device.Command("screen");

            Assert.Contains("NMGtext_toolbar TextView \"Space Blast\"", screen);
            Assert.Contains("vplUnityWeb WebView " + GameLink + "\n", screen);
            Assert.Contains("start HomeActivity", home);
            Assert.Contains("btnnschema Button \"Space Blast\"\n", home);
            Assert.DoesNotContain("banner loaded", home);
            Assert.DoesNotContain("- View", home);
            Assert.Contains("start LORBEVEXSchemaActivity", device.Command("tap btnnschema"));
            Assert.Contains("start HomeActivity", device.Command("tap LORBEVEXToolbar"));
        }

        [Fact]
        public void PreferencesKeepNoEmptyValueAndReadEmptyWhenMissing()
        {
            Phone.Launch();

            NMGPreference.SaveLORBEVEXValue("schema", "belrilor://game");
            // Saving an empty string leaves the stored value as it was, and a deleted key reads
            // back as an empty string, not null.
            NMGPreference.SaveLORBEVEXValue("schema", "");
            Assert.Equal("belrilor://game", NMGPreference.GetLORBEVEXValue("schema"));
            NMGPreference.DeleteLORBEVEXValue("schema");
            Assert.Equal("", NMGPreference.GetLORBEVEXValue("schema"));
        }
    }
}
