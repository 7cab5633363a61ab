/*
 * Control model whose answer is a settable raw byte array.
 */
namespace Shared.Forms.Interface
{
    public interface IFormControlSignatureModel : IFormBaseControlModel
    {
        byte[] Answer { get; set; }
    }
}
