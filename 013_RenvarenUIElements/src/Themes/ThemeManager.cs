namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Get the style name represented by the component.
	/// </summary>
	public delegate object GetValueHandler(object component);

	/// <summary>
	/// Set the style name represented by the component.
	/// </summary>
	public delegate void SetValueHandler(object component, object value);
}
