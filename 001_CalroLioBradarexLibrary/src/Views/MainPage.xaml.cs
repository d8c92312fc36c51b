/*
 * Xamarin.Forms page that tells its binding context to resume on every appearance, if that context
 * implements IViewModel.
 */
using CalroLio.Bradarex.Library.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage
    {
        public Settings()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // A binding context of another type, or none at all, is skipped silently.
            base.OnAppearing();
            (BindingContext as IViewModel)?.OnResume();
        }
    }
}
