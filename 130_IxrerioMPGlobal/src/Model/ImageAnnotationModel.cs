/*
 * Carries an image as raw bytes, its annotations in a lazily created observable collection, and
 * the photo object it belongs to. It also holds a default Annotation style, created once per model
 * and exposed through DefaultPropertySettings.
 */
namespace Ixrerio.MP.Global.Model
{
    using System.Collections.ObjectModel;
    using System.Windows.Media;

    using Core.Sys;

    using Ixrerio.Busi;

    public class ImageAnnotationModel : IModel
    {
        public byte[] Image { get; set; }

        private ObservableCollection<Annotation> _annotationCollection;

        public ObservableCollection<Annotation> AnnotationCollection
        {
            // The collection is created on first read, so this property never returns null.
            get { return _annotationCollection ?? (_annotationCollection = new ObservableCollection<Annotation>()); }
        }

        public IPhotoObject PhotoObject { get; set; }

        public readonly Annotation _defaultPropertySettings = new Annotation { Fill = Colors.DarkGray, Stroke = Colors.Black, StrokeThickness = 1, Opacity = .75, Text = string.Empty, FontSize = 18 };

        public Annotation DefaultPropertySettings
        {
            get { return _defaultPropertySettings; }
        }
    }
}
