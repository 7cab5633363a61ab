/*
 * Backs a dialog where the user picks one coverage for a set of transfer items. CreateNew builds
 * and initializes the model from estimate data and the transfer item list, then wraps it in this
 * presenter. Every bound property reads and writes straight through to the model, so the view and
 * the model share one state. A selection change is saved at once, independent of how the dialog
 * later closes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class AssignCoveragePresenter : PresenterDialog<AssignCoverageModel>
    {
        #region Constructor

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public AssignCoveragePresenter(AssignCoverageModel model) : base(model)
        {
            // OK records Result.OK on the model before closing, so the caller can tell an accepted
            // dialog from a plain close.
            OkCommand = new RelayCommand(() =>
                                                       {
                                                           _model.DialogResult = Result.OK;
                                                           CloseWindow();
                                                       });
            // Cancel only closes and never touches the model's DialogResult.
            CancelCommand = new RelayCommand(CloseWindow);
        }

        public override void Initialized()
        {
        }

        #endregion

        #region Properties

        public string TitleText
        {
            get { return RS.ASSIGN_COVERAGE; }
        }

        public string LblChooseText
        {
            get { return RS.ASSIGN_COVERAGE_PROMPT; }
        }

        public string OKText
        {
            get { return Core.Data.Res.RS.OK; }
        }

        public string CancelText
        {
            get { return Core.Data.Res.RS.CANCEL; }
        }

        public IEnumerable CoverageItems
        {
            get { return _model.CoverageItems; }
            set { _model.CoverageItems = value; }
        }

        public string CoverageDisplayMember
        {
            get { return _model.CoverageDisplayMember; }
            set { _model.CoverageDisplayMember = value; }
        }

        public object CoverageSelection
        {
            get { return _model.CoverageSelection; }
            set { _model.CoverageSelection = value; }
        }

        #endregion

        /// <summary>
        /// Saves on each selection change, so the chosen coverage is written to the model even if
        /// the dialog is then cancelled.
        /// </summary>
        public void CoverageSelectionChanged()
        {
            _model.SaveData();
        }

        /// <summary>
        /// Runs Initialize on the model before the presenter exists, so the presenter's constructor
        /// already sees a filled coverage list.
        /// </summary>
        public static AssignCoveragePresenter CreateNew(EstData ed, [NotNull] List<TransferItemDoc> trItems)
        {
            var m = new AssignCoverageModel();
            m.Initialize(ed, trItems);
            return new AssignCoveragePresenter(m);
        }
    }
}
