/*
 * A XAML-backed view whose three bindable properties flow outward to the binding context: each is
 * bound, one way to source, to a same-named property on whatever object is the BindingContext.
 * Setting IsShowing, DetailPage or CanOpen on the menu writes to that object, never the reverse.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : View
    {
        /// <summary>
        /// Defaults to false; with OneWayToSource, bindings on this property carry the menu's value
        /// out rather than in.
        /// </summary>
        public static readonly BindableProperty IsShowingProperty =
            BindableProperty.Create("IsShowing", typeof(bool), typeof(Menu), false, BindingMode.OneWayToSource);

        public static readonly BindableProperty DetailPageProperty =
            BindableProperty.Create("DetailPage", typeof(Page), typeof(Menu), null, BindingMode.OneWayToSource);

        /// <summary>
        /// Defaults to true, unlike IsShowing.
        /// </summary>
        public static readonly BindableProperty CanOpenProperty =
            BindableProperty.Create("CanOpen", typeof(bool), typeof(Menu), true, BindingMode.OneWayToSource);

        public bool IsShowing
        {
            get { return (bool)GetValue(IsShowingProperty); }
            set { SetValue(IsShowingProperty, value); }
        }

        public Page DetailPage
        {
            get { return (Page)GetValue(DetailPageProperty); }
            set { SetValue(DetailPageProperty, value); }
        }

        public bool CanOpen
        {
            get { return (bool)GetValue(CanOpenProperty); }
            set { SetValue(CanOpenProperty, value); }
        }

        public Menu()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Rebinding on each context change, with the new context as explicit source, sends
            // writes to the current context and not a previous one; values only land if it has
            // writable DetailPage, IsShowing and CanOpen properties.
            this.SetBinding(DetailPageProperty, new Binding("DetailPage", BindingMode.OneWayToSource, null, null, null, this.BindingContext));
            this.SetBinding(IsShowingProperty, new Binding("IsShowing", BindingMode.OneWayToSource, null, null, null, this.BindingContext));
            this.SetBinding(CanOpenProperty, new Binding("CanOpen", BindingMode.OneWayToSource, null, null, null, this.BindingContext));
        }
    }
}
