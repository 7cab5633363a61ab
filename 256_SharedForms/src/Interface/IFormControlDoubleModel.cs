/*
 * Control with a settable double Answer, plus read-only FormatType and DecimalPlaces.
 */
using Claims.Services.FormBuilder.Data.Enums;

namespace Shared.Forms.Interface
{
    public interface IFormControlDoubleModel : IFormBaseControlModel
    {
        FormatType FormatType { get; }

        double Answer { get; set; }

        int DecimalPlaces { get; }
    }
}
