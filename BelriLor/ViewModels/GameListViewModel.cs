/*
 * Lists one category's games. Setting IsBusy to true reloads Items from the database
 * synchronously, a tap opens the game's url through NMGIGameService, and the favourite command
 * marks an item and writes it back.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BelriLor.Models;
using Xamarin.Forms;

namespace BelriLor.ViewModels
{
    /// <summary>
    /// The games of one category, loaded from the local database when IsBusy is raised.
    /// </summary>
    public class GameListViewModel
    {
        private readonly string name;
        private readonly GameitemDatabase database = new GameitemDatabase();
        private bool isBusy;

        public GameListViewModel(string name)
        {
            this.name = name;
            Items = new ObservableCollection<Gamedetails>();
            NavigateToDetailPageCommand = new Command<Gamedetails>(item => DependencyService.Get<NMGIGameService>().Gamepage(item.url));
            FavClickCommand = new Command<Gamedetails>(item =>
            {
                // Only ever sets the flag; the isfav setter raises PropertyChanged for isfavicon,
                // so the icon switches to fav.png. The database update that follows is not
                // awaited.
                item.isfav = true;
                database.UpdateItemAsync(item);
            });
        }

        public ObservableCollection<Gamedetails> Items { get; }

        public ICommand NavigateToDetailPageCommand { get; }

        public ICommand Tapimgselect => NavigateToDetailPageCommand;

        public ICommand FavClickCommand { get; }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                if (isBusy)
                {
                    LoadItems();
                }
            }
        }

        private void LoadItems()
        {
            Items.Clear();
            // Blocks the caller until the query finishes, and a category with no rows leaves Items
            // empty. isBusy is then reset without notifying anyone.
            foreach (var item in database.GetItemsAsync(name).Result)
            {
                Items.Add(item);
            }
            isBusy = false;
        }
    }
}
