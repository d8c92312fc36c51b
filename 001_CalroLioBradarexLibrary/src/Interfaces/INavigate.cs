/*
 * Declares an internal contract exposing navigation, a read-only busy flag and a settable banner
 * flag.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Interfaces
{
    interface INavigate
    {
        INavigation Navigation { get; }

        bool IsBusy { get; }

        bool ShowBanner { get; set; }
    }
}
