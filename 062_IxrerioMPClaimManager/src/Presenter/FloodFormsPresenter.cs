/*
 * Drives the flood form checkboxes. Each Is... property reads one bit of the model's
 * FloodFormFlags. Its setter saves that bit through SaveFloodFormFlags, raises
 * FloodFormCheckboxChanged and then a property change notification, in that order. The constructor
 * sets the header, hides the print control panel and lists one merge document built from the
 * model's template. GetMenuBarItem builds the navigation entry with the same static type and
 * header. The enabled state follows the model's read-only check, and the proof-of-loss visibility
 * follows the estimate's FEMA flood flag.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Jalterel.Core.Project.Extensions.ProjDoc;



namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class FloodFormsPresenter : ClaimManagerPresenter<FloodFormsModel, ClaimManagerType>
    {
        public delegate void FloodFormsChangedDelegate();
        public delegate void FloodFormCheckboxChangedDelegate();
        /// <summary>
        /// Raised by every checkbox setter after its flag is saved and before that property's own
        /// change notification.
        /// </summary>
        public event FloodFormCheckboxChangedDelegate FloodFormCheckboxChanged;
        public Func<List<string>, Action<List<Busi.Violation>>, bool> CheckRequiredInputAsync { get; set; }

        public bool IsAdvancePaymentRequest
        {
            // Reads as checked only when the bit is set in the stored value; for example, stored
            // AdvancePaymentRequest|FinalRpt makes this true and IsBuildingWks false.
            get => (_model.FloodFormFlags & FloodFlag.AdvancePaymentRequest) == FloodFlag.AdvancePaymentRequest;
            set
            {
                // There is no equality check, so assigning the current value still saves and fires
                // both the event and the notification.
                _model.SaveFloodFormFlags(FloodFlag.AdvancePaymentRequest, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsAdvancePaymentRequest);
            }
        }

        public bool IsBuildingWks
        {
            get => (_model.FloodFormFlags & FloodFlag.BuildingWks) == FloodFlag.BuildingWks;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.BuildingWks, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsBuildingWks);
            }
        }

        public bool IsCauseOfLoss
        {
            get => (_model.FloodFormFlags & FloodFlag.CauseOfLoss) == FloodFlag.CauseOfLoss;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.CauseOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsCauseOfLoss);
            }
        }

        public bool IsContentsWks
        {
            get => (_model.FloodFormFlags & FloodFlag.ContentsWks) == FloodFlag.ContentsWks;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ContentsWks, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsContentsWks);
            }
        }

        public bool IsFinalRpt
        {
            get => (_model.FloodFormFlags & FloodFlag.FinalRpt) == FloodFlag.FinalRpt;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.FinalRpt, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsFinalRpt);
            }
        }

        public bool IsICCAdjusterReport
        {
            get => (_model.FloodFormFlags & FloodFlag.ICCAdjusterReport) == FloodFlag.ICCAdjusterReport;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ICCAdjusterReport, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsICCAdjusterReport);
            }
        }

        public bool IsMobileHomeWorksheet
        {
            get => (_model.FloodFormFlags & FloodFlag.MobileHomeWorksheet) == FloodFlag.MobileHomeWorksheet;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.MobileHomeWorksheet, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsMobileHomeWorksheet);
            }
        }

        public bool IsNoticeOfLoss
        {
            get => (_model.FloodFormFlags & FloodFlag.NoticeOfLoss) == FloodFlag.NoticeOfLoss;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.NoticeOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsNoticeOfLoss);
            }
        }

        public bool IsPreliminaryDamageReport
        {
            get => (_model.FloodFormFlags & FloodFlag.PreliminaryDamageReport) == FloodFlag.PreliminaryDamageReport;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.PreliminaryDamageReport, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsPreliminaryDamageReport);
            }
        }

        public bool IsPreliminaryRpt
        {
            get => (_model.FloodFormFlags & FloodFlag.PreliminaryRpt) == FloodFlag.PreliminaryRpt;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.PreliminaryRpt, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsPreliminaryRpt);
            }
        }

        public bool IsProofOfLossRpt
        {
            // The property name ends in Rpt, but the bit it reads and writes is
            // FloodFlag.ProofOfLoss.
            get => (_model.FloodFormFlags & FloodFlag.ProofOfLoss) == FloodFlag.ProofOfLoss;
            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ProofOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsProofOfLossRpt);
            }
        }

        public string AdminText => RS.FLOOD_FORMS;
        public string AdvancePaymentRequestText => RS.ADVANCE_PAYMENT_REQUEST_REPORT;
        /// <summary>
        /// Type and the menu item built by GetMenuBarItem share StaticType, so the presenter and
        /// its navigation entry carry the same ClaimManagerType.
        /// </summary>
        public override ClaimManagerType Type => StaticType;
        public static ClaimManagerType StaticType => ClaimManagerType.FloodFormsAdministration;

        private static string StaticHeader => RS.FLOOD_FORMS;

        /// <summary>
        /// Mirrors the model, so it is false while the estimate has a read-only status.
        /// </summary>
        public bool FloodFormsEnabled => _model.EnableFloodForms;
        /// <summary>
        /// Visible only when the estimate info's IsFemaFlood is true; otherwise Collapsed, which
        /// takes no layout space.
        /// </summary>
        public System.Windows.Visibility POLVisibility => _model.EstData.EstimateDoc.Info.IsFemaFlood
                                                          ? System.Windows.Visibility.Visible
                                                          : System.Windows.Visibility.Collapsed;

        public FloodFormsPresenter(FloodFormsModel model) : base(model)
        {
            Header = StaticHeader;
            IsPrintControlPanelVisible = false;
            // The single merge document uses the model's Template, which FloodFormsModel returns
            // as an empty string.
            Documents = new ObservableCollection<MergeDocumentItem>
            {
                new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
            };
        }


        public override void Initialized()
        {
            // Hands the checkbox event's invocation list to TestEventList; the list is null when
            // nothing has subscribed.
            TestEventList(FloodFormCheckboxChanged);       
        }

        /// <summary>
        /// Left empty, so this page saves no merge document list.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
            // Do Nothing
        }

        public void OnFloodFormCheckboxChanged()
        {
            // With no subscribers, the null-conditional call does nothing.
            FloodFormCheckboxChanged?.Invoke();
        }

        public static ClaimInfoMenuBarItem<ClaimManagerType> GetMenuBarItem(Action<Core.MP.Model.INavigationMenuBarItem> selectedChanged)
        {
            // Builds a new item on each call and attaches the caller's handler; because no parent
            // ID is passed, the automation ID is just the type's name.
            return new ClaimInfoMenuBarItem<ClaimManagerType>(StaticType, StaticHeader)
            {
                OnSelectedItemChanged = selectedChanged
            };
        }
    }
}
