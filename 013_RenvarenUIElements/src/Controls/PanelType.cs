namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Type of the panel control.
	/// </summary>
	public enum PanelType
	{
		/// <summary>
		/// Puts its child controls on a canvas.
		/// </summary>
		Canvas,
		/// <summary>
		/// Puts its child controls on a stack.
		/// </summary>
		StackPanel,
		/// <summary>
		/// Puts its child controls horizontally until it reaches horizontal bounds,
		/// wrapping the remaining controls to the next line.
		/// </summary>
		WrapPanel,
		/// <summary>
		/// Puts its child controls on a grid where all the cells are of the same size.
		/// </summary>
		UniformGrid,
		/// <summary>
		/// Puts its child controls on a grid.
		/// </summary>
		Grid,
	}
}
