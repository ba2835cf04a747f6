using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	using Renvaren.UIElements.Controls;

	public interface IAnimationEffect
	{
		/// <summary>
		/// first called before what will be animated, needed to initialize the animation
		/// </summary>
		/// <param name="g">graphics to paint on</param>
		/// <param name="rect">the rectangle to animate</param>
		/// <param name="src">source buffer, if needed</param>
		/// <param name="dst">destination buffer, if needed</param>
		/// <returns>true to OnPrepareScene, false to cancel animation</returns>
		bool OnInit(Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst);
		
		/// <summary>
		/// called when animation scene is prepared
		/// </summary>
		/// <param name="perc">percent (1 - 100 and them gonna be called another one and new effect will be from 1 again)</param>
		/// <returns>true to OnDrawScene, false to cancel animation (when you flip, do false is OnDrawScene is called for old control</returns>
		bool PrepareScene(int perc);
	}
}
