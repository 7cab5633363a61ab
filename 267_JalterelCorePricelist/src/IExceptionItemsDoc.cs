namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Contains a collection of <see cref="IExceptionItemDoc"/> items.
    /// </summary>
    public interface IExceptionItemsDoc : ICollectionDoc<IExceptionItemDoc>
    {
        /// <summary>
        /// Gets or sets the name of the collection.
        /// </summary>
        string Name { get; set; }
    }
}
