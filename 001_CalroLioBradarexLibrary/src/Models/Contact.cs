/*
 * Carries nothing beyond the identity and comparison inherited from Model.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public class Contact : Model
    {
    }
}
