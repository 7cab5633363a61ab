/*
 * Code-behind for an appraisal screen. It makes the presenter the binding source and tells the
 * presenter once it is set. It also moves keyboard focus to the control for a given required
 * field.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public partial class AppraisalView : IViewControl<AppraisalPresenter, AppraisalModel>, IInspectionView
    {
        private AppraisalPresenter _presenter;

        public AppraisalView()
        {
            InitializeComponent();
        }

        public void Initialize(AppraisalPresenter presenter)
        {
            // The presenter becomes the data context before Initialized is called. A null
            // presenter clears the data context and is not notified.
            DataContext = _presenter = presenter;
            if (_presenter != null) _presenter.Initialized();
        }

        public bool SetFocus(object arg)
        {
            // A null or non-RequiredField argument focuses the whole view. So does any
            // RequiredField value without a case below.
            if (arg == null || !(arg is RequiredField))
                return Focus();

            RequiredField def = (RequiredField) arg;
            switch (def)
            {
                case RequiredField.APP_CLAIM_VALIDITY:
                    return _cbClaimValidity.Focus();
                case RequiredField.APP_INSPECTION_TYPE:
                    return _cbInspectionType.Focus();
                case RequiredField.APP_METHOD_OF_SETTLEMENT:
                    return _cbMethodOfSettlement.Focus();
                case RequiredField.RokReference:
                    return _tbRokReference.Focus();
                case RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED:
                    return _cbAsbestosRequired.Focus();
            }

            return Focus();
        }
    }
}
