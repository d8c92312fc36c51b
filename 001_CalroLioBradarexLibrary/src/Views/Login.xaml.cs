using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : View
    {
        /// <summary>
        /// Everything shown on this page comes from its XAML and bindings.
        /// </summary>
        public Login()
        {
            InitializeComponent();
        }
    }
}
