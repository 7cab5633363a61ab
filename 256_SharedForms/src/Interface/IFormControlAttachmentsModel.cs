/*
 * Adds a settable list of selected file names to a control.
 */
using System.Collections.Generic;
using Claims.Services.FormBuilder.Data;

namespace Shared.Forms.Interface
{
    public interface IFormControlAttachmentsModel : IFormBaseControlModel
    {
        List<string> SelectedXssFileNames { get; set; }
    }
}
