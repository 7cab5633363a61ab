/*
 * Type converter that moves values between IConvertible types by calling IConvertible.ToType with
 * the given culture, and accepts any source or destination type that implements IConvertible.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;

namespace Core.Sys
{
	public class ConvertibleTypeConverter<T> : TypeConverter where T : IConvertible
	{
		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
		{
			return typeof(IConvertible).IsAssignableFrom(sourceType);
		}

		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
		{
			return typeof(IConvertible).IsAssignableFrom(destinationType);
		}

		/// <summary>
		/// ConvertFrom always produces T, while ConvertTo produces whichever destination type is
		/// requested.
		/// </summary>
		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return ((IConvertible)value).ToType(typeof(T), culture);
		}

		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			return ((IConvertible)value).ToType(destinationType, culture);
		}
	}
}
