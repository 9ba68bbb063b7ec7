/*
 * Shows and hides one view as a step of a presentation. A start condition's Met calls Start only
 * when every precondition reports IsMet. Starting shows the view, runs the start runnables and
 * raises Started, and then the view's end conditions are subscribed. Any end condition's Met calls
 * End with that condition's resolution code, which hides the view, runs the end runnables and
 * raises Ended. IsShowing guards both changes, so repeated calls do nothing.
 */
using System;
using System.Collections.Generic;
using StagePresentation.Conditions;

namespace StagePresentation
{
    public class Stage
    {
        private IView _view;
        private float _fixedTime;

        public Stage(IView view)
        {
            _view = view;
        }

        private List<ICondition> _preconditions = new List<ICondition>();
        private List<ICondition> _startConditions = new List<ICondition>();
        private List<ICondition> _endConditions = new List<ICondition>();
        private List<Presentations.IRunnable> _startRunnables = new List<Presentations.IRunnable>();
        private List<Presentations.IRunnable> _endRunnables = new List<Presentations.IRunnable>();

        /// <summary>
        /// An empty precondition list counts as met.
        /// </summary>
        private bool ArePreconditionsMet
        {
            get
            {
                foreach (var condition in _preconditions)
                {
                    if (!condition.IsMet)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public event EventHandler<EventArgs> Started;

        public event EventHandler<StageEndedEventArgs> Ended;

        public void AddPrecondition(ICondition precondition)
        {
            _preconditions.Add(precondition);
        }

        public void AddStartCondition(ICondition condition)
        {
            _startConditions.Add(condition);
            condition.Met += HandleStartConditionMet;
        }

        public void AddEndCondition(ICondition condition)
        {
            _endConditions.Add(condition);
            condition.Met += HandleEndConditionMet;
        }

        private void AddEndConditions(List<ICondition> endConditions)
        {
            // A view that returns null for EndConditions adds none.
            if (endConditions != null)
            {
                foreach (var condition in endConditions)
                {
                    AddEndCondition(condition);
                }
            }
        }

        void HandleEndConditionMet(object sender, ConditionMetEventArgs e)
        {
            End(e.ResolutionCode);
        }

        void HandleStartConditionMet(object sender, EventArgs e)
        {
            if (ArePreconditionsMet)
            {
                Start();
                // End conditions are added after Start, so they take effect only once the stage is
                // shown. Each later start adds them again, and the IsShowing check in End makes
                // the repeat calls for one Met do nothing.
                AddEndConditions(_view.EndConditions);
            }
        }

        public bool IsShowing { get; private set; }
        /// <summary>
        /// Direct calls skip the preconditions and do not attach the view's end conditions; only
        /// HandleStartConditionMet does both.
        /// </summary>
        public void Start()
        {
            if (!IsShowing)
            {
                // IsShowing is set before Show and the runnables, so a runnable or Started handler
                // that calls Start again does nothing.
                IsShowing = true;
                _view.Show();
                RunRunnables(_startRunnables);
                if (Started != null)
                {
                    Started(this, EventArgs.Empty);
                }
            }
        }

        public void End(int resolutionCode)
        {
            if (IsShowing)
            {
                // Cleared first for the same reason, so End called again from a runnable or Ended
                // handler does nothing.
                IsShowing = false;
                _view.Hide();
                RunRunnables(_endRunnables);
                if (Ended != null)
                {
                    Ended(this, new StageEndedEventArgs { ResolutionCode = resolutionCode });
                }
            }
        }

        public void AddStartRunnable(Presentations.IRunnable startRunnable)
        {
            _startRunnables.Add(startRunnable);
        }

        public void AddEndRunnable(Presentations.IRunnable endRunnable)
        {
            _endRunnables.Add(endRunnable);
        }

        private void RunRunnables(List<Presentations.IRunnable> runnables)
        {
            if (runnables != null)
            {
                foreach(var runnable in runnables)
                {
                    runnable.Run();
                }
            }
        }
    }
}
