/*
 * Owns three LiteDB databases under one folder. The first is an app database that holds app
 * settings and, for each email, a record of that user's database file names. The other two are a
 * user data database and a user files database. The constructor creates the folder and opens the
 * app database along with shared default user files at the folder root. InitUserDBs(email) later
 * swaps the user databases for per-user files in subfolders. Every user collection, settings and
 * file accessor reads the current _userDB or _userFileDB, so what it returns depends on whether
 * that switch has happened.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using AppToolsV3.Logging;
using LiteDB;

namespace AppToolsV3.LocalDB.LiteDB
{
    public class DBContext
    {
        static readonly AppToolsV3.Logging.Logger _logger = new AppToolsV3.Logging.Logger();
        const string _userDataDBFolder = "UserData";
        const string _userFilesDBFolder = "UserFiles";
        const string _appBackupName = "backup.litedb";

        LiteDatabase _appDB;
        LiteDatabase _userDB;
        LiteDatabase _userFileDB;


        /// <summary>
        /// Must stay above Instance: static initializers run in text order, and building Instance
        /// reads this path.
        /// </summary>
        public static readonly string DefaultDatabaseFolderPath = Path.Combine(StaticValues.AppDataPath, "Database");
        public static DBContext Instance { get; } = new DBContext(DefaultDatabaseFolderPath);

        /// <summary>
        /// Each access wraps the collection in a new Settings object over whichever user database
        /// is current.
        /// </summary>
        public Settings UserSettings => new Settings(GetNamedCollection<Setting>("UserSettings"));
        public Settings AppSettings => new Settings(GetNamedCollection<Setting>(_appDB, "AppSettings"));

        public string DatabaseFolderPath { get; }
        public ILiteStorage<string> FileStorage => _userFileDB.FileStorage;

        public LiteDatabase AppDataDB => _appDB;
        public LiteDatabase UserDataDB => _userDB;

        public DBContext(string databaseFolderPath)
        {
            DatabaseFolderPath = databaseFolderPath;

            EnsureDirectoryExists(DatabaseFolderPath);

            InitDBs();
        }

        static void EnsureDirectoryExists(string databaseFolderPath)
        {
            if (!Directory.Exists(databaseFolderPath))
                Directory.CreateDirectory(databaseFolderPath);
        }

        /// <summary>
        /// Collection names are copied to a list before dropping, so the database is not enumerated
        /// while it changes; a null except drops every collection. Stored files live in the
        /// separate files database and are all deleted regardless of except.
        /// </summary>
        public void ResetUserData(params string[] except)
        {
            foreach (var name in _userDB.GetCollectionNames().ToList())
                if (except is null || !except.Contains(name))
                    _userDB.DropCollection(name);

            foreach (var item in FileStorage.FindAll().ToList())
                FileStorage.Delete(item.Id);
        }

        /// <summary>
        /// Without an explicit name, the collection is named after the calling member. For example,
        /// a property Orders uses collection "Orders", so renaming the caller points it at a
        /// different, possibly empty collection.
        /// </summary>
        public ILiteCollection<T> GetNamedCollection<T>([CallerMemberName] string name = null) where T : new()
            => _userDB.GetCollection<T>(name);

        ILiteCollection<T> GetNamedCollection<T>(LiteDatabase database, [CallerMemberName] string name = null) where T : new()
            => database.GetCollection<T>(name);

        public NoIdCollection<T> GetNamedNoIdCollection<T>([CallerMemberName] string name = null)
        { return new NoIdCollection<T>(_userDB, name); }

        public SingleItemCollection<T> GetNamedSingleItemCollection<T>([CallerMemberName] string name = null)
            => new SingleItemCollection<T>(_userDB, name);

        public void DropCollection(string name) 
            => _userDB.DropCollection(name);

        /// <summary>
        /// Indexes are ensured on every access; the Email id is mapped in InitAppDB.
        /// </summary>
        ILiteCollection<UserDBInfo> UserDBInfos
        {
            get
            {
                var collection = _appDB.GetCollection<UserDBInfo>("UserDBInfo");
                collection.EnsureIndex(x => x.UserDataDBName, unique: false);
                collection.EnsureIndex(x => x.UserFilesDBName, unique: false);
                return collection;
            }
        }

        void InitDBs()
        {
            InitAppDB();
            InitUserDBs();
        }

        void InitAppDB()
        {
            string path = Path.Combine(DatabaseFolderPath, "AppData.litedb");
            // UtcDate makes LiteDB return stored dates in UTC instead of converting them to local
            // time.
            _appDB = new LiteDatabase(GetConnectionString(path)) { UtcDate = true };
            _appDB.Mapper.Entity<UserDBInfo>()
               .Id(x => x.Email, true);
        }

        void InitUserDBs()
        {
            string dataPath = Path.Combine(DatabaseFolderPath, "UserData.lite");
            _userDB = new LiteDatabase(GetConnectionString(dataPath)) { UtcDate = true };

            string filesPath = Path.Combine(DatabaseFolderPath, "UserFiles.lite");
            _userFileDB = new LiteDatabase(GetConnectionString(filesPath)) { UtcDate = true };
        }

        public void InitUserDBs(string email)
        {
            // Email is the document id, so an existing record is reused, and the first call for a
            // new email creates one.
            UserDBInfo userDbInfo = UserDBInfos.FindById(email) ??
                CreateNewUserDBInfo(email);

            // The UserData and UserFiles subfolders are created here when missing.
            EnsureDirectoryExists(Path.Combine(DatabaseFolderPath, _userDataDBFolder));
            EnsureDirectoryExists(Path.Combine(DatabaseFolderPath, _userFilesDBFolder));
            string userDBPath = Path.Combine(DatabaseFolderPath, _userDataDBFolder, userDbInfo.UserDataDBName);
            // The database instances are replaced. Collections, Settings and FileStorage obtained
            // before this call were built on the previous instances, so fetch them again after
            // switching.
            _userDB = new LiteDatabase(GetConnectionString(userDBPath)) { UtcDate = true };
            string userFilesDBPath = Path.Combine(DatabaseFolderPath, _userFilesDBFolder, userDbInfo.UserFilesDBName);
            _userFileDB = new LiteDatabase(GetConnectionString(userFilesDBPath)) { UtcDate = true };
        }

        static ConnectionString GetConnectionString(string databasePath)
        {
            return new ConnectionString()
            {
                Filename = databasePath
            };
        }

        UserDBInfo CreateNewUserDBInfo(string email)
        {
            string fileName;
            do
                fileName = Guid.NewGuid().ToString() + ".litedb";
            while (UserDBInfos.FindOne(x => x.UserDataDBName == fileName) != null);
            // Both file names share one generated name and differ only by prefix, as in
            // data_<guid>.litedb and files_<guid>.litedb.
            UserDBInfo userDBInfo = new UserDBInfo
            {
                Email = email,
                UserDataDBName = "data_" + fileName,
                UserFilesDBName = "files_" + fileName
            };
            // The record is inserted before returning, so later calls with this email find it by
            // id.
            UserDBInfos.Insert(userDBInfo);
            return userDBInfo;
        }

        class UserDBInfo
        {
            [BsonId]
            public string Email { get; set; }

            public string UserDataDBName { get; set; }

            public string UserFilesDBName { get; set; }
        }
    }
}
