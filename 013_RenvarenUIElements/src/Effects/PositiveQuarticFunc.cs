/*
 * Quartic ease-in, t^4: it starts slow, and 0.5 maps to 0.0625.
 */
namespace Renvaren.UIElements.Effects
{
	public class PositiveQuarticFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		public float Function(float t)
		{
			return t * t * t * t;
		}
	}
}
