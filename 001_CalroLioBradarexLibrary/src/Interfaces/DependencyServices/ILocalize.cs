/*
 * Declares a contract to read the current culture and to set the locale from a CultureInfo.
 */
using System.Globalization;

namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo cultureInfo);
    }
}
