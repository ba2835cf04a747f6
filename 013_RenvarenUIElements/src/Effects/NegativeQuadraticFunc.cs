/*
 * Quadratic ease-out, 2t - t^2: it starts fast, and 0.5 maps to 0.75.
 */
namespace Renvaren.UIElements.Effects
{
	public class NegativeQuadraticFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return -t * (t - 2);
		}
	}
}
