/*
 * Unlocks the archivement named by identifier, with progress 1 when it is omitted.
 */
namespace ZENRIVAN.Social
{
    public interface IArchivementUnlocker
    {
        void UnlockArchivement(string identifier, float progress = 1);
    }
}
