/*
 * Colors a tracking arrow by the health of an IDamagable and plays a death animation once the
 * target is fully damaged. Setup subscribes to damage events and applies the current health at
 * once. OnEnable reapplies health, and OnDestroy unsubscribes. The death sequence shrinks the
 * arrow, swaps in a red death sprite, grows the arrow back, shrinks it again and destroys the
 * object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TrackArrowState : MonoBehaviour
{
    [SerializeField]
    private Image arrow;

    private IDamagable damagable;

    [SerializeField]
    private Sprite deathSprite;

    [SerializeField]
    private Sprite greenPanel;

    private Vector3 initialScale;

    [SerializeField]
    private Sprite orangePanel;

    private bool playingDeathAnimation;

    [SerializeField]
    private Sprite redPanel;

    private bool rotationFixActive;

    public void Setup(IDamagable damagable)
    {
        this.damagable = damagable;

        this.damagable.ReceivedDamage += this.UpdateHealth;
        // A default Damage is passed only to trigger a refresh, because UpdateHealth reads nothing
        // from it.
        UpdateHealth(this.damagable, default(Damage));
    }

    private void OnDestroy()
    {
        this.damagable.ReceivedDamage -= this.UpdateHealth;
    }

    private void OnEnable()
    {
        if (this.damagable != null)
        {
            UpdateHealth(this.damagable, default(Damage));
        }
    }

    public void UpdateHealth(IDamagable damagable, Damage damage)
    {
        if (damagable.IsCompletelyDamaged)
        {
            this.characterDiedAnimation();
        }

        // The checks run in order and the last match wins. At 0.5 the arrow is orange. At 0.25 the
        // orange is overwritten by red. At 0.75 or above it turns green.
        if (damagable.RemainingLifePercentage < 0.75f)
        {
            arrow.sprite = orangePanel;
        }

        if (damagable.RemainingLifePercentage <= 0.25f)
        {
            arrow.sprite = redPanel;
        }

        if (damagable.RemainingLifePercentage >= 0.75f)
        {
            this.arrow.sprite = this.greenPanel;
        }
    }

    private void characterDiedAnimation()
    {
        if (playingDeathAnimation)
        {
            return;
        }

        // The flag stops later damage events from restarting the sequence.
        playingDeathAnimation = true;
        initialScale = transform.localScale;
        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(Vector3.zero, 1f).SetEase(Ease.InOutBack))
            .AppendCallback(() =>
            {
                arrow.sprite = this.deathSprite;
                arrow.color = Color.red;
                rotationFixActive = true;
            })
            .Append(transform.DOScale(initialScale, 1.5f).SetEase(Ease.InOutBack))
            .Append(transform.DOScale(Vector3.zero, 1.5f).SetEase(Ease.InOutBack))
            .AppendCallback(() =>
            {
                Destroy(this.gameObject);
            });
    }

    /// <summary>
    /// LateUpdate runs after the frame's other updates. Once the death sprite is shown, world
    /// rotation is reset there every frame, so the sprite stays upright even while its parent
    /// turns.
    /// </summary>
    private void LateUpdate()
    {
        if (rotationFixActive)
        {
            transform.rotation = Quaternion.identity;
        }
    }
}
