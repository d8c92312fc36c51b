/*
 * Declares a contract that exposes the directory path used for SQLite databases.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface ISQLite
    {
        string DatabaseDirectory { get; }
    }
}
