/*
 * Opens the SQLite file, creates its four tables and offers a read and a save per kind of data;
 * each save deletes the old rows and inserts the new ones inside one transaction, so
 * ServerSettings, User and AppSettings keep at most one row each.
 */
using System.Linq;
using CalroLio.Bradarex.Library.Models;
using SQLite;

namespace CalroLio.Bradarex.Library.Data
{
    /// <summary>
    /// The app's SQLite file: the server settings with their levels, the logged-in user and the
    /// app's own settings, each table holding one row.
    /// </summary>
    internal class Database
    {
        private readonly SQLiteConnection connection;

        public Database(string path)
        {
            connection = new SQLiteConnection(path);
            // CreateTable leaves an existing table and its rows in place, so opening an existing
            // file keeps the stored data.
            connection.CreateTable<ServerSettings>();
            connection.CreateTable<LevelDescription>();
            connection.CreateTable<User>();
            connection.CreateTable<AppSettings>();
        }

        public ServerSettings GetServerSettings()
        {
            var settings = connection.Table<ServerSettings>().FirstOrDefault();
            // Null until server settings have been saved once; the levels live in their own table
            // and are reattached sorted by Number.
            if (settings != null)
            {
                settings.Levels = connection.Table<LevelDescription>().OrderBy(x => x.Number).ToList();
            }

            return settings;
        }

        public void SaveServerSettings(ServerSettings settings)
        {
            // If an insert fails, the transaction is rolled back and the old settings and levels
            // remain.
            connection.RunInTransaction(() =>
            {
                connection.DeleteAll<ServerSettings>();
                connection.Insert(settings);
                connection.DeleteAll<LevelDescription>();
                connection.InsertAll(settings.Levels);
            });
        }

        public User GetUser() => connection.Table<User>().FirstOrDefault();

        public void SaveUser(User user) => replace(user);

        public void DeleteUser() => connection.DeleteAll<User>();

        public AppSettings GetAppSettings() => connection.Table<AppSettings>().FirstOrDefault() ?? new AppSettings();

        public void SaveAppSettings(AppSettings settings) => replace(settings);

        private void replace<T>(T row)
        {
            connection.RunInTransaction(() =>
            {
                connection.DeleteAll<T>();
                connection.Insert(row);
            });
        }
    }
}
