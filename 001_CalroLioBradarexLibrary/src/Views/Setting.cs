/*
 * Base class of the settings rows: it holds the Name and Description bindable properties and
 * builds the two labels that show them. Subclasses call CreateTexts in their constructors and
 * place the result next to their own control.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A setting's name above its description; the kinds of setting add what changes it.
    /// </summary>
    public abstract class Setting : Control
    {
        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string), typeof(Setting), null);

        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(nameof(Description), typeof(string), typeof(Setting), null);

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

        protected StackLayout CreateTexts()
        {
            // When BradarexApp.Me is null, the style is null and the name label keeps its default
            // look.
            var name = new Label { Style = BradarexApp.Me?.GetResource<Style>("formTitleLabel") };
            // Bound to this control, so the labels follow Name and Description and not the
            // BindingContext.
            name.SetBinding(Label.TextProperty, new Binding(nameof(Name), source: this));
            var description = new Label();
            description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
            return new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Children = { name, description } };
        }
    }
}
