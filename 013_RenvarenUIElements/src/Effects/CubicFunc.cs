/*
 * Cubic ease-in-out: the output speeds up until t = 0.5 and then slows symmetrically. For example,
 * t = 0.25 doubles to 0.5 and gives 0.0625, while t = 1 gives 1.
 */
namespace Renvaren.UIElements.Effects
{
	public class CubicFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			t *= 2;
			if (t < 1) return 0.5f * t * t * t;
			t -= 2;
			return 0.5f * (t * t * t + 2);
		}
	}
}
