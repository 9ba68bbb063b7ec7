/*
 * Hides an object while a stunt cam is connected and shows it again otherwise, but only when the
 * device is in a supported orientation. Update polls the connection every frame, and the
 * orientation handler applies the same rule using the event's orientation. Both paths act on the
 * object's real active state, so changes made elsewhere are respected. Outside stunt cam mode in
 * an unsupported orientation, the object keeps whatever state it has.
 */
using System;
using System.Collections.Generic;
using DataShare.Behaviours;
using UnityEngine;

namespace Behaviours
{
    public class DisableObjectDuringStuntCamBehaviour : MonoBehaviour
    {

        [SerializeField]
        private GameObject _objectToDisable;
        [SerializeField]
        private PeripheralDataShareControlBehaviour _dataShareControl;
        [SerializeField]
        private List<DeviceOrientation> _supportedOrientations;

        /// <summary>
        /// Copy of the target's activeSelf, refreshed in Start and at the top of every Update so
        /// the checks below see the current state.
        /// </summary>
        private bool _objectCurrentlyEnabled = false;
        private DeviceOrientationBehaviour _deviceOrientation;

        private void Awake()
        {
            _deviceOrientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _deviceOrientation.OrientationChanged += new EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        }

        private void OnDestroy()
        {
            if (_deviceOrientation != null)
            {
                _deviceOrientation.OrientationChanged -= new EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
            }
        }

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e){
            // Events for unlisted orientations change nothing; Update still hides the object on
            // the next frame if a stunt cam is connected.
            if(_supportedOrientations.Contains(e.CurrentOrientation)){
                if (IsStuntCamMode()){
                    if (_objectCurrentlyEnabled)
                    {
                        DisableObject();
                    }
                }
                else {
                    if (_objectCurrentlyEnabled == false){
                        EnableObject();
                    }
                }

            }
        }

        void Start()
        {
            _objectCurrentlyEnabled = _objectToDisable.activeSelf;
        }

        void Update()
        {
            _objectCurrentlyEnabled = _objectToDisable.activeSelf;

            if (IsStuntCamMode())
            {
                // The enabled check makes the log and SetActive run once per transition rather
                // than every frame.
                if (_objectCurrentlyEnabled)
                {
                    DebugLogManager.Log("DisableObjectDuringStuntCamBehaviour+Disabling object",DebugLogManager.LogLevel.Info);
                    DisableObject();
                }
            }
            else {
                // Example: the stunt cam disconnects while the object is hidden and the last good
                // orientation is Portrait. If Portrait is listed, the object is shown; otherwise
                // it stays hidden.
                if (_objectCurrentlyEnabled == false && _supportedOrientations.Contains(_deviceOrientation.LastGoodOrientation)){
                    DebugLogManager.Log("DisableObjectDuringStuntCamBehaviour+Re-Enabling Object", DebugLogManager.LogLevel.Info);
                    EnableObject();
                } 
            }
        }

        bool IsStuntCamMode(){
            return _dataShareControl.StuntCamConnected;
        }

        void EnableObject(){
            _objectToDisable.SetActive(true);
            _objectCurrentlyEnabled = true;
        }

        void DisableObject(){
            _objectToDisable.SetActive(false);
            _objectCurrentlyEnabled = false;
        }
    }    
}
