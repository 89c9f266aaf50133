/*
 * Runs a two-stage teleport on the parent character as soon as this component starts. It adds a
 * teleport effect to every sprite under the character and tweens each effect's fade from 0 to 1.
 * It then moves the character to the EndlessWeaponContainer position and tweens the fade back from
 * 1 to 0. Finally it destroys the added effects and this component. The effect list and target
 * filled in Start are shared by all later steps, and OnDisable also runs the cleanup.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class BaseTeleporter : MonoBehaviour
{
    private CharacterBehaviour character;
    private SpriteRenderer[] spriteRenderers;
    private Vector3 teleportTarget;
    private List<_2dxFX_NewTeleportation2> teleportEffects = new List<_2dxFX_NewTeleportation2>();

    // Use this for initialization
    private void Start()
    {
        character = GetComponentInParent<CharacterBehaviour>();
        spriteRenderers = character.GetComponentsInChildren<SpriteRenderer>();
        // The target is read once here, so later moves of the container are not followed.
        teleportTarget = FindObjectOfType<EndlessWeaponContainer>().Position;

        foreach (var spriteRenderer in spriteRenderers)
        {
            teleportEffects.Add(spriteRenderer.gameObject.AddComponent<_2dxFX_NewTeleportation2>());
        }

        // The same wait drives the tweens and the delayed call, so the move happens just as the
        // fade-in ends.
        var wait = 2;

        foreach (var teleportEffect in teleportEffects)
        {
            teleportEffect._Fade = 0f;
            DOTween.To(() => teleportEffect._Fade, x => teleportEffect._Fade = x, 1f, wait);
        }

        // The final false keeps the delay on scaled time, as the fade tweens are.
        DOVirtual.DelayedCall(wait, teleportToBase, false);
    }


    private void teleportToBase()
    {
        character.transform.position = teleportTarget;


        var wait = 2;

        foreach (var teleportEffect in teleportEffects)
        {
            teleportEffect._Fade = 1f;
            DOTween.To(() => teleportEffect._Fade, x => teleportEffect._Fade = x, 0f, wait);
        }

        DOVirtual.DelayedCall(wait, cleanUP, false);
    }


    private void OnDisable()
    {
        cleanUP();
    }


    private void cleanUP()
    {
        foreach (var teleportEffect in teleportEffects)
        {
            Destroy(teleportEffect);
        }

        // Only this component is destroyed; the character and its sprites stay.
        Destroy(this);
    }
}
