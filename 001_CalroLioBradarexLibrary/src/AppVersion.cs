namespace CalroLio.Bradarex.Library
{
    /// <summary>
    /// The app's version as the platform reports it; Name is what the server receives.
    /// </summary>
    public class AppVersion
    {
        public string Name { get; }

        public AppVersion(string name)
        {
            Name = name;
        }
    }
}
