// Stand-in for the CarouselView.FormsPlugin package, which no registry here serves: shows the item
// at Position through ItemTemplate and raises PositionSelected when Position changes.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null, propertyChanged: itemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null, propertyChanged: (b, o, n) => ((CarouselViewControl)b).show());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay, propertyChanged: positionChanged);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        private static void itemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var me = (CarouselViewControl)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= me.collectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += me.collectionChanged;
            me.show();
        }

        private void collectionChanged(object sender, NotifyCollectionChangedEventArgs e) => show();

        private static void positionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var me = (CarouselViewControl)bindable;
            me.show();
            me.PositionSelected?.Invoke(me, new PositionSelectedEventArgs { NewValue = (int)newValue });
        }

        /// <summary>
        /// Only the item at Position is built, anew on each change, and a Position past the end
        /// shows nothing; the package's control instead keeps all the items as pages that can be
        /// swiped.
        /// </summary>
        private void show()
        {
            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(Position);
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }

            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            var view = (View)template.CreateContent();
            view.BindingContext = item;
            Content = view;
        }
    }

    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }
}
