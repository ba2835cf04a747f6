using System;

namespace Renvaren.UIElements
{
	/// <summary> Provides argument to the <see cref="Brush.Changed"/> event. </summary>
	public class UIBrushEventArgs : EventArgs
	{
		/// <summary> Returns args that indicate that the whole brush must be updated. </summary>
		public static readonly UIBrushEventArgs All = new UIBrushEventArgs(BrushProperty.All);

		private BrushProperty m_property;

		/// <summary> Creates an instance of the <see cref="UIBrushEventArgs"/> class. </summary>
		/// <param name="type">The changed brush property.</param>
		public UIBrushEventArgs(BrushProperty type)
		{
			this.m_property = type;
		}

		/// <summary> Gets the changed brush property. </summary>
		public BrushProperty Property{ get{ return this.m_property; }}
	}
}
