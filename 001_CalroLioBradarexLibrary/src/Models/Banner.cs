/*
 * Pairs an image string with the address a banner opens.
 */
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class Banner : Model
    {
        public string Url { get; set; }

        public string Image { get; set; }
    }
}
