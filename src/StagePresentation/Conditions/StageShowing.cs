/*
 * Condition that is met while its stage is showing and every added precondition is met. IsMet is
 * evaluated fresh on each read, and Cleanup cleans up and then drops the preconditions.
 */
using System;
using System.Collections.Generic;

namespace StagePresentation.Conditions
{
	public class StageShowing : ICondition
	{
		private readonly Stage _stage;

		private readonly List<ICondition> _preconditions = new List<ICondition>();

		public StageShowing(Stage stage)
		{
			_stage = stage;
		}
		public event EventHandler<ConditionMetEventArgs> Met;

		public void AddPrecondition(ICondition precondition)
		{
			_preconditions.Add(precondition);
		}

		public bool IsMet
		{
			// Preconditions are checked first. With none added, the result is just the stage's
			// IsShowing.
			get { return ArePreconditionsMet() && _stage.IsShowing; }
		}

		public int ResolutionCode { get; set; }

		private bool ArePreconditionsMet()
		{
			bool arePreconditionsMet = true;
			// Visits every precondition without stopping early, so each IsMet getter is read even
			// after one returns false.
			foreach (var condition in _preconditions)
			{
				if (!condition.IsMet)
				{
					arePreconditionsMet = false;
				}
			}
			return arePreconditionsMet;
		}

		public void Cleanup()
		{
			foreach (var condition in _preconditions)
			{
				condition.Cleanup();
			}

			// After clearing, IsMet depends only on the stage.
			_preconditions.Clear();
		}
	}

}
