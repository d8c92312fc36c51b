using System;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Fades only when the device has animations on; otherwise the opacity is set at once.
        /// </summary>
        public static async Task FadeToOptionally(this VisualElement element, double opacity, uint length = 250)
        {
            if (DependencyService.Get<IAnimationsChecker>()?.AreAnimationsEnabled == true)
            {
                await element.FadeTo(opacity, length);
            }
            else
            {
                element.Opacity = opacity;
            }
        }

        /// <summary>
        /// Picks the largest font size at which the sample text fits the given size.
        /// </summary>
        public static void SetFontSizeToFit(this Label label, Size size, string sampleText)
        {
            // A glyph is taken to be about 0.6 of the font size wide and 1.2 high.
            var byWidth = size.Width / (Math.Max(sampleText.Length, 1) * 0.6);
            var byHeight = size.Height / 1.2;
            var fontSize = Math.Floor(Math.Min(byWidth, byHeight));

            if (fontSize > 0)
            {
                label.FontSize = fontSize;
            }
        }
    }
}
