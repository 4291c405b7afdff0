/*
 * Defines the app's Shell, whose content is declared in XAML.
 */
namespace BelriLor {
    public partial class AppShell : global::Xamarin.Forms.Shell {
        
        public AppShell() {
            // Loads that XAML; without this call the shell stays empty.
            this.InitializeComponent();
        }
    }
}
