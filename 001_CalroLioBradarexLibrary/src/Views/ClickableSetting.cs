using System.Windows.Input;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A setting's name and description; a tap runs ClickCommand.
    /// </summary>
    public class ClickableSetting : Control
    {
        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string), typeof(ClickableSetting), null);

        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(nameof(Description), typeof(string), typeof(ClickableSetting), null);

        public static readonly BindableProperty ClickCommandProperty =
            BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(ClickableSetting), null);

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        public ClickableSetting()
        {
            var name = new Label { Style = BradarexApp.Me?.GetResource<Style>("formTitleLabel") };
            name.SetBinding(Label.TextProperty, new Binding(nameof(Name), source: this));
            var description = new Label();
            description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
            description.SetBinding(IsVisibleProperty, new Binding(nameof(Description), source: this, converter: new Converters.IsNotNullConverter()));

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ClickCommand), source: this));
            GestureRecognizers.Add(tap);

            Content = new StackLayout { Children = { name, description } };
        }
    }
}
