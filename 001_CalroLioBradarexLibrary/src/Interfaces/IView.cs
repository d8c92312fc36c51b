/*
 * Declares a view contract holding a settable reference to its view model.
 */
namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IView
    {
        IViewModel ViewModel { get; set; }
    }
}
