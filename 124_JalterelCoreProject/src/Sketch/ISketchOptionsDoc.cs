#region

using Jalterel.Core.Pricelist;

#endregion

namespace Jalterel.Core.Project.Sketch
{
    /// <summary>
    /// Sketch options; changing Version or SketchTagsVersion changes behavior and auto tags.
    /// </summary>
    public interface ISketchOptionsDoc : ICollectionDoc<ISketchOptionItemDoc>
    {
        /// <summary>
        /// The version of the XML that the user can increment to change options behavior
        /// </summary>
        int Version { get; set; }

        /// <summary>
        /// The xts.xml version number that is used to get the correct auto tags.
        /// </summary>
        int SketchTagsVersion { get; set; }
    }
}
