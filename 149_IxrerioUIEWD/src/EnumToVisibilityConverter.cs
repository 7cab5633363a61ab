/*
 * Converts a value's text and an AttachmentTypeEnum parameter to a Visibility. Visible results
 * only when the text equals RS.NOTE_TYPE_SOUND and the parameter is Sound, or when it equals
 * RS.REP_UI_PROP_IMAGE and the parameter is Image. Every other case gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Core.Data;
using Ixrerio.Data.Res;

using System.Windows;

namespace Ixrerio.UI.EWD
{
    public sealed class EnumToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString().Equals(RS.NOTE_TYPE_SOUND))
            {
                // The parameter must be a boxed AttachmentTypeEnum; it is cast only after the text
                // has matched. Example: image text with parameter Sound gives Collapsed.
                if ((AttachmentTypeEnum)parameter == AttachmentTypeEnum.Sound)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            else if (value.ToString().Equals(RS.REP_UI_PROP_IMAGE))
            {
                if ((AttachmentTypeEnum)parameter == AttachmentTypeEnum.Image)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every call throws, so the converter suits only bindings that never write back.
            throw new Exception("Don't call EnumToVisibilityConverter.ConvertBack until you've implemented it.");
        }

        #endregion IValueConverter Members
    }
}
