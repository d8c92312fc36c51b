using CalroLio.Bradarex.Library.Interfaces;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class AboutItemGroup : Model
    {
        public string Title { get; private set; }

        public List<AboutItem> Items { get; private set; }

        /// <see cref="AboutItemGroup"/>
        /// <param name="title">Title aimed for this group of items.</param>
        public AboutItemGroup(string title)
        {
            Title = title;
            // Starts empty. The setter is private, so callers fill this list in place.
            Items = new List<AboutItem>();
        }
    }
}
