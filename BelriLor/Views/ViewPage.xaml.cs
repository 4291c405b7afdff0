using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelriLor.Views
{
    /// <summary>
    /// Plays one game: its address in a WebView.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPage : ContentPage
    {
        public ViewPage(string url)
        {
            InitializeComponent();

            gameview.Source = url;
        }
    }
}
