/*
 * A result carrying a success flag, message text, a raw PLBytes payload and a Code.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class PLResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public byte[] PLBytes { get; set; }
        public string Code { get; set; }
    }
}
