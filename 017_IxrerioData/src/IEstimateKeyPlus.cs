/*
 * Adds an instance number to the project, profile and ID key.
 */
namespace Ixrerio.Data
{
    public interface IEstimateKeyPlus : IEstimateKeyPlusNoInstance
    {
        int Instance { get; }
    }
}
