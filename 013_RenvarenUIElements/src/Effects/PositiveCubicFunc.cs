/*
 * Cubic ease-in, t^3: it starts slow, and 0.5 maps to 0.125.
 */
namespace Renvaren.UIElements.Effects
{
	public class PositiveCubicFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return t * t * t;
		}
	}
}
