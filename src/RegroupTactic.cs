/*
 * Toggles the regroup point at a tapped position. If the 2-unit circle there touches an existing
 * RegroupToken, the token is deactivated; otherwise it is moved there and activated, and all
 * living survivors re-evaluate their targets.
 */
using UnityEngine;

public class RegroupTactic : MonoBehaviour {

    [SerializeField]
    private RegroupToken regroupToken;

    public void RegroupForPos(Vector3 pos) {
        // A zero direction makes the cast a plain overlap test at pos.
        var hitResult = Physics2D.CircleCastAll(pos, 2f, Vector2.zero, 10f);
        
        if(hitResult.Length == 0) {
            regroupToken.Activate(pos);
            TacticHelpers.ForceTargetReEvaluationOfCharacters();
        } else {
            RegroupToken foundToken = null;
            foreach (var hit in hitResult) {
                if(hit.collider == null)
                    continue;

                foundToken = hit.collider.GetComponentInChildren<RegroupToken>();
                if (foundToken != null) {
                    break;
                }
            }

            if(foundToken == null) {
                regroupToken.Activate(pos);
                TacticHelpers.ForceTargetReEvaluationOfCharacters();
            } else {
                regroupToken.Deactivate();
            }
        }
    }

}
