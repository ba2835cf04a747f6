/*
 * Cubic ease-out, (t-1)^3 + 1: it starts fast and settles, and 0.5 maps to 0.875.
 */
namespace Renvaren.UIElements.Effects
{
	public class NegativeCubicFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			t--;
			return t * t * t + 1;
		}
	}
}
