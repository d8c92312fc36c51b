/*
 * Declares a contract that reports whether the device currently has animations enabled.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IAnimationsChecker
    {
        bool AreAnimationsEnabled { get; }
    }
}
