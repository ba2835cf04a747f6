/*
 * Exponential ease-out, 1 - 2^(-10t). t = 1 gives about 0.999 rather than exactly 1.
 */
using System;

namespace Renvaren.UIElements.Effects
{
	public class NegativeExponentialFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			if (t != 0)
				return -(float)Math.Pow(2, -10 * t) + 1;
			else
				return 0;
		}
	}
}
