/*
 * Maps the user's account and settings to the SQLite table "User", one column per property;
 * Server.Login fills the ID, nickname, level and message flags.
 */
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The logged-in user; the table holds at most this one row.
    /// </summary>
    [Table("User")]
    public class User : Model
    {
        /// <summary>
        /// Column names come from nameof, so renaming a property also renames its column.
        /// </summary>
        [Column(nameof(UserID))]
        public int UserID { get; set; }

        [Column(nameof(EmailAddress))]
        public string EmailAddress { get; set; }

        [Column(nameof(PasswordHashed))]
        public string PasswordHashed { get; set; }

        [Column(nameof(Nickname))]
        public string Nickname { get; set; }

        [Column(nameof(Level))]
        public int Level { get; set; }

        [Column(nameof(ReceiveEmails))]
        public bool ReceiveEmails { get; set; }

        [Column(nameof(ReceiveNotifications))]
        public bool ReceiveNotifications { get; set; }
    }
}
