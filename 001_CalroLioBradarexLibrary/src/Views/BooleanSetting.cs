using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A setting's name and description beside a switch for its value.
    /// </summary>
    public class BooleanSetting : Control
    {
        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string), typeof(BooleanSetting), null);

        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(nameof(Description), typeof(string), typeof(BooleanSetting), null);

        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(bool), typeof(BooleanSetting), false, BindingMode.TwoWay);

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

        public bool Value
        {
            get => (bool)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public BooleanSetting()
        {
            var name = new Label { Style = BradarexApp.Me?.GetResource<Style>("formTitleLabel") };
            name.SetBinding(Label.TextProperty, new Binding(nameof(Name), source: this));
            var description = new Label();
            description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
            var toggle = new Switch { VerticalOptions = LayoutOptions.Center };
            toggle.SetBinding(Switch.IsToggledProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Children = { name, description } },
                    toggle
                }
            };
        }
    }
}
