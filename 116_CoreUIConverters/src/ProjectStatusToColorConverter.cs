/*
 * Chooses a status brush from two multi-binding values: an in-progress flag and a ProjectStatus. A
 * true flag gives the in-progress brush whatever the status is. Otherwise the status is mapped by
 * ProjectStatusToColor, which is public and static so it can also be called directly. The colors
 * and brushes are created once in static fields and shared by every converter instance and call.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Jalterel.Core.Project;

namespace Core.UI.Converters {
  /// <summary>
  /// Converts from the project status to a Solid color brush.
  /// </summary>
  public class ProjectStatusToColorConverter : IMultiValueConverter {

    /// <summary>
    /// Each color is parsed once from its hex string when the type is first used.
    /// </summary>
    private static readonly Color CancelledColor = (Color)ColorConverter.ConvertFromString("#fd462a");
    private static readonly Color CompletedColor = (Color)ColorConverter.ConvertFromString("#00b16a");
    private static readonly Color InProgressColor = (Color)ColorConverter.ConvertFromString("#069abc");
    private static readonly Color ReviewColor = (Color)ColorConverter.ConvertFromString("#ffc610");
    private static readonly Color NoStatusColor = (Color)ColorConverter.ConvertFromString("#000000");

    /// <summary>
    /// The same brush object is returned every time, so changing one returned brush would change it
    /// for every binding that shows it.
    /// </summary>
    private static readonly SolidColorBrush CancelledBrush = new SolidColorBrush(CancelledColor);
    private static readonly SolidColorBrush CompletedBrush = new SolidColorBrush(CompletedColor);
    private static readonly SolidColorBrush InProgressBrush = new SolidColorBrush(InProgressColor);
    private static readonly SolidColorBrush ReviewBrush = new SolidColorBrush(ReviewColor);
    private static readonly SolidColorBrush NoStatuBrush = new SolidColorBrush(NoStatusColor);



    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      // A wrong number of values falls back to the cancelled brush. So does a first value that is
      // not a bool, handled below.
      if (values == null || values.Length != 2)
        return CancelledBrush;

      bool? inProgress = values[0] as bool?;
      if (!inProgress.HasValue)
        return CancelledBrush;

      // The flag overrides the status. For example, a Completed status with a true flag still
      // shows the in-progress brush.
      if (inProgress.Value)
        return InProgressBrush;

      // The second value must be a boxed ProjectStatus. Null or any other type gives the cancelled
      // brush.
      var statusType = values[1] as ProjectStatus?;
      if (!statusType.HasValue)
        return CancelledBrush;

      return ProjectStatusToColor(statusType.Value);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Sorts statuses into five groups. The pending and local claim review states share the brush
    /// used for the in-progress flag.
    /// </summary>
    public static SolidColorBrush ProjectStatusToColor(ProjectStatus status) {
      switch (status) {
        case ProjectStatus.PressReleasePendingPartnerOwned:
        case ProjectStatus.PressReleasePending:
        case ProjectStatus.LocalClaimReviewPending:
        case ProjectStatus.LocalClaimReview:
          return InProgressBrush;

        case ProjectStatus.Completed:
        case ProjectStatus.LocalPressReleaseCompleted:
          return CompletedBrush;

        case ProjectStatus.ExtensionReviewPending:
        case ProjectStatus.ExtensionReviewRejected:
        case ProjectStatus.ExtensionReview:
        case ProjectStatus.BackgroundReviewPendingExtensionProcessing:
        case ProjectStatus.BackgroundReviewExtensionProcessingRejected:
        case ProjectStatus.BackgroundReviewStarted:
        case ProjectStatus.LocalClaimReviewCompletedRejected:
          return ReviewBrush;

        case ProjectStatus.Cancelled:
        case ProjectStatus.BackgroundReviewCancelled:
        case ProjectStatus.ExtensionReviewPendingCancelled:
          return CancelledBrush;

        case ProjectStatus.Unknown:
        case ProjectStatus.MissingServico:
        case ProjectStatus.ExtensionAckFailure:
          return NoStatuBrush;

        // Any status not listed above, including a value outside the named members, maps to the
        // cancelled brush.
        default:
          return CancelledBrush;
      }
    }
  }
}
