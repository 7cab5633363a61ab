/*
 * Wraps a converter in a new Binding on the named path, one-way or two-way, with or without a
 * converter parameter. Each call builds a fresh Binding, so the caller can adjust it further
 * before attaching it.
 */
namespace Core.UI.Converters
{
	using System.Windows.Data;

	using Core.Sys;

	public static class ConverterExtensions
	{
		/// <summary>
		/// T only types the argument; ConverterParameter stores it as object.
		/// </summary>
		[NotNull]
		public static Binding CreateTwoWayBinding<T>(this IValueConverter converter, string propertyToBindTo, T converterParameter)
		{
			return new Binding(propertyToBindTo)
			{
				Converter = converter,
				ConverterParameter = converterParameter,
				Mode = BindingMode.TwoWay
			};
		}

		public static Binding CreateTwoWayBinding(this IValueConverter converter, string propertyToBindTo)
		{
			return new Binding(propertyToBindTo) { Converter = converter, Mode = BindingMode.TwoWay };
		}

		[NotNull]
		public static Binding CreateOneWayBinding<T>(this IValueConverter converter, string propertyToBindTo, T converterParameter)
		{
			return new Binding(propertyToBindTo)
			{
				Converter = converter,
				ConverterParameter = converterParameter,
				Mode = BindingMode.OneWay
			};
		}

		public static Binding CreateOneWayBinding(this IValueConverter converter, string propertyToBindTo)
		{
			return new Binding(propertyToBindTo) { Converter = converter, Mode = BindingMode.OneWay };
		}
	}
}
