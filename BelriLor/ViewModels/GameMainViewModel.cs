/*
 * Builds the category list of the main page and sends a tapped category's name to
 * NMGIGameService.Gamelistpage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BelriLor.Models;
using Xamarin.Forms;

namespace BelriLor.ViewModels
{
    /// <summary>
    /// The Game Categories page: one entry a category of maniabox.json.
    /// </summary>
    public class GameMainViewModel
    {
        public GameMainViewModel()
        {
            // Each name gives an entry such as image "truck.png" with description "truck"; the
            // description is the string later passed on as the category.
            Groups = new[] { "truck", "racing", "puzzle", "sports", "arcade", "quiz", "cards" }
                .Select(name => new Gamegroup { image = name + ".png", description = name })
                .ToList();
            NavigatetoListCommand = new Command<Gamegroup>(group => DependencyService.Get<NMGIGameService>().Gamelistpage(group.description));
        }

        public List<Gamegroup> Groups { get; }

        public ICommand NavigatetoListCommand { get; }
    }
}
