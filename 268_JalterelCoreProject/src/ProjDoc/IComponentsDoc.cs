namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The four component groups of the embedded price list, split by material, equipment,
    /// contractor labor and homeowner labor.
    /// </summary>
    public interface IComponentsDoc
    {
        /// <summary>
        /// Retrieve a reference to a collection of Material Components.
        /// </summary>
        IMatComponentsDoc MatComponents { get; }
        /// <summary>
        /// Retrieve a reference to a collection of Equipment Components.
        /// </summary>
        IEquComponentsDoc EquComponents { get; }
        /// <summary>
        /// Retrieve a reference to a collection of Contractor's Labor Components.
        /// </summary>
        IContractorLabComponentsDoc ContractorLabComponents { get; }
        /// <summary>
        /// Retrieve a reference to a collection of Homeowners' Labor Components.
        /// </summary>
        IHomeownerLabComponentsDoc HomeownerLabComponents { get; }
    }
}
