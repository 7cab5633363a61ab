/*
 * Holds the state, the add-or-edit flag, the code and description being entered, and the result of
 * a dialog for adding or editing a general expense code.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using Core.Sys;

    using Ixrerio.Interface.ITables;

    public class GenExpenseCodesAddEditModel : IModel
    {
        public GenExpenseCodesAddEditModel([NotNull] IXm8State xm8State, bool isAdding)
        {
            IsAdd = isAdding;
            Xm8State = xm8State;
        }

        public bool IsAdd { get; set; }

        public IXm8State Xm8State { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public bool DialogResult { get; set; }
    }
}
