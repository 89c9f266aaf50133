/*
 * Spawns a burst of pooled sprite pixels at this object's position and tweens each one outward
 * with DOTween. The count comes from amountInPixels, a random percentage and the caller's
 * percentage. Pixels earlier in the list get more force, so the burst thins toward its edge. With
 * useLifeTime on, each pixel returns to the blood pool after a random lifetime and the explosion
 * returns to the DDPoolFactory pool after maxLifeTime; with it off, both stay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PS.OptimizationTools;
using UnityEngine;
using UnityEngine.Serialization;

public class PixelExplosion : MonoBehaviour
{
    public float amountInPixels = 100f;

    [FormerlySerializedAs("bloodColors")]
    public Color[] possibleColors = new Color[] { Color.red };
    public float maxAngle = 360f;
    public float maxForceRandom = 3f;
    public float maxLifeTime = 2f;
    public float maxPercentage = 1.1f;
    public float maxPixelScale = 1.5f;
    public float maxRadius = 0.8f;
    public float maxTimeForSpread = 0.2f;
    public float minForceRandom = 0.5f;
    public float minLifeTime = 0.5f;
    public float minPercentage = 0.9f;
    public float minPixelScale = 0.8f;
    public float minRadius = 0.6f;
    public float minTimeForSpread = 0.1f;

    public bool explodeOnStart = false;
    public float minAngle;
    public SpriteRenderer pixelPrefab;
    public bool useLifeTime = false;

    private void Start()
    {
        if (explodeOnStart)
        {
            Explode();
        }
    }

    public void Explode(float percentage = 1f)
    {
        SpriteRenderer[] pixels = generatePixels(percentage);
        float pixelCount = pixels.Length;
        Vector3 position = base.transform.position;
        float pixelIndex = 0f;
        foreach (SpriteRenderer spriteRenderer in pixels)
        {
            Transform transform = spriteRenderer.transform;
            transform.position = position;
            // pixelIndex / pixelCount runs from 0 up to just below 1, which sets the force falloff
            // for each pixel.
            Vector3 destination = position + this.calculateDisplacementAfterMovement(pixelIndex / pixelCount);
            transform.DOMove(destination, this.calculateTime(), false).SetEase(Ease.InOutExpo);

            killAfterLifetime(spriteRenderer.gameObject);
            pixelIndex += 1f;
        }
        StartCoroutine(destroyInstanceAfterMaxLifeTime());
    }

    private IEnumerator destroyInstanceAfterMaxLifeTime()
    {
        yield return new WaitForSeconds(this.maxLifeTime);
        if (this.useLifeTime)
        {
            GameObjectSingleton<DDPoolFactory>.Instance.Pool.ReturnInstance(base.transform);
        }
        yield break;
    }

    private SpriteRenderer[] generatePixels(float percentage)
    {
        // Truncated to int. With the defaults, between 90 and 110 pixels; a percentage of 0 yields
        // none.
        int pixelCount = (int)(this.amountInPixels * UnityEngine.Random.Range(this.minPercentage, this.maxPercentage) * percentage);
        SpriteRenderer[] pixels = new SpriteRenderer[pixelCount];
        for (int i = 0; i < pixelCount; i++)
        {
            pixels[i] = PixelBloodRecycling.bloodPool.RequestInstance(this.pixelPrefab.transform).GetComponent<SpriteRenderer>();
            pixels[i].color = possibleColors[UnityEngine.Random.Range(0, possibleColors.Length)];
            // Multiplies whatever local scale the pooled instance already has.
            pixels[i].transform.localScale *= UnityEngine.Random.Range(this.minPixelScale, this.maxPixelScale);
        }
        return pixels;
    }

    private Vector3 calculateDisplacementAfterMovement(float percentage)
    {
        float angle = UnityEngine.Random.Range(this.minAngle, this.maxAngle);
        // One minus an exponential ease-out of the pixel's place in the list, so pixels later in
        // the list travel less.
        float forceFactor = 1f - GoEaseExponential.EaseOut(percentage, 0f, 1f, 1f);
        // With forceFactor 1 and the defaults, 0.5–3 times 0.6–0.8, so 0.3–2.4 units.
        float distance = UnityEngine.Random.Range(forceFactor * this.minForceRandom, forceFactor * this.maxForceRandom) * UnityEngine.Random.Range(this.minRadius, this.maxRadius);
        // The angle is in degrees and the offset lies in the XY plane.
        return new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * distance;
    }

    private float calculateTime()
    {
        return UnityEngine.Random.Range(this.minTimeForSpread, this.maxTimeForSpread);
    }

    private void killAfterLifetime(GameObject pixel, bool takeMaxValue = false)
    {
        if (this.useLifeTime)
        {
            // Started with takeMaxValue false, so the lifetime is random between minLifeTime and
            // maxLifeTime.
            base.StartCoroutine(this.killAfterLifetime_routine(pixel, false));
        }
    }

    private IEnumerator killAfterLifetime_routine(GameObject pixel, bool takeMaxValue = false)
    {
        // With takeMaxValue, Range(maxLifeTime, maxLifeTime) returns exactly maxLifeTime.
        yield return new WaitForSeconds((!takeMaxValue) ? UnityEngine.Random.Range(this.minLifeTime, this.maxLifeTime) : UnityEngine.Random.Range(this.maxLifeTime, this.maxLifeTime));
        PixelBloodRecycling.bloodPool.ReturnInstance(pixel.transform);
        yield break;
    }
}
