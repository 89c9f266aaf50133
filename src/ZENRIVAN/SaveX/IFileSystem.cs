/*
 * Save code reaches the disk through the string paths given here: whole-file text reads and
 * writes, copies with an overwrite flag, existence checks, deletes and a Close call.
 */
namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// The file operations the save files need; see StandardUnityFileSystem.
    /// </summary>
    public interface IFileSystem
    {
        void DeleteFile(string path);
        void CopyFile(string path, string backupPath, bool overwrite);
        bool FileExists(string path);
        void CreateDirectory(string directoryName);
        bool DirectoryExists(string directoryName);
        string PersistentPath(string baseFolder, string fileName);
        string ReadFileStream(string path);
        void WriteTextToFile(string savePath, string text);
        void Close();
    }
}
