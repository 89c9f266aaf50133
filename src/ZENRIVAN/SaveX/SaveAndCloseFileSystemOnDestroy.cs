/*
 * Keeps one long-lived component that saves the shared save file when the app pauses, and saves
 * then closes it when that component is destroyed. The first instance moves to the scene root and
 * survives scene loads, while any later one removes itself.
 */
using UnityEngine;

namespace ZENRIVAN.SaveX
{
    public class SaveAndCloseFileSystemOnDestroy : MonoBehaviour
    {
        private static SaveAndCloseFileSystemOnDestroy Instance;

        private void Awake()
        {
            if (Instance == null)
            {
                //DontDestroyOnLoad can only be used for root GOs
                Instance = this;
                transform.parent = null;
                DontDestroyOnLoad(gameObject);
                return;
            }

            // This removes only the duplicate component and leaves its GameObject in place.
            Destroy(this);
        }

        private void OnDestroy()
        {
            if (Instance != this) return;

            IPlayerPrefs savePlayPrefs = SaveFactory.SaveFile;
            savePlayPrefs.Save();
            IClosableSaveFile closable = savePlayPrefs as IClosableSaveFile;
            if (closable != null) closable.Close();
        }

        private void OnApplicationPause(bool status)
        {
            if (Instance != this) return;

            SaveFactory.SaveFile.Save();
        }
    }
}
