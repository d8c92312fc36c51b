/*
 * Forwards page changes from either of two carousel controls as one position-changed event, so
 * listeners get the same notification whichever carousel raised it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroLio.Bradarex.Library.Events;
using CarouselView.FormsPlugin.Abstractions;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Explanation : View
    {
        public Explanation() => InitializeComponent();

        private void carouselView1_PositionSelected(object sender, SelectedPositionChangedEventArgs e) => firePositionChangedEvent((int)e.SelectedPosition);

        private void carouselView2_PositionSelected(object sender, PositionSelectedEventArgs e) => firePositionChangedEvent(e.NewValue);

        /// <summary>
        /// Both handlers end here, so the event carries only the new position, with this view as
        /// sender.
        /// </summary>
        private void firePositionChangedEvent(int newIndex) => SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Fire(this, new CarouselViewPositionChangedEventArgs { Position = newIndex });
    }
}
