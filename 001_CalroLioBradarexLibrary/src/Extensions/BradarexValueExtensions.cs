namespace CalroLio.Bradarex.Library.Extensions
{
    /// <summary>
    /// The server writes booleans as "1" and "0".
    /// </summary>
    public static class BradarexValueExtensions
    {
        public static bool ToBradarexBool(this string value)
        {
            return value == "1";
        }

        public static string ToBradarexString(this bool value)
        {
            return value ? "1" : "0";
        }
    }
}
