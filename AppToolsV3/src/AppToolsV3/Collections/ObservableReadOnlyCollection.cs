/*
 * Wraps an ObservableCollection so callers get a read-only list that still reports changes. The
 * constructor subscribes to the wrapped collection's own events, and both handlers re-raise the
 * same event args with this wrapper as the sender, so listeners bound to the wrapper see every
 * add, remove or property change made to the source.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace AppToolsV3.Collections
{
	public class ObservableReadOnlyCollection<T> : ReadOnlyCollection<T>, INotifyCollectionChanged, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// The casts through Items succeed because ReadOnlyCollection keeps the passed
		/// ObservableCollection as Items.
		/// </summary>
		public ObservableReadOnlyCollection(ObservableCollection<T> list) : base(list)
		{
			((System.Collections.Specialized.INotifyCollectionChanged)(object)Items).CollectionChanged += new NotifyCollectionChangedEventHandler(HandleCollectionChanged);
			((System.ComponentModel.INotifyPropertyChanged)(object)Items).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HandlePropertyChanged);
		}

		private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.CollectionChanged?.Invoke(this, e);
		}

		private void HandlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, e);
		}
	}
}
