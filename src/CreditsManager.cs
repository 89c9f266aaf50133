/*
 * Runs an endlessly repeating credits tour: the ProCamera2D follows each GameCredit's character in
 * shuffled order, rotating and zooming to its values while CreditDisplay shows its text. Start
 * records the camera's position, rotation and zoom, and Finish stops the tour, restores object
 * visibility and eases back to those values. InitiateCredits stops any running tour before
 * starting a new one, so two tours do not run together.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;

[System.Serializable]
public class GameCredit
{
    public string PersonName;

    public string[] Credits;

    public Transform InGameCharacter;

    public Sprite CharacterSprite;

    public float FocusRotation, FocusZoom;

    /// <summary>
    /// A value of zero or below falls back to the manager's focusTime.
    /// </summary>
    public float OverrideFocusTime = -1;
}

public class CreditsManager : MonoBehaviour
{
    // Override Camera, rotation and position
    // Show credit sprite per Posistion
    // Show credit name and text per Position

    [SerializeField]
    private Transform originTarget;
    private float originRotation, originZoom;
    [SerializeField]
    private GameCredit[] deadlyDaysCredits;
    [SerializeField]
    private float focusTime = 3, zoomDuration = .5f;
    Vector3 rotation = Vector3.zero;
    [SerializeField]
    private Ease zoomEaseType;


    Camera cam;
    ProCamera2D proCam;

    [SerializeField]
    GameObject[] thingsToHide;
    [SerializeField]
    GameObject[] thingsToShow;

    void Start()
    {
        // Ordering by a random key drawn for each element shuffles the credits once per scene
        // start.
        deadlyDaysCredits = deadlyDaysCredits.OrderBy(c => Random.Range(0, deadlyDaysCredits.Length)).ToArray();

        cam = Camera.main;
        proCam = cam.GetComponent<ProCamera2D>();

        // The origin target marks the spot Finish sends the camera back to.
        originTarget.transform.position = cam.transform.position;
        originRotation = cam.transform.eulerAngles.z;
        originZoom = cam.orthographicSize;

        // Calling Finish here starts the scene in the normal view, following the origin target.
        SetObjectsVisibility(true);
        Finish();
    }

    public void InitiateCredits()
    {
        StopAllCoroutines();
        StartCoroutine(ShowAllCreditsRoutine());
    }

    /// <summary>
    /// True shows thingsToHide and hides thingsToShow; false, used during the tour, does the
    /// opposite.
    /// </summary>
    void SetObjectsVisibility(bool state)
    {
        foreach (var thingToHide in thingsToHide)
        {
            thingToHide.SetActive(state);
        }

        foreach (var thingToShow in thingsToShow)
        {
            thingToShow.SetActive(!state);
        }
    }

    IEnumerator ShowAllCreditsRoutine()
    {
        SetObjectsVisibility(false);

        for (int i = 0; i < deadlyDaysCredits.Length; i++)
        {
            var currentCredit = deadlyDaysCredits[i];

            FocusOnCredit(currentCredit);
            RotateCamera(currentCredit.FocusRotation);
            cam.DOOrthoSize(currentCredit.FocusZoom, zoomDuration).SetEase(zoomEaseType);

            if (currentCredit.OverrideFocusTime > 0)
            {
                yield return new WaitForSeconds(currentCredit.OverrideFocusTime);
            }
            else
            {
                yield return new WaitForSeconds(focusTime);
            }
        }

        // A fresh copy started after the last credit loops the tour until Finish or
        // InitiateCredits stops it.
        StartCoroutine(ShowAllCreditsRoutine());
    }

    private CreditDisplay creditDisplay;

    private void FocusOnCredit(GameCredit credit)
    {
        proCam.RemoveAllCameraTargets();
        proCam.AddCameraTarget(credit.InGameCharacter);

        // Looked up once and cached; if none exists the camera still moves but no text is shown.
        if (creditDisplay == null)
        {
            creditDisplay = FindObjectOfType<CreditDisplay>();
        }

        if (creditDisplay != null)
            creditDisplay.SetCredit(credit);
    }

    void RotateCamera(float targetRotation)
    {
        // Only z is changed; x and y of this field stay at zero.
        rotation.z = targetRotation;
        cam.transform.DORotate(rotation, zoomDuration).SetEase(zoomEaseType);

    }

    public void Finish()
    {
        StopAllCoroutines();
        SetObjectsVisibility(true);

        proCam.RemoveAllCameraTargets();
        proCam.AddCameraTarget(originTarget);

        RotateCamera(originRotation);
        cam.DOOrthoSize(originZoom, zoomDuration).SetEase(zoomEaseType);
    }
}
