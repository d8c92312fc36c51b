using System.Security.Cryptography;
using System.Text;

namespace CalroLio.Bradarex.Library.Helpers
{
    public static class Password
    {
        /// <summary>
        /// SHA-256 of the UTF-8 text as lowercase hex; the server stores and compares the same hash.
        /// </summary>
        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                var builder = new StringBuilder();
                foreach (var b in sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)))
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }
    }
}
