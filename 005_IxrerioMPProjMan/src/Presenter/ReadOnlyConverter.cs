/*
 * WPF value converter that turns a boolean into its negation for the view, so a true flag yields
 * false.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using Ixrerio.MP.ProjMan.Model;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ReadOnlyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack does not negate, so a two-way binding writes the view's value back as it
            // is.
            return value;
        }
    }
}
