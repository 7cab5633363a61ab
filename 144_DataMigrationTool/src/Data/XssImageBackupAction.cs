/*
 * Collects the cache files of one project image, the image itself and an optional annotation, and
 * copies both to the destination folder together. The image is copied as <ImageName>.jpg, with a
 * suffix added if that name is taken, or under a numbered name when ImageName is empty. The
 * annotation is then copied beside it as <image name>_a.png.
 */
using System.IO;
using Core.Sys;

namespace DataMigrationTool.Data
{
    public class XssImageBackupAction : AbstractBackupAction
    {
        private const string JpgExt = ".jpg";
        private const string PngExt = ".png";
        private string ImageName { get; }
        private string _imageFileSource;
        private string _annotationFileSource;

        public XssImageBackupAction(string destinationDir, string imageName) : base(destinationDir)
        {
            ImageName = imageName;
        }

        public override void PerformSafeCopy()
        {
            // The destination name is chosen even when no source is set, and on the numbered path
            // this still advances the shared counter.
            var destinationImagePath = ImageName.IsNullOrEmpty()
                ? GetReplacementEmptyFilePath(JpgExt)
                : GetUniqueFileName(Path.Combine(DestinationDir, ImageName) + JpgExt);
            if (!string.IsNullOrEmpty(_imageFileSource) && File.Exists(_imageFileSource))
            {
                SafeCopyFile(_imageFileSource, destinationImagePath);
            }
            if (!string.IsNullOrEmpty(_annotationFileSource) && File.Exists(_annotationFileSource))
            {
                // The annotation is named after the chosen image path, so dir/Roof_1.jpg gives
                // dir/Roof_1_a.png, and that name is then made unique again.
                SafeCopyFile(_annotationFileSource, BuildAnnotationFilePath(destinationImagePath));
            }
        }

        private static string BuildAnnotationFilePath(string imagePath)
        {
            var dir = Path.GetDirectoryName(imagePath);
            var fileName = Path.GetFileNameWithoutExtension(imagePath);

            // An empty result makes the annotation copy fail, and the failure is only logged.
            return string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName) ? string.Empty : Path.Combine(dir, fileName) + "_a" + PngExt;
        }

        public void AddXssImage(string file, bool isAnnotation)
        {
           // A later call for the same slot replaces the earlier file, so only the last image and
           // the last annotation are copied.
           if (isAnnotation)
            {
                _annotationFileSource = file;
                return;
            }

            _imageFileSource = file;
        }
    }
}
