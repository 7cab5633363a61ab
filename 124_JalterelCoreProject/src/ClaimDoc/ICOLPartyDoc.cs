/*
 * Another party's name and address, and whether that party is insured and by whom.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICOLPartyDoc
    {
        string Address { get; set; }
        string InsuredBy { get; set; }
        bool IsInsured { get; set; }
        string Name { get; set; }
    }
}
