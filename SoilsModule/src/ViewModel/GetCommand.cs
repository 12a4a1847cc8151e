/*
 * An ICommand that forwards Execute to a typed action and CanExecute to an optional typed
 * predicate, casting the untyped command parameter to T each time. Change notifications come from
 * WPF's CommandManager.RequerySuggested, not from the command itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace SoilsModule.ViewModel
{
	public class GetCommand<T> : ICommand
	{
		private readonly Action<T> executeMethod;

		private readonly Predicate<T> canExecuteMethod;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetCommand(Action<T> execute)
			: this((Predicate<T>)null, execute)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetCommand(Predicate<T> canExecute, Action<T> execute)
		{
			// Only the action is required; a null predicate means the command can always run.
			if (execute == null)
			{
				throw new ArgumentNullException("execute");
			}
			executeMethod = execute;
			canExecuteMethod = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				CommandManager.RequerySuggested += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				CommandManager.RequerySuggested -= value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanExecute(object parameter)
		{
			// A parameter that cannot be cast to T makes this cast throw.
			return canExecuteMethod == null || canExecuteMethod((T)parameter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Execute(object parameter)
		{
			executeMethod((T)parameter);
		}
	}
}
