/*
 * A pickup worth a serialized number of points: collecting it credits the collector, notifies
 * OnCollected listeners with that collector, then destroys its own GameObject.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public delegate void CollectedDelegate(Collector collector);

    [SerializeField]
    private int m_points = 0;

    public int Points {
        get {
            return m_points;
        }
    }

    public event CollectedDelegate OnCollected;

    public void Collect(Collector collector) {
        collector.AddScore(Points);
        if(OnCollected != null){
            OnCollected(collector);
        }
        GameObject.Destroy(gameObject);
    }
}
