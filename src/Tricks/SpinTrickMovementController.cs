/*
 * Turns a 2D input into left and right motor values. The vector is capped at length one and
 * rotated by minus 45 degrees. It is then scaled so its larger component equals the input length,
 * and finally multiplied by 4095.
 */
using System;
using UnityEngine;

namespace Tricks
{
	public class SpinTrickMovementController
	{
		static float REAL_PART = (float)Math.Cos(-0.7853981633974483);
		static float IMAG_PART = (float)Math.Sin(-0.7853981633974483);

		public SpinTrickMovementController ()
		{
		}

		public float LastLeftPwm
		{
			get;
			set;
		}

		public float LastRightPwm
		{
			get;
			set;
		}

		public void CalculateNewPwm(Vector2 delta)
		{
			Vector2 v = new Vector2(delta.x, delta.y);
			
			if(v.magnitude > 1)
			{
				v.Normalize();
			}

			float c = v.x * REAL_PART ;
			float d = -v.y * IMAG_PART;
			float e = v.x * IMAG_PART;
			float f = v.y * REAL_PART;
			float x = c + d;
			float y = e + f;
			float size;
			
			// Example: input (0, 1) rotates to about (0.707, 0.707), and dividing by 0.707 then
			// scaling gives (4095, 4095).
			if (Math.Abs(x) > Math.Abs(y)) 
			{
				size = Math.Abs(x);
			} else {
				size = Math.Abs(y);		
			}

			// Zero input would divide by zero here; size 1 leaves both outputs at zero.
			if(size == 0)
			{
				size = 1;
			}
			
			x /= size;
			y /= size;
			
			x *= v.magnitude;
			y *= v.magnitude;

			x *= 4095f;
			y *= 4095f;

			LastLeftPwm = x;
			LastRightPwm = y;
		}
	}
}
