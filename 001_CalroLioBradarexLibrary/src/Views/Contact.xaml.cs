/*
 * Defines a Xamarin.Forms view whose layout comes from its paired XAML markup.
 */
using CalroLio.Bradarex.Library.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact : View
    {
        public Contact()
        {
            // Must run first so XAML-declared elements exist.
            InitializeComponent();
        }
    }
}
