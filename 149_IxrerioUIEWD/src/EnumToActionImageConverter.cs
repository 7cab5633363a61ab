/*
 * Maps a RoofFaceValbenixItemsAction value to the path of its icon for one-way WPF bindings.
 * Convert returns null for a null value. For each of the five named members it returns a
 * pack-style resource path inside the Ixrerio.UI.EWD assembly. For any other value it returns an
 * empty string, and ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using Sketch.Interface;

namespace Ixrerio.UI.EWD
{
    public class EnumToActionImageConverter : IValueConverter
    {
        private const string NO_ACTION_IMAGE_LOCATION            = "/Ixrerio.UI.EWD;component/Resources/none.png";
        private const string UNKNOWN_IMAGE_LOCATION              = "/Ixrerio.UI.EWD;component/Resources/unknown.png";
        private const string REPLACED_IMAGE_LOCATION             = "/Ixrerio.UI.EWD;component/Resources/replace.png";
        private const string REPAIRED_IMAGE_LOCATION             = "/Ixrerio.UI.EWD;component/Resources/repair.png";
        private const string USER_MARKED_REPLACED_IMAGE_LOCATION = "/Ixrerio.UI.EWD;component/Resources/mark_replace.png";

        public object Convert(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // Null passes straight through, so the bound target gets null instead of a path.
            if (value == null)
            {
                return null;
            }

            var returnValue = string.Empty;
            // The boxed value is unboxed to the enum. For example, Repaired selects repair.png,
            // while a numeric value outside the named members falls to default.
            switch ((RoofFaceValbenixItemsAction) value)
            {
                case RoofFaceValbenixItemsAction.None:
                    returnValue = NO_ACTION_IMAGE_LOCATION;
                    break;
                case RoofFaceValbenixItemsAction.Unknown:
                    returnValue = UNKNOWN_IMAGE_LOCATION;
                    break;
                case RoofFaceValbenixItemsAction.Replaced:
                    returnValue = REPLACED_IMAGE_LOCATION;
                    break;
                case RoofFaceValbenixItemsAction.Repaired:
                    returnValue = REPAIRED_IMAGE_LOCATION;
                    break;
                case RoofFaceValbenixItemsAction.UserMarkedReplaced:
                    returnValue = USER_MARKED_REPLACED_IMAGE_LOCATION;
                    break;
                default:
                    returnValue = string.Empty;
                    break;
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Any binding that uses this converter must stay one-way, because a write back from
            // the target reaches this throw.
            throw new NotImplementedException("This is a one way data value so there is no need to convert back");
        }
    }
}
