using System;
using System.Collections.Generic;
using CalroLio.Bradarex.Library.Interfaces;
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    [Table("ServerSettings")]
    public class ServerSettings : Model
    {
        public ServerSettings()
        {
            // Every instance shares this primary key, so the table can hold at most one row.
            ID = Guid.Parse("0238F2AC-4E37-465D-B731-B84CDBD0212B");
        }

        /// <summary>
        /// Not stored in this table. LevelDescription rows live in their own table.
        /// </summary>
        [Ignore]
        public List<LevelDescription> Levels { get; set; }

        /// <summary>
        /// Defines if the system should load (or not) a "Titles, Subtitles and Reviews" in future class choices.
        /// </summary>
        [Column(nameof(HasGroups))]
        public bool HasGroups { get; set; }
    }
}
