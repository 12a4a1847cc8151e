/*
 * Wraps an action and an optional condition as a WPF command. Execute runs the action only when
 * CanExecute passes, and callers raise CanExecuteChanged themselves whenever the condition may
 * have changed.
 */
using System;

namespace GeoCommonUtils
{
    /// <summary>
    /// A command that runs an action when its condition allows it.
    /// </summary>
    public class RelayCommand : IRelayCommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A null condition makes the command always available.
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
