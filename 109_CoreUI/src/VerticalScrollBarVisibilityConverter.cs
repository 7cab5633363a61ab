/*
 * Decides whether a button panel shows a vertical scroll bar by comparing the height its visible
 * buttons need with the panel height. It expects, in order: the orientation, the panel height as a
 * double, the list of button controllers, and a fallback visibility used when the two heights
 * match exactly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System.Windows.Controls;
using System.Windows;

namespace Core.UI
{
    public class VerticalScrollBarVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a vertical setup orientation can need a scroll bar.
            if (values[0] != null)
            {
                // A non-null value that is not an Orientation is treated as 0, which is
                // Horizontal, so the bar is hidden.
                var setupOrientation = (Orientation)(values[0] is Orientation ? (int)((Orientation)values[0]) : 0);
                if (setupOrientation != Orientation.Vertical)
                    return System.Windows.Controls.ScrollBarVisibility.Hidden;
            }
            // Calculate the amount of buttons and the panel height
            double panelHeight = (double)values[1];
            var buttonList = values[2] as IList<ButtonController>;
            if (buttonList != null)
            {
                int numberOfDropDown = 0;
                int numberOfNormButtons = 0;
                foreach (var buttonConroller in buttonList)
                {
                    // Hidden buttons take no space and are left out of the count.
                    if (buttonConroller.IsVisible)
                    {
                        if (buttonConroller is ButtonDropDownController)
                            numberOfDropDown++;
                        else
                            numberOfNormButtons++;
                    }
                }
                // Each visible normal button needs BUTTON_HEIGHT plus twice the bottom margin plus
                // 3, and each drop-down needs DROP_DOWN_HEIGHT plus the same; three buttons and
                // one drop-down, for example, add three of the first sum and one of the second.
                double totalButtonHeight = ((numberOfNormButtons) * (DefaultStyle.BUTTON_HEIGHT + DefaultStyle.BUTTON_MARGIN.Bottom * 2 + 3))
                    + (numberOfDropDown) * (DefaultStyle.DROP_DOWN_HEIGHT + DefaultStyle.BUTTON_MARGIN.Bottom + DefaultStyle.BUTTON_MARGIN.Bottom + 3);
                if (totalButtonHeight == panelHeight)
                    return (ScrollBarVisibility)values[3];
                if (totalButtonHeight > panelHeight)
                    return ScrollBarVisibility.Visible;
            }
            // Also reached when the list is missing or is not an IList of ButtonController, or
            // when the buttons fit.
            return ScrollBarVisibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
