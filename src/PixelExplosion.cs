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

    /// <summary>
    /// Percentage scales the pixel count, e.g. 100 pixels * 0.9 to 1.1 * 0.5 gives 45 to 55.
    /// </summary>
    public void Explode(float percentage = 1f)
    {
        SpriteRenderer[] array = generatePixels(percentage);
        float num = (float)array.Length;
        Vector3 position = base.transform.position;
        float num2 = 0f;
        foreach (SpriteRenderer spriteRenderer in array)
        {
            Transform transform = spriteRenderer.transform;
            transform.position = position;
            // The pixel's index fraction is passed in, so later pixels get a smaller push through
            // the eased falloff.
            Vector3 a = position + this.calculateDisplacementAfterMovement(num2 / num);
            Tweener tweener = transform.DOMove(a, this.calculateTime(), false);
            tweener.SetEase(Ease.InOutExpo);

            killAfterLifetime(spriteRenderer.gameObject);
            num2 += 1f;
        }
        // The explosion itself goes back to its pool only when useLifeTime is set, after
        // maxLifeTime.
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
        int num = (int)(this.amountInPixels * UnityEngine.Random.Range(this.minPercentage, this.maxPercentage) * percentage);
        SpriteRenderer[] array = new SpriteRenderer[num];
        for (int i = 0; i < num; i++)
        {
            array[i] = PixelBloodRecycling.bloodPool.RequestInstance(this.pixelPrefab.transform).GetComponent<SpriteRenderer>();
            array[i].color = possibleColors[UnityEngine.Random.Range(0, possibleColors.Length)];
            Transform transform = array[i].transform;
            // The scale is multiplied onto whatever the pooled pixel already had.
            transform.localScale *= UnityEngine.Random.Range(this.minPixelScale, this.maxPixelScale);
        }
        return array;
    }

    private Vector3 calculateDisplacementAfterMovement(float percentage)
    {
        float f = UnityEngine.Random.Range(this.minAngle, this.maxAngle);
        // Force factor falls from 1 at fraction 0 toward 0 at fraction 1.
        float num = 1f - GoEaseExponential.EaseOut(percentage, 0f, 1f, 1f);
        float num2 = UnityEngine.Random.Range(num * this.minForceRandom, num * this.maxForceRandom) * UnityEngine.Random.Range(this.minRadius, this.maxRadius);
        // Converts the angle from degrees to radians; the result is flat in the XY plane.
        return new Vector3(Mathf.Cos(f * 0.017453292f), Mathf.Sin(f * 0.017453292f)) * num2;
    }

    private float calculateTime()
    {
        return UnityEngine.Random.Range(this.minTimeForSpread, this.maxTimeForSpread);
    }

    private void killAfterLifetime(GameObject obj, bool takeMaxValue = false)
    {
        if (this.useLifeTime)
        {
            // Always passes false, so the lifetime is random between minLifeTime and maxLifeTime.
            base.StartCoroutine(this.killAfterLifetime_routine(obj, false));
        }
    }

    private IEnumerator killAfterLifetime_routine(GameObject obj, bool takeMaxValue = false)
    {
        yield return new WaitForSeconds((!takeMaxValue) ? UnityEngine.Random.Range(this.minLifeTime, this.maxLifeTime) : UnityEngine.Random.Range(this.maxLifeTime, this.maxLifeTime));
        PixelBloodRecycling.bloodPool.ReturnInstance(obj.transform);
        yield break;
    }
}
