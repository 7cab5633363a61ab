using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Ixrerio.Busi;
using Ixrerio.Data;

namespace Ixrerio.UI.Converters
{
    [ValueConversion(typeof(LaborEfficienciesParamTypeItem), typeof(bool))]
    public class LaborEfficienciesParamTypeItemToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a LaborEfficienciesParamTypeItem counts as RSR, so the
            // box shows unchecked.
            return this.GetParamType(value) == LaborEfficienciesParamType.New;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Checked maps to new construction and unchecked to RSR, each wrapped as
            // an item.
            if (value != null && value is bool isChecked)
            {
                if (isChecked)
                {
                    return LaborEfficienciesParamTypeItem.FromLaborEfficienciesParamType(LaborEfficienciesParamType.New);
                }
                else
                {
                    return LaborEfficienciesParamTypeItem.FromLaborEfficienciesParamType(LaborEfficienciesParamType.RSR);
                }
            }
            // A non-bool value returns the bare enum rather than an item, unlike the two branches
            // above.
            return LaborEfficienciesParamType.RSR;
        }

        public LaborEfficienciesParamType GetParamType(object item)
        {
            return item is LaborEfficienciesParamTypeItem option ? option.Type : LaborEfficienciesParamType.RSR;
        }
    }
}
