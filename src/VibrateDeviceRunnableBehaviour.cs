/*
 * When run, vibrates the handheld device right away and then repeats the vibration after a fixed
 * delay in a coroutine, counting each vibration. The file also declares PushReceivedEventArgs,
 * event data holding a message, local and startup flags, and a payload dictionary.
 */
using System;
using UnityEngine;
using System.Collections;

public class VibrateDeviceRunnableBehaviour : AbstractRunnableBehaviour
{
    [SerializeField]
    private float _delayBeforeRepeatingVibration;
    [SerializeField]
    private int _numberOfRepeats;
    private int _repeatCount;

    public override void Run()
    {
        // The count starts from zero on every Run, and VibratePhone adds one per vibration.
        this._repeatCount = 0;

        this.StartCoroutine(this.StartVibrationLoopAfterDelay());
    }

    private IEnumerator StartVibrationLoopAfterDelay()
    {
        this.VibratePhone();

        // The do-while checks its condition only after one repeat. With _numberOfRepeats 3 the
        // device vibrates three times in all: the count goes 1, 2, then 3 and the loop stops. With
        // 0 or 1 it still vibrates twice.
        do
        {
            yield return new WaitForSeconds(this._delayBeforeRepeatingVibration);

            this.VibratePhone();
        }
        while (this._repeatCount < this._numberOfRepeats);

        this._repeatCount = 0;
    }
    private void VibratePhone()
    {
        Handheld.Vibrate();
        this._repeatCount++;
    }
}

/// <summary>
/// This type only carries data and sets none of its properties itself.
/// </summary>
public class PushReceivedEventArgs : EventArgs
{
    public string message{
        get;
        set;
    }
    public bool isLocal{
        get;
        set;
    }
    public bool onStartup{
        get;
        set;
    }
    public IDictionary payload{
        get;
        set;
    }
}
