/*
 * Holds an inspector-assigned array of ScriptableObject assets and declares no behavior of its
 * own.
 */
using UnityEngine;

public class ScriptableObjectInjector : MonoBehaviour
{
    [SerializeField]
    private ScriptableObject[] injects;

}
