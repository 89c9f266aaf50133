/*
 * Text label that shows the prestige cost in parts. It is refreshed on enable and whenever the
 * prestige level changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigePrice : MonoBehaviour
{
    [SerializeField]
    private Text prestigePrice;

	private PrestigeManager prestigeManager;

	void OnEnable()
    {
		prestigeManager = FindObjectOfType<PrestigeManager>();
		prestigeManager.PrestigeLevelChanged += PrestigeChanged;
		// Shows the current cost at once, not only after the next change.
		PrestigeChanged(prestigeManager.CurrentPrestigeLevel);
    }

	private void PrestigeChanged(int level)
	{
		// The level argument is unused; the text always comes from the manager's current Cost.
		prestigePrice.text = prestigeManager.Cost.Parts.ToString();
	}

	void OnDisable()
	{
		if(prestigeManager != null)
		{
			prestigeManager.PrestigeLevelChanged -= PrestigeChanged;
		}
	}
}
