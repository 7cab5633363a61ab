using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The custom statuses of the project.
    /// </summary>
    public interface ICustomStatusDocContainer : ICollectionDoc<ICustomStatusDoc>
    {
    }
}
