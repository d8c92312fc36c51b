namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Holds a full address, while BradarexLink stores a page number.
    /// </summary>
    public class ExternalLink : Link
    {
        public string URL { get; set; }

    }
}
