/*
 * Keeps a stack layout's children in step with a bound list. When the list property changes, the
 * layout drops its old children and builds one view per item from the item template. When the
 * bound list raises collection-change events, matching views are inserted or removed. Every change
 * to Children is posted to the UI thread, so events handled in order are applied in that order.
 * Each view gets its item as BindingContext, which is also how removal finds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    public class BindableStackLayout : StackLayout
    {
        // BindableProperty
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(BindableStackLayout), default(IList), BindingMode.TwoWay, null, ItemsSourceChanged);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// A plain property, not bindable; CreateView reads it when each row is built, so changing
        /// it later affects only rows built afterwards.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }

        public BindableStackLayout() : base() { }

        private static async void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var me = bindable as BindableStackLayout;
            // Setting the same list instance again does nothing, so the handler is not attached a
            // second time.
            if (oldValue == newValue)
                return;

            // Unsubscribing the old list stops its later events from editing this layout's
            // children.
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= me.CollectionChanged;

            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += me.CollectionChanged;

            // The rebuild runs on the UI thread from the items newValue holds now; what is added
            // after this reaches CollectionChanged.
            var items = (newValue as IList)?.Cast<object>().ToList();
            Device.BeginInvokeOnMainThread(() =>
            {
                me.Children.Clear();
                if (items == null)
                    return;

                foreach (var item in items)
                {
                    var rowView = me.CreateView(item);
                    me.Children.Add(rowView);
                }
            });
        }

        private Xamarin.Forms.View CreateView(object viewModel)
        {
            DataTemplate itemTemplate;
            // A selector picks a template per item, and its container argument is passed as null.
            if (ItemTemplate is DataTemplateSelector selector)
                itemTemplate = selector.SelectTemplate(viewModel, null);
            else
                itemTemplate = ItemTemplate;

            var view = (Xamarin.Forms.View)itemTemplate.CreateContent();
            // Setting BindingContext to the item drives the row's bindings and also lets
            // RemoveChildren find the row later.
            if (view is BindableObject bo)
                bo.BindingContext = viewModel;

            return view;
        }

        private async void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var source = sender as IList;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddChildren(e.NewItems, source);
                    break;

                case NotifyCollectionChangedAction.Replace:
                // A move or replace removes the old items' views, then inserts views for the new
                // items at their current positions in the source.
                case NotifyCollectionChangedAction.Move:
                    RemoveChildren(e.OldItems, source);
                    AddChildren(e.NewItems, source);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    RemoveChildren(e.OldItems, source);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    RemoveChildren();
                    break;

                default:
                    throw new NotImplementedException($"Collection Changes (e.Action: '{e.Action}') in BindableTabbedPage");
            }
        }

        private async void AddChildren(IList items, IList source)
        {
            if (items == null) return;

            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in items)
                {
                    var view = CreateView(item);
                    // The position is read from the source when the posted action runs, so it
                    // reflects the list at that moment; for example, adding C to [A, B] gives
                    // index 2, placing C's view after those of A and B.
                    var index = source.IndexOf(item);

                    Children.Insert(index, view);
                }
            });
        }

        private async void RemoveChildren(IList items, IList sender)
        {
            if (items == null) return;

            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in items)
                {
                    // The view is found by its BindingContext being equal to the removed item. If
                    // one item occurs more than once, the first view holding it is removed.
                    var page = Children.FirstOrDefault(x => Equals(x.BindingContext, item));
                    Children.Remove(page);
                }
            });
        }

        private async void RemoveChildren()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // A reset drops every row without reading the source again.
                Children.Clear();
            });
        }
    }
}
