namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// The game's two save files, both in the persistent data folder of FilesystemFactory's file
    /// system. Each is read from disk on first access.
    /// </summary>
    public static class SaveFactory
    {
        private static IPlayerPrefs _saveFile;
        private static IPlayerPrefs _cryptedSaveFile;

        /// <summary>
        /// Plain JSON file for counters, timers, balances and crates.
        /// </summary>
        public static IPlayerPrefs SaveFile
        {
            get { return _saveFile ?? (_saveFile = new PlayerPrefsFile(FilesystemFactory.FileSystem, "save.json")); }
        }

        /// <summary>
        /// AES encrypted file for tutorials, upgrade levels and objective memory.
        /// </summary>
        public static IPlayerPrefs CryptedSaveFile
        {
            get { return _cryptedSaveFile ?? (_cryptedSaveFile = new CryptedPlayerPrefsFile(FilesystemFactory.FileSystem, "save.dat")); }
        }
    }
}
