/*
 * Non-generic window base bound to the inspection writer presenter and model.
 */
namespace Ixrerio.UI.EWD
{
    using Core.UI;

    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.EWD.Presenter;

    public class InspectionWriterViewWrapper :
        WindowBase<InspectionWriterPresenter, InspectionWriterModel>
    {
    }
}
