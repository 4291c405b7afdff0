/*
 * A Xamarin.Forms page that binds a new GameMainViewModel and, while it is being built, starts
 * filling a local item database from a JSON file embedded in the assembly. The constructor starts
 * getgamedata without awaiting it. getgamedata checks the database, calls readgamejson for the
 * parsed model when seeding is needed, and then saves each category's items one at a time.
 */
using BelriLor.Models;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelriLor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameMainPage : ContentPage
    {
        private ViewModels.GameMainViewModel viewModel;
        public GameMainPage()
        {
            InitializeComponent();

            viewModel = new ViewModels.GameMainViewModel();
            BindingContext = viewModel;
            // getgamedata is async void, so the constructor returns at its first await and the
            // page can appear before seeding ends.
            getgamedata();
        }

        public Gamemodel readgamejson()
        {
            string filename = "maniabox.json";
            Gamemodel gamemodel = new Gamemodel();
            var assembly = typeof(GameMainPage).GetTypeInfo().Assembly;
            // The resource name is the assembly name, a dot, and the file name, so for an assembly
            // named Foo it is "Foo.maniabox.json".
            string resourcename = assembly.GetName().Name + "." + filename;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourcename)))
            {
                // The whole stream is read into one string and deserialized, replacing the empty
                // Gamemodel made above.
                gamemodel = Newtonsoft.Json.JsonConvert.DeserializeObject<Gamemodel>(reader.ReadToEnd());
                
            }
            return gamemodel;
        }

        private async void getgamedata()
        {
            IsBusy = true;
            try
            {
                Gamemodel gamemodel;
                var database = new GameitemDatabase();
                // Only the "sports" category is probed to decide whether seeding already ran; if
                // that category is empty but others are filled, every category is inserted again.
                if ((await database.GetItemsAsync("sports")).Count <= 0)
                {

                   gamemodel = readgamejson();
                    // Categories go in a fixed order. An exception in any save jumps to the catch,
                    // so saves already made stay and the later categories are skipped.
                    foreach (var item in gamemodel.truck)
                    {
                        // Each save is awaited, so IsBusy stays true until the last one is in.
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.racing)
                    {
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.puzzle)
                    {
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.sports)
                    {
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.arcade)
                    {
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.quiz)
                    {
                        await database.SaveItemAsync(item);
                    }

                    foreach (var item in gamemodel.cards)
                    {
                        await database.SaveItemAsync(item);
                    }
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Runs whether seeding was skipped, finished or threw, so IsBusy is always
                // cleared.
                IsBusy = false;
            }
        }

    }
}
