/*
 * Makes a Setting's texts tappable by adding a tap gesture to the whole control, so a tap on the
 * name or the description runs ClickCommand.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A setting's name and description; a tap runs ClickCommand.
    /// </summary>
    public class ClickableSetting : Setting
    {
        public static readonly BindableProperty ClickCommandProperty =
            BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(ClickableSetting), null);

        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        public ClickableSetting()
        {
            var tap = new TapGestureRecognizer();
            // Bound to this control rather than the BindingContext, so the command comes from
            // ClickCommand as the page set it.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ClickCommand), source: this));
            GestureRecognizers.Add(tap);
            Content = CreateTexts();
        }
    }
}
