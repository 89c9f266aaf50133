/*
 * Shows a first-purchase bonus element only while no in-app purchase has been made, and removes it
 * once the rewarder reports a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusFirstPurchaseRepresentation : MonoBehaviour {


    InAppRewarder inApp;

    void Start()
    {
        inApp = FindObjectOfType<InAppRewarder>();
        if(!InAppRewarder.CheckIfFirstPurchase()) { 
            DestroyMyself();
        }
        else
        {
            inApp.PurchasedInApp += DestroyMyself;
        }
            
    }

    void DestroyMyself()
    {
        // Unsubscribing before destruction keeps the rewarder from calling into a destroyed
        // object; when nothing was subscribed, removal does nothing.
        inApp.PurchasedInApp -= DestroyMyself;

        Destroy(gameObject);
    }

   
}
