namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'Unit' object.
    /// </summary>
    public interface IUnitsDoc : ICollectionDoc<IUnitDoc>
    {
		/// <summary>
		/// Returns a unit name rather than a unit document.
		/// </summary>
		string GetDefaultUnit();
		string GetHoursUnit();
    }
}
