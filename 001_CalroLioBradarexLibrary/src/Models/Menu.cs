/*
 * Collects menu items in insertion order; Add appends each given item, keeps duplicates and does
 * nothing when called with none.
 */
using CalroLio.Bradarex.Library.Interfaces;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class Menu : Model
    {
        public List<MenuItem> MenuItems { get; private set; } = new List<MenuItem>();

        public void Add(params MenuItem[] menuItems)
        {
            foreach (var menuItem in menuItems)
            {
                MenuItems.Add(menuItem);
            }
        }
    }
}
