using System;
using CalroLio.Bradarex.Library;
using CalroLio.Bradarex.Library.Models;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Spellen.Droid
{
    /// <summary>
    /// The Spellen app: its name, its server, its website and what its about page shows.
    /// </summary>
    public class App : BradarexApp
    {
        private const string LOGO = "CalroLio.Bradarex.Library.Resources.Images.logo.png";

        /// <summary>
        /// The web server's address: BRADAREX_SERVER when set, else the replacement server on this
        /// machine.
        /// </summary>
        public static string ServerUrl { get; set; } = Environment.GetEnvironmentVariable("BRADAREX_SERVER") ?? "http://127.0.0.1:5080/";

        public override string Title => "Spellen";

        protected override string ServerAddress => ServerUrl;

        public override string WebsiteAddress => "https://example.org/";

        public override string PageIndexAddress => "https://example.org/index.php?page=";

        public override About About
        {
            get
            {
                var about = new About();
                var makers = new AboutItemGroup("Gemaakt door");
                makers.Items.Add(new AboutItem(ImageSource.FromResource(LOGO, typeof(BradarexApp).Assembly), "https://example.org/makers"));
                var thanks = new AboutItemGroup("Met dank aan");
                thanks.Items.Add(new AboutItem(ImageSource.FromResource(LOGO, typeof(BradarexApp).Assembly)));
                about.ItemGroups.Add(makers);
                about.ItemGroups.Add(thanks);
                return about;
            }
        }
    }
}
