using System.Windows.Forms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Print
{
    public partial class EBRCBOptions : Xm8UserControl
    {
        private EstData _estData;
        private string _initialRCV = "";
        private string _initialDepr = "";
        private string _initialNetACVPayment = "";
        private string _initialRecovDepr = "";
        

        public EBRCBOptions()
        {
            InitializeComponent();

            // only translating the label text because the numeric control values should be numbers that are language independent
            Core.UI.LanguageReplacer.Replace(this);
        }//Constructor


        public void Initialize(EstData estData, bool canPrintEBRCB)
        {
            base.Initialize(estData.Xm8State);

            _estData = estData;

            Update(canPrintEBRCB);
        }//Initialize

        internal void Update(bool canPrintEBRCB)
        {
            if (canPrintEBRCB)
            {
                // given that Depreciation and DA are affected by things that the user can change (that aren't require printing so ProjAmounts can't be populated automatically) we need to create a new ProjAmounts so we're not messing with the one that is in PerformThePrint
                ProjAB projAB = new ProjAB(_estData, ProjAmountsIgnore.Summary);
                Accumulate(ref projAB);
                // Only set by the check below; in the single-coverage branch it picks which
                // coverage's tokens to show.
                int multCoveragesWithEBRCBRecDeprCoverID;
                if (projAB.TokenSerializer.MultipleCoveragesWithEBRCBRecDeprExist(out multCoveragesWithEBRCBRecDeprCoverID))
                {
                    // With more than one such coverage there is no single set of figures to edit,
                    // so any earlier overrides are dropped as well.
                    HideEBRCB(RS.PRINT_UI_MULTIPLE_COV_WITH_REC_DEPR);
                    // nullify the manual override in the data model 
                    // because this way the EBRCB values from the ProjAmounts will be used
                    _estData.Prm.EBRCBValues.ClearManualOverrides();
                }
                else
                {
                    // show the EBRCB values
                    _grpEBRCB.Show();
                    _lbEBRCBNotAvail.Hide();

                    // need to get the number of the coverage to get its totals (1-3)
                    CoverageIDList listOfAllCoverages = new CoverageIDList();
                    listOfAllCoverages.SetAllCoverages(_estData);
                    // IndexOf gives -1 when the ID is not in the list, so the number becomes 0; 0
                    // falls back to coverage 1.
                    int coverageNumber = listOfAllCoverages.IndexOf(multCoveragesWithEBRCBRecDeprCoverID) + 1;
                    if(coverageNumber == 0) coverageNumber = 1;
                    string coverageNbr = coverageNumber.ToString();

                    _tbRCV.Text = projAB.GetTokenValue("COV_EBRCB_RCV_" + coverageNbr);
                    // Initial texts are kept so only fields the user actually changed become
                    // overrides; comparison is on text, so retyping "100" as "100.00" counts as a
                    // change.
                    _initialRCV = _tbRCV.Text;
                    _tbDepr.Text = projAB.GetTokenValue("COV_EBRCB_DEPR_" + coverageNbr);
                    _initialDepr = _tbDepr.Text;
                    _tbACV.Text = projAB.GetTokenValue("COV_EBRCB_NET_ACV_PAYMENT_" + coverageNbr);
                    _initialNetACVPayment = _tbACV.Text;
                    _tbRecov.Text = projAB.GetTokenValue("COV_EBRCB_RECOVERABLE_DEPR_" + coverageNbr);
                    _initialRecovDepr = _tbRecov.Text;
                }
            }
            else
            {
                HideEBRCB(RS.PRINT_UI_CHECK_EBRCB_PR_SEL);
            }
        }//update

        /// <summary>
        /// A separate ProjAB is accumulated here so the print's own amounts are untouched.
        /// </summary>
        private static void Accumulate(ref ProjAB projAB)
        {
            // Settings must be applied before AccumulateProjAmounts or they have no effect on the
            // totals.
            projAB.ProjAmounts.Settings.SuppressEmptyGrps = true;
            projAB.SetActivityAccumSettingsBasedOnEstimate();
            projAB.SetCategoryAccumSettingsBasedOnEstimate();
            // don't want to see subcategories in eBRCB
            projAB.SetCoverageAccumSettingsBasedOnEstimate(false);

            projAB.AccumulateProjAmounts();
        }//Accumulate

        private void HideEBRCB(string reason)
        {
            _grpEBRCB.Hide();
            _lbEBRCBNotAvail.Text = string.Format("{0}\n{1}", RS.PRINT_UI_NOT_AVAIL, reason);
            _lbEBRCBNotAvail.Show();
        }//HideEBRCB

        internal void SetManuallyOverriddenEBRCBValues()
        {
            // Nothing is editable while the not-available label shows, so no overrides are
            // written.
            if (_lbEBRCBNotAvail.Visible == true){ return; }

            // Unchanged fields leave any existing override value in place.
            EBRCBValueDoc ebRcbValues = _estData.Prm.EBRCBValues.ManuallyOverridden;
            if (_tbRCV.Text != _initialRCV)
            {
                ebRcbValues.ReplacementCostValue = _tbRCV.DoubleVal;
            }
            if (_tbDepr.Text != _initialDepr)
            {
                ebRcbValues.Depreciation = _tbDepr.DoubleVal;
            }
            if (_tbACV.Text != _initialNetACVPayment)
            {
                ebRcbValues.NetACVPayment = _tbACV.DoubleVal;
            }
            if (_tbRecov.Text != _initialRecovDepr)
            {
                ebRcbValues.RecoverableDepreciation = _tbRecov.DoubleVal;
            }

        }//SetManuallyOverriddenEBRCBValues

        /// <summary>
        /// Overrides are saved whenever focus leaves the control, not only on print.
        /// </summary>
        private void EBRCBOptions_Leave(object sender, System.EventArgs e)
        {
            SetManuallyOverriddenEBRCBValues();
        }
    }//EBRCBOptions
}//Namespace
