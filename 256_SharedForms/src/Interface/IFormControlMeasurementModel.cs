/*
 * Control whose answer is a settable double, without format settings.
 */
namespace Shared.Forms.Interface
{
    public interface IFormControlMeasurementModel : IFormBaseControlModel
    {
        double Answer { get; set; }
    }
}
