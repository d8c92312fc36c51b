namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Points to a page by number, while ExternalLink holds a full URL.
    /// </summary>
    public class BradarexLink : Link
    {
        /// <summary>
        /// ID of the page to load. Is appended to the page index address.
        /// </summary>
        public int PageID { get; set; }
    }
}
