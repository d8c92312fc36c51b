/*
 * Groups of about-page items, each group titled, kept in order for display.
 */
using CalroLio.Bradarex.Library.Interfaces;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Models
{
    public class About : Model
    {
        public List<AboutItemGroup> ItemGroups { get; } = new List<AboutItemGroup>();

        public About()
        {
        }
    }
}
