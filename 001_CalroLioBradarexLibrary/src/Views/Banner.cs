using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// Shows a ViewModels.Banner's image while it is valid; a tap runs its TapCommand.
    /// </summary>
    public class Banner : Control
    {
        public Banner()
        {
            var image = new Image { Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.FillAndExpand };
            image.SetBinding(Image.SourceProperty, nameof(ViewModels.Banner.Image));
            image.SetBinding(IsVisibleProperty, nameof(ViewModels.Banner.IsValidBanner));

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModels.Banner.TapCommand));
            image.GestureRecognizers.Add(tap);

            Content = image;
        }
    }
}
