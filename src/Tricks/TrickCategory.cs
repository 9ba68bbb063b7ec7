/*
 * Serializable trick categories (flips, back flips, and left or right rolls), with Unknown as the
 * zero default.
 */
using SpheroUnityPlugin;
using System;
using UnityEngine;
using Oval;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin.ThreeAxisAccelerometer;

namespace Tricks
{
	[Serializable]
	public enum TrickCategory
	{
		Unknown,
		Flip,
		BackFlip,
		RightRoll,
		LeftRoll
	}
}
