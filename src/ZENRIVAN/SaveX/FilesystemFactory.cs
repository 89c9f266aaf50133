/*
 * Provides one shared, lazily created file system object whose methods pass straight through to
 * System.IO file and directory calls, plus a helper that builds save paths under Unity's
 * persistent data folder. The first read of FileSystem creates the instance, and later reads
 * return the same one.
 */
using System.IO;

namespace ZENRIVAN.SaveX
{
    public class FilesystemFactory
    {
        private static IFileSystem _instance;

        /// <summary>
        /// <para>The FileSystem used for saving/loading from disk.</para>
        /// <para>By default it's a StandardUnityFileSystem saving to the application's persistent data folder.</para>
        /// </summary>
        public static IFileSystem FileSystem
        {
            get { return _instance ?? (_instance = new StandardUnityFileSystem()); }
        }
    }

    public class StandardUnityFileSystem : IFileSystem
    {
        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void CopyFile(string path, string backupPath, bool overwrite)
        {
            File.Copy(path, backupPath, overwrite);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void CreateDirectory(string directoryName)
        {
            Directory.CreateDirectory(directoryName);
        }

        public bool DirectoryExists(string directoryName)
        {
            return Directory.Exists(directoryName);
        }

        public string PersistentPath(string baseFolder, string fileName)
        {
           // A null baseFolder falls back to persistentDataPath; for example, baseFolder "Saves"
           // with fileName "slot1.json" gives "Saves/slot1.json".
           return (baseFolder ?? UnityEngine.Application.persistentDataPath) + "/" + fileName;
        }

        public string ReadFileStream(string path)
        {
            return File.ReadAllText(path);
        }

        public void WriteTextToFile(string savePath, string text)
        {
            // File.CreateText truncates an existing file or creates a new one, and disposing the
            // writer flushes the text before the method returns.
            using (StreamWriter outputFile = File.CreateText(savePath))
            {
                outputFile.Write(text);
            }
        }

        public void Close()
        {
            // Nothing to close up here on this type of sys
        }
    }
}
