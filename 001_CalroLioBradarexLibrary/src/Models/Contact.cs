namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Carries only the ID inherited from Model.
    /// </summary>
    class Contact : Model
    {
    }
}
