using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// All values as strings in one JSON object, e.g. {"played_games":"3"}. The file is read once
    /// when the object is made, so a new object over the same file sees everything saved before.
    /// </summary>
    public class PlayerPrefsFile : IPlayerPrefs, IClosableSaveFile
    {
        private readonly IFileSystem fileSystem;
        private readonly string path;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public PlayerPrefsFile(IFileSystem fileSystem, string fileName)
        {
            this.fileSystem = fileSystem;
            // A null base folder means the persistent data folder.
            path = fileSystem.PersistentPath(null, fileName);
            if (fileSystem.FileExists(path))
            {
                values = JsonSerializer.Deserialize<Dictionary<string, string>>(decode(fileSystem.ReadFileStream(path)));
            }
        }

        public int GetInt(string key, int defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public void SetInt(string key, int value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public long GetLong(string key, long defaultValue = 0L)
        {
            string value;
            return values.TryGetValue(key, out value) ? long.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public void SetLong(string key, long value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public void SetString(string key, string value)
        {
            values[key] = value;
        }

        public void Save()
        {
            string directory = Path.GetDirectoryName(path);
            if (!fileSystem.DirectoryExists(directory))
            {
                fileSystem.CreateDirectory(directory);
            }
            fileSystem.WriteTextToFile(path, encode(JsonSerializer.Serialize(values)));
        }

        public void Close()
        {
            fileSystem.Close();
        }

        /// <summary>
        /// Turns the JSON into the text written to disk; the plain file writes it as it is.
        /// </summary>
        protected virtual string encode(string json)
        {
            return json;
        }

        protected virtual string decode(string fileText)
        {
            return fileText;
        }
    }
}
