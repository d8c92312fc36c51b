/*
 * Backs a XAML-defined control whose markup is compiled into the assembly at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestProgress : Control
    {
        public TestProgress()
        {
            // Loads the XAML-declared content; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
