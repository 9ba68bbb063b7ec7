/*
 * Base component for objects that are shown and later dismissed. Show reuses the object when it is
 * already active in the scene, and otherwise clones it. In both cases it turns each serialized
 * condition behaviour into a live condition in EndConditions. Dismiss destroys the object and
 * raises Dismissed. The generic subclass only narrows Show's return type, and yields null when the
 * shown object is not a T.
 */
using System.Collections.Generic;
using StagePresentation.Behaviours;
using StagePresentation.Conditions;
using UnityEngine;

public abstract class AbstractShowRootBehaviour<T> : AbstractShowRootBehaviour where T : AbstractShowRootBehaviour {
    public new T Show() {
        return base.Show() as T;
    }
}

public abstract class AbstractShowRootBehaviour : MonoBehaviour
{
    public event System.EventHandler<System.EventArgs> Dismissed;

    [SerializeField]
    private AbstractConditionBehaviour[] _endConditions;

    private List<ICondition> _realEndConditions = new List<ICondition>();

    public List<ICondition> EndConditions {
        get { return _realEndConditions; }
    }

    public void Dismiss() {
        // Unity defers Destroy to the end of the frame, so Dismissed handlers still see a live
        // object.
        Destroy(gameObject);
        if (Dismissed != null) {
            Dismissed(this, System.EventArgs.Empty);
        }
    }

    public AbstractShowRootBehaviour Show() {
        AbstractShowRootBehaviour behaviour;
        if (gameObject.activeInHierarchy) {
            behaviour = this;
        }
        else {
            behaviour = (AbstractShowRootBehaviour)Instantiate(this);
        }
        behaviour.InitializeEndConditions();
        return behaviour;
    }

    private void InitializeEndConditions() {
        if (_endConditions != null) {
            foreach (var behaviour in _endConditions) {
                if (behaviour == null) {
                    // Logs the object name and skips the empty slot.
                    Debug.Log(gameObject.name);
                    continue;
                }
                // Conditions are appended in array order, and the list is never cleared here.
                EndConditions.Add(behaviour.GetNewCondition());
            }
        }
    }

}
