/*
 * LiteDB document holding one string setting, keyed by Key as its document id.
 */
using LiteDB;

namespace AppToolsV3.LocalDB.LiteDB
{
	public class Setting
	{
		[BsonId]
		public string Key { get; set; }
		public string Value { get; set; }


		public Setting(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public Setting() { }
	}
}
