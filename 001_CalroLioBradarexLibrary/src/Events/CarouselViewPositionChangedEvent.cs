using System;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// Fired when a page's carousel shows another item.
    /// </summary>
    public sealed class CarouselViewPositionChangedEvent
    {
    }

    public class CarouselViewPositionChangedEventArgs : EventArgs
    {
        public int Position { get; set; }
    }
}
