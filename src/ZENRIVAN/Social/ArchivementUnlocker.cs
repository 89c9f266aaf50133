/*
 * Reports an achievement's progress, which defaults to 1, through the shared social platform
 * instance, with no completion callback.
 */
namespace ZENRIVAN.Social
{
    public class ArchivementUnlocker : IArchivementUnlocker
    {
        public void UnlockArchivement(string identifier, float progress = 1)
        {
            SocialPlatformFactory.Instance.ReportProgress(identifier, progress, null);
        }
    }
}
