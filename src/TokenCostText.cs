/*
 * Polls a cost provider every half second and writes its scrap and parts values into two Text
 * fields.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Odin's SerializedMonoBehaviour allows the interface-typed costProvider field to be assigned in
/// the inspector.
/// </summary>
public class TokenCostText : SerializedMonoBehaviour
{
    [SerializeField]
    private ICost costProvider;

    [SerializeField]
    private Text partText;

    [SerializeField]
    private Text scrapText;

    private void OnEnable()
    {
        // Unity stops this coroutine when the object is disabled, so each enable starts a fresh
        // one.
        StartCoroutine(updateRoutine());
    }

    void updateValues()
    {
        scrapText.text = costProvider.Cost.Scrap.ToString();
        partText.text = costProvider.Cost.Parts.ToString();
    }

    IEnumerator updateRoutine()
    {
        // Values are written immediately so the texts are correct before the first half-second
        // wait.
        updateValues();

        while (true)
        {
            yield return new WaitForSeconds(.5f);
            updateValues();
        }
    }
}
