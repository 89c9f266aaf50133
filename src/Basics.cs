using UnityEngine;
using DG.Tweening;

/// <summary>
/// A sample demonstrating basics (plus quick addition of loops)
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA;	// Cube on the left that will have a regular DoMove with loops added directly from the extension method
    public Transform cubeB;	// Cube on the right that will be animated with a to-based Tweener and a specific setup

    void Start()
    {
        // Basic initialization
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Tween cubeA's position by (-2, 2, 0) relative to its start, add yoyo loops
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Tween cubeB its position using DOTween.To
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
