/*
 * Wraps two delegates as an ICommand: Execute forwards to the action, and CanExecute runs the
 * predicate, stores its result and raises CanExecuteChanged only when that result differs from the
 * previous call.
 */
using System;

using System.Windows.Input;

namespace Platform.ViewModel
{
  public class DelegateCommand : ICommand
  {
    private Action<object> executeAction;
    private Func<object, bool> canExecute;

    public event EventHandler CanExecuteChanged;
    
    /// <summary>
    /// Starts false, so the first CanExecute that returns true raises CanExecuteChanged.
    /// </summary>
    private bool canExecuteCache;

    public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
    {
      this.executeAction = executeAction;
      this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
      bool temp = canExecute(parameter);
      if (canExecuteCache != temp)
      {
        canExecuteCache = temp;
        if (CanExecuteChanged != null)
        {
          CanExecuteChanged(this, new EventArgs());
        }
      }

      return canExecuteCache;
    }

    public void Execute(object parameter)
    {
      executeAction(parameter);
    }
  }
}
