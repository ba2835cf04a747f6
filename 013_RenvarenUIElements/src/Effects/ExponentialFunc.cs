/*
 * Exponential ease-in-out: t is doubled, values below 1 take the rising branch, and the rest take
 * the mirrored, settling branch.
 */
using System;

namespace Renvaren.UIElements.Effects
{
	public class ExponentialFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			// The formulas give about 0.0005 at 0 and 0.9995 at 1, so the ends return exactly 0
			// and 1.
			if (t == 0)
				return 0;

			if (t == 1)
				return 1;

			t *= 2;
			if (t < 1) return (float)(0.5 * Math.Pow(2, 10 * (t - 1)));
			return (float)(0.5 * (-Math.Pow(2, -10 * (t - 1)) + 2));
		}
	}
}
