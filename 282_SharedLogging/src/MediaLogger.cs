using Shared.Logging.AnalyticsStrings;

namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Media".
    /// The Media name is used here because these events are related to both Videos and Photos and the Media page in the UI.
    /// </summary>
    public static class MediaLogger
    {
        /// <summary>
        /// Delete on Import Logged Parameter
        /// </summary>
        private const string DeleteOnImport = "Delete On Import";

        /// <summary>
        /// Parameter key holding the annotation tool's Value.
        /// </summary>
        private const string ToolName = "Tool Name";

        /// <summary>
        /// Parameter key holding the annotation color's Value.
        /// </summary>
        private const string Color = "Color";

        /// <summary>
        /// Parameter key holding the Value of the page the action started from.
        /// </summary>
        private const string FromPage = "From Page";

        /// <summary>
        /// Generic key used for the show-annotation toggle state.
        /// </summary>
        private const string Value = "Value";

        /// <summary>
        /// Parameter key for whether photos were moved to the unassigned album.
        /// </summary>
        private const string MovedToUnassigned = "Moved To Unassigned";

        /// <summary>
        /// Called when the user creates a custom album in the Media page
        /// </summary>
        public static void CustomAlbumAdded()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomAlbumAdded);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user deletes a custom album in the Media page
        /// </summary>
        public static void CustomAlbumDeleted()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomAlbumDeleted);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user adds a Photo from the camera
        /// </summary>
        /// <param name="deleteOnImport">True if the delete on import viewReference toggle is on</param>
        public static void PhotoAdded(bool deleteOnImport)
        {
            // Only the toggle state is logged, not the photo itself.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAdded);
            analyticsEvent.AddParameter(DeleteOnImport, deleteOnImport.ToString());
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user adds a photo from the library after selecting the media
        /// </summary>
        /// <param name="count">The number of items added</param>
		public static void PhotosAddedFromLibrary(int count)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotosAddedFromLibrary);
			// The count is text, so 3 becomes "3"; zero is logged too.
			analyticsEvent.AddParameter("Count", count.ToString());
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user adds a new video from the video camera
        /// </summary>
        /// <param name="deleteOnImport">True if the delete on import viewReference toggle is on</param>
        public static void VideoAdded(bool deleteOnImport)
		{
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VideoAdded);
            analyticsEvent.AddParameter(DeleteOnImport, deleteOnImport.ToString());
            analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user deletes a <see cref="Photo"/> from the Media page
        /// </summary>
        public static void PhotoDeleted()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoDeleted);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user deletes a <see cref="Video"/> from the Media page
        /// </summary>
        public static void VideoDeleted()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VideoDeleted);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user annotates a photo
        /// </summary>
        public static void AnnotatedPhoto(PhotoAnnotationTool tool, PhotoAnnotationColor color)
        {
            // Tool and color are logged by their Value strings; a null argument throws.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAnnotated);
            analyticsEvent.AddParameter(ToolName, tool.Value);
            analyticsEvent.AddParameter(Color, color.Value);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Same feature as the overload above but with no tool or color keys.
        /// </summary>
        public static void AnnotatedPhoto()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoAnnotated);
            analyticsEvent.Log();
        }

        public static void CameraOpened(NavigationPage page)
        {
            // Records the page the camera was opened from; a null page throws.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CameraOpened);
            analyticsEvent.AddParameter(FromPage, page.Value);
            analyticsEvent.Log();
        }

        public static void DetailsOpened(NavigationPage page)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotoDetailDrawerOpened);
            analyticsEvent.AddParameter(FromPage, page.Value);
            analyticsEvent.Log();
        }

        public static void ShowAnnotationToggled(bool show)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ShowAnnotationToggled);
            // "True" means annotations were shown.
            analyticsEvent.AddParameter(Value, show.ToString());
            analyticsEvent.Log();
        }

        public static void PhotosMovedToAlbum(bool movedToUnassigned)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PhotosMovedToAlbum);
            analyticsEvent.AddParameter(MovedToUnassigned, movedToUnassigned.ToString());
            analyticsEvent.Log();
        }

        public static void PhotosMissingFromEstimate()
        {
            // These missing-media events use the Info type, not Feature.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.PhotosMissingFromEstimate);
            analyticsEvent.Log();
        }

        public static void MissingPhotosFound()
        {
            // Found and not-found are separate events that follow a missing report.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingPhotosFound);
            analyticsEvent.Log();
        }

        public static void MissingPhotosNotFound()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Info, Info.MissingPhotosNotFound);
            analyticsEvent.Log();
        }

        public static void VideosMissingFromEstimate()
        {
            // The video events mirror the photo ones.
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
