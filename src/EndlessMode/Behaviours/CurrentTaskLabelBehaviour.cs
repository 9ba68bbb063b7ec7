/*
 * Shows the task stream's current task as label text. It is set once in Start and refreshed on
 * every Completed event, and the handler is removed in OnDestroy.
 */
using System;
using UnityEngine;
namespace EndlessMode.Behaviours
{
    [RequireComponent(typeof(UILabel))]
    public class CurrentTaskLabelBehaviour : MonoBehaviour
    {

        UILabel _label;
        TaskStreamBehaviour _stream;

        void Awake()
        {
            _label = GetComponent<UILabel>();

            _stream = LazySingletonBehaviour<TaskStreamBehaviour>.Instance;
            _stream.Completed += HandleCompleted;
        }

        void Start()
        {
            _label.text = _stream.CurrentTask.ToString();
        }

        void OnDestroy()
        {
            if (_stream != null)
            {
                _stream.Completed -= HandleCompleted;
            }
        }

        void HandleCompleted(object sender, EventArgs e)
        {
            // Completed fires after the old task is dequeued and before a replacement is enqueued,
            // so this reads the next task in line.
            _label.text = _stream.CurrentTask.ToString();
        }
    }
}
