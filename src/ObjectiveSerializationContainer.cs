/*
 * Serializable wrapper that holds objective DTOs as one list for serialization.
 */
using System.Collections.Generic;
using BitStrap;
using ZENRIVAN.SaveX;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ObjectiveSerializationContainer
{
    public List<ObjectiveDTO> Objectives = new List<ObjectiveDTO>();
}
