/*
 * Sine ease-in, 1 - cos(t*pi/2): it starts slow, and 0.5 maps to about 0.293.
 */
namespace Renvaren.UIElements.Effects
{
	public class PositiveSinFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return (float)(-System.Math.Cos(t * (System.Math.PI) / 2)) + 1;
		}
	}
}
