/*
 * Exposes the fields of a flood-forms administration screen as properties over the
 * FloodFormsAdminModel in _model. Each setter stores the value and reports it through OnChange.
 * Most setters also call CheckReqInput and raise FloodFormsAdminChanged, while report-selection
 * checkboxes raise FloodFormCheckboxChanged instead. CheckReqInput clears thirty error text and
 * visibility pairs, then passes the static Rules list to the supplied CheckRequiredInputAsync,
 * whose callback UpdateFields refills them from the returned violations. _checkingReqInput spans
 * that round trip, and markers stay hidden while ShowErrors is false. A command opens a
 * square-footage sketch dialog through SquareFootageAction and copies back its confirmed total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.MP.ClaimManager.Model;
using System.Windows;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// _model, EstData, Header, Documents, IsPrintControlPanelVisible, OnChange and TestEventList
    /// are used here but not declared here, so they come from the ClaimManagerPresenter base. The
    /// FloodFormsAdminModel type argument makes _model that model type.
    /// </summary>
    public class FloodFormsAdminPresenter : ClaimManagerPresenter<FloodFormsAdminModel, ClaimManagerType>, IInspectionPresenter
    {
        /// <summary>
        /// Both events use parameterless delegates, so handlers learn only that something changed
        /// and must read the presenter's properties to find out what.
        /// </summary>
        public delegate void FloodFormCheckboxChangedDelegate();
        /// <summary>
        /// Raised through OnFloodFormCheckboxChanged by the eleven report-selection setters, from
        /// IsAdvancePaymentRequest to IsProofOfLossRpt, after each writes its flag bit. Those
        /// setters never raise FloodFormsAdminChanged.
        /// </summary>
        public event FloodFormCheckboxChangedDelegate FloodFormCheckboxChanged;
        public delegate void FloodFormsAdminChangedDelegate();
        /// <summary>
        /// Raised by every setter except the eleven report-flag setters, guarded setters skipping
        /// it when unchanged. Each of the sixty error text and visibility setters also raises it,
        /// so one CheckReqInput pass fires it sixty times while resetting, before any rule result
        /// arrives.
        /// </summary>
        public event FloodFormsAdminChangedDelegate FloodFormsAdminChanged;

        /// <summary>
        /// Supplied from outside, it receives the rule names and a callback that takes the
        /// resulting violations. CheckReqInput ignores the returned bool. When this property is
        /// null, no check runs: the in-progress flag is cleared and every marker stays at its reset
        /// values.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        /// <summary>
        /// Gates the error display: each marker visibility getter ANDs its stored flag with this
        /// value, and CheckReqInput does nothing at all while it is false. The value is read from
        /// the model on every access, and this class raises no change notification for it.
        /// </summary>
        public bool ShowErrors
        {
            get
            {
                return _model.ShowErrors;
            }
        }

        /// <summary>
        /// Constant with no setter, so every instance reports FloodFormsAdministration whatever its
        /// model holds.
        /// </summary>
        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.FloodFormsAdministration; }
        }

        /// <summary>
        /// Runs after the base constructor. It builds the header, the command and the single-entry
        /// document list once per presenter, and hides the print control panel for this screen.
        /// </summary>
        public FloodFormsAdminPresenter(FloodFormsAdminModel model)
            : base(model)
        {
            // Header must be set before Documents is built, because the merge document item is
            // given this.Header as its first argument at that moment. A later change to Header
            // would not reach the item.
            Header = RS.FLOOD_FORM_ADMINISTRATION;
            IsPrintControlPanelVisible = false;
            // The command's only action is OnSquareFeetLinkClicked. The property has a private
            // setter, so this is the one place it is assigned.
            SketchSquareFeetCommand = new RelayCommand(OnSquareFeetLinkClicked);
            // Holds exactly one item, built from the header, the model's Template, false and the
            // CLAIM_REPORTS doc type. Because it is an ObservableCollection, items added later
            // would notify bound views.
            Documents = new ObservableCollection<MergeDocumentItem>() { new MergeDocumentItem(this.Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        /// <summary>
        /// Hands TestEventList the delegates both events hold at this moment. Delegate values are
        /// immutable, so handlers subscribed afterwards are not part of what it receives.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(FloodFormCheckboxChanged, FloodFormsAdminChanged);
        }

        public override void SaveMergeDocsList() 
        {
            //Do nothing
        }

        public override void UpdateImageCountIfNecessary()
        {
            //Do Nothing
        }

        public RelayCommandBase SketchSquareFeetCommand { get; private set; }

        /// <summary>
        /// Private backing delegate for SquareFootageAction, so only this class can invoke it.
        /// </summary>
        private event Action<SketchSquareFootagePresenter> _squareFootageAction;
        /// <summary>
        /// The explicit accessors just forward += and -= to the private backing event. Subscribers
        /// receive a freshly built sketch presenter that is already wired to copy its result back.
        /// </summary>
        public event Action<SketchSquareFootagePresenter> SquareFootageAction
        {
            add
            {
                _squareFootageAction += value;
            }

            remove
            {
                _squareFootageAction -= value;
            }
        }

        /// <summary>
        /// Builds a sketch model over the current estimate data and wraps it in a presenter. It
        /// then arranges for a confirmed total to flow back into TotalSquareFeet and finally hands
        /// the presenter to the SquareFootageAction subscribers.
        /// </summary>
        private void OnSquareFeetLinkClicked()
        {
            // Built from _model.EstData, the same estimate data that POLVisibility reads, so the
            // dialog works on the claim being edited.
            var sketchSquareFootageModel = new SketchSquareFootageModel(_model.EstData);
            var squarePresenter = new SketchSquareFootagePresenter(sketchSquareFootageModel);
            // The closed handler is attached before the presenter is handed out, so a window that
            // closes during the subscriber call still reports back.
            squarePresenter.WindowClosedEvent += returnedModel =>
            {
                // A null result or a DialogResult of false means the dialog was not confirmed.
                // TotalSquareFeet then keeps its old value and no events fire.
                if (returnedModel == null || !returnedModel.DialogResult)
                {
                    return;
                }

                // Assigning through the property, rather than writing _model.BuildingInfo
                // directly, also reports TotalSquareFeet via OnChange and raises
                // FloodFormsAdminChanged. Example: a confirmed dialog returning 1850 stores 1850
                // in BuildingInfo.SquareFeet, and the bound field refreshes.
                TotalSquareFeet = returnedModel.TotalSquareFeet;
            };

            // Precondition: at least one handler must be subscribed to SquareFootageAction,
            // because invoking a null delegate throws NullReferenceException.
            _squareFootageAction(squarePresenter);
        }

        /// <summary>
        /// Public, so callers other than the report-flag setters can raise the checkbox event too.
        /// The null test skips the call when nothing is subscribed.
        /// </summary>
        public void OnFloodFormCheckboxChanged()
        {
            if (FloodFormCheckboxChanged != null)
            {
                FloodFormCheckboxChanged();
            }
        }

        /// <summary>
        /// Private counterpart used by field setters and error-marker setters. With no subscribers
        /// it does nothing.
        /// </summary>
        private void OnFloodFormsAdminChanged()
        {
            if (FloodFormsAdminChanged != null)
            {
                FloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Read-only pass-through of the model's EnableFloodFormsAdmin. This class raises no
        /// OnChange for it.
        /// </summary>
        public bool FloodFormsAdminEnabled
        {
            get
            {
                return _model.EnableFloodFormsAdmin;
            }
        }

        /// <summary>
        /// Each report checkbox reads one bit of the model's FloodFormFlags: masking with the
        /// property's FloodFlag gives a non-zero result exactly when that bit is set. For instance,
        /// with AdvancePaymentRequest and FinalRpt set, this returns true and IsCauseOfLoss returns
        /// false.
        /// </summary>
        public bool IsAdvancePaymentRequest
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.AdvancePaymentRequest) != 0;
            }

            set
            {
                // Writing goes through SaveFloodFormFlags with the single flag and its new state,
                // so the model handles the other bits. The checkbox event then fires before
                // OnChange reports the property.
                _model.SaveFloodFormFlags(FloodFlag.AdvancePaymentRequest, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsAdvancePaymentRequest);
            }
        }

        /// <summary>
        /// The label comes from the RS resource class rather than the model, so it needs no setter.
        /// </summary>
        public string AdvancePaymentRequestText
        {
            get { return RS.ADVANCE_PAYMENT_REQUEST_REPORT; }
        }

        /// <summary>
        /// Same bit-test pattern, here for BuildingWks. Like the other ten flag setters, this
        /// setter neither calls CheckReqInput nor raises FloodFormsAdminChanged.
        /// </summary>
        public bool IsBuildingWks
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.BuildingWks) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.BuildingWks, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsBuildingWks);
            }
        }

        public bool IsCauseOfLoss
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.CauseOfLoss) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.CauseOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsCauseOfLoss);
            }
        }

        public bool IsContentsWks
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.ContentsWks) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ContentsWks, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsContentsWks);
            }
        }

        /// <summary>
        /// The flag setters have no equality guard, so setting the current value again still calls
        /// SaveFloodFormFlags and fires FloodFormCheckboxChanged.
        /// </summary>
        public bool IsFinalRpt
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.FinalRpt) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.FinalRpt, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsFinalRpt);
            }
        }

        /// <summary>
        /// Tests the ICCAdjusterReport flag bit only. The FloodZone field further down is stored on
        /// the model's ICCAdjusterReport object, which is separate state from this bit.
        /// </summary>
        public bool IsICCAdjusterReport
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.ICCAdjusterReport) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ICCAdjusterReport, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsICCAdjusterReport);
            }
        }

        public bool IsMobileHomeWorksheet
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.MobileHomeWorksheet) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.MobileHomeWorksheet, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsMobileHomeWorksheet);
            }
        }

        public bool IsNoticeOfLoss
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.NoticeOfLoss) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.NoticeOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsNoticeOfLoss);
            }
        }

        /// <summary>
        /// PreliminaryDamageReport and PreliminaryRpt below are two distinct FloodFlag bits, and
        /// each is toggled independently.
        /// </summary>
        public bool IsPreliminaryDamageReport
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.PreliminaryDamageReport) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.PreliminaryDamageReport, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsPreliminaryDamageReport);
            }
        }

        public bool IsPreliminaryRpt
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.PreliminaryRpt) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.PreliminaryRpt, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsPreliminaryRpt);
            }
        }

        /// <summary>
        /// The property name ends in Rpt, but the bit it tests and saves is FloodFlag.ProofOfLoss.
        /// </summary>
        public bool IsProofOfLossRpt
        {
            get
            {
                return (_model.FloodFormFlags & FloodFlag.ProofOfLoss) != 0;
            }

            set
            {
                _model.SaveFloodFormFlags(FloodFlag.ProofOfLoss, value);
                OnFloodFormCheckboxChanged();
                OnChange(() => IsProofOfLossRpt);
            }
        }

        /// <summary>
        /// Visible only when the estimate's Info.IsFemaFlood is true. Otherwise it is Collapsed, so
        /// it takes no layout space. The cast requires _model.EstData to be a ProjectDoc, and any
        /// other type throws InvalidCastException on read.
        /// </summary>
        public Visibility POLVisibility
        {
            get
            {
                return ((ProjectDoc)_model.EstData).Info.IsFemaFlood ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Computed from DateTime.Today on every read and passed through XWDateTime to its Date. It
        /// therefore reflects the day the value is read, not the day the presenter was built.
        /// </summary>
        public DateTime? SelectableDateEnd
        {
            get
            {
                return new XWDateTime(DateTime.Today).Date;
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances and independent of any model, and
        /// FloodFormUtils is called on each read. The chosen entry is kept separately as the
        /// model's BuildingTypeSelectedIndex.
        /// </summary>
        public static List<string> BuildingTypes
        {
            get
            {
                return FloodFormUtils.GetBuildingTypeEnumStrings();
            }
        }

        /// <summary>
        /// No equality guard: every assignment, even of the current index, re-runs CheckReqInput
        /// and raises FloodFormsAdminChanged.
        /// </summary>
        public int SelectedBuildingType
        {
            get
            {
                return _model.BuildingTypeSelectedIndex;
            }

            set
            {
                _model.BuildingTypeSelectedIndex = value;
                OnChange(() => SelectedBuildingType);
                // IsMobileHome has no setter of its own, and this is the only place in the class
                // that announces it. Bindings therefore re-read _model.IsMobileHome() after the
                // building type changes.
                OnChange(() => IsMobileHome);
                CheckReqInput();
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Stored on the model's FinalReport. Unlike most fields, the model then derives the
        /// building age from it through SetBuildingAge.
        /// </summary>
        public XWDateTime ConstructionDate
        {
            get
            {
                return _model.FinalReport.DateConstructed;
            }

            set
            {
                // Compared with the XWDateTime == operator, so assigning an equal date returns
                // before any recalculation or event.
                if (_model.FinalReport.DateConstructed == value)
                {
                    return;
                }

                _model.FinalReport.DateConstructed = value;
                // The order is: store the date, let the model update the age, start the check,
                // then announce the property and raise FloodFormsAdminChanged.
                _model.SetBuildingAge();
                CheckReqInput();
                OnChange(() => ConstructionDate);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Stories, baths and rooms are written straight to BuildingInfo with no equality guard and
        /// no CheckReqInput, so editing them never changes the required-input markers directly.
        /// </summary>
        public int NumStories
        {
            get
            {
                return _model.BuildingInfo.Stories;
            }

            set
            {
                _model.BuildingInfo.Stories = value;
                OnChange(() => NumStories);
                OnFloodFormsAdminChanged();
            }
        }

        public string BuildingDimensions
        {
            get
            {
                return _model.BuildingInfo.Dimensions;
            }

            set
            {
                // string.Compare returns 0 for equal strings and treats two nulls as equal, but
                // null against "" is non-zero. Changing a null field to an empty string therefore
                // still fires events. The comparison is culture-sensitive.
                if (string.Compare(value, _model.BuildingInfo.Dimensions) != 0)
                {
                    _model.BuildingInfo.Dimensions = value;
                    OnChange(() => BuildingDimensions);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Fetched from the model on every read. No change notification for this list is raised
        /// here.
        /// </summary>
        public List<string> SketchLevelNames
        {
            get
            {
                return _model.GetSketchLevelNames();
            }
        }

        /// <summary>
        /// Writes the model's PerimeterID with no guard and no CheckReqInput.
        /// </summary>
        public int SelectedPerimeter
        {
            get
            {
                return _model.PerimeterID;
            }

            set
            {
                _model.PerimeterID = value;
                OnChange(() => SelectedPerimeter);
                OnFloodFormsAdminChanged();
            }
        }

        public int NumBaths
        {
            get
            {
                return _model.BuildingInfo.Baths;
            }

            set
            {
                _model.BuildingInfo.Baths = value;
                OnChange(() => NumBaths);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Also assigned by the sketch dialog's closed handler, so typed values and computed
        /// footage share this one setter and its events.
        /// </summary>
        public int TotalSquareFeet
        {
            get
            {
                return _model.BuildingInfo.SquareFeet;
            }

            set
            {
                _model.BuildingInfo.SquareFeet = value;
                OnChange(() => TotalSquareFeet);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Stored on the model's ICCAdjusterReport, not on BuildingInfo, and it re-runs
        /// CheckReqInput because flood zone has its own rule entry.
        /// </summary>
        public string FloodZone
        {
            get
            {
                return _model.ICCAdjusterReport.FloodZone;
            }

            set
            {
                // The static string.Equals compares ordinally and treats two nulls as equal,
                // unlike the culture-sensitive string.Compare used by the other text setters. Null
                // against "" still counts as a change.
                if (!string.Equals(value, _model.ICCAdjusterReport.FloodZone))
                {
                    _model.ICCAdjusterReport.FloodZone = value;
                    CheckReqInput();
                    OnChange(() => FloodZone);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        public int NumRooms
        {
            get
            {
                return _model.BuildingInfo.Rooms;
            }

            set
            {
                _model.BuildingInfo.Rooms = value;
                OnChange(() => NumRooms);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Static choice list from FloodFormUtils. The selection is stored separately as the
        /// model's NumberOfFloorsSelectedIndex.
        /// </summary>
        public static List<string> NumberOfFloors
        {
            get
            {
                return FloodFormUtils.GetNumberOfFloorsEnumStrings();
            }
        }

        /// <summary>
        /// No guard. Here CheckReqInput runs before the property is announced, the reverse of
        /// SelectedBuildingType's order.
        /// </summary>
        public int SelectedNumberOfFloors
        {
            get
            {
                return _model.NumberOfFloorsSelectedIndex;
            }

            set
            {
                _model.NumberOfFloorsSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedNumberOfFloors);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// SplitLevel, Basement, First and Second live on PreliminaryReport.Occupancy, and none of
        /// their setters calls CheckReqInput.
        /// </summary>
        public bool SplitLevel
        {
            get
            {
                return _model.PreliminaryReport.Occupancy.SplitLevel;
            }

            set
            {
                _model.PreliminaryReport.Occupancy.SplitLevel = value;
                OnChange(() => SplitLevel);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Guarded with the XWDateTime != operator. The PreFirm and PostFirm choices below are
        /// separate model state and are not derived from this date here.
        /// </summary>
        public XWDateTime FirmDate
        {
            get
            {
                return _model.PreliminaryReport.Building.FirmDate;
            }

            set
            {
                if (_model.PreliminaryReport.Building.FirmDate != (value))
                {
                    _model.PreliminaryReport.Building.FirmDate = value;
                    CheckReqInput();
                    OnChange(() => FirmDate);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Writes through the model's SetPreFirm rather than the field directly. It announces both
        /// PreFirm and PostFirm, so the two bound controls are re-read together.
        /// </summary>
        public bool PreFirm
        {
            get
            {
                return _model.PreliminaryReport.Building.PreFirm;
            }

            set
            {
                _model.SetPreFirm(value);
                CheckReqInput();
                OnChange(() => PreFirm);
                OnChange(() => PostFirm);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Mirror of PreFirm: goes through SetPostFirm, announces both properties in the opposite
        /// order and re-runs the check.
        /// </summary>
        public bool PostFirm
        {
            get
            {
                return _model.PreliminaryReport.Building.PostFirm;
            }

            set
            {
                _model.SetPostFirm(value);
                CheckReqInput();
                OnChange(() => PostFirm);
                OnChange(() => PreFirm);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Read-only result of the model's IsMobileHome(). It is announced only from
        /// SelectedBuildingType's setter.
        /// </summary>
        public bool IsMobileHome
        {
            get
            {
                return _model.IsMobileHome();
            }
        }

        /// <summary>
        /// Make, Model and SerialNum each skip values that are equal under string.Compare and
        /// otherwise re-run CheckReqInput. UpdateFields answers them through the FLD_RISK_MAKE,
        /// FLD_RISK_MODEL and FLD_RISK_SERIAL_NUMBER cases.
        /// </summary>
        public string Make
        {
            get
            {
                return _model.PreliminaryReport.Building.Make;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Building.Make) != 0)
                {
                    _model.PreliminaryReport.Building.Make = value;
                    CheckReqInput();
                    OnChange(() => Make);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Inside this class the simple name Model refers to this string property, so the lambda
        /// below names the property.
        /// </summary>
        public string Model
        {
            get
            {
                return _model.PreliminaryReport.Building.Model;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Building.Model) != 0)
                {
                    _model.PreliminaryReport.Building.Model = value;
                    CheckReqInput();
                    OnChange(() => Model);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Presenter-side name for the model's Building.SerialNo.
        /// </summary>
        public string SerialNum
        {
            get
            {
                return _model.PreliminaryReport.Building.SerialNo;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Building.SerialNo) != 0)
                {
                    _model.PreliminaryReport.Building.SerialNo = value;
                    CheckReqInput();
                    OnChange(() => SerialNum);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Plain bool with no guard, so each assignment re-runs CheckReqInput and raises
        /// FloodFormsAdminChanged.
        /// </summary>
        public bool TitleVerified
        {
            get
            {
                return _model.PreliminaryReport.Building.TitleVerified;
            }

            set
            {
                _model.PreliminaryReport.Building.TitleVerified = value;
                CheckReqInput();
                OnChange(() => TitleVerified);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// The only Building text setter that does not call CheckReqInput.
        /// </summary>
        public string SourceOfVerification
        {
            get
            {
                return _model.PreliminaryReport.Building.SourceOfVerification;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Building.SourceOfVerification) != 0)
                {
                    _model.PreliminaryReport.Building.SourceOfVerification = value;
                    OnChange(() => SourceOfVerification);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// Static choice list. SelectedOccupancyType keeps the chosen entry as the model's
        /// OccupancyTypeSelectedIndex.
        /// </summary>
        public static List<string> OccupancyTypes
        {
            get
            {
                return FloodFormUtils.GetOccupancyEnumStrings();
            }
        }

        /// <summary>
        /// No guard, so every assignment, even of the same index, re-runs CheckReqInput before
        /// announcing the change.
        /// </summary>
        public int SelectedOccupancyType
        {
            get
            {
                return _model.OccupancyTypeSelectedIndex;
            }

            set
            {
                _model.OccupancyTypeSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedOccupancyType);
                OnFloodFormsAdminChanged();
            }
        }

        public static List<string> ResidencyTypes
        {
            get
            {
                return FloodFormUtils.GetResidencyEnumStrings();
            }
        }

        public int SelectedResidencyType
        {
            get
            {
                return _model.ResidencyTypeSelectedIndex;
            }

            set
            {
                _model.ResidencyTypeSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedResidencyType);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Stored on FinalReport beside DateConstructed, but in a different order from
        /// ConstructionDate. The property is announced and FloodFormsAdminChanged raised before
        /// CheckReqInput, so handlers of that event run while the markers still hold the previous
        /// check's result.
        /// </summary>
        public XWDateTime InsuredAtPremiseDate
        {
            get
            {
                return _model.FinalReport.InsuredAtPremiseDate;
            }

            set
            {
                if (_model.FinalReport.InsuredAtPremiseDate != (value))
                {
                    _model.FinalReport.InsuredAtPremiseDate = value;
                    OnChange(() => InsuredAtPremiseDate);
                    OnFloodFormsAdminChanged();
                    CheckReqInput();
                }
            }
        }

        /// <summary>
        /// Occupancy-level basement flag. ContentsBasement further down is a separate model
        /// property.
        /// </summary>
        public bool Basement
        {
            get
            {
                return _model.PreliminaryReport.Occupancy.Basement;
            }

            set
            {
                _model.PreliminaryReport.Occupancy.Basement = value;
                OnChange(() => Basement);
                OnFloodFormsAdminChanged();
            }
        }

        public bool First
        {
            get
            {
                return _model.PreliminaryReport.Occupancy.First;
            }

            set
            {
                _model.PreliminaryReport.Occupancy.First = value;
                OnChange(() => First);
                OnFloodFormsAdminChanged();
            }
        }

        public bool Second
        {
            get
            {
                return _model.PreliminaryReport.Occupancy.Second;
            }

            set
            {
                _model.PreliminaryReport.Occupancy.Second = value;
                OnChange(() => Second);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// The fully qualified name resolves to the same FloodFormUtils class that the other lists
        /// reach through the Ixrerio.Busi.ProjAccum using directive.
        /// </summary>
        public static List<string> BasementTypes
        {
            get
            {
                return Ixrerio.Busi.ProjAccum.FloodFormUtils.GetBasementTypeEnumStrings();
            }
        }

        public int SelectedBasementType
        {
            get
            {
                return _model.BasementTypeSelectedIndex;
            }

            set
            {
                _model.BasementTypeSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedBasementType);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Stored on PreliminaryReport.Basement, and like BuildingElevated it does not call
        /// CheckReqInput.
        /// </summary>
        public bool FloodproofedBasement
        {
            get
            {
                return _model.PreliminaryReport.Basement.Floodproofed;
            }

            set
            {
                _model.PreliminaryReport.Basement.Floodproofed = value;
                OnChange(() => FloodproofedBasement);
                OnFloodFormsAdminChanged();
            }
        }

        public static List<string> BasementEnclosureTypes
        {
            get
            {
                return Ixrerio.Busi.ProjAccum.FloodFormUtils.GetBasementEnclosureTypeEnumStrings();
            }
        }

        public int SelectedBasementEnclosureType
        {
            get
            {
                return _model.BasementEnclosureSelectedIndex;
            }

            set
            {
                _model.BasementEnclosureSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedBasementEnclosureType);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Despite its name, stored as PreliminaryReport.Basement.Elevated, beside Floodproofed.
        /// </summary>
        public bool BuildingElevated
        {
            get
            {
                return _model.PreliminaryReport.Basement.Elevated;
            }

            set
            {
                _model.PreliminaryReport.Basement.Elevated = value;
                OnChange(() => BuildingElevated);
                OnFloodFormsAdminChanged();
            }
        }


        public static List<string> UnderConstTypes
        {
            get
            {
                return FloodFormUtils.GetUnderConstEnumStrings();
            }
        }

        public int SelectedUnderConstType
        {
            get
            {
                return _model.UnderConstSelectedIndex;
            }

            set
            {
                _model.UnderConstSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedUnderConstType);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// The building and contents condition lists both come from GetPriorCondEnumStrings, so the
        /// two drop-downs offer identical choices while storing separate indexes.
        /// </summary>
        public static List<string> BuildingConditionTypes
        {
            get
            {
                return FloodFormUtils.GetPriorCondEnumStrings();
            }
        }

        public int SelectedBuildingConditionType
        {
            get
            {
                return _model.BuildingCondSelectedIndex;
            }

            set
            {
                _model.BuildingCondSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedBuildingConditionType);
                OnFloodFormsAdminChanged();
            }
        }


        public static List<string> ContentsConditionTypes
        {
            get
            {
                return FloodFormUtils.GetPriorCondEnumStrings();
            }
        }

        public int SelectedContentsConditionType
        {
            get
            {
                return _model.ContentsCondSelectedIndex;
            }

            set
            {
                _model.ContentsCondSelectedIndex = value;
                CheckReqInput();
                OnChange(() => SelectedContentsConditionType);
                OnFloodFormsAdminChanged();
            }
        }

        #region Foundation
        #region Piles
        /// <summary>
        /// Every foundation checkbox and description re-runs CheckReqInput. Piles, piers and walls
        /// all feed the single FLD_RISK_PILES_PIERS_WALLS case in UpdateFields.
        /// </summary>
        public bool PilesWood
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piles.Wood;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piles.Wood = value;
                CheckReqInput();
                OnChange(() => PilesWood);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Grouped with piles, but stored under Foundation.Other.WoodPosts rather than
        /// Foundation.Piles.
        /// </summary>
        public bool PilesWoodPost
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Other.WoodPosts;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Other.WoodPosts = value;
                CheckReqInput();
                OnChange(() => PilesWoodPost);
                OnFloodFormsAdminChanged();
            }
        }

        public bool PilesConcrete
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piles.Concrete;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piles.Concrete = value;
                CheckReqInput();
                OnChange(() => PilesConcrete);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Like PilesWoodPost, stored under Foundation.Other, here as ConcreteSlab.
        /// </summary>
        public bool PilesConcreteSlab
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Other.ConcreteSlab;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Other.ConcreteSlab = value;
                CheckReqInput();
                OnChange(() => PilesConcreteSlab);
                OnFloodFormsAdminChanged();
            }
        }

        public bool PilesSteel
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piles.Steel;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piles.Steel = value;
                CheckReqInput();
                OnChange(() => PilesSteel);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Ticking Other while PilesOtherDesc is empty makes UpdateFields show the piles Other
        /// marker once a PILES_PIERS_WALLS status comes back.
        /// </summary>
        public bool PilesOther
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piles.Other;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piles.Other = value;
                CheckReqInput();
                OnChange(() => PilesOther);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Retyping the same text fires nothing. Any real edit re-runs the check, which lets the
        /// Other marker clear once text is present.
        /// </summary>
        public string PilesOtherDesc
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piles.OtherDesc;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Foundation.Piles.OtherDesc) != 0)
                {
                    _model.PreliminaryReport.Foundation.Piles.OtherDesc = value;
                    CheckReqInput();
                    OnChange(() => PilesOtherDesc);
                    OnFloodFormsAdminChanged();
                }
            }
        }
        #endregion
        #region Piers

        /// <summary>
        /// Pier checkboxes follow the piles pattern: no guard, a re-check and
        /// FloodFormsAdminChanged on each assignment.
        /// </summary>
        public bool PiersReinforcedConcrete
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.ReinforcedConcrete;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piers.ReinforcedConcrete = value;
                CheckReqInput();
                OnChange(() => PiersReinforcedConcrete);
                OnFloodFormsAdminChanged();
            }
        }

        public bool PiersUnreinforcedBlock
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.UnreinforcedBlock;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piers.UnreinforcedBlock = value;
                CheckReqInput();
                OnChange(() => PiersUnreinforcedBlock);
                OnFloodFormsAdminChanged();
            }
        }

        public bool PiersOther
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.Other;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piers.Other = value;
                CheckReqInput();
                OnChange(() => PiersOther);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// An empty description together with PiersOther ticked is what drives
        /// PiersOtherReqErrorVisible in UpdateFields.
        /// </summary>
        public string PiersOtherDesc
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.OtherDesc;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Foundation.Piers.OtherDesc) != 0)
                {
                    _model.PreliminaryReport.Foundation.Piers.OtherDesc = value;
                    CheckReqInput();
                    OnChange(() => PiersOtherDesc);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        public bool PiersReinforcedBlock
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.ReinforcedBlock;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piers.ReinforcedBlock = value;
                CheckReqInput();
                OnChange(() => PiersReinforcedBlock);
                OnFloodFormsAdminChanged();
            }
        }

        public bool PiersBrick
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Piers.Brick;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Piers.Brick = value;
                CheckReqInput();
                OnChange(() => PiersBrick);
                OnFloodFormsAdminChanged();
            }
        }

        #endregion
        #region Walls

        /// <summary>
        /// Wall checkboxes follow the same pattern and feed the same combined foundation rule.
        /// </summary>
        public bool WallsReinforcedConcrete
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.ReinforcedConcrete;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.ReinforcedConcrete = value;
                CheckReqInput();
                OnChange(() => WallsReinforcedConcrete);
                OnFloodFormsAdminChanged();
            }
        }

        public bool WallsReinforcedConcreteShear
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.ReinforcedConcreteShear;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.ReinforcedConcreteShear = value;
                CheckReqInput();
                OnChange(() => WallsReinforcedConcreteShear);
                OnFloodFormsAdminChanged();
            }
        }

        public bool WallsBrick
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.Brick;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.Brick = value;
                CheckReqInput();
                OnChange(() => WallsBrick);
                OnFloodFormsAdminChanged();
            }
        }

        public bool WallsOther
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.Other;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.Other = value;
                CheckReqInput();
                OnChange(() => WallsOther);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Paired with WallsOther, which drives WallsOtherReqErrorVisible in UpdateFields, the same
        /// way as piles and piers.
        /// </summary>
        public string WallsOtherDesc
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.OtherDesc;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Foundation.Walls.OtherDesc) != 0)
                {
                    _model.PreliminaryReport.Foundation.Walls.OtherDesc = value;
                    CheckReqInput();
                    OnChange(() => WallsOtherDesc);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        public bool WallsBlock
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.Block;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.Block = value;
                CheckReqInput();
                OnChange(() => WallsBlock);
                OnFloodFormsAdminChanged();
            }
        }

        public bool WallsTreatedPlywood
        {
            get
            {
                return _model.PreliminaryReport.Foundation.Walls.TreatedPlywood;
            }

            set
            {
                _model.PreliminaryReport.Foundation.Walls.TreatedPlywood = value;
                CheckReqInput();
                OnChange(() => WallsTreatedPlywood);
                OnFloodFormsAdminChanged();
            }
        }

        #endregion
        #endregion

        #region Exterior Structure

        /// <summary>
        /// The exterior structure checkboxes all re-run CheckReqInput and are answered by the
        /// FLD_RISK_EXTERIOR_WALL_STRUCTURE case.
        /// </summary>
        public bool ExtStructReinforcedConcrete
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.ReinforcedConcrete;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.ReinforcedConcrete = value;
                CheckReqInput();
                OnChange(() => ExtStructReinforcedConcrete);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtStructConcreteBlock
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.ConcreteBlock;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.ConcreteBlock = value;
                CheckReqInput();
                OnChange(() => ExtStructConcreteBlock);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtStructWoodStud
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.WoodStud;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.WoodStud = value;
                CheckReqInput();
                OnChange(() => ExtStructWoodStud);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtStructSteelAndGlass
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.SteelAndGlass;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.SteelAndGlass = value;
                CheckReqInput();
                OnChange(() => ExtStructSteelAndGlass);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtStructBrickOrStone
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.BrickOrStone;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.BrickOrStone = value;
                CheckReqInput();
                OnChange(() => ExtStructBrickOrStone);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtStructOther
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.Other;
            }

            set
            {
                _model.PreliminaryReport.ExteriorStructure.Other = value;
                CheckReqInput();
                OnChange(() => ExtStructOther);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Maps to ExteriorStructure.Description. UpdateFields tests it with IsNullOrEmpty, so a
        /// value made only of spaces counts as filled.
        /// </summary>
        public string ExtStructOtherDesc
        {
            get
            {
                return _model.PreliminaryReport.ExteriorStructure.Description;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.ExteriorStructure.Description) != 0)
                {
                    _model.PreliminaryReport.ExteriorStructure.Description = value;
                    CheckReqInput();
                    OnChange(() => ExtStructOtherDesc);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        /// <summary>
        /// The exterior surface checkboxes follow the structure pattern and are answered by the
        /// FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT case.
        /// </summary>
        public bool ExtWallUnfinished
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.Unfinished;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.Unfinished = value;
                CheckReqInput();
                OnChange(() => ExtWallUnfinished);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallStoneBrickVeneer
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.StoneBrickVeneer;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.StoneBrickVeneer = value;
                CheckReqInput();
                OnChange(() => ExtWallStoneBrickVeneer);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallStucco
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.Stucco;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.Stucco = value;
                CheckReqInput();
                OnChange(() => ExtWallStucco);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallWoodSiding
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.WoodSiding;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.WoodSiding = value;
                CheckReqInput();
                OnChange(() => ExtWallWoodSiding);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallMetalSiding
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.MetalSiding;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.MetalSiding = value;
                CheckReqInput();
                OnChange(() => ExtWallMetalSiding);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallVinylSiding
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.VinylSiding;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.VinylSiding = value;
                CheckReqInput();
                OnChange(() => ExtWallVinylSiding);
                OnFloodFormsAdminChanged();
            }
        }

        public bool ExtWallOther
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.Other;
            }

            set
            {
                _model.PreliminaryReport.ExteriorWalls.Other = value;
                CheckReqInput();
                OnChange(() => ExtWallOther);
                OnFloodFormsAdminChanged();
            }
        }

        /// <summary>
        /// Maps to ExteriorWalls.Description and is checked in UpdateFields together with
        /// ExtWallOther.
        /// </summary>
        public string ExtWallOtherDesc
        {
            get
            {
                return _model.PreliminaryReport.ExteriorWalls.Description;
            }

            set
            {
                if (string.Compare(value, _model.PreliminaryReport.ExteriorWalls.Description) != 0)
                {
                    _model.PreliminaryReport.ExteriorWalls.Description = value;
                    CheckReqInput();
                    OnChange(() => ExtWallOtherDesc);
                    OnFloodFormsAdminChanged();
                }
            }
        }

        #endregion

        #region Risk Contents Are Located In
        /// <summary>
        /// These contents choices read and write model properties directly, not PreliminaryReport
        /// fields. Each assignment re-runs CheckReqInput.
        /// </summary>
        public bool Household
        {
            get
            {
                return _model.Household;
            }
            set
            {
                _model.Household = value;
                CheckReqInput();
                OnChange(() => Household);
                OnFloodFormsAdminChanged();
            }
        }
        public bool OtherThanHousehold
        {
            get
            {
                return _model.OtherThanHousehold;
            }
            set
            {
                _model.OtherThanHousehold = value;
                CheckReqInput();
                OnChange(() => OtherThanHousehold);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region Risk Are
        /// <summary>
        /// A contents-location flag on the model itself, distinct from the occupancy Basement flag
        /// above.
        /// </summary>
        public bool ContentsBasement
        {
            get
            {
                return _model.ContentsBasement;
            }
            set
            {
                _model.ContentsBasement = value;
                CheckReqInput();
                OnChange(() => ContentsBasement);
                OnFloodFormsAdminChanged();
            }
        }
        public bool FirstFloorAndAbove
        {
            get
            {
                return _model.FirstFloorAndAbove;
            }
            set
            {
                _model.FirstFloorAndAbove = value;
                CheckReqInput();
                // The only setter here that names its property with a string literal rather than a
                // lambda. Renaming the property means updating this string by hand, or the
                // notification will name a property that no longer exists.
                OnChange("FirstFloorAndAbove");
                OnFloodFormsAdminChanged();
            }
        }

        public bool FirstFloor
        {
            get
            {
                return _model.FirstFloor;
            }
            set
            {
                _model.FirstFloor = value;
                CheckReqInput();
                OnChange(() => FirstFloor);
                OnFloodFormsAdminChanged();
            }
        }

        public bool SecondFloorAndAbove
        {
            get
            {
                return _model.SecondFloorAndAbove;
            }
            set
            {
                _model.SecondFloorAndAbove = value;
                CheckReqInput();
                OnChange(() => SecondFloorAndAbove);
                OnFloodFormsAdminChanged();
            }
        }


        /// <summary>
        /// Same pattern as the other contents-location flags: no guard, a re-check and
        /// FloodFormsAdminChanged.
        /// </summary>
        public bool BasementAndFirstFloor
        {
            get
            {
                return _model.BasementAndFirstFloor;
            }
            set
            {
                _model.BasementAndFirstFloor = value;
                CheckReqInput();
                OnChange(() => BasementAndFirstFloor);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region Nearest Body Of Water
        /// <summary>
        /// Compared with string.Compare, so only real text changes re-run the check.
        /// </summary>
        public string BodyOfWater
        {
            get
            {
                return _model.PreliminaryReport.BodyOfWater;
            }
            set
            {
                if (string.Compare(value, _model.PreliminaryReport.BodyOfWater) != 0)
                {
                    _model.PreliminaryReport.BodyOfWater = value;
                    CheckReqInput();
                    OnChange(() => BodyOfWater);
                    OnFloodFormsAdminChanged();
                }
            }
        }
        #endregion

        #region Distance From Risk

        /// <summary>
        /// Held as free text rather than a number and guarded like the other text fields.
        /// </summary>
        public string Distance
        {
            get
            {
                return _model.PreliminaryReport.Distance;
            }
            set
            {
                if (string.Compare(value, _model.PreliminaryReport.Distance) != 0)
                {
                    _model.PreliminaryReport.Distance = value;
                    CheckReqInput();
                    OnChange(() => Distance);
                    OnFloodFormsAdminChanged();
                }
            }
        }
        #endregion


        #region End of Form Required Input

        #region req input field
        /// <summary>
        /// Message half of a marker pair: CheckReqInput blanks it and UpdateFields fills it. Like
        /// every marker setter, it has no equality guard, so each reset or refill raises OnChange
        /// and FloodFormsAdminChanged.
        /// </summary>
        private string _foundationInformationReqErrorText;
        public string FoundationInformationReqErrorText
        {
            get
            {
                return _foundationInformationReqErrorText;
            }

            set
            {
                _foundationInformationReqErrorText = value;
                OnChange(() => FoundationInformationReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        /// <summary>
        /// Stored flag that starts false. Within this class it is set only by CheckReqInput's reset
        /// and by UpdateFields.
        /// </summary>
        private bool _foundationInformationReqErrorVisible = false;
        public bool FoundationInformationReqErrorVisible
        {
            get
            {
                // Worked case: a stored true with ShowErrors false reads as false, so switching
                // error display off hides markers without clearing them.
                return ShowErrors && _foundationInformationReqErrorVisible;
            }

            set
            {
                _foundationInformationReqErrorVisible = value;
                OnChange(() => FoundationInformationReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// UpdateFields fills this with the resource message RS.EWD2__CANT_BE_EMPTY(RS.OTHER), not
        /// with a rule description. This happens only in the PILES_PIERS_WALLS case.
        /// </summary>
        private string _pilesOtherReqErrorText;
        public string PilesOtherReqErrorText
        {
            get
            {
                return _pilesOtherReqErrorText;
            }

            set
            {
                _pilesOtherReqErrorText = value;
                OnChange(() => PilesOtherReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        /// <summary>
        /// Unlike most markers, this one is set from local state, PilesOther ticked with an empty
        /// PilesOtherDesc, rather than from the violation's status.
        /// </summary>
        private bool _pilesOtherReqErrorVisible = false;
        public bool PilesOtherReqErrorVisible
        {
            get
            {
                return ShowErrors && _pilesOtherReqErrorVisible;
            }

            set
            {
                _pilesOtherReqErrorVisible = value;
                OnChange(() => PilesOtherReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _piersOtherReqErrorText;
        public string PiersOtherReqErrorText
        {
            get
            {
                return _piersOtherReqErrorText;
            }

            set
            {
                _piersOtherReqErrorText = value;
                OnChange(() => PiersOtherReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _piersOtherReqErrorVisible = false;
        public bool PiersOtherReqErrorVisible
        {
            get
            {
                return ShowErrors && _piersOtherReqErrorVisible;
            }

            set
            {
                _piersOtherReqErrorVisible = value;
                OnChange(() => PiersOtherReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _wallsOtherReqErrorText;
        public string WallsOtherReqErrorText
        {
            get
            {
                return _wallsOtherReqErrorText;
            }

            set
            {
                _wallsOtherReqErrorText = value;
                OnChange(() => WallsOtherReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _wallsOtherReqErrorVisible = false;
        public bool WallsOtherReqErrorVisible
        {
            get
            {
                return ShowErrors && _wallsOtherReqErrorVisible;
            }

            set
            {
                _wallsOtherReqErrorVisible = value;
                OnChange(() => WallsOtherReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// Filled only when the structure rule fails while Other is ticked without a description.
        /// In that case the general structure marker stays at its reset values.
        /// </summary>
        private string _riskExteriorWallStructureOtherReqErrorText;
        public string RiskExteriorWallStructureOtherReqErrorText
        {
            get
            {
                return _riskExteriorWallStructureOtherReqErrorText;
            }

            set
            {
                _riskExteriorWallStructureOtherReqErrorText = value;
                OnChange(() => RiskExteriorWallStructureOtherReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskExteriorWallStructureOtherReqErrorVisible = false;
        public bool RiskExteriorWallStructureOtherReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskExteriorWallStructureOtherReqErrorVisible;
            }

            set
            {
                _riskExteriorWallStructureOtherReqErrorVisible = value;
                OnChange(() => RiskExteriorWallStructureOtherReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskExteriorWallSurfaceOtherReqErrorText;
        public string RiskExteriorWallSurfaceOtherReqErrorText
        {
            get
            {
                return _riskExteriorWallSurfaceOtherReqErrorText;
            }

            set
            {
                _riskExteriorWallSurfaceOtherReqErrorText = value;
                OnChange(() => RiskExteriorWallSurfaceOtherReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskExteriorWallSurfaceOtherReqErrorVisible = false;
        public bool RiskExteriorWallSurfaceOtherReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskExteriorWallSurfaceOtherReqErrorVisible;
            }

            set
            {
                _riskExteriorWallSurfaceOtherReqErrorVisible = value;
                OnChange(() => RiskExteriorWallSurfaceOtherReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// General surface marker: it takes the rule description unless the
        /// Other-without-description case takes over.
        /// </summary>
        private string _riskExteriorWallSurfaceReqErrorText;
        public string RiskExteriorWallSurfaceReqErrorText
        {
            get
            {
                return _riskExteriorWallSurfaceReqErrorText;
            }

            set
            {
                _riskExteriorWallSurfaceReqErrorText = value;
                OnChange(() => RiskExteriorWallSurfaceReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskExteriorWallSurfaceReqErrorVisible = false;
        public bool RiskExteriorWallSurfaceReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskExteriorWallSurfaceReqErrorVisible;
            }

            set
            {
                _riskExteriorWallSurfaceReqErrorVisible = value;
                OnChange(() => RiskExteriorWallSurfaceReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskExteriorWallStructureReqErrorText;
        public string RiskExteriorWallStructureReqErrorText
        {
            get
            {
                return _riskExteriorWallStructureReqErrorText;
            }

            set
            {
                _riskExteriorWallStructureReqErrorText = value;
                OnChange(() => RiskExteriorWallStructureReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskExteriorWallStructureReqErrorVisible = false;
        public bool RiskExteriorWallStructureReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskExteriorWallStructureReqErrorVisible;
            }

            set
            {
                _riskExteriorWallStructureReqErrorVisible = value;
                OnChange(() => RiskExteriorWallStructureReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// Set from FLD_RISK_DISTANCE_FROM_RISK. Like every marker text, it is blanked before each
        /// check.
        /// </summary>
        private string _riskDistanceFromRiskReqErrorText;
        public string RiskDistanceFromRiskReqErrorText
        {
            get
            {
                return _riskDistanceFromRiskReqErrorText;
            }

            set
            {
                _riskDistanceFromRiskReqErrorText = value;
                OnChange(() => RiskDistanceFromRiskReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskDistanceFromRiskReqErrorVisible = false;
        public bool RiskDistanceFromRiskReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskDistanceFromRiskReqErrorVisible;
            }

            set
            {
                _riskDistanceFromRiskReqErrorVisible = value;
                OnChange(() => RiskDistanceFromRiskReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskNearestBodyOfWaterReqErrorText;
        public string RiskNearestBodyOfWaterReqErrorText
        {
            get
            {
                return _riskNearestBodyOfWaterReqErrorText;
            }

            set
            {
                _riskNearestBodyOfWaterReqErrorText = value;
                OnChange(() => RiskNearestBodyOfWaterReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskNearestBodyOfWaterReqErrorVisible = false;
        public bool RiskNearestBodyOfWaterReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskNearestBodyOfWaterReqErrorVisible;
            }

            set
            {
                _riskNearestBodyOfWaterReqErrorVisible = value;
                OnChange(() => RiskNearestBodyOfWaterReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskContentsLocatedInReqErrorText;
        public string RiskContentsLocatedInReqErrorText
        {
            get
            {
                return _riskContentsLocatedInReqErrorText;
            }

            set
            {
                _riskContentsLocatedInReqErrorText = value;
                OnChange(() => RiskContentsLocatedInReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskContentsLocatedInReqErrorVisible = false;
        public bool RiskContentsLocatedInReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskContentsLocatedInReqErrorVisible;
            }

            set
            {
                _riskContentsLocatedInReqErrorVisible = value;
                OnChange(() => RiskContentsLocatedInReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskContentsAreReqErrorText;
        public string RiskContentsAreReqErrorText
        {
            get
            {
                return _riskContentsAreReqErrorText;
            }

            set
            {
                _riskContentsAreReqErrorText = value;
                OnChange(() => RiskContentsAreReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskContentsAreReqErrorVisible = false;
        public bool RiskContentsAreReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskContentsAreReqErrorVisible;
            }

            set
            {
                _riskContentsAreReqErrorVisible = value;
                OnChange(() => RiskContentsAreReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// Marker pair answered by FLD_RISK_FIRM_DATE, which FirmDate's setter re-checks on each
        /// real change.
        /// </summary>
        private string _riskFirmDateReqErrorText;
        public string RiskFirmDateReqErrorText
        {
            get
            {
                return _riskFirmDateReqErrorText;
            }

            set
            {
                _riskFirmDateReqErrorText = value;
                OnChange(() => RiskFirmDateReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskFirmDateReqErrorVisible = false;
        public bool RiskFirmDateReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskFirmDateReqErrorVisible;
            }

            set
            {
                _riskFirmDateReqErrorVisible = value;
                OnChange(() => RiskFirmDateReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskTypeOfBuildingReqErrorText;
        public string RiskTypeOfBuildingReqErrorText
        {
            get
            {
                return _riskTypeOfBuildingReqErrorText;
            }

            set
            {
                _riskTypeOfBuildingReqErrorText = value;
                OnChange(() => RiskTypeOfBuildingReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskTypeOfBuildingReqErrorVisible = false;
        public bool RiskTypeOfBuildingReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskTypeOfBuildingReqErrorVisible;
            }

            set
            {
                _riskTypeOfBuildingReqErrorVisible = value;
                OnChange(() => RiskTypeOfBuildingReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskMakeReqErrorText;
        public string RiskMakeReqErrorText
        {
            get
            {
                return _riskMakeReqErrorText;
            }

            set
            {
                _riskMakeReqErrorText = value;
                OnChange(() => RiskMakeReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskMakeReqErrorVisible = false;
        public bool RiskMakeReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskMakeReqErrorVisible;
            }

            set
            {
                _riskMakeReqErrorVisible = value;
                OnChange(() => RiskMakeReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskModelReqErrorText;
        public string RiskModelReqErrorText
        {
            get
            {
                return _riskModelReqErrorText;
            }

            set
            {
                _riskModelReqErrorText = value;
                OnChange(() => RiskModelReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskModelReqErrorVisible = false;
        public bool RiskModelReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskModelReqErrorVisible;
            }

            set
            {
                _riskModelReqErrorVisible = value;
                OnChange(() => RiskModelReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskSerialNumberReqErrorText;
        public string RiskSerialNumberReqErrorText
        {
            get
            {
                return _riskSerialNumberReqErrorText;
            }

            set
            {
                _riskSerialNumberReqErrorText = value;
                OnChange(() => RiskSerialNumberReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskSerialNumberReqErrorVisible = false;
        public bool RiskSerialNumberReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskSerialNumberReqErrorVisible;
            }

            set
            {
                _riskSerialNumberReqErrorVisible = value;
                OnChange(() => RiskSerialNumberReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskTitleVerificationReqErrorText;
        public string RiskTitleVerificationReqErrorText
        {
            get
            {
                return _riskTitleVerificationReqErrorText;
            }

            set
            {
                _riskTitleVerificationReqErrorText = value;
                OnChange(() => RiskTitleVerificationReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskTitleVerificationReqErrorVisible = false;
        public bool RiskTitleVerificationReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskTitleVerificationReqErrorVisible;
            }

            set
            {
                _riskTitleVerificationReqErrorVisible = value;
                OnChange(() => RiskTitleVerificationReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion


        #region req input field
        /// <summary>
        /// The two date markers are named ReqVisible rather than ReqErrorVisible. UpdateFields sets
        /// them from FLD_ADM_DATE_CONSTRUCTED and FLD_ADM_INSURED_SINCE.
        /// </summary>
        private string _dateConstructedReqErrorText;
        public string DateConstructedReqErrorText
        {
            get
            {
                return _dateConstructedReqErrorText;
            }

            set
            {
                _dateConstructedReqErrorText = value;
                OnChange(() => DateConstructedReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _dateConstructedReqVisible = false;
        public bool DateConstructedReqVisible
        {
            get
            {
                return ShowErrors && _dateConstructedReqVisible;
            }

            set
            {
                _dateConstructedReqVisible = value;
                OnChange(() => DateConstructedReqVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// Text for the insured-since date, set from FLD_ADM_INSURED_SINCE.
        /// </summary>
        private string _insuredAtPremisesReqErrorText;
        public string InsuredAtPremisesReqErrorText
        {
            get
            {
                return _insuredAtPremisesReqErrorText;
            }
            set
            {
                _insuredAtPremisesReqErrorText = value;
                OnChange(() => InsuredAtPremisesReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _insuredAtPremisesReqVisible = false;
        public bool InsuredAtPremisesReqVisible
        {
            get
            {
                return ShowErrors && _insuredAtPremisesReqVisible;
            }

            set
            {
                _insuredAtPremisesReqVisible = value;
                OnChange(() => InsuredAtPremisesReqVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskOccupancyReqErrorText;
        public string RiskOccupancyReqErrorText
        {
            get
            {
                return _riskOccupancyReqErrorText;
            }

            set
            {
                _riskOccupancyReqErrorText = value;
                OnChange(() => RiskOccupancyReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskOccupancyReqErrorVisible = false;
        public bool RiskOccupancyReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskOccupancyReqErrorVisible;
            }

            set
            {
                _riskOccupancyReqErrorVisible = value;
                OnChange(() => RiskOccupancyReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskNumberOfFloorsReqErrorText;
        public string RiskNumberOfFloorsReqErrorText
        {
            get
            {
                return _riskNumberOfFloorsReqErrorText;
            }

            set
            {
                _riskNumberOfFloorsReqErrorText = value;
                OnChange(() => RiskNumberOfFloorsReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskNumberOfFloorsReqErrorVisible = false;
        public bool RiskNumberOfFloorsReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskNumberOfFloorsReqErrorVisible;
            }

            set
            {
                _riskNumberOfFloorsReqErrorVisible = value;
                OnChange(() => RiskNumberOfFloorsReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskResidencyReqErrorText;
        public string RiskResidencyReqErrorText
        {
            get
            {
                return _riskResidencyReqErrorText;
            }

            set
            {
                _riskResidencyReqErrorText = value;
                OnChange(() => RiskResidencyReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskResidencyReqErrorVisible = false;
        public bool RiskResidencyReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskResidencyReqErrorVisible;
            }

            set
            {
                _riskResidencyReqErrorVisible = value;
                OnChange(() => RiskResidencyReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskFloodZoneReqErrorText;
        public string RiskFloodZoneReqErrorText
        {
            get
            {
                return _riskFloodZoneReqErrorText;
            }

            set
            {
                _riskFloodZoneReqErrorText = value;
                OnChange(() => RiskFloodZoneReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskFloodZoneReqErrorVisible = false;
        public bool RiskFloodZoneReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskFloodZoneReqErrorVisible;
            }

            set
            {
                _riskFloodZoneReqErrorVisible = value;
                OnChange(() => RiskFloodZoneReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// One marker serves both the PreFirm and PostFirm checkboxes.
        /// </summary>
        private string _riskPreFirmPostFirmReqErrorText;
        public string RiskPreFirmPostFirmReqErrorText
        {
            get
            {
                return _riskPreFirmPostFirmReqErrorText;
            }

            set
            {
                _riskPreFirmPostFirmReqErrorText = value;
                OnChange(() => RiskPreFirmPostFirmReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskPreFirmPostFirmReqErrorVisible = false;
        public bool RiskPreFirmPostFirmReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskPreFirmPostFirmReqErrorVisible;
            }

            set
            {
                _riskPreFirmPostFirmReqErrorVisible = value;
                OnChange(() => RiskPreFirmPostFirmReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskTypeOfBasementReqErrorText;
        public string RiskTypeOfBasementReqErrorText
        {
            get
            {
                return _riskTypeOfBasementReqErrorText;
            }

            set
            {
                _riskTypeOfBasementReqErrorText = value;
                OnChange(() => RiskTypeOfBasementReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskTypeOfBasementReqErrorVisible = false;
        public bool RiskTypeOfBasementReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskTypeOfBasementReqErrorVisible;
            }

            set
            {
                _riskTypeOfBasementReqErrorVisible = value;
                OnChange(() => RiskTypeOfBasementReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        /// <summary>
        /// Set from FLD_RISK_FOUNDATION_AREA_ENCLOSURE, which SelectedBasementEnclosureType
        /// re-checks.
        /// </summary>
        private string _riskFoundationAreaEnclosureReqErrorText;
        public string RiskFoundationAreaEnclosureReqErrorText
        {
            get
            {
                return _riskFoundationAreaEnclosureReqErrorText;
            }

            set
            {
                _riskFoundationAreaEnclosureReqErrorText = value;
                OnChange(() => RiskFoundationAreaEnclosureReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskFoundationAreaEnclosureReqErrorVisible = false;
        public bool RiskFoundationAreaEnclosureReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskFoundationAreaEnclosureReqErrorVisible;
            }

            set
            {
                _riskFoundationAreaEnclosureReqErrorVisible = value;
                OnChange(() => RiskFoundationAreaEnclosureReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskIsRiskUnderConstructionReqErrorText;
        public string RiskIsRiskUnderConstructionReqErrorText
        {
            get
            {
                return _riskIsRiskUnderConstructionReqErrorText;
            }

            set
            {
                _riskIsRiskUnderConstructionReqErrorText = value;
                OnChange(() => RiskIsRiskUnderConstructionReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskIsRiskUnderConstructionReqErrorVisible = false;
        public bool RiskIsRiskUnderConstructionReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskIsRiskUnderConstructionReqErrorVisible;
            }

            set
            {
                _riskIsRiskUnderConstructionReqErrorVisible = value;
                OnChange(() => RiskIsRiskUnderConstructionReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskPriorConditionOfBuildingReqErrorText;
        public string RiskPriorConditionOfBuildingReqErrorText
        {
            get
            {
                return _riskPriorConditionOfBuildingReqErrorText;
            }

            set
            {
                _riskPriorConditionOfBuildingReqErrorText = value;
                OnChange(() => RiskPriorConditionOfBuildingReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskPriorConditionOfBuildingReqErrorVisible = false;
        public bool RiskPriorConditionOfBuildingReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskPriorConditionOfBuildingReqErrorVisible;
            }

            set
            {
                _riskPriorConditionOfBuildingReqErrorVisible = value;
                OnChange(() => RiskPriorConditionOfBuildingReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion

        #region req input field
        private string _riskPriorConditionOfContentsReqErrorText;
        public string RiskPriorConditionOfContentsReqErrorText
        {
            get
            {
                return _riskPriorConditionOfContentsReqErrorText;
            }

            set
            {
                _riskPriorConditionOfContentsReqErrorText = value;
                OnChange(() => RiskPriorConditionOfContentsReqErrorText);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #region ReqInput Visibility
        private bool _riskPriorConditionOfContentsReqErrorVisible = false;
        public bool RiskPriorConditionOfContentsReqErrorVisible
        {
            get
            {
                return ShowErrors && _riskPriorConditionOfContentsReqErrorVisible;
            }

            set
            {
                _riskPriorConditionOfContentsReqErrorVisible = value;
                OnChange(() => RiskPriorConditionOfContentsReqErrorVisible);
                OnFloodFormsAdminChanged();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns the model's Save result unchanged. No check or notification runs here, so the
        /// markers reflect the last completed check.
        /// </summary>
        public bool SaveData()
        {
            return _model.Save();
        }

        /// <summary>
        /// Returns true on every normal completion. Nothing here reports whether the check
        /// succeeded.
        /// </summary>
        public bool ReloadData()
        {
            // The check starts before the full refresh, so the refresh re-reads markers that were
            // just reset. Results from an asynchronous checker arrive later through UpdateFields.
            CheckReqInput();
            OnChange(""); //Update all fields
            return true;
        }

        /// <summary>
        /// Two-phase check: first reset all thirty markers synchronously, then request rule results
        /// and let UpdateFields set them. It is called by most field setters, by ReloadData and by
        /// outside callers, and does nothing while ShowErrors is false or a check is still pending.
        /// </summary>
        public void CheckReqInput()
        {
            // Re-entry guard: a call that arrives while _checkingReqInput is true returns at once
            // instead of restarting. This covers, for instance, a FloodFormsAdminChanged handler
            // that edits a field during the resets.
            if(ShowErrors && !_checkingReqInput) {
                // Set before the resets, because each reset raises FloodFormsAdminChanged and its
                // handlers may call back in.
                _checkingReqInput = true;            
                //DF4370..RI DateConstructed reset
                DateConstructedReqVisible = false;
                InsuredAtPremisesReqVisible = false;
                //DF4370..RFI's
                RiskTypeOfBuildingReqErrorVisible = false;
                RiskMakeReqErrorVisible = false;
                RiskModelReqErrorVisible = false;
                RiskTitleVerificationReqErrorVisible = false;
                RiskSerialNumberReqErrorVisible = false;
                RiskOccupancyReqErrorVisible = false;
                RiskNumberOfFloorsReqErrorVisible = false;
                RiskResidencyReqErrorVisible = false;
                RiskFloodZoneReqErrorVisible = false;
                RiskPreFirmPostFirmReqErrorVisible = false;
                RiskTypeOfBasementReqErrorVisible = false;
                RiskFoundationAreaEnclosureReqErrorVisible = false;
                RiskIsRiskUnderConstructionReqErrorVisible = false;
                RiskPriorConditionOfBuildingReqErrorVisible = false;
                RiskPriorConditionOfContentsReqErrorVisible = false;
                RiskFirmDateReqErrorVisible = false;
                //
                RiskFirmDateReqErrorText = "";
                RiskPriorConditionOfContentsReqErrorText = "";
                RiskPriorConditionOfBuildingReqErrorText = "";
                RiskIsRiskUnderConstructionReqErrorText = "";
                RiskFoundationAreaEnclosureReqErrorText = "";
                RiskTypeOfBasementReqErrorText = "";
                RiskPreFirmPostFirmReqErrorText = "";
                RiskFloodZoneReqErrorText = "";
                RiskResidencyReqErrorText = "";
                RiskNumberOfFloorsReqErrorText = "";
                RiskOccupancyReqErrorText = "";
                RiskSerialNumberReqErrorText = "";
                DateConstructedReqErrorText = "";
                InsuredAtPremisesReqErrorText = "";
                RiskTypeOfBuildingReqErrorText = "";
                RiskMakeReqErrorText = "";
                RiskModelReqErrorText = "";
                RiskTitleVerificationReqErrorText = "";

                // The contents, water, distance and exterior-wall markers, including the two Other
                // markers, get the same reset. A marker whose rule reports nothing keeps these
                // hidden, blank values.
                RiskContentsAreReqErrorVisible = false;
                RiskContentsLocatedInReqErrorVisible = false;
                RiskNearestBodyOfWaterReqErrorVisible = false;
                RiskDistanceFromRiskReqErrorVisible = false;
                RiskExteriorWallSurfaceReqErrorVisible = false;
                RiskExteriorWallStructureReqErrorVisible = false;
                RiskExteriorWallSurfaceOtherReqErrorVisible = false;
                RiskExteriorWallStructureOtherReqErrorVisible = false;

                // Texts are blanked after their flags, so between the two steps no marker is
                // visible with an empty message.
                RiskContentsAreReqErrorText = "";
                RiskContentsLocatedInReqErrorText = "";
                RiskNearestBodyOfWaterReqErrorText = "";
                RiskDistanceFromRiskReqErrorText = "";
                RiskExteriorWallSurfaceReqErrorText = "";
                RiskExteriorWallStructureReqErrorText = "";
                RiskExteriorWallSurfaceOtherReqErrorText = "";
                RiskExteriorWallStructureOtherReqErrorText = "";

                // Foundation markers are reset last. They are refilled only when a
                // PILES_PIERS_WALLS status comes back.
                FoundationInformationReqErrorText = "";
                PilesOtherReqErrorText = "";
                PiersOtherReqErrorText = "";
                WallsOtherReqErrorText = "";
                FoundationInformationReqErrorVisible = false;
                PilesOtherReqErrorVisible = false;
                PiersOtherReqErrorVisible = false;
                WallsOtherReqErrorVisible = false;

                // Without a checker or without EstData.Xm8State there is nothing to run, and
                // UpdateFields also passes Xm8State to GetDesc. The flag is cleared so later calls
                // can proceed, and every marker stays hidden.
                if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
                {
                    _checkingReqInput = false;
                    return;
                }

                // Passes the static Rules list and UpdateFields as the callback. _checkingReqInput
                // stays true until the callback finishes, so edits made in the meantime do not
                // start a second check.
                CheckRequiredInputAsync(Rules, UpdateFields);
            }
        }

        /// <summary>
        /// Callback for CheckRequiredInputAsync. It walks the violations in order, routes each
        /// RequiredFieldStatus to its marker pair by Field, and notifies the inspection data once
        /// if any status was handled. It only sets markers; the earlier resets are what hide fields
        /// that have no violation.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            bool somethingChangedHere = false;
            // Projects each violation to its RequiredFieldStatus lazily, so a null status is found
            // only when the loop reaches it.
            foreach (RequiredFieldStatus status in violations.Select(violation => violation.RequiredFieldStatus))
            {
                // A null status ends processing. Earlier statuses stay applied, later ones are
                // skipped, and the inspection notification is not sent.
                if (status == null)
                {
                    _checkingReqInput = false;
                    return;
                }

                var statusEnum = status.InputStatus;
                // The description is computed for every status, OK ones included, using
                // EstData.Xm8State.
                var desc = RequiredFieldStatus.GetDesc(status, EstData.Xm8State);
                switch (status.Field)
                {
                    case RequiredField.FLD_RISK_FIRM_DATE:
                        RiskFirmDateReqErrorText = desc;
                        // The marker shows for any status other than OK. Example: a
                        // FLD_RISK_FIRM_DATE status of OK still sets the text to its description
                        // but leaves the marker hidden.
                        RiskFirmDateReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_OCCUPANCY:
                        RiskOccupancyReqErrorText = desc;
                        RiskOccupancyReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_NUMBER_OF_FLOORS:
                        RiskNumberOfFloorsReqErrorText = desc;
                        RiskNumberOfFloorsReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_RESIDENCY:
                        RiskResidencyReqErrorText = desc;
                        RiskResidencyReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_FLOOD_ZONE:
                        RiskFloodZoneReqErrorText = desc;
                        RiskFloodZoneReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_PRE_FIRM_POST_FIRM:
                        RiskPreFirmPostFirmReqErrorText = desc;
                        RiskPreFirmPostFirmReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_TYPE_OF_BASEMENT:
                        RiskTypeOfBasementReqErrorText = desc;
                        RiskTypeOfBasementReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_FOUNDATION_AREA_ENCLOSURE:
                        RiskFoundationAreaEnclosureReqErrorText = desc;
                        RiskFoundationAreaEnclosureReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_IS_RISK_UNDER_CONSTRUCTION:
                        RiskIsRiskUnderConstructionReqErrorText = desc;
                        RiskIsRiskUnderConstructionReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_BUILDING:
                        RiskPriorConditionOfBuildingReqErrorText = desc;
                        RiskPriorConditionOfBuildingReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_CONTENTS:
                        RiskPriorConditionOfContentsReqErrorText = desc;
                        RiskPriorConditionOfContentsReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_ADM_DATE_CONSTRUCTED:
                        DateConstructedReqErrorText = desc;
                        DateConstructedReqVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_ADM_INSURED_SINCE:
                        InsuredAtPremisesReqErrorText = desc;
                        InsuredAtPremisesReqVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_TYPE_OF_BUILDING:
                        RiskTypeOfBuildingReqErrorText = desc;
                        RiskTypeOfBuildingReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_MAKE:
                        RiskMakeReqErrorText = desc;
                        RiskMakeReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_MODEL:
                        RiskModelReqErrorText = desc;
                        RiskModelReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_SERIAL_NUMBER:
                        RiskSerialNumberReqErrorText = desc;
                        RiskSerialNumberReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_TITLE_VERIFICATION:
                        RiskTitleVerificationReqErrorText = desc;
                        RiskTitleVerificationReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_CONTENTS_ARE:
                        RiskContentsAreReqErrorText = desc;
                        RiskContentsAreReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_CONTENTS_LOCATED_IN:
                        RiskContentsLocatedInReqErrorText = desc;
                        RiskContentsLocatedInReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_NEAREST_BODY_OF_WATER:
                        RiskNearestBodyOfWaterReqErrorText = desc;
                        RiskNearestBodyOfWaterReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_DISTANCE_FROM_RISK:
                        RiskDistanceFromRiskReqErrorText = desc;
                        RiskDistanceFromRiskReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_RISK_EXTERIOR_WALL_STRUCTURE:
                        // A failing structure status splits two ways. If Other is ticked and its
                        // description is empty, only the Other marker shows, with the RS message;
                        // otherwise the general marker takes the description. Example: status not
                        // OK, ExtStructOther true and ExtStructOtherDesc "" gives the Other
                        // marker.
                        if (statusEnum != RequiredInputStatus.OK && ExtStructOther && string.IsNullOrEmpty(ExtStructOtherDesc))
                        {
                            RiskExteriorWallStructureOtherReqErrorText = RS.EWD2__CANT_BE_EMPTY(RS.OTHER);
                            RiskExteriorWallStructureOtherReqErrorVisible = true;
                        }
                        else
                        {
                            RiskExteriorWallStructureReqErrorText = desc;
                            RiskExteriorWallStructureReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        }
                        break;
                    case RequiredField.FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT:
                        // Same split for the surface rule, keyed on ExtWallOther and
                        // ExtWallOtherDesc.
                        if (statusEnum != RequiredInputStatus.OK && ExtWallOther && string.IsNullOrEmpty(ExtWallOtherDesc))
                        {
                            RiskExteriorWallSurfaceOtherReqErrorText = RS.EWD2__CANT_BE_EMPTY(RS.OTHER);
                            RiskExteriorWallSurfaceOtherReqErrorVisible = true;
                        }
                        else
                        {
                            RiskExteriorWallSurfaceReqErrorText = desc;
                            RiskExteriorWallSurfaceReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        }
                        break;
                    // One status covers piles, piers and walls. The foundation marker follows the
                    // status, while the three Other markers follow the current checkbox and
                    // description whatever the status says.
                    case RequiredField.FLD_RISK_PILES_PIERS_WALLS:
                        FoundationInformationReqErrorText = desc;
                        FoundationInformationReqErrorVisible = statusEnum != RequiredInputStatus.OK;
                        PilesOtherReqErrorText = RS.EWD2__CANT_BE_EMPTY(RS.OTHER);
                        // Example: PilesOther true with a null PilesOtherDesc shows the piles
                        // marker even when this status is OK. Once a description such as "wood" is
                        // entered, the marker is hidden.
                        PilesOtherReqErrorVisible = PilesOther && string.IsNullOrEmpty(PilesOtherDesc);
                        PiersOtherReqErrorText = RS.EWD2__CANT_BE_EMPTY(RS.OTHER);
                        PiersOtherReqErrorVisible = PiersOther && string.IsNullOrEmpty(PiersOtherDesc);
                        WallsOtherReqErrorText = RS.EWD2__CANT_BE_EMPTY(RS.OTHER);
                        WallsOtherReqErrorVisible = WallsOther && string.IsNullOrEmpty(WallsOtherDesc);
                        break;
                    // A status for a field without its own case still counts as handled below, and
                    // it triggers the inspection notification.
                    default:
                        // don't need to do anything for other fields
                        break;
                }

                somethingChangedHere = true;
            }

            if (somethingChangedHere)
            {
                // Called once per callback, after all markers are updated. An empty violation list
                // skips it.
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
            // Cleared only after the loop and the notification. This ends the pending state and
            // lets the next CheckReqInput run.
            _checkingReqInput = false;
        }

        /// <summary>
        /// Shared by CheckReqInput and UpdateFields. It is true from the start of the reset until
        /// the callback finishes or an early exit clears it.
        /// </summary>
        private bool _checkingReqInput = false;

        /// <summary>
        /// Static, so every presenter instance shares this one list. Each of the 25 names is
        /// INSPECT_ followed by a RequiredField case handled in UpdateFields, one per case. A new
        /// rule needs a matching case there, or its status only triggers the notification.
        /// </summary>
        private static List<string> Rules = new List<string>()
                                                {
                                                    "INSPECT_FLD_ADM_DATE_CONSTRUCTED",
                                                    "INSPECT_FLD_ADM_INSURED_SINCE",
                                                    "INSPECT_FLD_RISK_TYPE_OF_BUILDING",
                                                    "INSPECT_FLD_RISK_MAKE",
                                                    "INSPECT_FLD_RISK_MODEL",
                                                    "INSPECT_FLD_RISK_SERIAL_NUMBER",
                                                    "INSPECT_FLD_RISK_TITLE_VERIFICATION",
                                                    "INSPECT_FLD_RISK_FIRM_DATE",
                                                    "INSPECT_FLD_RISK_OCCUPANCY",
                                                    "INSPECT_FLD_RISK_NUMBER_OF_FLOORS",
                                                    "INSPECT_FLD_RISK_RESIDENCY",
                                                    "INSPECT_FLD_RISK_FLOOD_ZONE",
                                                    "INSPECT_FLD_RISK_PRE_FIRM_POST_FIRM",
                                                    "INSPECT_FLD_RISK_TYPE_OF_BASEMENT",
                                                    "INSPECT_FLD_RISK_FOUNDATION_AREA_ENCLOSURE",
                                                    "INSPECT_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION",
                                                    "INSPECT_FLD_RISK_PRIOR_CONDITION_OF_BUILDING",
                                                    "INSPECT_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS",
                                                    "INSPECT_FLD_RISK_CONTENTS_ARE",
                                                    "INSPECT_FLD_RISK_CONTENTS_LOCATED_IN",
                                                    "INSPECT_FLD_RISK_NEAREST_BODY_OF_WATER",
                                                    "INSPECT_FLD_RISK_DISTANCE_FROM_RISK",
                                                    "INSPECT_FLD_RISK_EXTERIOR_WALL_STRUCTURE",
                                                    "INSPECT_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT",
                                                    "INSPECT_FLD_RISK_PILES_PIERS_WALLS",
                                                };
    }
}
