using UnityEngine;
using DG.Tweening;

/// <summary>
/// A simple sample demonstrating how Sequences work
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Create a Sequence
        Sequence mySequence = DOTween.Sequence();
        //	- then Append a 1 second MoveY animation
        mySequence.Append(target.DOMoveY(2, 1));
        //	- Join a 1 second rotation that will happen when the sequence gets to the position that we just inserted
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        //	- Append a 1 second ScaleY animation
        mySequence.Append(target.DOScaleY(0.2f, 1));
        //	- then Insert a relative X animation spanning the current sequence duration at 0s
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
        //	- Finally, set loops
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
