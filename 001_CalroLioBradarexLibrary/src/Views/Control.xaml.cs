/*
 * Abstract ContentView base class that adds no members; subclasses supply the content.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    public abstract class Control : ContentView
    {
        protected Control()
        {
        }
    }
}
