/*
 * Wraps another condition and reports its negation through IsMet. ResolutionCode reads and writes
 * straight through to the wrapped condition. Preconditions are only stored, and Cleanup cleans
 * them up before the wrapped condition.
 */
using System;
using System.Collections.Generic;

namespace StagePresentation.Conditions
{
    public class ReverseCondition : ICondition
    {
		private ICondition _condition;
        private readonly List<ICondition> _preconditions = new List<ICondition>();

        public ReverseCondition(ICondition condition, int resolutionCode = 0)
        {
            _condition = condition;
            // Assigns through the property, so this overwrites the wrapped condition's own
            // resolution code, with 0 by default.
            ResolutionCode = resolutionCode;
        }

        public event EventHandler<ConditionMetEventArgs> Met;

        public bool IsMet
        {
			get
            {
				return !_condition.IsMet;
            }
        }

        public int ResolutionCode
        {
			get
            {
				return _condition.ResolutionCode;
            }
            set
            {
				_condition.ResolutionCode = value;
            }
        }

        public void AddPrecondition(ICondition precondition)
        {
            _preconditions.Add(precondition);
        }

        public void Cleanup()
        {
			foreach(var condition in _preconditions)
            {
				condition.Cleanup();
            }
            _condition.Cleanup();
        }
    }
}
