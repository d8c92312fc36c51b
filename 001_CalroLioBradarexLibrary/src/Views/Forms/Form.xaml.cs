/*
 * Rebuilds the fields layout whenever the page's binding context or that form's Fields collection
 * changes. Each field gets a FormField view whose BindingContext is the field, holding a control
 * chosen by the field's type. Any collection change clears and rebuilds the whole list.
 */
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views.Forms {
    /// <summary>
    /// The page of a server form: one FormField per field, each with the control its type asks for.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Form : View {
        private ViewModels.Form form;

        public Form() {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // Detaches from the previous form first, so its later changes no longer rebuild this
            // page.
            if (form != null)
                form.Fields.CollectionChanged -= fieldsChanged;
            form = BindingContext as ViewModels.Form;
            if (form != null)
                form.Fields.CollectionChanged += fieldsChanged;
            // Builds the initial list; the handler ignores its arguments, so nulls are fine.
            fieldsChanged(null, null);
        }

        private void fieldsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            fields.Children.Clear();
            // With no form bound, the layout is left empty.
            foreach (var field in form?.Fields ?? Enumerable.Empty<ViewModels.FormField>()) {
                var view = new FormField { BindingContext = field };
                // The second argument is true only for number fields.
                view.SetControl(createControl(field), field.Model.Type == ViewModels.FormField.NUMBER);
                fields.Children.Add(view);
            }
        }

        /// <summary>
        /// A number gets a narrow numeric entry, a selector a picker of its options, any other type
        /// an entry.
        /// </summary>
        private static Xamarin.Forms.View createControl(ViewModels.FormField field) {
            switch (field.Model.Type) {
                case ViewModels.FormField.SELECTOR:
                    var picker = new Picker { ItemsSource = field.Model.Options.Select(x => x.Text).ToList() };
                    // nameof yields "SelectedIndex"; the path resolves against the picker's
                    // BindingContext, not the field captured here.
                    picker.SetBinding(Picker.SelectedIndexProperty, nameof(field.SelectedIndex), BindingMode.TwoWay);
                    return picker;
                case ViewModels.FormField.NUMBER:
                    var number = new Entry { Keyboard = Keyboard.Numeric, WidthRequest = 80 };
                    number.SetBinding(Entry.TextProperty, nameof(field.Value), BindingMode.TwoWay);
                    return number;
                default:
                    var entry = new Entry { Placeholder = field.Model.Name };
                    entry.SetBinding(Entry.TextProperty, nameof(field.Value), BindingMode.TwoWay);
                    return entry;
            }
        }
    }
}
