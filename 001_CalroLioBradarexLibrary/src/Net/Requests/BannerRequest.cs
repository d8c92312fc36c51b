namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Request for the banner shown under the calendar.</summary>
    internal class BannerRequest : Request
    {
        /// <summary>
        /// Needs no user ID.
        /// </summary>
        public BannerRequest() : base("general", SubActions.Banner.Get) { }
    }
}
