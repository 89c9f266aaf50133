/*
 * Ends the credits tour through the scene's CreditsManager, doing nothing if none exists.
 */
using UnityEngine;

public class CreditsSkipButton : MonoBehaviour
{
    public void Skip()
    {
        var creditManager = FindObjectOfType<CreditsManager>();

        if (creditManager != null)
        {
            creditManager.Finish();
        }
    }
}
