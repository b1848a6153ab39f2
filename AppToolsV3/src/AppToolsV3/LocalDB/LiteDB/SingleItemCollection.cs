using LiteDB;

namespace AppToolsV3.LocalDB.LiteDB
{
	/// <summary>
	/// A named collection that holds at most one item; setting null removes it.
	/// </summary>
	public class SingleItemCollection<T>
	{
		readonly ILiteCollection<Entry> _collection;

		public SingleItemCollection(LiteDatabase database, string name)
		{
			_collection = database.GetCollection<Entry>(name);
		}

		public T Item
		{
			get
			{
				var entry = _collection.FindById(1);
				return entry == null ? default : entry.Item;
			}
			set
			{
				if (value == null)
					_collection.DeleteAll();
				else
					_collection.Upsert(new Entry { Id = 1, Item = value });
			}
		}

		public class Entry
		{
			public int Id { get; set; }
			public T Item { get; set; }
		}
	}
}
