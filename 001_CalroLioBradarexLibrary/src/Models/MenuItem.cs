using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class MenuItem : Model
    {
        public string Title { get; set; }

        public string IconResource { get; set; }

        public bool IsNavigationItem { get; set; }

        public bool CloseMenu { get; set; }

        /// <summary>
        /// Only appears if the user is logged in.
        /// </summary>
        public bool RequiresUser { get; set; }

        /// <summary>Item of the Menu Popup</summary>
        /// <param name="title">Item's title</param>
        /// <param name="isNavigationItem">True (default): Navigates to a view/page if it clicked. False: Calls the <see cref="IService.Click(ActionContext)"/> method.</param>
        /// <param name="iconResource">Image's path (e.g. "CalroLio.Bradarex.Library.Assets.Images.Calendar.png")</param>
        /// <param name="closeMenu">Should close the popup after an item was clicked?</param>
        public MenuItem(string title, bool requiresUser = true, bool isNavigationItem = true, string iconResource = null, bool closeMenu = true)
        {
            // requiresUser is the second positional parameter. By default an item needs a user,
            // navigates, and closes the menu.
            this.Title = title;
            this.IsNavigationItem = isNavigationItem;
            this.IconResource = iconResource;
            this.CloseMenu = closeMenu;
            RequiresUser = requiresUser;
        }
    }
}
