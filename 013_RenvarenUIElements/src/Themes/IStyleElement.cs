using System;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Represents an interface of an element that can be shown in theme designer.
	/// </summary>
	public interface IStyleElement
	{
		/// <summary>
		/// Gets or sets a style name.
		/// </summary>
		string StyleName { get;set; }
		/// <summary>
		/// Raised after style name changed. Used by the theme designer to
		/// refresh listview item.
		/// </summary>
		event EventHandler StyleNameChanged;
	}
}
