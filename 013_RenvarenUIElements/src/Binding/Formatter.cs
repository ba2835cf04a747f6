/*
 * Conversions of ElementBinding between a data source value and an element property value:
 * formatting (with a format string for IFormattable values), parsing, and the null values of
 * both sides. Type converters are tried first, then IConvertible.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Renvaren.UIElements.Binding
{
	internal static class Formatter
	{
		public static object FormatObject(object value, Type targetType, string formatString, CultureInfo culture,
			object formattedNullValue, object dataSourceNullValue)
		{
			if (IsNullData(value, dataSourceNullValue))
			{
				if (formattedNullValue != null)
					return formattedNullValue;
				return targetType == typeof(string) ? string.Empty : null;
			}
			if (culture == null)
				culture = CultureInfo.CurrentCulture;
			if (targetType == typeof(string) && !string.IsNullOrEmpty(formatString) && value is IFormattable)
				return ((IFormattable)value).ToString(formatString, culture);
			return Convert(value, targetType, value.GetType(), null, null, culture);
		}

		public static object ParseObject(object value, Type targetType, Type sourceType, TypeConverter targetConverter,
			TypeConverter sourceConverter, CultureInfo culture, object formattedNullValue, object dataSourceNullValue)
		{
			if (IsNullData(value, formattedNullValue) || (value is string && ((string)value).Length == 0 && targetType != typeof(string)))
				return dataSourceNullValue;
			return Convert(value, targetType, sourceType, targetConverter, sourceConverter, culture != null ? culture : CultureInfo.CurrentCulture);
		}

		private static object Convert(object value, Type targetType, Type sourceType, TypeConverter targetConverter,
			TypeConverter sourceConverter, CultureInfo culture)
		{
			if (targetType == null || targetType.IsInstanceOfType(value))
				return value;
			TypeConverter tc = sourceConverter != null ? sourceConverter : TypeDescriptor.GetConverter(sourceType);
			if (tc != null && tc.CanConvertTo(targetType))
				return tc.ConvertTo(null, culture, value, targetType);
			tc = targetConverter != null ? targetConverter : TypeDescriptor.GetConverter(targetType);
			if (tc != null && tc.CanConvertFrom(sourceType))
				return tc.ConvertFrom(null, culture, value);
			if (value is IConvertible)
				return System.Convert.ChangeType(value, targetType, culture);
			throw new FormatException(string.Format("Cannot convert a value of type {0} to {1}.", sourceType, targetType));
		}

		public static object GetDefaultDataSourceNullValue(Type type)
		{
			return type != null && !type.IsValueType ? null : (object)DBNull.Value;
		}

		public static bool IsNullData(object value, object dataSourceNullValue)
		{
			return value == null || value == DBNull.Value || object.Equals(value, dataSourceNullValue);
		}
	}
}
