using Android.Content;
using AppToolsV3.Services;

namespace AppToolsV3.Droid.Services
{
    public class FileService : IFileService
    {
        /// <summary>
        /// Hands the file to whichever app views its type.
        /// </summary>
        public void OpenFile(string path)
            => DroidStaticValues.MainActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("file://" + path)));
    }
}
