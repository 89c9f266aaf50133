/*
 * Shows one instruction page at a time. Each page change hides every page, moves pageIndex by one,
 * then shows the page at that index and updates which buttons can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsPanel : MonoBehaviour
{
	[SerializeField]
	private Button nextButton;

	[SerializeField]
	private Button previousButton;

	[SerializeField]
	private GameObject[] pages;

	private int pageIndex;

	private void Start()
	{
		ResetPages();
		UpdateButtons();
	}

	public void ResetPages()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(value: false);
		}
	}

	public void NextPage()
	{
		ResetPages();
		pageIndex++;
		UpdateButtons();
	}

	public void PrevoiusPage()
	{
		ResetPages();
		pageIndex--;
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		previousButton.interactable = pageIndex > 0;
		// For example, with three pages, index 0 disables only previous, index 2 disables only
		// next, and index 1 enables both.
		nextButton.interactable = pageIndex < pages.Length - 1;
		pages[pageIndex].SetActive(value: true);
	}
}
