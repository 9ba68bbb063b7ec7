/*
 * Base for all conditions. It holds a resolution code, a list of preconditions and a Met event.
 * Subclasses call Evaluate when their trigger fires. Evaluate sets IsMet and raises Met, carrying
 * the resolution code, only if every precondition already reports IsMet; an empty list counts as
 * met.
 */
using System;
using System.Collections.Generic;

namespace StagePresentation.Conditions {
	public abstract class AbstractCondition : ICondition {
		private readonly List<ICondition> _preconditions = new List<ICondition>();

		protected AbstractCondition(int resolutionCode) {
			ResolutionCode = resolutionCode;
		}
		#region ICondition

		public int ResolutionCode { get; set; }
		public event EventHandler<ConditionMetEventArgs> Met;

		public bool IsMet { get; protected set; }

		public void AddPrecondition(ICondition precondition) {
			_preconditions.Add(precondition);
		}

		protected void Evaluate() {
			// When a precondition is unmet, IsMet is left unchanged and no event is raised; the
			// condition waits for its next trigger.
			if (ArePreconditionsMet) {
				IsMet = true;

				if (Met != null) {
					Met(this, new ConditionMetEventArgs {ResolutionCode = ResolutionCode});
				}
			}
		}

		private bool ArePreconditionsMet {
			get {
				foreach (ICondition precondition in _preconditions) {
					if (!precondition.IsMet) {
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Cascades cleanup through the preconditions first, skipping null entries, then lets the
		/// subclass release its own subscriptions.
		/// </summary>
		public void Cleanup() {
			foreach (ICondition precondition in _preconditions) {
				if (precondition != null) {
					precondition.Cleanup();
				}
			}
			CleanupConditions();
		}

		#endregion

		protected abstract void CleanupConditions();
	}
}
