/*
 * A page that hosts two carousels whose position handlers both cast the new selected position to
 * an int. It then rebroadcasts that position through SyncEvent as one
 * CarouselViewPositionChangedEvent, so listeners get a single event type whichever carousel or
 * event-args type raised it.
 */
using CarouselView.FormsPlugin.Abstractions;
using CalroLio.Bradarex.Library.Events;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Test : ContentPage
    {
        public Test()
        {
            InitializeComponent();
        }
        #region Events
        private void carouselView1_PositionSelected(object sender, SelectedPositionChangedEventArgs e)
        {
            firePositionChangedEvent((int) e.SelectedPosition);
        }

        private void carouselView2_PositionSelected(object sender, PositionSelectedEventArgs e)
        {
            firePositionChangedEvent((int)e.NewValue);

        }

        /// <summary>
        /// Fires with this page as sender, passing the index unchanged.
        /// </summary>
        private void firePositionChangedEvent(int newIndex)
        {
            SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Fire(this,
                new CarouselViewPositionChangedEventArgs
                {
                    Position = newIndex
                });
        }
        #endregion
    }
}
