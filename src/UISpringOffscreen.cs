/*
 * Reshapes the offscreen tween's factor into a spring before the base position update. A parabola
 * rises from 0 to the overshoot amount at the overshoot time, then a cosine eases back to 1. With
 * the defaults, t 0.45 gives 0.825, t 0.9 gives 1.1 and t 1 gives 1.
 */
using UnityEngine;

public class UISpringOffscreen : UITweenOffscreen
{
    [SerializeField]
    float m_overshootTime = 0.9f;

    [SerializeField]
    float m_overshootAmount = 1.1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        factor = SpringInterpolator(factor);
        
        base.OnUpdate(factor, isFinished);
    }

    float SpringInterpolator(float t)
    {
        if (t <= m_overshootTime)
            return RampUpInterpolator(t);
        else
            return RampDownInterpolator(t);
    }

    float RampUpInterpolator(float t)
    {
        float t0 = m_overshootTime;
        float amount = m_overshootAmount;
        float x = t - t0;
        return -x * x * amount / (t0 * t0) + amount;
    }

    float RampDownInterpolator(float t)
    {
        float t0 = m_overshootTime;
        float amount = m_overshootAmount;
        float x = (t - t0) / (1 - t0);
        float y = 0.5f * Mathf.Cos(x * Mathf.PI) + 0.5f;
        return 1 + y * (amount - 1);
    }
}
