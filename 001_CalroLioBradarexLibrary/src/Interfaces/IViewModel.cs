/*
 * Declares a view model contract with a Guid identifier, busy flag, asynchronous model assignment,
 * a resume hook and a boolean event subscription toggle.
 */
using System;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IViewModel
    {
        Guid ID { get; }

        bool IsBusy { get; }

        Task SetModel(IModel model);

        void OnResume();

        void SetEvents(bool subscribe);
    }
}
