// Stand-in for the FFImageLoading.Forms package, which no registry here serves: CachedImage is a
// plain Xamarin.Forms Image that also holds the transformations the app sets on it.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage), null);

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Transformations
{
    /// <summary>Tints an image with one colour (kept as its hex key; nothing renders here).</summary>
    public class TintTransformation : ITransformation
    {
        public TintTransformation(int r, int g, int b, int a)
        {
            HexColor = $"#{a:X2}{r:X2}{g:X2}{b:X2}";
        }

        public string HexColor { get; }

        public bool EnableSolidColor { get; set; }

        public string Key => $"TintTransformation,{HexColor},{EnableSolidColor}";
    }
}
