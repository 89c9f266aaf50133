/*
 * Fills a credit panel from one GameCredit: a null credit hides the name and every credit line,
 * otherwise the sprite, name and as many lines as there are slots are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditDisplay : MonoBehaviour
{
    [SerializeField]
    private Text NameField;

    [SerializeField]
    private Image imageField;

    [SerializeField]
    private Text[] creditFields;

    public void SetCredit(GameCredit credit)
    {
        if (credit == null)
        {
            // On null the image keeps whatever sprite it last had.
            NameField.gameObject.SetActive(false);
            foreach (var creditField in creditFields)
            {
                creditField.gameObject.SetActive(false);
            }
            return;
        }

        imageField.sprite = credit.CharacterSprite;
        NameField.gameObject.SetActive(true);
        NameField.text = credit.PersonName;

        // Slot i shows Credits[i] only if it exists; e.g. three slots and two credits show two
        // lines and hide the third, while credits past the last slot are not shown.
        for (int i = 0; i < creditFields.Length; i++)
        {
            if (credit.Credits.Length > i)
            {
                creditFields[i].gameObject.SetActive(true);
                creditFields[i].text = credit.Credits[i];
            }
            else
            {
                creditFields[i].gameObject.SetActive(false);
            }
        }
    }
}
