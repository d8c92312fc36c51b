/*
 * Maps Android's default locale to a .NET culture and makes a culture current and default for all
 * threads; BradarexApp applies the first through the second at startup.
 */
using System.Globalization;
using System.Threading;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(Localize))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            try
            {
                return new CultureInfo(Java.Util.Locale.Default.ToLanguageTag());
            }
            catch (CultureNotFoundException)
            {
                // The Java language tag may name a culture .NET does not know; Dutch is used then.
                return new CultureInfo("nl");
            }
        }

        public void SetLocale(CultureInfo cultureInfo)
        {
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }
    }
}
