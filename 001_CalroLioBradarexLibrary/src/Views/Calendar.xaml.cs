/*
 * Code-behind for a XAML-compiled calendar view that exposes its banner through the base View's
 * Banner override.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Calendar : View
    {
        protected override Banner Banner => banner;

        public Calendar()
        {
            InitializeComponent();
        }
    }
}
