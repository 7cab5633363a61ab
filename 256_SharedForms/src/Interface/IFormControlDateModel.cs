/*
 * Date control whose nullable Answer is set only through SetAnswer_DateTime, which takes an
 * explicit null flag.
 */
using System;
using Claims.Services.FormBuilder.Data.Enums;

namespace Shared.Forms.Interface
{
    public interface IFormControlDateModel : IFormBaseControlModel
    {
        void SetAnswer_DateTime(DateTime dateTime, bool isDateNull);

        FormatType FormatType { get; }

        DateTime? Answer { get; }
    }
}
