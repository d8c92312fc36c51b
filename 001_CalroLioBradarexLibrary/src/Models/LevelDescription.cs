/*
 * Maps level names to the SQLite table LevelDescriptions, one row per level number, which the
 * Unique constraint keeps distinct, in short, medium and long forms; the inherited ID stays the
 * primary key.
 */
using System.Diagnostics.CodeAnalysis;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Resources;
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    [Table("LevelDescriptions")]
    public class LevelDescription : Model
    {
        /// <summary>
        /// Ex.: "Level 1".
        /// </summary>
        [Column("Number"), Unique, NotNull]
        public int Number { get; set; }

        [Column("ShortName")]
        public string ShortName { get; set; }

        [Column("MediumName")]
        public string MediumName { get; set; }

        [Column("LongName")]
        public string LongName { get; set; }
    }
}
