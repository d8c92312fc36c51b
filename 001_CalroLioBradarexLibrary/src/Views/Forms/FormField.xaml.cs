/*
 * Places one supplied input view inside a form field's grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views.Forms {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormField : Control {

        public FormField() {
            InitializeComponent();
        }

        public void SetControl(Xamarin.Forms.View control, bool hasTextToTheRight) {
            // The view goes in column 0, row 2. If text sits to its right, it spans one column and
            // takes the "small" resource as its right margin.
            controls.Children.Add(control, 0, 2);
            Grid.SetColumnSpan(control, hasTextToTheRight ? 1 : 2);
            if (hasTextToTheRight)
                control.Margin = new Thickness(0, 0, BradarexApp.Me.GetResource<double>("small"), 0);
        }
    }
}
