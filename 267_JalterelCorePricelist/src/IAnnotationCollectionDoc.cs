namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Represents a collection of annotations.  Each annotation collection is associated with a sketch view.
    /// </summary>
    public interface IAnnotationCollectionDoc : ICollectionDoc<IAnnotationDoc>
    {
        /// <summary>
        /// Gets or sets the angle of rotation.
        /// </summary>
        double AngleOfRotation { get; set; }

        /// <summary>
        /// Gets or sets the layer width.
        /// </summary>
        double LayerWidth { get; set; }

        /// <summary>
        /// Gets or sets the layer height.
        /// </summary>
        double LayerHeight { get; set; }
    }
}
