/*
 * An ICommand over delegates; the parameter reaches execute but never canExecute, and a null
 * canExecute means always enabled.
 */
using System;
using System.Windows.Input;

namespace CalroLio.Bradarex.Library.Commands
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<bool> canExecute;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action execute, Func<bool> canExecute = null) : this(_ => execute(), canExecute) { }

        public RelayCommand(Action<object> execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            // Checked again here so a direct Execute call while disabled does nothing.
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        /// <summary>
        /// Bound controls re-ask CanExecute only when this is raised; nothing raises it
        /// automatically.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
