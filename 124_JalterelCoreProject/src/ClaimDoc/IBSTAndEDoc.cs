/*
 * Adds separate clerical hours and a clerical rate to the base hourly services line.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSTAndEDoc : IBSServicesDoc
    {
        double ClericalHours { get; set; }
        double ClericalRate { get; set; }
    }
}
