/*
 * Adds a switch after the texts that Setting builds. The switch and Value are bound two-way to
 * each other, and Value's default mode is also two-way, so a page binding to a view model property
 * gets each toggle written back.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A setting's name and description beside a switch for its value.
    /// </summary>
    public class BooleanSetting : Setting
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(bool), typeof(BooleanSetting), false, BindingMode.TwoWay);

        public bool Value
        {
            get => (bool)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public BooleanSetting()
        {
            var toggle = new Switch { VerticalOptions = LayoutOptions.Center };
            // The source is this control, so the binding ignores the BindingContext that the page
            // passes down.
            toggle.SetBinding(Switch.IsToggledProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { CreateTexts(), toggle } };
        }
    }
}
