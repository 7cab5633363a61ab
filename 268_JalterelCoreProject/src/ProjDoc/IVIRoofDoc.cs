/*
 * Pairs a roof's depreciation items with its roof slopes, both get-only.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofDoc
    {
        IVIDeprItemsDoc DeprItems { get; }
        IVIRoofSlopesDoc RoofSlopes { get; }
    }
}
