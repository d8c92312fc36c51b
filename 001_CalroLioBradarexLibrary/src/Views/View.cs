/*
 * A base page whose view model is also its BindingContext. Each time it appears it subscribes the
 * view model's events and then calls OnResume; when it disappears it unsubscribes them.
 */
using CalroLio.Bradarex.Library.Interfaces;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A page bound to its view model, with an optional banner.
    /// </summary>
    public class View : ContentPage, IView, INavigate
    {
        private IViewModel viewModel;

        public IViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                // Keeping both in step means XAML bindings resolve against the same object as
                // ViewModel.
                BindingContext = value;
            }
        }

        /// <summary>
        /// The page's banner, if it has one.
        /// </summary>
        protected virtual Banner Banner => null;

        /// <summary>
        /// Reads false and ignores writes on pages without a banner.
        /// </summary>
        public bool ShowBanner
        {
            get => Banner?.IsVisible ?? false;
            set
            {
                if (Banner != null)
                {
                    Banner.IsVisible = value;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing happens before OnResume, so events raised while resuming are received.
            ViewModel?.SetEvents(true);
            ViewModel?.OnResume();
        }

        protected override void OnDisappearing()
        {
            ViewModel?.SetEvents(false);
            base.OnDisappearing();
        }
    }
}
