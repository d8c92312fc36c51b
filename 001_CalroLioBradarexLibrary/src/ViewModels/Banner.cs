/*
 * Turns a banner model into an image and a tap action. When the model changes, its image string is
 * parsed into a URI. If parsing fails, the banner shows no image and reports itself as invalid.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Banner : ViewModel<Models.Banner> {
        private Uri imageUri;

        public bool IsValidBanner => ImageUri != null;
        public ImageSource Image => ImageUri == null ? null : ImageSource.FromUri(ImageUri);
        public Uri ImageUri {
            get => imageUri;
            set {
                imageUri = value;
                // Image and IsValidBanner are both derived from ImageUri, so all three are
                // announced together.
                NotifyPropertyChanged(new[] { nameof(ImageUri), nameof(Image), nameof(IsValidBanner) });
            }
        }

        private RelayCommand tapCommand;
        public RelayCommand TapCommand => tapCommand ?? (tapCommand = new AsyncRelayCommand(openWebsite, () => !IsBusy, this));

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            try {
                ImageUri = new Uri(Model.Image);
            } catch {
                ImageUri = null;
            }
        }

        private async Task openWebsite() {
            await Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.Url));
        }
    }
}
