/*
 * Enumerates question kinds; Open is 0 and therefore the enum's default value.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public enum QuestionType
    {
        Open,
        MultipleChoice
    }
}
