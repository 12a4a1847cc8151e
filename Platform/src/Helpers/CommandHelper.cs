/*
 * Implements WPF ICommand by delegating to two required callbacks, one that decides whether the
 * command may run and one that runs it.
 */
using System;
using System.Windows.Input;

namespace Platform.Helpers
{
  class CommandHelper : ICommand
  {
    private Func<object, bool> _canExecute = null;
    private Action<object> _execute = null;

    internal CommandHelper(Func<object, bool> canExecute, Action<object> execute)
    {
      _canExecute = canExecute;

      _execute = execute;

      // Both delegates are checked here, so later calls can invoke them without null checks.
      if (_canExecute == null)
        throw new ArgumentNullException("canExecute");

      if (_execute == null)
        throw new ArgumentNullException("execute");
    }

    #region ICommand Members

    bool ICommand.CanExecute(object parameter)
    {
      return _canExecute(parameter);
    }

    /// <summary>
    /// Subscribing to CommandManager.RequerySuggested makes WPF re-check CanExecute after input and
    /// focus changes without this class raising the event itself.
    /// </summary>
    event EventHandler ICommand.CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    void ICommand.Execute(object parameter)
    {
      _execute(parameter);
    }

    #endregion
  }
}
