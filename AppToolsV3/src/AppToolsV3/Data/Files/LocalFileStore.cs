using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AppToolsV3.Data.Files
{
    /// <summary>
    /// Files kept by key in a folder of their own under the app's data folder.
    /// </summary>
    public class LocalFileStore
    {
        public string StoreId { get; }

        readonly string _folder;

        public LocalFileStore(string storeId)
        {
            StoreId = storeId;
            _folder = Path.Combine(StaticValues.AppDataPath, "Files", storeId);
            Directory.CreateDirectory(_folder);
        }

        public bool Exists(string key) => File.Exists(GetPath(key));

        /// <summary>
        /// Stores the stream under the key, replacing what was there; null when it could not be
        /// written.
        /// </summary>
        public FileInfo Upload(string key, Stream stream)
        {
            try
            {
                using (var file = File.Create(GetPath(key)))
                    stream.CopyTo(file);
                return new FileInfo(GetPath(key));
            }
            catch (IOException)
            {
                return null;
            }
        }

        public Stream OpenRead(string key) => File.OpenRead(GetPath(key));

        public void Delete(string key) => File.Delete(GetPath(key));

        public IEnumerable<string> GetAllKeys() => Directory.GetFiles(_folder).Select(Path.GetFileName).ToList();

        string GetPath(string key) => Path.Combine(_folder, key);
    }
}
