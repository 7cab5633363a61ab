/*
 * Control model whose answer is a settable integer.
 */
namespace Shared.Forms.Interface
{
    public interface IFormControlIntModel : IFormBaseControlModel
    {
        int Answer { get; set; }
    }
}
