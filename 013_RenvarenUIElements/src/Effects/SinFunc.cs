/*
 * Sine ease-in-out, (1 - cos(pi*t))/2: 0, 0.5 and 1 map to 0, 0.5 and 1.
 */
namespace Renvaren.UIElements.Effects
{
	public class SinFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return -0.5f * ((float)System.Math.Cos((System.Math.PI) * t) - 1);
		}
	}
}
