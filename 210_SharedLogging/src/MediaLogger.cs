/*
 * Logs album, photo, video and annotation actions as Feature events. The missing-media checks are
 * logged as Info events instead. All are untimed and logged at once through the shared wrapper.
 * Boolean inputs are stored as "True" or "False", and page, tool and color inputs contribute their
 * Value strings.
 */
namespace Shared.Logging
{
    public static class MediaLogger
    {
        private const string DeleteOnImport = "Delete On Import";
        private const string ToolName = "Tool Name";
        private const string Color = "Color";
        private const string FromPage = "From Page";
        private const string Value = "Value";
        private const string MovedToUnassigned = "Moved To Unassigned";

        public static void CustomAlbumAdded()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomAlbumAdded).Log();
        }

        public static void CustomAlbumDeleted()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomAlbumDeleted).Log();
        }

        /// <summary>
        /// Delete On Import records the flag the caller passes for this import; the video method
        /// below uses the same key.
        /// </summary>
        public static void PhotoAdded(bool deleteOnImport)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAdded);
            analyticsEvent.AddParameter(DeleteOnImport, deleteOnImport.ToString());
            analyticsEvent.Log();
        }

        public static void VideoAdded(bool deleteOnImport)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VideoAdded);
            analyticsEvent.AddParameter(DeleteOnImport, deleteOnImport.ToString());
            analyticsEvent.Log();
        }

        public static void PhotoDeleted()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoDeleted).Log();
        }

        public static void VideoDeleted()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VideoDeleted).Log();
        }

        /// <summary>
        /// Both AnnotatedPhoto overloads use the PhotoAnnotated name, but only this one adds Tool
        /// Name and Color, so consumers must allow those keys to be absent.
        /// </summary>
        public static void AnnotatedPhoto(AnalyticsStrings.PhotoAnnotationTool tool, AnalyticsStrings.PhotoAnnotationColor color)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAnnotated);
            analyticsEvent.AddParameter(ToolName, tool.Value);
            analyticsEvent.AddParameter(Color, color.Value);
            analyticsEvent.Log();
        }
        public static void AnnotatedPhoto()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAnnotated).Log();
        }

        public static void CameraOpened(NavigationPage page)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CameraOpened);
            // page.Value is read directly, so a null page throws and nothing is logged.
            analyticsEvent.AddParameter(FromPage, page.Value);
            analyticsEvent.Log();
        }

        public static void DetailsOpened(NavigationPage page)
        {
            // Carries the same From Page parameter as CameraOpened, under the detail-drawer
            // feature.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoDetailDrawerOpened);
            analyticsEvent.AddParameter(FromPage, page.Value);
            analyticsEvent.Log();
        }

        public static void ShowAnnotationToggled(bool show)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ShowAnnotationToggled);
            // The key is the generic "Value"; only the feature name gives it meaning.
            analyticsEvent.AddParameter(Value, show.ToString());
            analyticsEvent.Log();
        }

        public static void PhotosMovedToAlbum(bool movedToUnassigned)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotosMovedToAlbum);
            // "True" marks a move to the unassigned group rather than to a named album.
            analyticsEvent.AddParameter(MovedToUnassigned, movedToUnassigned.ToString());
            analyticsEvent.Log();
        }

        /// <summary>
        /// The missing-media events use AnalyticsEventType.Info, so their EventName prefix differs
        /// from the Feature events above.
        /// </summary>
        public static void PhotosMissingFromEstimate()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.PhotosMissingFromEstimate);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Found and NotFound are separate parameterless events; the outcome is carried only by the
        /// name.
        /// </summary>
        public static void MissingPhotosFound()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingPhotosFound);
            analyticsEvent.Log();
        }
        public static void MissingPhotosNotFound()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingPhotosNotFound);
            analyticsEvent.Log();
        }

        /// <summary>
        /// The video counterparts mirror the three photo events with the same shape.
        /// </summary>
        public static void VideosMissingFromEstimate()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.VideosMissingFromEstimate);
            analyticsEvent.Log();
        }

        public static void MissingVideosFound()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingVideosFound);
            analyticsEvent.Log();
        }
        public static void MissingVideosNotFound()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingVideosNotFound);
            analyticsEvent.Log();
        }
    }
}
