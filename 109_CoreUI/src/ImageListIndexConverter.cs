/*
 * WPF binding converter that maps a boxed int to the image at that index in the shared Images
 * list; any other value gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Core.UI
{
  public class ImageListIndexConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      int? imageIndex = value as int?;
      if (imageIndex.HasValue)
      {
        // For example, 10 yields ITEM10's picture.
        return Images.GetImageList().Images[imageIndex.Value];
      }
      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
