/*
 * Wraps a Stage in a Unity component. Awake fills the stage with fresh conditions built from the
 * serialized condition behaviours, then with the serialized runnables: preconditions, start
 * conditions and end conditions first, then start and end runnables. The stage's Started and Ended
 * events are re-raised with this component as sender. The stage is created lazily on first read of
 * the Stage property, and that is also when this component subscribes to its events. So OnDestroy
 * only unsubscribes when a stage exists.
 */
using StagePresentation.Conditions;
using UnityEngine;

namespace StagePresentation.Behaviours {
	public class StageBehaviour : MonoBehaviour {
		public Stage Stage {
			get {
				// The first read builds the stage with the serialized view and hooks its events;
				// later reads return the same instance. Awake triggers this as soon as it adds any
				// non-null condition or any runnable entry; otherwise the first outside read does.
				_stage = _stage == null ? GetNewStage() : _stage;
				return _stage;
			}
		}

		public event System.EventHandler<System.EventArgs> Started;
		public event System.EventHandler<StageEndedEventArgs> Ended;

		private Stage _stage;

		/// <summary>
		/// Passed to each new Stage at construction; changing it later does not affect an already
		/// created stage.
		/// </summary>
		[SerializeField] private AbstractStageViewBehaviour _view;

		[SerializeField] private AbstractConditionBehaviour[] _preconditions;
		[SerializeField] private AbstractConditionBehaviour[] _startConditions;
		[SerializeField] private AbstractConditionBehaviour[] _endConditions;

		[SerializeField] private AbstractRunnableBehaviour[] _startRunnables;
		[SerializeField] private AbstractRunnableBehaviour[] _endRunnables;

		private void Awake() {
			AddConditions();
			AddRunnables();
		}

		private void OnDestroy() {
			if (_stage != null) {
				_stage.Started -= HandleStarted;
				_stage.Ended -= HandleEnded;
			}
		}

		private Stage GetNewStage() {
			Stage stage = new Stage(_view);
			stage.Started += HandleStarted;
			stage.Ended += HandleEnded;

			return stage;
		}

		/// <summary>
		/// Re-raises with this component as sender, so listeners see the behaviour rather than the
		/// inner stage; the event args pass through unchanged, including the resolution code.
		/// </summary>
		private void HandleEnded(object sender, StageEndedEventArgs e) {
			if (Ended != null) {
				Ended(this, e);
			}
		}

		private void HandleStarted(object sender, System.EventArgs e) {
			if (Started != null) {
				Started(this, e);
			}
		}
		
		private void AddConditions() {
			AddPreConditions();
			AddStartConditions();
			AddEndConditions();
		}

		/// <summary>
		/// Each condition behaviour produces a fresh condition instance; a null array or element is
		/// skipped.
		/// </summary>
		private void AddPreConditions() {
			if (_preconditions != null) {
				foreach (AbstractConditionBehaviour condition in _preconditions) {
					if (condition != null) {
						ICondition newCondition = condition.GetNewCondition();
						Stage.AddPrecondition(newCondition);
					}
				}
			}
		}

		private void AddStartConditions() {
			if (_startConditions != null) {
				foreach (AbstractConditionBehaviour condition in _startConditions) {
					if (condition != null) {
						ICondition newCondition = condition.GetNewCondition();
						Stage.AddStartCondition(newCondition);
					}
				}
			}
		}

		private void AddEndConditions() {
			if (_endConditions != null) {
				foreach (AbstractConditionBehaviour condition in _endConditions) {
					if (condition != null) {
						ICondition newCondition = condition.GetNewCondition();
						Stage.AddEndCondition(newCondition);
					}
				}
			}
		}

		private void AddRunnables() {
			AddStartRunnables();
			AddEndRunnables();
		}

		/// <summary>
		/// Unlike the condition arrays, elements are not null-checked here; every entry, null or
		/// not, is handed to the stage.
		/// </summary>
		private void AddStartRunnables() {
			if (_startRunnables != null) {
				foreach (AbstractRunnableBehaviour runnable in _startRunnables) {
					Stage.AddStartRunnable(runnable);
				}
			}
		}

		private void AddEndRunnables() {
			if (_endRunnables != null) {
				foreach (AbstractRunnableBehaviour runnable in _endRunnables) {
					Stage.AddEndRunnable(runnable);
				}
			}
		}
	}
}
