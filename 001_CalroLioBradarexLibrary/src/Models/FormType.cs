/*
 * Enumerates form kinds; the values are 0, 1 and 2 in declaration order, so reordering changes
 * their numbers.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public enum FormType
    {
        ChangeNickname,
        ChangePassword,
        Registration
    }
}
