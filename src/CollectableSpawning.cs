/*
 * Keeps one collectable at a time in the play area. StartSpawning waits each frame until PlayArea
 * is configured and then spawns one. Each collection spawns the next, unless this component has
 * been destroyed.
 */
using UnityEngine;
using System.Collections;

public class CollectableSpawning : MonoBehaviour
{
    [SerializeField]
    private Collectable m_collectablePrefab = null;
    [SerializeField]
    private PlayArea m_playArea = null;


    Transform m_playAreaTransform;

    Rect m_spawnSpriteRect;
    bool m_destroyed;

    void Awake()
    {
        var spriteRenderer = m_collectablePrefab.GetComponent<SpriteRenderer>();
        var sprite = spriteRenderer.sprite;
        m_spawnSpriteRect = sprite.rect;
    }


    void OnDestroy()
    {
        m_destroyed = true;
    }
    public void StartSpawning()
    {
        m_playAreaTransform = m_playArea.transform;
        StartCoroutine(StartSpawningAfterConfiguringPlayArea());
    }

    IEnumerator StartSpawningAfterConfiguringPlayArea()
    {
        while (!m_playArea.Configured)
        {
            yield return null;
        }
        Spawn();
    }

    void Spawn()
    {
        Bounds bounds = m_playArea.Bounds;

        // Each axis is a random value in [-1, 1] times half of bounds size minus sprite rect size,
        // then offset by the bounds center in play area local space; width 10 and rect width 2
        // give x from -4 to 4.
        Vector3 position = new Vector3(
            (Random.value * 2f - 1f) * (bounds.size.x - m_spawnSpriteRect.size.x) * 0.5f,
            (Random.value * 2f - 1f) * (bounds.size.y - m_spawnSpriteRect.size.y) * 0.5f);


        var spawnedInstance = GameUtils.Instantiate(m_playAreaTransform, m_collectablePrefab);

        if (spawnedInstance != null)
        {
            spawnedInstance.transform.localPosition = position + bounds.center;
            spawnedInstance.OnCollected += HandleCollected;
        }
    }
    private void HandleCollected(Collector collector)
    {
        if (m_destroyed) { return; }
        Spawn();
    }
}
