/*
 * Gives the app's private files directory as the place for the SQLite file; BradarexApp joins it
 * with the database file name.
 */
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLiteAndroid))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class SQLiteAndroid : ISQLite
    {
        public string DatabaseDirectory => Android.App.Application.Context.FilesDir.AbsolutePath;
    }
}
