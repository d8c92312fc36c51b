using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// The app's button; it looks the same on every platform through its style.
    /// </summary>
    public class MockButton : Button
    {
    }
}
