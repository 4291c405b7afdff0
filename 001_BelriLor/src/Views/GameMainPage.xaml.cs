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
            // Called without await from the constructor, so the page shows before seeding
            // finishes.
            getgamedata();
        }

        public Gamemodel savegamejson()
        {
            string fileread = "maniabox.json";
            Gamemodel json = new Gamemodel();
            var assembly = typeof(GameMainPage).GetTypeInfo().Assembly;
            // Embedded resource names are the assembly name, a dot, then the file name, so the
            // data file must be marked as an embedded resource at the project root.
            string newassembly = assembly.GetName().Name + "." + fileread;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(newassembly)))
            {
                json = Newtonsoft.Json.JsonConvert.DeserializeObject<Gamemodel>(reader.ReadToEnd());
                
            }
            return json;
        }

        private async void getgamedata()
        {
            IsBusy = true;
            try
            {
                Gamemodel json;
                var games = new GameitemDatabase();
                // Only the "sports" category is probed to decide whether seeding already ran; if
                // that category is empty but others are filled, every category is inserted again.
                if ((await games.GetItemsAsync("sports")).Count <= 0)
                {

                   json = savegamejson();
                    foreach (var item in json.truck)
                    {
                        // Each save is awaited, so IsBusy stays true until the last one is in.
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.racing)
                    {
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.puzzle)
                    {
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.sports)
                    {
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.arcade)
                    {
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.quiz)
                    {
                        await games.SaveItemAsync(item);
                    }

                    foreach (var item in json.cards)
                    {
                        await games.SaveItemAsync(item);
                    }
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

    }
}
