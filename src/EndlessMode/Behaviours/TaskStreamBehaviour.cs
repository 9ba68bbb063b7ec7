/*
 * Singleton queue of random TaskType values that starts with ten entries in Awake. CompleteTask
 * drops the front task, raises Completed, then enqueues a new random task, so each completion
 * leaves the length unchanged. CurrentTask is the front entry.
 */
using System;
using System.Collections.Generic;
using StagePresentation.Conditions;

namespace EndlessMode.Behaviours
{
    public class TaskStreamBehaviour : LazySingletonBehaviour<TaskStreamBehaviour>, ITaskMonitor
    {

        Queue<TaskType> _taskQueue;

        public TaskType CurrentTask
        {
            get { return Tasks.Peek(); }
        }

        public Queue<TaskType> Tasks
        {
            get { return _taskQueue; }
            private set { _taskQueue = value; }
        }

        void Awake()
        {
            _taskQueue = new Queue<TaskType>();
            SetTasks();
        }

        void SetTasks()
        {
            for (int i = 0; i < 10; i++)
            {
                AddTask();
            }
        }

        public void AddTask()
        {
            Tasks.Enqueue(EnumHelpers.GetRandomEnum<TaskType>());
        }

        public void CompleteTask()
        {
            // Requires Awake to have run first; on an empty queue Dequeue throws
            // InvalidOperationException.
            Tasks.Dequeue();
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
            AddTask();
        }

        public event EventHandler<EventArgs> Completed;
    }
}
