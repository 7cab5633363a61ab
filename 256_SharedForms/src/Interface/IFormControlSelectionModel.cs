/*
 * Choice control with its option models, a settable OtherText, and a method that selects or
 * deselects one option.
 */
using System.Collections.Generic;

namespace Shared.Forms.Interface
{
    public interface IFormControlSelectionModel : IFormBaseControlModel
    {
        List<IFormOptionModel> Options { get; }

        string OtherText { get; set; }

        void OnOptionSelected(IFormOptionModel option, bool selected);
    }
}
