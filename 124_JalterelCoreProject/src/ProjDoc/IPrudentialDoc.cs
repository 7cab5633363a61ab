/*
 * Holds a primary and a secondary company code, both read-write strings.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IPrudentialDoc
    {
        string PrudentialCompanyCode { get; set; }
        string SecondaryCompanyCode { get; set; }
    }
}
