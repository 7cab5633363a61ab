using System;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Contains an image's link to within the DocPackage.
    /// </summary>
    public interface IImageDoc
    {
        /// <summary>
        /// Gets or sets the type of the image.  Cannot be resource stringized.
        /// Valid options currently are "Sketch" and "Image".
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// Gets or sets the image description.
        /// </summary>
        string Desc { get; set; }

        /// <summary>
        /// Gets or sets the time the image was created.
        /// </summary>
        DateTime DateTaken { get; set; }

        /// <summary>
        /// Gets a collection of annotations -- see IAnnotationCollectionDoc for more information.
        /// </summary>
        IAnnotationCollectionDoc AnnotationCollection { get; }

        /// <summary>
        /// Gets or sets the person who created the image.
        /// </summary>
        string TakenBy { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the image should be excluded from reports.
        /// </summary>
        bool ExcludeFromReports { get; set; }

        /// <summary>
        /// Gets or sets the scale used in x.
        /// </summary>
        double Xscale { get; set; }

        /// <summary>
        /// Gets or sets the scale used in y.
        /// </summary>
        double Yscale { get; set; }

        /// <summary>
        /// Gets of sets the heading.
        /// </summary>
        double Heading { get; set; }

        /// <summary>
        /// Gets or sets the latitudinal value.
        /// </summary>
        double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitudinal value.
        /// </summary>
        double Longitude { get; set; }

        /// <summary>
        /// Gets or sets image group id, 
        /// since <see cref="ImageDoc" /> supports multiple images 
        /// per image type.
        /// </summary>
        int GroupID { get; set; }

        /// <summary>
        ///   Gets or sets the image type ID.
        /// </summary>
        int MeasurementID { get; set; }

        /// <summary>
        /// Gets or sets an <see cref="ExtFileReference"/> for the image.
        /// </summary>
        IExtFileReference ImageReference { get; }

        /// <summary>
        /// Gets or sets a <see cref="ExtFileReference"/> for the image.
        /// </summary>
        IExtFileReference AnnotationImageReference { get; }

        /// <summary>
        /// Gets or sets an <see cref="ExtFileReference" /> for the image.
        /// </summary>
        IExtFileReference ThumbnailImageReference { get; }

    }
}
