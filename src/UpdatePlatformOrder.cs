/*
 * When enabled, fetches a JSON list of platform IDs and priorities from the configured URL and
 * writes each priority onto the matching ad platform held by AdController. Afterwards it asks
 * AdController to rebuild its weighted platforms. Entries whose ID matches no platform are
 * skipped. A failed request only logs a warning and leaves the priorities as they were.
 */
using ZENRIVAN.Ads;
using ZENRIVAN.Ads.AdPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class PlatformOrderDTO
{
    public PlatformPriority[] platforms;
}
[Serializable]
public class PlatformPriority
{
    public string platformId;
    public int priority;
}

public class UpdatePlatformOrderingClient : MonoBehaviour
{
    [SerializeField]
    private string endpointUrl;
    private AdController adController;

    private void OnEnable()
    {
        adController = AdController.Instance;

        StartCoroutine(tryPullPlatformOrder());
    }

    private IEnumerator tryPullPlatformOrder()
    {
        var request = new WWW(endpointUrl);
        yield return request;

        if (string.IsNullOrEmpty(request.error))
        {
            // JsonUtility fills PlatformOrderDTO from a top-level "platforms" array, so the JSON
            // keys must match the field names exactly.
            var newPlatformOrder = JsonUtility.FromJson<PlatformOrderDTO>(request.text);
            overridePlatformOrder(newPlatformOrder);
        }
        else
        {
            Debug.LogWarning("Couldn't pull platform order: " + request.error);
        }

        request.Dispose();
    }

    private void overridePlatformOrder(PlatformOrderDTO order)
    {
        var platforms = adController.AvailablePlatforms;
        var platformPriorities = order.platforms;

        // Find adplatform that matches platformId and override priority
        foreach (var platformPriority in platformPriorities)
        {
            // If two platforms share an ID, only the first one gets the priority.
            AbstractAdPlatform platform = platforms.FirstOrDefault(o => o.PlatformId == platformPriority.platformId);
            if (platform != null) platform.Priority = platformPriority.priority;
        }

        // Update weighted platforms with a fraction ( E.G. 2/5 ) to determine chance for showing interstitial
        adController.UpdateWeightedPlatforms();
    }
}
