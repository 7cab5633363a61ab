/*
 * Contract for any model with a settable Url; FendanexMessage implements it.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public interface IUrl
    {
        string Url { get; set; }
    }
}
