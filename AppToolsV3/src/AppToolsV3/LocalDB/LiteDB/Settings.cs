using LiteDB;

namespace AppToolsV3.LocalDB.LiteDB
{
	/// <summary>
	/// Key/value settings over a collection of <see cref="Setting"/>; an absent key reads as null.
	/// </summary>
	public class Settings
	{
		public ILiteCollection<Setting> Collection { get; }

		public Settings(ILiteCollection<Setting> collection)
		{
			Collection = collection;
		}

		public string this[string key]
		{
			get => Collection.FindById(key)?.Value;
			set => Collection.Upsert(new Setting(key, value));
		}
	}
}
