/*
 * Supplies a claim's file-identification fields, mostly dates and reference numbers read from the
 * model's estimate on every access, and opens an insurance-company info view on request. Dates
 * pass through GetDateString so unset dates show as blank. The constructor wires
 * ClientInfoBtnClickedCommand, whose handler builds a fresh InsCompanyInfoPresenter from the same
 * estimate data and hands it to listeners of ShowClientInfo, leaving the showing to whoever
 * subscribes.
 */
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.ClaimManager.Model;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AldaVikFileIdPresenter : Presenter<AldaVikFileIdModel>
    {
        public AldaVikFileIdPresenter([NotNull] AldaVikFileIdModel model)
            : base(model)
        {
            ClientInfoBtnClickedCommand = new RelayCommand(OnClientInfoBtnClickedCommandExecuted);
        }

        [NotNull]
        private EstData EstData
        {
            get
            {
                return _model.EstData;
            }
        }

        [NotNull]
        public string DateOfLoss
        {
            get
            {
                return GetDateString(EstData.EstimateDoc.Adm.DateOfLoss);
            }
        }

        [NotNull]
        public string DateContacted
        {
            get
            {
                return GetDateString(EstData.EstimateDoc.Adm.DateContacted);
            }
        }

        [NotNull]
        public string ReferralDate
        {
            get
            {
                return GetDateString(EstData.EstimateDoc.ClaimInfo.AdminInfo.ReferralDate);
            }
        }

        [NotNull]
        public string DateInspected
        {
            get
            {
                return GetDateString(EstData.EstimateDoc.Adm.DateInspected);
            }
        }

        [NotNull]
        public string ClientFile
        {
            get
            {
                return EstData.EstimateDoc.Adm.CoverageLossInfo.Claim;
            }
        }

        [NotNull]
        public string OurFileNum
        {
            get
            {
                // Joins branch and file number with a hyphen, e.g. branch 12 and file 345 give
                // 12-345; the hyphen is present even when either part is empty.
                return EstData.EstimateDoc.Adm.BranchNumber + "-" + EstData.EstimateDoc.Adm.FileNumber;
            }
        }

        [NotNull]
        public string Adjuster
        {
            get
            {
                return EstData.EstimateDoc.Contacts.ClaimRep.Name;
            }
        }

        [NotNull]
        public string Catastrophe
        {
            get
            {
                return EstData.EstimateDoc.Adm.CoverageLossInfo.Catastrophe;
            }
        }

        public event Action<InsCompanyInfoPresenter> ShowClientInfo;

        [NotNull]
        public RelayCommandBase ClientInfoBtnClickedCommand { get; private set; }

        private void OnClientInfoBtnClickedCommandExecuted()
        {
            // A new presenter and model are built on each click, so the info view always starts
            // from the current estimate data.
            InsCompanyInfoPresenter presenter = GetInsCompanyInfoPresenter();
            SysAction.RunAction(ShowClientInfo, presenter);
        }

        public override void Initialized()
        {
        }

        [NotNull]
        private InsCompanyInfoPresenter GetInsCompanyInfoPresenter()
        {
            return new InsCompanyInfoPresenter(new InsCompanyInfoModel(EstData));
        }

        [NotNull]
        private string GetDateString([NotNull] XWDateTime date)
        {
            // XWDateTime.MinValue marks an unset date and becomes an empty string; any other value
            // is shown in short date form.
            return date == XWDateTime.MinValue ? string.Empty : date.ToShortDateString();
        }

        public void Refresh()
        {
            // Announces a change with an empty name rather than listing each property, since all
            // of them are computed from the model on read.
            OnChange(string.Empty);
        }
    }
}
