// Stand-in for the Material Design in XAML toolkit's MathMultipleConverter, for Ixrerio.UI.Low (157)'s
// DashboardNavHeader: folds the bound numbers left to right with the chosen operation.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace MaterialDesignThemes.Wpf.Converters
{
    public enum MathOperation
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Pow
    }

    public sealed class MathMultipleConverter : IMultiValueConverter
    {
        public MathOperation Operation { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || values.Any(v => v == null))
                return Binding.DoNothing;
            double result;
            if (!double.TryParse(values[0].ToString(), NumberStyles.Any, culture, out result))
                return Binding.DoNothing;
            for (int i = 1; i < values.Length; i++)
            {
                double value;
                if (!double.TryParse(values[i].ToString(), NumberStyles.Any, culture, out value))
                    return Binding.DoNothing;
                switch (Operation)
                {
                    case MathOperation.Add: result += value; break;
                    case MathOperation.Subtract: result -= value; break;
                    case MathOperation.Multiply: result *= value; break;
                    case MathOperation.Divide: result /= value; break;
                    case MathOperation.Pow: result = Math.Pow(result, value); break;
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
