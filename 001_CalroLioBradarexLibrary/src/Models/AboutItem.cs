using CalroLio.Bradarex.Library.Interfaces;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Both properties have private setters, so an item does not change after construction.
    /// </summary>
    public class AboutItem : Model
    {
        /// <summary>
        /// Image aimed for this <see cref="AboutItem"/>.
        /// </summary>
        public ImageSource Image { get; private set; }

        /// <summary>
        /// URL in the form of: "https://" + url
        /// </summary>
        public string URL { get; private set; }

        /// <summary>Details of a particular TFSG (Firefighter) or Organization; aimed to used in <see cref="Views.AboutPage"/>.</summary>
        /// <param name="image">Image aimed to use for this object.</param>
        /// <param name="url">URL to open when pressing the image. Aimed for use cases like when the image is a Logo from an organization or a Page wants to open an organization's site.</param>
        public AboutItem(ImageSource image, string url = null)
        {
            // url defaults to null, so an item may carry only an image.
            Image = image;
            URL = url;
        }
    }
}
