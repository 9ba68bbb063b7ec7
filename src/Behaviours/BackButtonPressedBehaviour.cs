/*
 * Routes the Escape key to registered back-press consumers. A release acts only after a press has
 * been seen, and it pops one consumer and invokes it. So each registered action handles at most
 * one press and must be added again to handle another.
 */
using System;
using UnityEngine;
using Util;

namespace Behaviours
{
    /**
     * This holds a reference to the Backpress consumers
     */
    public class BackButtonPressedBehaviour : LazySingletonBehaviour<BackButtonPressedBehaviour>, IActionListenable
    {
        private bool _backKeyPressed;

        private ModifiableStack<Action> _consumers = new ModifiableStack<Action> ();

        void Update()
        {
            if(UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                _backKeyPressed = true;
            }
            else if(UnityEngine.Input.GetKeyUp(KeyCode.Escape) && _backKeyPressed)
            {
                // With no consumers left, the release is ignored.
                if (_consumers.Count > 0)
                {
                    var action = _consumers.Pop ();
                    action ();
                } 
            }
        }

        public void AddActionListener (Action action)
        {
            _consumers.Push (action);
        }

        public void RemoveActionListener (Action action)
        {
            _consumers.Remove (action);
        }
    }
}
