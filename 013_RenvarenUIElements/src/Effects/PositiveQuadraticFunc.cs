/*
 * Quadratic ease-in, t^2: it starts slow, and 0.5 maps to 0.25.
 */
namespace Renvaren.UIElements.Effects
{
	public class PositiveQuadraticFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return t * t;
		}
	}
}
