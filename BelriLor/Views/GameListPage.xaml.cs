/*
 * Shows a list of games for the name passed in, bound to a view model built from that name.
 * Tapping an item's favourite control marks it as a favourite and saves it. Appearing with an
 * empty list sets the busy flag.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BelriLor.ViewModels;
using BelriLor.Models;

namespace BelriLor.Views
{
    public partial class GameListPage : ContentPage
    {
        private GameListViewModel viewModel;

        public GameListPage(string name)
        {
            InitializeComponent();

            viewModel = new GameListViewModel(name);
            BindingContext = viewModel;
        }

        private void imgfav_Clicked(object sender, EventArgs e)
        {
            // The tapped control's BindingContext is the list item it displays; the cast throws if
            // that item is not a Gamedetails.
            var game = (Gamedetails)((BindableObject)sender).BindingContext;
            game.isfav = true;
            var database = new GameitemDatabase();

            // The update is not awaited, so the handler returns before the save finishes.
            database.UpdateItemAsync(game);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Busy is set only when there are no items, so returning to a filled list leaves it
            // unchanged.
            if (viewModel.Items.Count == 0)
            {
                viewModel.IsBusy = true;
            }
        }

        private void btnback_Clicked(object sender, EventArgs e)
        {

            DependencyService.Get<NMGIGameService>().Gamemainpage();

        }
    }
}
