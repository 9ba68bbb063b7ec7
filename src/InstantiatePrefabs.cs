/*
 * Awake instantiates each configured prefab and attaches it to its configured parent, keeping the
 * prefab's local position, rotation and scale.
 */
using UnityEngine;

public class InstantiatePrefabs : MonoBehaviour
{
    [SerializeField] private PrefabInit[] PrefabsToInitialize;

    [System.Serializable]
    public class PrefabInit
    {
        [SerializeField] private GameObject prefab;
        [SerializeField] private Transform parent;

        public void Initialize()
        {
            GameUtils.Instantiate(parent, prefab);
        }
    }

    void Awake()
    {
        foreach (var prefab in PrefabsToInitialize)
        {
            prefab.Initialize();
        }
    }
}
