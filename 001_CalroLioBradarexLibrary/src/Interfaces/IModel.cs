/*
 * Declares a model contract: a Guid identifier plus ordering against other models through
 * IComparable.
 */
using System;

namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IModel : IComparable<IModel>
    {
        Guid ID { get; }
    }
}
