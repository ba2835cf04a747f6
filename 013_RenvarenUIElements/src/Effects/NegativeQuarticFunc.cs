/*
 * Quartic ease-out, 1 - (t-1)^4: it starts fast, and 0.5 maps to 0.9375.
 */
namespace Renvaren.UIElements.Effects
{
	public class NegativeQuarticFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			t--;
			return -(t * t * t * t - 1);
		}
	}
}
