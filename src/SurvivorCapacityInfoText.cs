/*
 * Shows active survivors against capacity, such as "3 / 10", redrawn whenever the survivor manager
 * reports changed numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivorCapacityInfoText : MonoBehaviour {

    [SerializeField]
    Text text;

	SurvivorManager survivorManager;

	void Start()
	{
		survivorManager = FindObjectOfType<SurvivorManager>();
		// The subscription stays in place while the object is disabled and is removed only in
		// OnDestroy.
		survivorManager.NumbersChanged += OnNumbersChanged;
		updateText();
	}

    void OnDestroy()
    {
        if (survivorManager != null)
        {
            survivorManager.NumbersChanged -= OnNumbersChanged;
        }
    }

    void OnNumbersChanged()
    {
        updateText();
    }

    void OnEnable()
    {
        // On the first enable OnEnable runs before Start, so the manager is still null and Start
        // performs the first update instead.
        if (survivorManager != null)
        {
            updateText();
        }
    }

    void updateText()
    {
        text.text = survivorManager.NumberOfActiveSurvivors + " / " + survivorManager.MaxNumberOfSurvivors;
    }
}
