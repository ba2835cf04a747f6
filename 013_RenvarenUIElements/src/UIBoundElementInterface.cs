using System;

namespace Renvaren.UIElements
{
	public enum DateTimeValueType
	{
		None,
		Year,
		Month,
		Day,
		MonthDay,
		Hour,
		Minute,
		Second,
		AMPM
	}

	public interface IElementBindingValueConverter
	{
		/// <summary>
		/// Convert a datasource value to a value that the UI element can show.
		/// </summary>
		/// <param name="value">The value that should be converted.</param>
		/// <param name="targetType">The type of the propeprty that the conversion output should be bound to.</param>
		/// <param name="parameter">Optional parameter that can be specified by the client of the binding in XML.</param>
		/// <param name="culture">Culture of the binding.</param>
		/// <returns>Returns the converted value.</returns>
		object Format(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

		/// <summary>
		/// Convert value from the UI element to value acceptable to datasource.
		/// </summary>
		/// <param name="value">The value export from UI, that should be converted.</param>
		/// <param name="targetType">The type of the property that the conversion output should be bound to.</param>
		/// <param name="parameter">Optional parameter that can be specified by the client of the binding in XML.</param>
		/// <param name="culture">Culture of the binding.</param>
		/// <returns>Returns the converted value.</returns>
		object Parse(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
	}
}
