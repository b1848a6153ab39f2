/*
 * Base class for view models that raise INotifyPropertyChanged events. Each setter helper compares
 * old and new values with the default equality comparer. If they match, it returns false and
 * raises nothing. Otherwise it stores the value or runs a setter action, may run a callback, and
 * raises PropertyChanged for the caller's name or the given names. The loop-lock variants share a
 * set of names being set, so a nested set of the same property is refused. All events go through
 * OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;


namespace AppToolsV3.Views
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		/// <summary>
		/// Names of properties whose loop-locked set is in progress; the set is created on first
		/// use through CallerSet and shared by both SetPropertyWithLoopLock overloads.
		/// </summary>
		HashSet<string> _callerSet;
		public event PropertyChangedEventHandler PropertyChanged;
		HashSet<string> CallerSet => _callerSet ?? (_callerSet = new HashSet<string>());

		public bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
			{
				return false;
			}
			else
			{
				storage = value;
				NotifyPropertyChanged(propertyName);
				return true;
			}
		}

		public bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string propertyName = null, params string[] furtherNames)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
			{
				return false;
			}
			else
			{
				storage = value;
				NotifyPropertyChanged(propertyName);
				NotifyPropertyChanged(furtherNames);
				return true;
			}
		}

		public bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName]string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
			{
				return false;
			}
			else
			{
				storage = value;
				// The callback runs before the event, so handlers already see any state it
				// updates.
				onChanged?.Invoke();
				NotifyPropertyChanged(propertyName);
				return true;
			}
		}
		


		public bool SetPropertyWithLoopLock<T>(ref T storage, T value, Action onChanged, [CallerMemberName]string propertyName = null)
		{

			// A nested call for the same name, for example from onChanged or a PropertyChanged
			// handler, returns false here instead of recursing.
			if (CallerSet.Contains(propertyName))
			{
				return false;
			}

			if (EqualityComparer<T>.Default.Equals(storage, value))
				return false;

			// The finally removes the name even if the callback or a handler throws, so later sets
			// of this property are not locked out.
			try
			{
				CallerSet.Add(propertyName);
				storage = value;
				onChanged?.Invoke();
				NotifyPropertyChanged(propertyName);
				return true;
			}
			finally { CallerSet.Remove(propertyName); }
		}



		/// <summary>
		/// The caller passes both values and an action that does the store, for state that cannot
		/// be passed by ref.
		/// </summary>
		public bool SetProperty<T>(T oldValue, T newValue, Action setValueAction, [CallerMemberName]string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
			{
				return false;
			}
			else
			{
				setValueAction();
				NotifyPropertyChanged(propertyName);
				return true;
			}
		}

		public bool SetPropertyWithLoopLock<T>(T oldValue, T newValue, Action setValueAction, [CallerMemberName]string propertyName = null)
		{
			if (CallerSet.Contains(propertyName))
			{
				return false;
			}

			if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
				return false;


			try
			{
				CallerSet.Add(propertyName);
				setValueAction();
				NotifyPropertyChanged(propertyName);
				return true;
			}
			finally { CallerSet.Remove(propertyName); }
		}

		/// <summary>
		/// No name is taken from the caller here: only the listed names are raised, and none if the
		/// array is empty.
		/// </summary>
		public bool SetProperty<T>(T oldValue, T newValue, Action setValueAction, params string[] propertyNames)
		{
			if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
			{
				return false;
			}
			else
			{
				setValueAction();
				NotifyPropertyChanged(propertyNames);
				return true;
			}
		}

		[DebuggerStepThrough()]
		public void Notify([CallerMemberName]string propertyName = "", params string[] further)
		{
			// With no subscribers, nothing is raised and the further names are not visited.
			if (PropertyChanged == null)
				return;

			NotifyPropertyChanged(propertyName);
			foreach (var item in further)
				NotifyPropertyChanged(item);
		}

		public void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		public void NotifyPropertyChanged(params string[] propertyNames)
		{
			foreach (var p in propertyNames)
				OnPropertyChanged(new PropertyChangedEventArgs(p));
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			PropertyChanged?.Invoke(this, args);
		}
	}
}
