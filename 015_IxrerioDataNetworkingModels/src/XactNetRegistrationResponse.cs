/*
 * A registration result: a License string and a raw InfoBytes payload.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class XactNetRegistrationResponse
    {
        public string License { get; set; }
        public byte[] InfoBytes { get; set; }
    }
}
