/*
 * Code-behind of the about page; it only loads the XAML layout.
 */
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : View
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
