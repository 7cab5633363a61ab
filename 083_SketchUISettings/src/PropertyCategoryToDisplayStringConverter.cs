/*
 * Value converters that turn grid group headers into display text. The category converter maps the
 * header's group id to a resource id and looks up its string. The sub-group converter reads a
 * static name table instead. Both are one-way, and ConvertBack returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Core.Sys;
using Sketch.Interface;
using Sketch.Data.Res;

namespace Sketch.UI.Settings
{
    public class PropertyCategoryToDisplayStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            GroupViewModel gvm = (GroupViewModel)value;
            // The header must be a boxed PROP_GROUP_ID, and any other type makes the cast throw.
            PROP_GROUP_ID id = (PROP_GROUP_ID)gvm.Header;
            return RC.GetStr( PropGroupAttribute.GetRCID( id ) );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }

        #endregion
    }

    public class PropertySubGroupToDisplayStringConverter : IValueConverter
    {
        /// <summary>
        /// Shared by all instances and must be filled before any binding converts. Convert indexes
        /// it directly, so an id with no entry throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<PropSubGroupID, string> SubGroupNames{ get; set; } 

        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            GroupViewModel gvm = (GroupViewModel)value;
            PropSubGroupID id = (PropSubGroupID)gvm.Header;
            return SubGroupNames[id];
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }

        #endregion
    }
}
