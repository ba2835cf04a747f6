/*
 * Quadratic ease-in-out: doubled values below 1 use 0.5t^2, and the rest mirror it. For example,
 * 0.75 gives 0.875.
 */
namespace Renvaren.UIElements.Effects
{
	public class QuadraticFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			t *= 2;
			if (t < 1) return 0.5f * t * t;
			t--;
			return -0.5f * (t * (t - 2) - 1);
		}
	}
}
