/*
 * Wraps an execute delegate and an optional predicate as a WPF ICommand whose parameter is cast to
 * T. CanExecuteChanged subscribers are passed to CommandManager.RequerySuggested, so WPF
 * re-queries CanExecute on its own input events and not on any signal from this class.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace GeoSoilDatabase
{
	public class GetCommand<T> : ICommand
	{
		private readonly Action<T> _execute;

		private readonly Predicate<T> _canExecute;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetCommand(Action<T> execute)
			: this(null, execute)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetCommand(Predicate<T> canExecute, Action<T> execute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException("execute");
			}
			_execute = execute;
			_canExecute = canExecute;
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
		[DebuggerStepThrough]
		public bool CanExecute(object parameter)
		{
			// With no predicate the command is always executable. A parameter of the wrong type
			// throws InvalidCastException, and null throws when T is a value type.
			return _canExecute == null || _canExecute.Invoke((T)parameter);
		}

		[DebuggerStepThrough]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Execute(object parameter)
		{
			_execute.Invoke((T)parameter);
		}
	}
}
