using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Shows a photo collection as a flat list of group headers, each followed by its photos, for a
	/// gallery whose template selector tells the two apart.
	/// </summary>
	public class ItemsToGroupedItemsConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value fails only when the result is enumerated, because GroupAndSortItems is
			// an iterator.
			return GroupAndSortItems((IEnumerable<PhotoObject>)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// One-way converter; nothing is written back to the source.
			return null;
		}

		#endregion

		/// <summary>
		/// Orders the images by provider and returns them grouped, each group preceded by a header item.
		/// Images without a provider are grouped as estimate images.
		/// </summary>
		/// <param name="pos"></param>
		/// <returns></returns>
		public IEnumerable<object> GroupAndSortItems(IEnumerable<PhotoObject> pos)
		{
            // Sorts by provider first, because GroupBy keeps groups in the order their keys first
            // appear.
            var sortedImagesByProviderID = pos.OrderBy(po => po.ProviderID, new ProviderIDComparer());
            // Photos whose providers share a TakenBy value merge into one group.
            var groupedPhotoObjects = sortedImagesByProviderID.GroupBy(po => !string.IsNullOrEmpty(po.ProviderID) ? po.TakenBy : RS.GLOBAL_ESTIMATE_IMAGES);

            foreach (var grouping in groupedPhotoObjects)
            {
                // Create a grouping header
                var header = new ContentControl { Content = grouping.Key, IsEnabled = false };
                // Headers are disabled so they can't be selected, and each enumeration creates new
                // header instances.
                yield return header;

                // Create a photo object
                foreach (PhotoObject po in grouping)
                yield return po;
            }
		}
	}
}
