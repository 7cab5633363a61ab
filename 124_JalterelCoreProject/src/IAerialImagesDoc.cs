using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The aerial images of the project.
    /// </summary>
    public interface IAerialImagesDoc : ICollectionDoc<IAerialImageDoc>
    {
    }
}
