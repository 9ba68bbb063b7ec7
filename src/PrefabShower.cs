/*
 * Holds one serialized MonoBehaviour reference and declares a nested exception type; nothing here
 * acts.
 */
using System;
using StagePresentation.Behaviours;
using UnityEngine;

[Serializable]
public class PrefabShower
{
    [Serializable]
    public class NotAPrefabRootTypeException : Exception
    {
    }

    [SerializeField] private MonoBehaviour _showRootBehaviour;
}
