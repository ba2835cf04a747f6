/*
 * Contract for an object that paints a background into a given rectangle and raises an event when
 * that painting must be redone, plus a two-value fill direction.
 */
using System;
using System.Drawing;

namespace Renvaren.Drawing
{
	public interface IDrawBackground
	{
		/// <summary>
		/// Draw background that should be placed underneath the toggle
		/// </summary>
		void DrawBackground(System.Drawing.Graphics gr, System.Drawing.Rectangle rect);
		/// <summary>
		/// Indicates that background needs repaint
		/// </summary>
		event EventHandler BackgroundInvalidated;
	}

	public enum FillDirection
	{
		Horizontal,
		Vertical,
	}
}
