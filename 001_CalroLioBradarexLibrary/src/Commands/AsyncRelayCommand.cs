/*
 * A RelayCommand for task-returning work: the task is awaited inside an async lambda, so Execute
 * returns at the work's first await rather than when it ends.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Commands
{
    public class AsyncRelayCommand : RelayCommand
    {
        public AsyncRelayCommand(Func<Task> execute, Func<bool> canExecute = null, INotifyPropertyChanged owner = null)
            : this(_ => execute(), canExecute, owner) { }

        /// <summary>
        /// CanExecute is checked again whenever the owner's IsBusy changes.
        /// </summary>
        public AsyncRelayCommand(Func<object, Task> execute, Func<bool> canExecute = null, INotifyPropertyChanged owner = null)
            : base(async parameter => await execute(parameter), canExecute)
        {
            // Only IsBusy changes re-query CanExecute; a canExecute that reads other state needs
            // its own RaiseCanExecuteChanged calls.
            if (owner != null)
            {
                owner.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Interfaces.IViewModel.IsBusy))
                    {
                        RaiseCanExecuteChanged();
                    }
                };
            }
        }
    }
}
