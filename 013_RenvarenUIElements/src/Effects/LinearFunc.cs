/*
 * Straight-line curve a + b*t. The parameterless constructor uses a = 0 and b = 1, so the output
 * equals t.
 */
namespace Renvaren.UIElements.Effects
{
	public class LinearFunc : Renvaren.UIElements.Effects.IEffectMath
	{
		private float a;
		private float b;
		public float Function(float t)
		{
			return a + b * t;
		}

		public LinearFunc()
		{
			this.a = 0;
			this.b = 1;
		}

		public LinearFunc(float a, float b)
		{
			this.a = a;
			this.b = b;
		}
	}
}
