using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace AppToolsV3.Collections
{
	/// <summary>
	/// ObservableCollection that adds or replaces many items at once and then raises a single
	/// Reset, so bound lists rebuild once instead of once per item.
	/// </summary>
	public class AdvancedObservableCollection<T> : ObservableCollection<T>
	{
		public void AddRange(IEnumerable<T> items)
		{
			CheckReentrancy();
			foreach (var item in items)
				Items.Add(item);
			RaiseReset();
		}

		public void ReplaceAll(IEnumerable<T> items)
		{
			CheckReentrancy();
			Items.Clear();
			foreach (var item in items)
				Items.Add(item);
			RaiseReset();
		}

		void RaiseReset()
		{
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
