/*
 * Shows a popup page built from compiled XAML that stays open when the hardware back button is
 * pressed.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tutorial : PopupPage
    {
        public Tutorial()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it does not close the popup.
            return true;
        }
    }
}
