using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Dialogs.Commanding
{
  /// <summary>
  /// This class is event driven, designed to consume any function using MVVM architecture.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class GetCommand<T> : ICommand
  {
    #region Global Area

    #region 1. Private Area

    private readonly Action<T> execute;
    private readonly Predicate<T> canExecute;

    #endregion

    #region 2. Protected Area

    #endregion

    #region 3. Public Area

    #region 3.1. Properties

    #endregion

    #region 3.2. Indexers

    #endregion

    #region 3.3. Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="GetCommand{T}"/> class.
    /// </summary>
    /// <param name="execute">The execution.</param>
    /// <exception cref="System.ArgumentNullException">execute</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GetCommand(Action<T> execute)
      : this(null, execute)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetCommand{T}"/> class.
    /// </summary>
    /// <param name="canExecute">The can execute.</param>
    /// <param name="execute">The execute.</param>
    /// <exception cref="System.ArgumentNullException">execute</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GetCommand(Predicate<T> canExecute, Action<T> execute)
    {
      // Only execute is required; canExecute may be null, which the one-argument constructor
      // relies on.
      if (execute == null)
      {
        throw new ArgumentNullException("execute");
      }
      this.execute = execute;
      this.canExecute = canExecute;
    }

    #endregion

    #region 3.4. Methods

    #region ICommand Members

    #region 3.4.1. Public

    /// <summary>
    /// Handlers are passed straight to the WPF CommandManager, so bound controls re-query
    /// CanExecute whenever WPF suggests a requery, not when this command's state changes.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add { CommandManager.RequerySuggested += value; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove { CommandManager.RequerySuggested -= value; }
    }

    /// <summary>
    /// The can execute function controls if any further execution shall be granted or not.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    /// <returns><see cref="System.Boolean" />.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerStepThrough]
    public bool CanExecute(object parameter)
    {
      // A null predicate means the command is always enabled. The parameter is cast to T, so a
      // null parameter with a value-type T, or a parameter of another type, throws here.
      return canExecute == null || canExecute((T)parameter);
    }

    /// <summary>
    /// The execute function consumes the target execution.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerStepThrough]
    public void Execute(object parameter)
    {
      // The same cast as in CanExecute applies, so an unsuitable parameter throws before the
      // action runs.
      execute((T)parameter);
    }

    #endregion

    #endregion

    #endregion

    #endregion

    #endregion

    #region Nested Classes

    #endregion
  }
}
