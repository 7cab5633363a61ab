namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The variables that conditionally set variable price list bases.
    /// </summary>
    public interface IBaseVariablesDoc : ICollectionDoc<IBaseVariableDoc>
    {
    }
}
