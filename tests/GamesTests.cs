using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using BelriLor.Droid;
using Xamarin.Forms;
using Xunit;

namespace BelriLor.Tests
{
    /// <summary>The Forms pages on the games screens, the catalogue behind them, and push.</summary>
    public class GamesTests
    {
        [Fact]
        public void FirstLaunchSavesEveryGameUnderItsCategoryAndASecondAddsNone()
        {
            Phone.Launch();
            // The second launch keeps the first one's database; the sleep gives any saves it
            // starts time to land before the count, which must still be 14.
            Phone.Launch(freshDatabase: false);
            Thread.Sleep(300);

            Assert.Equal(14, Phone.CatalogueSize());
            var sports = new GameitemDatabase().GetItemsAsync("sports").Result;
            // URLs are sorted because the database order of the two sports games is not asserted.
            Assert.Equal(new[] { "https://games.example/play/penalty-kick", "https://games.example/play/slam-dunk" }, sports.Select(g => g.url).OrderBy(url => url));
            Assert.All(sports, g => Assert.Equal("sports", g.category));
        }

        [Fact]
        public void CategoriesPageOpensTheListOfTheTappedCategory()
        {
            var device = Phone.Launch();
            device.Command("nav belrilor://game");

            var main = device.Command("tap noBtn") + device.Command("screen");
            // item 3 is the fourth category row; following Phone.Categories order (truck, racing,
            // puzzle, sports) that is sports, which is saved under GMenu.
            var list = device.Command("item 3") + device.Command("screen");

            Assert.Contains("start LORBEVEXGameMainActivity", main);
            Assert.Contains("page GameMainPage\n          CollectionView, 7 items\n            [0] truck.png \"truck\"", main);
            Assert.Contains("start LORBEVEXGameListActivity", list);
            Assert.Equal("sports", NMGPreference.GetLORBEVEXValue("GMenu"));
            Assert.Contains("page GameListPage\n          CollectionView, 2 items\n", list);
            // Either sports game may be row 0 or row 1, so each row is matched with a [01] index.
            Assert.Matches("\\[[01]\\] https://games.example/thumbs/penalty-kick.jpg game_Play.png unfav.png\n", list);
            Assert.Matches("\\[[01]\\] https://games.example/thumbs/slam-dunk.jpg game_Play.png unfav.png\n", list);
        }

        [Fact]
        public void ListOpensTheTappedGameAndSavesItsFavourite()
        {
            var device = Phone.Launch();
            device.Command("nav belrilor://game");
            device.Command("tap noBtn");
            // Finds the row index of the slam-dunk game, since its place in the list is not fixed.
            var slamDunk = Regex.Match(device.Command("item 3") + device.Command("screen"), "\\[(\\d)\\] \\S+slam-dunk").Groups[1].Value;

            // Parts 0 to 2 of a row each open the game's page in a web view; back returns to the
            // list before the next tap.
            foreach (var tappable in new[] { "0", "1", "2" })
            {
                var shown = device.Command("item " + slamDunk + " " + tappable) + device.Command("screen");
                Assert.Contains("start LORBEVEXViewActivity", shown);
                Assert.Contains("page ViewPage\n          WebView https://games.example/play/slam-dunk\n", shown);
                device.Command("back");
            }
            // Part 3 toggles the favourite, shown as fav.png in place of unfav.png.
            device.Command("item " + slamDunk + " 3");

            Assert.Contains("[" + slamDunk + "] https://games.example/thumbs/slam-dunk.jpg game_Play.png fav.png\n", device.Command("screen"));
            // The favourite is written to the database without being awaited, so the test polls
            // until isfav is stored.
            Phone.WaitFor(() => new GameitemDatabase().GetItemsAsync("sports").Result.Single(g => g.url.EndsWith("slam-dunk")).isfav);
        }

        [Fact]
        public void GamesScreensShowBannersAndTheRewardedAdOnlyWhileAdsAreOn()
        {
            var device = Phone.Launch();
            device.Command("nav belrilor://game");

            Assert.Contains("banner RelativeLayout\n      - View\n", device.Command("tap noBtn") + device.Command("screen"));
            // With ads on, back from the games screen shows the rewarded ad before the activity
            // finishes.
            Assert.Matches("ad shown: Rewarded_Android\nfinish LORBEVEXGameMainActivity\n", device.Command("back"));

            device = Phone.Launch();
            // Visiting the schema screen first, then going back to Home, leaves ads off for the
            // games screen below.
            device.Command("nav belrilor://game?" + WebUtility.UrlEncode("https://play.example/game?sName=Space"));
            device.Command("back");
            var shown = device.Command("tap noBtn") + device.Command("screen");

            Assert.DoesNotContain("- View", shown);
            // With ads off, back only finishes the games screen, with no ad shown.
            Assert.Equal("finish LORBEVEXGameMainActivity\n", device.Command("back"));
        }

        [Fact]
        public void NewTokenGoesToAdjustAndMessagesSaveTheirDeepLink()
        {
            var device = Phone.Launch();

            var shown = device.Command("token");
            var token = Regex.Match(shown, "new push token (\\w+)").Groups[1].Value;

            // The new token is sent to Adjust as the eventValue of an event with an empty
            // deeplink.
            Assert.Contains("adjust event YOUR_ADJUST_EVENT_TOKEN deeplink= eventValue=" + token + " App_To_Adjust_DeviceId=", shown);
            Assert.Contains("adjust push token " + token, shown);
            Assert.Equal(token, NMGPreference.GetLORBEVEXValue("fbtoken"));
            // A message with both a deep link and a body posts notification 100 and saves the link
            // under fbdeeplink.
            Assert.Contains("notification 100: FCM Message - Hello", device.Command("push deeplink=https://games.example/play/turbo-lap body=Hello"));
            Assert.Equal("https://games.example/play/turbo-lap", NMGPreference.GetLORBEVEXValue("fbdeeplink"));
            // A deep link with no body is saved but posts no notification; a body alone still
            // posts one.
            Assert.DoesNotContain("notification", device.Command("push deeplink=https://games.example/play/gem-link"));
            Assert.Equal("https://games.example/play/gem-link", NMGPreference.GetLORBEVEXValue("fbdeeplink"));
            Assert.Contains("notification 100: FCM Message - Hi", device.Command("push body=Hi"));
        }

        [Fact]
        public void NotificationOpensSplashWhichOffersOnlyWebLinksToABrowser()
        {
            var device = Phone.Launch();

            device.Command("push deeplink=https://games.example/play/gem-link body=Gems");
            device.Command("push deeplink=https://games.example/play/turbo-lap body=Hello");
            // Opening notification 100 starts the splash screen and offers only the latest saved
            // link, turbo-lap rather than gem-link, in a "Browse with" chooser.
            var web = device.Command("notify 100");
            device.Command("push deeplink=mailto:help@games.example body=Mail");
            var mail = device.Command("notify 100");

            Assert.Contains("start SplashActivity\n", web);
            Assert.Contains("system chooser \"Browse with\": https://games.example/play/turbo-lap\n", web);
            Assert.Contains("start SplashActivity\n", mail);
            // A mailto deep link starts the splash screen but offers nothing to the system.
            Assert.DoesNotContain("system", mail);
        }

        [Fact]
        public void AppShellConstructsWithItsPrimaryColour()
        {
            Phone.Launch();

            var style = (Style)new AppShell().Resources["BaseStyle"];

            // The BaseStyle resource must set Shell.BackgroundColor to #00003E.
            Assert.Equal(Color.FromHex("#00003E"), style.Setters.Single(s => s.Property == Shell.BackgroundColorProperty).Value);
        }
    }
}
