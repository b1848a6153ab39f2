/*
 * Turns a sync or async delegate into an ICommand that ignores new runs while one is still in
 * progress. Execute starts ExecuteAsync without awaiting it. ExecuteAsync sets IsOccupied, which
 * raises CanExecuteChanged. It then awaits the delegate, logs any exception and clears the flag.
 * Each constructor sets exactly one execute delegate, and Action delegates are first wrapped into
 * a Task by DeviceHelper.InvokeOnMainThreadAsync.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using AppToolsV3.Logging;
using AppToolsV3.Helpers;


namespace AppToolsV3.Commanding
{
	public class OccupyingCommand : ICommand
	{
		static Logger _logger = new Logger();
		readonly Func<Task> _execute;
		readonly Func<object, Task> _executeWithParameter;

		readonly Func<bool> _canExecute;
		readonly Func<object, bool> _canExecuteWithParameter;

		/// <summary>
		/// True from the start of ExecuteAsync until its delegate finishes or throws.
		/// </summary>
		bool _isOccupied;
		public bool IsOccupied 
		{ 
			get { return _isOccupied; }
			// Every change raises CanExecuteChanged, so bound controls re-query CanExecute.
			private set
            {
				_isOccupied = value;
				NotifyCanExecuteChanged();
            }
		}


		public event EventHandler CanExecuteChanged;

		public OccupyingCommand(Func<Task> execute) : this(execute, null)
		{

		}

		public OccupyingCommand(Func<object, Task> execute) : this(execute, null)
		{

		}

		public OccupyingCommand(Func<Task> execute, Func<bool> canExecute)
		{
			_execute = execute ?? throw new ArgumentNullException(nameof(execute));
			_canExecute = canExecute;
		}

		public OccupyingCommand(Func<object, Task> execute, Func<object, bool> canExecute)
		{
			_executeWithParameter = execute ?? throw new ArgumentNullException(nameof(execute));
			_canExecuteWithParameter = canExecute;
		}



		public OccupyingCommand(Action execute) : this(execute, null)
		{
		}

		public OccupyingCommand(Action<object> execute) : this(execute, null)
		{
		}

		public OccupyingCommand(Action execute, Func<bool> canExecute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException(nameof(execute));
			}

			// Wrapping the Action as a Func<Task> lets ExecuteAsync await every delegate the same
			// way.
			_execute = () => DeviceHelper.InvokeOnMainThreadAsync(execute);
			_canExecute = canExecute;
		}

		public OccupyingCommand(Action<object> execute, Func<object, bool> canExecute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException(nameof(execute));
			}

			_executeWithParameter = (obj) => DeviceHelper.InvokeOnMainThreadAsync(() => execute(obj));
			_canExecuteWithParameter = canExecute;
		}

		//==========================================================================================
		#region Execution Methods
		public void Execute (object parameter)
		{
			// A call made while a run is pending is dropped, not queued.
			if (IsOccupied)
			{
				return;
			}

			ExecuteAsync(parameter).ConfigureAwait(false);
		}


		async Task ExecuteAsync(object parameter)
        {
			IsOccupied = true;

			try
			{
				if (_execute != null)
				{
					// Resuming on the captured context means the later IsOccupied reset and its
					// event run there too.
					await _execute().ConfigureAwait(true);
				}
				else if (_executeWithParameter != null)
				{
					await _executeWithParameter(parameter).ConfigureAwait(true);
				}
			}
			catch(Exception ex)
            {
				_logger.Error(ex);
            }

			// This is reached after success or after a logged exception, so the command becomes
			// usable again either way.
			IsOccupied = false;
		}

		public void Execute()
		{
			Execute(null);
		}

		public bool CanExecute (object parameter)
		{
			if (IsOccupied)
			{
				return false;
			}

			// A null predicate yields null rather than false, so it allows execution.
			if (_canExecute?.Invoke() == false)
			{
				return false;
			}

			if (_canExecuteWithParameter?.Invoke(parameter) == false)
			{
				return false;
			}

			return true;
		}

		public void NotifyCanExecuteChanged ()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion
		//==========================================================================================
	}
}
