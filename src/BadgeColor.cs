/*
 * Asset that holds one color, created from the Badges/Color menu and exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BadgeColor", menuName = "Badges/Color", order = 1)]
public class BadgeColor : ScriptableObject
{
    [SerializeField]
    private Color color;

    public Color Color
    {
        get
        {
            return color;
        }
    }
}
