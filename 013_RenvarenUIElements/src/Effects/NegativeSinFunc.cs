/*
 * Sine ease-out, sin(t*pi/2): it starts fast, and 0.5 maps to about 0.707.
 */
namespace Renvaren.UIElements.Effects
{
	public class NegativeSinFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return (float)(System.Math.Sin(t * (System.Math.PI) / 2));
		}
	}
}
