/*
 * Pairs a client id with its signature string.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ClientSignature
    {
        public string ClientId { get; set; }
        public string Signature { get; set; }
    }
}
