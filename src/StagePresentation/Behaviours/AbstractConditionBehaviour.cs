/*
 * Scene components that build condition objects. Each subclass supplies a fresh condition, and
 * GetNewCondition may wrap it in a ReverseCondition, then recursively builds and attaches the
 * conditions of the configured precondition components and stamps the resolution code. The last
 * built condition is kept so it can be cleaned up when the component is destroyed. The generic
 * subclass only adds typed casts of the same members.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours
{	
	public abstract class AbstractConditionBehaviour<T> : AbstractConditionBehaviour
        where T : ICondition
    {
        public new T Condition { get { return (T)base.Condition; }}
        
        public new T GetNewCondition()
        {
            return (T)base.GetNewCondition();
        }
        
    }
    
	public abstract class AbstractConditionBehaviour : MonoBehaviour
	{
        [SerializeField]
        private AbstractConditionBehaviour[] _preconditions;

        [SerializeField]
        private bool _reverse = false;

        [SerializeField]
        private ConditionResolution _resolution;
		#region Properties

		public ICondition Condition
		{
			get;
			private set;
		}

		#endregion

		#region Class Methods
		
		protected abstract ICondition GetCondition();

		/// <summary>
		/// Constructs a condition along with and preconditions attributed to the condition.
		/// </summary>
		public ICondition GetNewCondition()
		{
			// GetCondition runs on each call, so every call replaces Condition with a new object.
			Condition = (_reverse) ? new ReverseCondition(GetCondition()) : GetCondition();
            
            if (_preconditions != null)
            {
                foreach (var precondition in _preconditions)
                {
                	// Each precondition component rebuilds its own chain, so nested preconditions
                	// are also created fresh.
                	var condition = precondition.GetNewCondition();
					Condition.AddPrecondition(condition);
                }
            }
            
            // Stored as the enum's integer value.
            Condition.ResolutionCode = (int)_resolution;

            return Condition;
		}

		private void OnDestroy()
		{
			// The lifetime of a condition is strictly tied to the Unity life cycle.
			if (Condition != null)
			{
				Condition.Cleanup();
			}
		}

		#endregion
		
	

		
	}
}
