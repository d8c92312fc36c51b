/*
 * Gives every model a fresh Guid identity that also serves as the SQLite primary key and is left
 * out of XML, and bases ordering, equality and hashing on it.
 */
using System;
using CalroLio.Bradarex.Library.Interfaces;
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Default <see cref="IModel"/> implementation .
    /// </summary>
    public abstract class Model : IModel
    {
        /// <summary>
        /// Generic ID aimed to use in business logic insternals.
        /// </summary>
        [Column(nameof(ID)), PrimaryKey, System.Xml.Serialization.XmlIgnore]
        public Guid ID { get; internal set; } = Guid.NewGuid();

        #region Miscelaneous

        /// <summary>
        /// A null argument returns 1, so this model sorts after null; otherwise the Guid comparison
        /// decides.
        /// </summary>
        public virtual int CompareTo(IModel other)
        {
            if (other == null)
            {
                return 1;
            }

            return this.ID.CompareTo(other.ID);
        }

        /// <summary>
        /// Two models whose IDs match are equal whatever their other values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Model model)
            {
                return this.ID.Equals(model.ID);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        #endregion
    }
}
