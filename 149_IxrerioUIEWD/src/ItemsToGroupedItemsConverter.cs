/*
 * Turns a sequence of PhotoObject into one flat list in which each group of photos is preceded by
 * a disabled ContentControl header that shows the group key. Photos are sorted with
 * ProviderIDComparer and then grouped by TakenBy, or under RS.GLOBAL_ESTIMATE_IMAGES when
 * ProviderID is null or empty. ConvertBack returns null, so the conversion is one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
    public class ItemsToGroupedItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws InvalidCastException if the bound value is not a sequence of
            // PhotoObject.
            return GroupAndSortItems((IEnumerable<PhotoObject>)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public IEnumerable<object> GroupAndSortItems(IEnumerable<PhotoObject> photoObjects)
        {
            // GroupBy emits groups in the order their keys first appear in the sorted sequence, so
            // the comparer's ordering decides the order of the headers.
            IEnumerable<IGrouping<string, PhotoObject>> list =
                from photoObject in photoObjects.OrderBy(p => p.ProviderID, new ProviderIDComparer())
                group photoObject by !string.IsNullOrEmpty(photoObject.ProviderID) ? photoObject.TakenBy : RS.GLOBAL_ESTIMATE_IMAGES;
                
            foreach (IGrouping<string, PhotoObject> grouping in list)
            {
                ContentControl groupControl = new ContentControl() { Content = grouping.Key };
                // The header is disabled so it cannot act as a photo; the view's
                // ItemContainerStyle binds each row's IsEnabled to this.
                groupControl.IsEnabled = false;
                yield return groupControl;
                foreach (PhotoObject photoObject in grouping)
                    yield return photoObject;
            }
        }
    }
}
