/*
 * Stage views that create their show-root from a prefab on Show, dismiss it on Hide, and drop
 * their reference when the shown instance dismisses itself. Show does nothing while an instance
 * exists, and Hide does nothing without one. The generic subclass casts the instance to its
 * expected type and hands it to a typed OnShow hook, where dependencies are injected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Behaviours;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours
{
    public abstract class AbstractStageViewBehaviour<T>: AbstractStageViewBehaviour
        where T : AbstractShowRootBehaviour
    {
        protected abstract void OnShow(T viewInstance);
        
        protected override void OnShow(AbstractShowRootBehaviour viewInstance)
        {
            OnShow((T)viewInstance);
        }
    }
    
    public abstract class AbstractStageViewBehaviour: MonoBehaviour, IView
    {
        [SerializeField]
        private AbstractShowRootBehaviour _viewPrefab;
        
        private AbstractShowRootBehaviour _viewInstance;
        
        protected virtual void OnShow(AbstractShowRootBehaviour viewInstance)
        {
        }
        
        #region IView implementation
        
        /// <summary>
        /// Reads through to the current instance, so it is usable only between Show and Hide or
        /// dismissal.
        /// </summary>
        public List<ICondition> EndConditions
        {
            get
            {
                return _viewInstance.EndConditions;
            }
        }
        
        public void Show()
        {
            if (_viewInstance == null)
            {
                // Constructs a View, and all its dependencies.
                
                _viewInstance = _viewPrefab.Show();
                
                _viewInstance.Dismissed += HandleDismissed;
                
                // Runs after the instance is stored and the Dismissed handler is attached.
                OnShow(_viewInstance);
                
            }
        }
        
        public void Hide()
        {
            if (_viewInstance != null)
            {
                // Begins the cleanup of a shown View.
                _viewInstance.Dismiss();
                _viewInstance = null;
            }
        }
        
        #endregion
        
        private void HandleDismissed(object sender, EventArgs e)
        {
            // Unsubscribing before clearing stops the dismissed instance from calling back into
            // this view.
            _viewInstance.Dismissed -= HandleDismissed;
            
            _viewInstance = null;

        }
        
    }
}
