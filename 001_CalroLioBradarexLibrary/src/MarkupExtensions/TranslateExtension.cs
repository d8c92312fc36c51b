/*
 * Fills XAML text from the library's Strings resources, looked up anew each time a value is
 * provided.
 */
using System;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.MarkupExtensions
{
    /// <summary>
    /// The text of Strings under the key Text, in the culture ILocalize gives.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }

            // Without an ILocalize service the culture is null and ResourceManager uses the
            // current UI culture; an unknown key shows the key itself.
            var culture = DependencyService.Get<ILocalize>()?.GetCurrentCultureInfo();
            return Strings.ResourceManager.GetString(Text, culture) ?? Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
