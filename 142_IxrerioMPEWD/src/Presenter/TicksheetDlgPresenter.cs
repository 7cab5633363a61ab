/*
 * Wraps the tick sheet in a dialog. OK writes the entered quantities into the estimate before
 * accepting, while Cancel closes without writing anything.
 */
using Core.Data;
using Core.MP.Model;
using Core.Sys;


using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter {
    public class TicksheetDlgPresenter : PresenterDialog<TicksheetModel> {
        [NotNull]
        public TicksheetPresenter TickPresenter { get; private set; }

        public TicksheetDlgPresenter([NotNull] TicksheetModel model, LabelFilters initialLabelsFilter)
            : base(model) {
            this._model = model;
            TickPresenter = new TicksheetPresenter(model, initialLabelsFilter);
        }

        public override void Initialized() {
        }

        #region pubic members
        public void OkBtnClick() {
            Close(true);
        }

        public void CancelBtnClick() {
            Close(false);
        }
        #endregion

        #region private members
        private void Close(bool save) {
            // Quantities are applied before DialogAccepted is set and the window closes, so
            // callers see the estimate already updated.
            if (save) {
                TickPresenter.UpdateItems();
            }
            _model.DialogAccepted = save;
            CloseWindow();
        }
        #endregion
    }
}
