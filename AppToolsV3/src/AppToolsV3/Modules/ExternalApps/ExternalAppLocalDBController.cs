/*
 * Wraps the local icon store so that pictures are addressed by ExternalAppController.GetKey.
 * Storing, checking and reading then use the same key that LoadAppIconsAsync compares against and
 * deletes by.
 */
using System.IO;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;
using DATEN;

namespace AppToolsV3.Modules.ExternalApps
{
    public static class ExternalAppLocalDBController
    {
        public static void StorePicture(MRAppref definition, Stream pictureStream)
        {
            DBContext.Instance.AppIconStorage().Upload(ExternalAppController.GetKey(definition), pictureStream);
        }

        public static bool PictureExists(MRAppref definition)
        {
            var name = ExternalAppController.GetKey(definition);
            return DBContext.Instance.AppIconStorage().Exists(name);
        }

        /// <summary>
        /// Returns null when no icon is stored under the key, otherwise the stream from OpenRead.
        /// </summary>
        public static Stream LoadPicture(MRAppref definition)
        {
            var name = ExternalAppController.GetKey(definition);
            if (!DBContext.Instance.AppIconStorage().Exists(name))
            {
                return null;
            }
            return DBContext.Instance.AppIconStorage().OpenRead(name);
        }
    }
}
