using System;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// An app-wide event, one per TEvent, whose handlers run at once on the firing thread.
    /// </summary>
    public static class SyncEvent<TEvent, TArgs> where TArgs : EventArgs
    {
        private static event EventHandler<TArgs> handlers;

        public static void Fire(object sender, TArgs args)
        {
            handlers?.Invoke(sender, args);
        }

        public static void Subscribe(EventHandler<TArgs> handler)
        {
            handlers += handler;
        }

        public static void Unsubscribe(EventHandler<TArgs> handler)
        {
            handlers -= handler;
        }
    }
}
