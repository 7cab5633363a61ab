/*
 * Holds a settable removal amount for a coverage value.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICovValueDoc
    {
        double Removal { get; set; }
    }
}
