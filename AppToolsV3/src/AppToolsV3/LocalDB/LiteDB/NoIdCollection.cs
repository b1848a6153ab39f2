using System.Collections.Generic;
using LiteDB;

namespace AppToolsV3.LocalDB.LiteDB
{
	/// <summary>
	/// A named collection whose items are only ever replaced as a whole, so their ids are given by
	/// the database.
	/// </summary>
	public class NoIdCollection<T>
	{
		readonly ILiteCollection<T> _collection;

		public NoIdCollection(LiteDatabase database, string name)
		{
			_collection = database.GetCollection<T>(name);
		}

		public IEnumerable<T> FindAll() => _collection.FindAll();

		public void Replace(IEnumerable<T> items)
		{
			_collection.DeleteAll();
			_collection.InsertBulk(items);
		}
	}
}
