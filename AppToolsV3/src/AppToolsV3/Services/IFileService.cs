/*
 * Declares opening a file given by its path.
 */
namespace AppToolsV3.Services
{
    public interface IFileService
    {
        void OpenFile(string path);
    }
}
