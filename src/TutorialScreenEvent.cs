using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One tutorial screen: the object shown, its speech bubble and the event fired when it shows.
/// </summary>
[Serializable]
public class TutorialScreenEvent
{
    public GameObject tutorialScreen;
    public SpeechBubble SpeechBubble;
    public UnityEvent UnityEvent;
}
