using UnityEngine;

/// <summary>
/// The pause menu the scene's pause button opens; while PauseAllowed is off (a tutorial runs) it
/// stays closed.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject menuPanel;

    public bool PauseAllowed { get; set; } = true;

    public void SetMenuOpen(bool open)
    {
        if (open && !PauseAllowed)
            return;

        menuPanel.SetActive(open);
        FindObjectOfType<PauseManager>().SetPaused(open);
    }
}
