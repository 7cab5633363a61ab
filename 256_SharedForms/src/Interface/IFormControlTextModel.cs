/*
 * Text control with a settable string answer and a multi-line flag.
 */
namespace Shared.Forms.Interface
{
    public interface IFormControlTextModel : IFormBaseControlModel
    {
        string Answer { get; set; }

        bool IsMultiLine { get; }
    }
}
