#region

#endregion

namespace Jalterel.Core.Project.Sketch
{
    /// <summary>
    /// One sketch option item; Value is untyped, and the callers read it according to Type.
    /// </summary>
    public interface ISketchOptionItemDoc
    {
        /// <summary>
        /// The XML type
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// The XML label
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// The XML value
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// This value only bear point when the item is a list with a <Fittings> element
        /// </summary>
        IFittingsDoc FittingsDoc { get; set; }

        /// <summary>
        /// This value only bear point when the item is a list with a <Balusters> element
        /// </summary>
        IBalustersDoc BalustersDoc { get; set; }
    }
}
