/*
 * A button whose Value stores the placeholder Strings.NoneString in place of a null or empty
 * string while UseNoneString is true, and reads that placeholder back as an empty string.
 */
using Core.Data;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls;

namespace Core.UI
{
	public class SmartButtonView : RadButton
	{
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Set to true to display NoneString when Value is empty string.")]
		public bool UseNoneString { get; set; }

		[Category("Appearance")]
		[Description("Gets/sets Button Content. Converts empty string Value to NoneString display Text when UseNoneString is true.")]
		public string Value
		{
			get
			{
				string text = (string)GetValue(ValueProperty);
				// This reverses the setter's substitution, so a stored NoneString reads back as
				// empty.
				if (text == Strings.NoneString && UseNoneString)
				{
					return string.Empty;
				}
				return text;
			}
			set
			{
				// Null counts as empty here, so null is also stored as NoneString.
				if (string.IsNullOrEmpty(value) && UseNoneString)
				{
					SetValue(ValueProperty, Strings.NoneString);
				}
				else
				{
					SetValue(ValueProperty, value);
				}
			}
		}

		[DefaultValue("")]
		public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(SmartButtonView), null);
	}
}
