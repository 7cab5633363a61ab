namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// A collection of available units.
    /// </summary>
    public interface IUnitsDoc : ICollectionDoc<IUnitDoc>
    {
        /// <summary>
        /// The default unit depends on whether the price list is English-based.
        /// </summary>
        string GetDefaultUnit(bool isNonEnglishBasedPl);
        /// <summary>
        /// Code of the unit used for labor hours.
        /// </summary>
        string GetHoursUnit();
    }
}
