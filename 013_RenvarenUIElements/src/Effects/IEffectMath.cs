namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// interface for custom math, if you need some other effect
	/// </summary>
	public interface IEffectMath
	{
		/// <summary>
		/// given by OnDraw scene, calculates proper x, y, value for rendering function given by Dest
		/// </summary>
		/// <param name="x">x in source image, measured from 1</param>
		/// <returns>y coord source, y will be value_y/x</returns>
		float Function(float x);
	}
}
