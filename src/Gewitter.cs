/*
 * Flashes a sprite at random intervals: a coroutine waits between minTime and maxTime, sets full
 * alpha, plays the thunder sound and chains the next flash, while Update fades the alpha back
 * down.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class Gewitter : MonoBehaviour
{
    #region Fields

    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private float minTime;
    [SerializeField]
    private float maxTime;
    [SerializeField]
    private float flashFadeSpeed;
    [SerializeField]
    private VariableSound thunderSound;

    /// <summary>
    /// Set by each flash and cleared by Update once alpha reaches zero.
    /// </summary>
    private bool flashFading;

    #endregion

    #region Methods

    protected void OnEnable()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        StartCoroutine(flash());
    }

    private IEnumerator flash()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(minTime, maxTime));
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);
        flashFading = true;
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(thunderSound);
        // A fresh coroutine handles the next wait, so flashes repeat indefinitely.
        StartCoroutine(flash());
    }

    protected void Update()
    {
        if (flashFading)
        {
            // Alpha drops linearly: with flashFadeSpeed 2, a full flash fades out in 0.5 seconds.
            float newAlpha = spriteRenderer.color.a - Time.deltaTime * flashFadeSpeed;
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, newAlpha);
            if (newAlpha <= 0)
                flashFading = false;
        }
    }

    #endregion

}
