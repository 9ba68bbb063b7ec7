using System;
using Tricks;
using UnityEngine;

namespace EndlessMode.Behaviours
{
    /// <summary>
    /// Completes the current task of the task stream when an ended trick has its part: Air an
    /// aerial trick, Spin a yaw of 180 or more, Flip a pitch of 360 or more, Roll a roll of 180 or
    /// more, Speed a drift.
    /// </summary>
    public class CompleteTaskOnTrickBehaviour : MonoBehaviour
    {
        [SerializeField]
        private TrickControlBehaviour _trickControl;

        void Awake()
        {
            _trickControl.TrickOccured += HandleTrickOccured;
        }

        void OnDestroy()
        {
            if (_trickControl != null)
            {
                _trickControl.TrickOccured -= HandleTrickOccured;
            }
        }

        void HandleTrickOccured(object sender, TrickEventArgs e)
        {
            TaskStreamBehaviour stream = LazySingletonBehaviour<TaskStreamBehaviour>.Instance;
            if (HasPart(e.Trick, stream.CurrentTask))
            {
                stream.CompleteTask();
            }
        }

        static bool HasPart(Trick trick, TaskType task)
        {
            switch (task)
            {
                case TaskType.Air:
                    return trick.Type == Trick.TrickType.Aerial;
                case TaskType.Spin:
                    return Math.Abs(trick.Yaw) >= 180;
                case TaskType.Flip:
                    return Math.Abs(trick.Pitch) >= 360;
                case TaskType.Roll:
                    return Math.Abs(trick.Roll) >= 180;
                default:
                    return trick.Type == Trick.TrickType.Drift;
            }
        }
    }
}
