/*
 * Backs an inspection screen that lists the estimate line items cited by one violation and lets
 * the user add, edit or delete them, or record an explanation for ignoring the violation. The
 * constructor builds line-item state from the given price-list data, fills the header labels from
 * the violation, creates the list columns, then tunes column visibility, list ID, list flags and
 * button captions by the violation's rule name before loading the rows. Rows are built from the
 * violation's offending item IDs, and each row's Key column carries the item ID that the button
 * handlers parse back to look items up again. The host view is reached only through the delegates
 * and events below, such as property-change notice, selected-row lookup, warnings, text appending
 * and the sublimit editor.
 */
using Core.Data;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;
using Core.Interface.ITables;
using InspRes = Ixrerio.Data.InspRes;
using Res = Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
	public class ModifyItemCtrlModel : IInspectionModel
	{
		/// <summary>
		/// Rule names compared against Violation.RuleName; for either door rule the Add button
		/// stays visible with its normal caption.
		/// </summary>
		internal const string ExtDoor = "Inspect_Ext_Door_And_Lockset";
		internal const string IntDoor = "Inspect_Int_Door_And_Lockset";

        /// <summary>
        /// The five sublimit rules share one list ID, the coverage captions on Add and Edit, and
        /// the sublimit editor; the large-quantity rule shares only their column layout and has its
        /// own list ID.
        /// </summary>
        internal const string CONTENTS_SUBLIMITS_FIREARMS = "Contents_Sublimits_Firearms";
        internal const string CONTENTS_SUBLIMITS_JEWELRY = "Contents_Sublimits_Jewelry";
        internal const string CONTENTS_SUBLIMITS_CASH = "Contents_Sublimits_Money";
        internal const string CONTENTS_SUBLIMITS_DOCUMENTS = "Contents_Sublimits_Documents";
        internal const string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY = "Contents_Sublimits_Business_Property";
        internal const string CONTENTS_LARGE_QUANTITY = "Contents_Large_Quantity";

        /// <summary>
        /// Set by the view to return the currently selected rows; GetSLRows returns an empty list
        /// while it is unset.
        /// </summary>
        public delegate List<SmartListRow> GetSelectedSLRowsDelegate();
		public GetSelectedSLRowsDelegate GetSelectedSLRows;

        public delegate void DisplayWarningBoxDelegate(string Message);
        public DisplayWarningBoxDelegate ShowWarningBox;

        /// <summary>
        /// Invoked by the Add button for sublimit rules, with ED.IgnoreLimits set to true for the
        /// length of the call.
        /// </summary>
        public delegate void ShowSublimitEditorHandler();
        public ShowSublimitEditorHandler ShowSublimitEditor;

		internal delegate void ReplaceMainControlDelegate(object newControl);

        /// <summary>
        /// OnChange sends property names through this; while it is unset, changes go unreported.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        /// <summary>
        /// Called by the Add button to insert the item built by GetItemToAdd into the estimate.
        /// </summary>
        internal AddLineItemDelegate AddLineItem { get; set; }

        /// <summary>
        /// Raised by the Edit button with the selected items that have an edit type, and only when
        /// none of them came from a sketch algorithm.
        /// </summary>
        internal event Action<List<Ixrerio.MP.Proj.Model.EditLineItem>> EditViolationLineItemEvent;

        #region user smart list columns
        /// <summary>
        /// Kept as fields so the rule-specific helpers can change widths and visibility after
        /// AddSLColumns creates them; they are null until then, which is why those helpers first
        /// check that ColumnsList is not empty.
        /// </summary>
        private SmartListColumn _itemNumCol;
		private SmartListColumn _catCol;
		private SmartListColumn _selCol;
		private SmartListColumn _actCol;
		private SmartListColumn _descCol;
		private SmartListColumn _qtyCol;
		private SmartListColumn _unitCol;
        private SmartListColumn _keyCol;
        private SmartListColumn _modifyTypeCol;
        private SmartListColumn _unitPriceCol;
        private SmartListColumn _covCol;
        private SmartListColumn _roomCol;
        #endregion

		/// <summary>
		/// Both ED and EDPL are reached through LineItemData, so they fail once CleanUpModel has
		/// set LineItemData to null.
		/// </summary>
		internal EstData ED
		{
            get { return EDPL.ED; }
		}
		internal EDPL EDPL
		{
			get { return LineItemData.EstDataPriceList; }
		}

		/// <summary>
		/// Takes the current text, the text to add and a flag, and returns the combined text;
		/// AddNameTag keeps the current text when this returns null.
		/// </summary>
		public Func<string, string, bool, string> AppendText { get; set; }

		public Action<string, string> ApplyIgnoreToAllSimilar;

        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        public bool isInitialized { get; set; }

        /* Properties */
		#region Search header

		internal ProjMasterInspectDataNew InspDataNew { get; set; }


		internal PriceList PL { get; set; }
		public SmartListModel SmartListModel { get; private set; }

		public Violation Violation { get; set; }

		public LineItemData LineItemData { get; private set; }

		private bool _ignoreChecked;
		/// <summary>
		/// The constructor turns this on when the violation already carries an ignore explanation
		/// and its bypass field is neither hidden nor treated as a warning.
		/// </summary>
		public bool IgnoreChecked
		{
			get { return _ignoreChecked; }
			set
			{
				_ignoreChecked = value;
				OnChange("IgnoreChecked");
			}
		}

        /// <summary>
        /// Starts visible; the constructor hides it when the violation hides its bypass field, is
        /// treated as a warning or is not saved in XML.
        /// </summary>
        private bool _ignoreVisible = true;
        public bool IgnoreVisible
        {
            get { return _ignoreVisible; }
            set
            {
                _ignoreVisible = value;
                OnChange("IgnoreVisible");
            }
        }
		private string _instructionsLblText;
		public string InstructionsLblText
		{
			get { return _instructionsLblText; }
			set
			{
				_instructionsLblText = value;
				OnChange("InstructionsLblText");
			}
		}

		private string _itemsLblText;
		public string ItemsLblText
		{
			get { return _itemsLblText; }
			set
			{
				_itemsLblText = value;
				OnChange("ItemsLblText");
			}
		}

		private string _ruleGroupLblText;
		/// <summary>
		/// Never returns null; SetupViolationInfo fills it with the violation's group path.
		/// </summary>
		public string RoomLblText
		{
			get { return _roomLblText ?? ""; }
			set
			{
				_roomLblText = value;
                OnChange("RoomLblText");
			}
		}
		private string _roomLblText;

		/// <summary>
		/// Never returns null; the constructor writes the backing field directly, so its first
		/// value raises no change notice.
		/// </summary>
		public string RoomText
		{
			get { return _roomText ?? ""; }
			set
			{
				_roomText = value;
				OnChange("RuleText");
			}
		}
		private string _roomText;

		public string RuleGroupLblText
		{
			get { return _ruleGroupLblText ?? ""; }
			set
			{
				_ruleGroupLblText = value;
				OnChange("RuleGroupLblText");
			}
		}

		private string _ruleLblText;

		public string RuleLblText
		{
			get { return _ruleLblText ?? ""; }
			set
			{
				_ruleLblText = value;
				OnChange("RuleLblText");
			}
		}

		/// <summary>
		/// Created on first request by GetRtfEditorModel and reused afterwards.
		/// </summary>
		private RtfEditorModel _rtfModel;

		#endregion Search header

		/* End Properties */

		private string _textEditorText;
		/// <summary>
		/// Holds RTF markup, not plain text; the getter turns null into an empty string, and
		/// GetPlainTextFromRTF and HasNameTag strip the markup before reading it.
		/// </summary>
		[NotNull]
		public string TextEditorText
		{
			get { return _textEditorText ?? ""; }
			set
			{
				_textEditorText = value;
				OnChange("TextEditorText");
			}
		}

		private bool _applyToAllSimilarVisible;
		public bool ApplyToAllSimilarVisible
		{
			get { return _applyToAllSimilarVisible; }
			set
			{
				_applyToAllSimilarVisible = value;
				OnChange("ApplyToAllSimilarVisible");
			}
		}
		private string _applyToAllSimilarText;
		public string ApplyToAllSimilarText
		{
			get { return _applyToAllSimilarText; }
			set
			{
				_applyToAllSimilarText = value;
				OnChange("ApplyToAllSimilarText");
			}
		}

		/// <summary>
		/// Binds a command only to buttons that have none, so a command already in place is never
		/// replaced.
		/// </summary>
		public void VerifyButtonCommands()
		{
			if (SmartListModel.AddButton.ButtonCommand == null)
			{
				SmartListModel.AddButton.ChangeCommand(SmartListAddButtonClick);
			}
			if (SmartListModel.EditButton.ButtonCommand == null)
			{
				SmartListModel.EditButton.ChangeCommand(SmartListEditButtonClick);
			}
			if (SmartListModel.DeleteButton.ButtonCommand == null)
			{
				SmartListModel.DeleteButton.ChangeCommand(SmartListDeleteButtonClick);
			}
		}

		/// <summary>
		/// True only for violations whose editor is AlwaysEdit or AlwaysAdd, or whose rule is
		/// Inspect_Zero_Quantity; it drives the UnitCost and Coverage columns, so it must be set
		/// before SetColumnsBasedOnRuleID runs.
		/// </summary>
		private bool UnitCostCoverageDefaultVisiblity;
        #region Setup
		/// <summary>
		/// The order of steps matters: LineItemData comes first because ED and EDPL read through
		/// it, Violation and the visibility flag come before SetupViolationInfo, columns exist
		/// before any rule-specific tuning, and InspDataNew is set before LoadInspectData because
		/// duplicate-minimum rows ask it for labor codes.
		/// </summary>
		public ModifyItemCtrlModel(
			[NotNull] EDPL edpl,
			ProjMasterInspectDataNew inspDataNew,
			InspSettingsEnum inspLaunchMode,
			List<Violation> violations,
			[CanBeNull] Violation violation)
		{
			LineItemData = new LineItemData(edpl);
			PL = edpl.PL;

			LineItemData.Flags = 0;
			LineItemData.ItemEditMode = EditMode.None;

			// The starting transfer item is kept and a clone of it becomes the working item.
			LineItemData.StartingTransferItem = TransferItemDoc.Create();
            LineItemData.TransferItem = LineItemData.StartingTransferItem.Clone();

            // With no violation, the estimate's own group marks are copied; with a violation, only
            // the violation's group is marked.
            GroupMarks groupMarks;
            if (violation == null)
            {
                groupMarks = new GroupMarks(ED.EstItemsGroupMarks);
            }
            else
            {
                groupMarks = new GroupMarks();
                groupMarks.Mark(violation.GrpId);
            }
            LineItemData.GroupMarks = groupMarks;

			isInitialized = true;

			Violation = violation;

			// An empty rule ID falls to the default branch of every switch below: Add hidden,
			// ModifyMinisDupes list ID, default columns.
			string ruleID = Violation != null ? Violation.RuleName : "";

			if (Violation != null)
			{
				UnitCostCoverageDefaultVisiblity = Violation.ViolationEditor == ViolationEditor.AlwaysEdit || Violation.ViolationEditor == ViolationEditor.AlwaysAdd || Violation.RuleName == "Inspect_Zero_Quantity";
			}

			// Forced so the labels are filled even when Violation.MiscStorage already matches the
			// current loss description.
			SetupViolationInfo(true);

            
			SmartListModel = new SmartListModel();
			AddSLColumns();
            
			SmartListModel.AddButton.ChangeCommand(SmartListAddButtonClick);
			SmartListModel.EditButton.ChangeCommand(SmartListEditButtonClick);
			SmartListModel.DeleteButton.ChangeCommand(SmartListDeleteButtonClick);

            // Backing fields are written directly here, so no change notice is raised during
            // construction.
            _roomText = InspRes.RS.VIOLATION_ROOM;
            _ruleLblText = InspRes.RS.RULE_GROUP;

            // Duplicate minimums keep Act at 40 and widen Desc from its default 100 to 125.
            if ((ruleID == "Inspect_Duplicate_Minimums") && (SmartListModel.ColumnsList.Count > 0))
            {
                _actCol.Width = 40;
                _descCol.Width = 125;
            }

			InspDataNew = inspDataNew;

			SetColumnsBasedOnRuleID(ruleID);
			SetSmartListID(ruleID);
			SetSmartListForContentsSublimits(ruleID);

			LoadInspectData(false);
            
			// Starts the selection as a single key of "0".
			SmartListModel.SelectedKeys = new List<object[]> { new string[] {"0"} };
            
			SetSmartListEditButtonText(ruleID);

			// Leaves Add, Edit and Delete as the list's buttons, with cut, copy, paste and
			// duplicate also removed.
			SmartListModel.ButtonList.RemoveButtons(new ButtonController[] { SmartListModel.OpenButton, SmartListModel.ViewButton, SmartListModel.OkButton, SmartListModel.CancelButton });

			SmartListModel.RemoveCutCopyPasteDuplicate();

            switch (ruleID)
            {
                case ExtDoor:
                    case IntDoor:
                    SmartListModel.AddButton.IsEnabled = true;
                    SmartListModel.AddButton.IsVisible = true;
                    break;

                case CONTENTS_SUBLIMITS_FIREARMS:
                    case CONTENTS_SUBLIMITS_JEWELRY:
                    case CONTENTS_SUBLIMITS_CASH:
                    case CONTENTS_SUBLIMITS_DOCUMENTS:
                    case CONTENTS_SUBLIMITS_BUSINESS_PROPERTY:
                        SmartListModel.AddButton.IsEnabled = true;
                        SmartListModel.AddButton.IsVisible = true;
                        SmartListModel.AddButton.ButtonName = InspRes.RS.MODIFY_SUBLIMITS_EDIT_COVERAGE;
                        break;

                default:
                    SmartListModel.AddButton.IsEnabled = false;
                    SmartListModel.AddButton.IsVisible = false;
                    break;
            }

			// IgnoreVisible needs all three of the violation's flags clear; for example a
			// violation with only DoNotSaveViolationInXml set hides the ignore checkbox.
			if (Violation != null)
			{
				IgnoreVisible = !Violation.HideBypassField && !Violation.TreatAsWarning && !Violation.DoNotSaveViolationInXml;

				if (!Violation.HideBypassField && !Violation.TreatAsWarning && !string.IsNullOrEmpty(Violation.IgnoredExplanationForViolation))
				{
					IgnoreChecked = true;
					if (Violation.IgnoredExplanationForViolation != null)
					{
						TextEditorText = Violation.IgnoredExplanationForViolation;
					}
				}
			}
			else
			{
				IgnoreChecked = false;
			}

			SmartListModel.ShowGroupPanel = false;
		}

		/// <summary>
		/// After this, ED, EDPL and anything that reads them fail, so it belongs at the end of the
		/// model's life.
		/// </summary>
		public void CleanUpModel()
		{
			SmartListModel.AddButton.CleanUp();
			SmartListModel.EditButton.CleanUp();
			SmartListModel.DeleteButton.CleanUp();

			ApplyIgnoreToAllSimilar = null;
			LineItemData = null;
			PL = null;
			InspDataNew = null;
		}

		/// <summary>
		/// Returns true only when the labels were refreshed: always when forced, otherwise only
		/// when the loss description stored in Violation.MiscStorage differs from the current one.
		/// With no violation, the labels are cleared and false is returned.
		/// </summary>
		public bool SetupViolationInfo(bool forceSetup)
		{
			if (Violation == null)
			{
				RoomLblText = "";
				RuleGroupLblText = "";
				InstructionsLblText = "";
				return false;
			}

			string miscStorage = ED.Adm.CoverageLossInfo.TOLDesc;
			string actCode = ED.Adm.CoverageLossInfo.TOLCode;
			string tolDesc = ED.Xm8State.Translator.TOLDescToDisplay(actCode, miscStorage);

			if (forceSetup || Violation.MiscStorage != tolDesc)
			{
				Violation.MiscStorage = tolDesc;

				// The estimate-wide group keeps its own name; any other group shows the path built
				// from its group ID.
				string pathDesc = ((Violation.GrpName == InspRes.RS.INSP_ESTIMATE_WIDE) ? Violation.GrpName : ED.BuildGroupPath(Violation.GrpId, true, false));

				RoomLblText = pathDesc;

				// Required-field violations show a fixed heading and the status description
				// instead of the rule group and help text.
				if (Violation.RequiredFieldStatus != null)
				{
					RuleGroupLblText = InspRes.RS.REQUIRED_FIELD;
					InstructionsLblText = RequiredFieldStatus.GetDesc(Violation.RequiredFieldStatus, ED.Xm8State);
				}
				else
				{
					RuleGroupLblText = Violation.RuleGroup;
					InstructionsLblText = Violation.GetFormattedHelpDesc();
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an empty string for empty editor text instead of passing it to the RTF parser.
		/// </summary>
		public string GetPlainTextFromRTF()
		{
			if (!string.IsNullOrEmpty(TextEditorText))
			{
				return RtfParser.PlainTextFromRtf(TextEditorText);
			}
			return "";
		}

		#endregion Setup

		#region Non Util
		/// <summary>
		/// Also false when the item can't be found, so missing items are treated as deletable and
		/// editable.
		/// </summary>
		private bool FromSketchAlgorithm(int itemID)
		{
			TransferItemDoc tItemDoc = GetItemToModify(itemID);
			return (tItemDoc != null) && (tItemDoc.SketchAlgorithmType != 0);
		}

		internal RtfEditorModel GetRtfEditorModel()
		{
			if (_rtfModel == null)
			{
				_rtfModel = new RtfEditorModel(ED.Xm8State);
			}
			return _rtfModel;
		}

		/// <summary>
		/// Returns a fresh transfer item filled with modification flags, or null when ED is
		/// missing, the ID is not in the estimate or the stored item is null.
		/// </summary>
		[CanBeNull]
		private TransferItemDoc GetItemToModify(int itemId)
		{
			if (ED != null)
			{
				ItemDoc projItemDoc;

				var itemDoc = TransferItemDoc.Create();
				if (ED.Get(itemId, out projItemDoc))
				{
					if (projItemDoc != null)
					{
                        itemDoc.GetFromLinObj(ED, projItemDoc, null, ItemFlags.FlagsForModification);
						return itemDoc;
					}
				}
			}
			return null;
		}
        #endregion

        #region Util
		private void OnChange(string propName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(propName);
			}
		}

		/// <summary>
		/// Applies the defaults first, then per-rule changes. Contents rules show Act, Unit and
		/// UnitCost, with UnitCost visible whatever the default flag says; all other rules keep
		/// Unit hidden from the defaults.
		/// </summary>
		private void SetColumnsBasedOnRuleID(string ruleID)
		{
			SetColumnDefaults();

			switch (ruleID)
			{
                case "Inspect_Duplicate_Minimums":
                    if (SmartListModel.ColumnsList.Count > 0)
                    {
                        _actCol.Width = 40;
                        _descCol.Width = 125;
                    }
                    HideContentsColumns();
		            break;

                case CONTENTS_SUBLIMITS_FIREARMS:
                    case CONTENTS_SUBLIMITS_JEWELRY:
                    case CONTENTS_SUBLIMITS_CASH:
                    case CONTENTS_SUBLIMITS_DOCUMENTS:
                    case CONTENTS_SUBLIMITS_BUSINESS_PROPERTY:
                    case CONTENTS_LARGE_QUANTITY:
					if (SmartListModel.ColumnsList.Count > 0)
					{
						_actCol.IsVisible = true;
						_unitCol.IsVisible = true;
						_unitPriceCol.IsVisible = true;
					}
					break;

				default:
					HideContentsColumns();
					break;
			}
		}

        /// <summary>
        /// Every rule maps to exactly one list ID, with ModifyMinisDupes for any rule not named
        /// here.
        /// </summary>
        private void SetSmartListID(string ruleID)
        {
            switch (ruleID)
            {
                case CONTENTS_LARGE_QUANTITY:
                    SmartListModel.SmartListID = SmartListModel.SmartListIDEnum.ModifyLargedQty;
                    break;

                case CONTENTS_SUBLIMITS_FIREARMS:
                    case CONTENTS_SUBLIMITS_JEWELRY:
                    case CONTENTS_SUBLIMITS_CASH:
                    case CONTENTS_SUBLIMITS_DOCUMENTS:
                    case CONTENTS_SUBLIMITS_BUSINESS_PROPERTY:
					SmartListModel.SmartListID = SmartListModel.SmartListIDEnum.ModifySublimits;
                    break;

                default:
                    SmartListModel.SmartListID = SmartListModel.SmartListIDEnum.ModifyMinisDupes;
                    break;
            }
        }

	    /// <summary>
	    /// Replaces the whole Flags value with NoPersist and ShowRowPane for the five sublimit
	    /// rules only; the large-quantity rule keeps its earlier flags.
	    /// </summary>
	    private void SetSmartListForContentsSublimits(string ruleID)
        {
            if (string.Compare(ruleID, CONTENTS_SUBLIMITS_FIREARMS) == 0 ||
                     string.Compare(ruleID, CONTENTS_SUBLIMITS_JEWELRY) == 0 ||
                     string.Compare(ruleID, CONTENTS_SUBLIMITS_CASH) == 0 ||
                     string.Compare(ruleID, CONTENTS_SUBLIMITS_DOCUMENTS) == 0 ||
                     string.Compare(ruleID, CONTENTS_SUBLIMITS_BUSINESS_PROPERTY) == 0)
            {
                SmartListModel.Flags = SmartListModel.SLFlags.NoPersist | SmartListModel.SLFlags.ShowRowPane;
            }
        }

        /// <summary>
        /// Only the sublimit rules rename Edit; every other rule keeps its existing caption.
        /// </summary>
        private void SetSmartListEditButtonText(string ruleID)
        {
            switch (ruleID)
            {
                case CONTENTS_SUBLIMITS_FIREARMS:
                case CONTENTS_SUBLIMITS_JEWELRY:
                case CONTENTS_SUBLIMITS_CASH:
                case CONTENTS_SUBLIMITS_DOCUMENTS:
                case CONTENTS_SUBLIMITS_BUSINESS_PROPERTY:
                    SmartListModel.EditButton.ButtonName = InspRes.RS.MODIFY_SUBLIMITS_ASSIGN_COVERAGE;
                    break;
            }
        }

		/// <summary>
		/// Adding order sets the column order. The first argument of each column is the name that
		/// rows are read by, and the handlers read the item ID back through the name "Key".
		/// </summary>
		private void AddSLColumns()
		{
			_itemNumCol = new SmartListColumn("ItemNum", Res.RS.PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM, typeof(string)) {AutoWidth = true};
            SmartListModel.ColumnsList.Add(_itemNumCol);
            
			_catCol = new SmartListColumn("Cat", Res.RS.EWD2_CAT, typeof(string)){Width = 60};
            SmartListModel.ColumnsList.Add(_catCol);

            _selCol = new SmartListColumn("Sel", Res.RS.EWD2_SEL, typeof(string)){Width = 60};
			SmartListModel.ColumnsList.Add(_selCol);

            _actCol = new SmartListColumn("Act", Res.RS.EWD2_ACT, typeof(string)){Width = 40};
			SmartListModel.ColumnsList.Add(_actCol);

            _descCol = new SmartListColumn("Desc", Res.RS.IXRERIO_DESC, typeof(string)){Width = 100};
			SmartListModel.ColumnsList.Add(_descCol);

            _qtyCol = new SmartListColumn("Qty", Res.RS.EWD2_QTY, typeof(double)){Width = 40};
			SmartListModel.ColumnsList.Add(_qtyCol);

			_unitCol = new SmartListColumn("Unit", Res.RS.EWD2_UNIT, typeof(string)){Width = 60};
			SmartListModel.ColumnsList.Add(_unitCol);

            _keyCol = new SmartListColumn("Key", InspRes.RS.KEY, typeof(string), false, false, false, false, true, true);
            SmartListModel.ColumnsList.Add(_keyCol);

            _modifyTypeCol = new SmartListColumn("ModifyType", InspRes.RS.MODIFY_TYPE, typeof(string));
            SmartListModel.ColumnsList.Add(_modifyTypeCol);

            _unitPriceCol = new SmartListColumn("UnitCost", Res.RS.EWD2_UNIT_PRICE, typeof(string)){Width = 80};
            SmartListModel.ColumnsList.Add(_unitPriceCol);

            // Whether the coverage column is available depends on the Coverage feature of
            // ED.Xm8State.
            _covCol = new SmartListColumn("Coverage ", Res.RS.EWD2_COVERAGE, typeof(string), true, false, false, true, ED.Xm8State.IsAvailable(AvailableEnum.Coverage), true){Width = 80};
            SmartListModel.ColumnsList.Add(_covCol);

			_roomCol = new SmartListColumn("Room", Res.RS.EW2_ROOM, typeof(string)){Width = 80};
			SmartListModel.ColumnsList.Add(_roomCol);
		}

		/// <summary>
		/// Clears the list and rebuilds it from the violation's offending item IDs, in the
		/// violation's order; items that fail to load are skipped, and the rows go in with one
		/// AddRows call.
		/// </summary>
		internal void LoadInspectData(bool notify)
		{
			SmartListModel.ClearSmartList();

			Violation violation = Violation;
			if (violation != null)
			{
				var translator = ED.Xm8State.Translator;
				var rowCollection = new List<SmartListRow>();
				for (int i = 0; i < violation.OffendingItems.Count; i++)
				{
					var itemId = Violation.OffendingItems[i];

					var itemDoc = TransferItemDoc.Create();
                    if (itemDoc.GetFromLinObj(ED, itemId, null, ItemFlags.FlagsForModification) == ErrorStatus.Success)
					{
						GroupingDoc grpDoc;
						ED.Get(itemDoc.RefGrpID, out grpDoc);

						string act = translator.ActCodeToDisplay(itemDoc.Act);

						// For duplicate minimums the Act column shows the item's labor code,
						// translated as an "L" component code, instead of its action code.
						if (violation.RuleName == "Inspect_Duplicate_Minimums")
						{
							var durCode = InspDataNew.GetLaborCode(itemDoc);
							act = translator.CmpCodeFromDisplay("L", durCode);
						}
                        
                        // A sublimit coverage name takes priority, and the plain coverage name is
                        // used when it is empty.
                        string coverageName = itemDoc.SubLimitCoverageName;
                        if (string.IsNullOrEmpty(coverageName))
                        {
                            coverageName = itemDoc.CoverageName;
                        }

                        // The same decimal places are used to compute the unit price and to format
                        // it, while the quantity is rounded to two places.
                        var pamUnitPriceDec = ED.QuickLookup.UnitPriceDecPlaces;
					    var rowVals = new ModifyItemSmartListRow(
                            Violation.ViolationEditor.ToString(), 
                            translator.GrpDescToDisplay(grpDoc.Desc), 
                            itemId, 
                            itemDoc.LineNumber, 
                            translator.CatCodeToDisplay(itemDoc.Cat), 
                            translator.SelCodeToDisplay(itemDoc.Cat, itemDoc.Sel), 
                            act,
                            translator.ItemDescToDisplay(itemDoc.Cat, itemDoc.Sel, itemDoc.Desc),
                            SysMath.Round(itemDoc.Qty, 2), 
                            translator.UnitCodeToDisplay(itemDoc.Unit), 
                            SysString.FormatCurrency(itemDoc.GetUnitPrice(act, pamUnitPriceDec), pamUnitPriceDec),
                            translator.CoverageDescToDisplay(coverageName));

					    rowCollection.Add(rowVals);
					}
				}

				SmartListModel.AddRows(rowCollection);
			}
		}

		/// <summary>
		/// UnitCost follows the default flag, and Coverage also needs the coverage feature to be
		/// available; Unit, Key and ModifyType always start hidden.
		/// </summary>
		private void SetColumnDefaults()
		{
			if (SmartListModel.ColumnsList.Count > 0)
			{
				_unitCol.IsVisible = false;
				_unitPriceCol.IsVisible = UnitCostCoverageDefaultVisiblity;
				_covCol.IsVisible = UnitCostCoverageDefaultVisiblity && ED.Xm8State.IsAvailable(AvailableEnum.Coverage);
				_keyCol.IsVisible = false;
				_modifyTypeCol.IsVisible = false;
			}
		}

		/// <summary>
		/// Leaves the Act and Unit columns as they are.
		/// </summary>
		private void HideContentsColumns()
		{
			if (SmartListModel.ColumnsList.Count > 0)
			{
				_unitPriceCol.IsVisible = UnitCostCoverageDefaultVisiblity;
				_covCol.IsVisible = UnitCostCoverageDefaultVisiblity && ED.Xm8State.IsAvailable(AvailableEnum.Coverage);
				_keyCol.IsVisible = false;
				_modifyTypeCol.IsVisible = false;
			}
		}

		private List<SmartListRow> GetSLRows()
		{
			GetSelectedSLRowsDelegate method = GetSelectedSLRows;
			if (method != null)
			{
				return method();
			}
			return new List<SmartListRow>();
		}

		/// <summary>
		/// Splits Violation.ItemToAdd into category and selector, with null read as an empty code,
		/// and looks the item up as used in the estimate in the violation's group. On success the
		/// item is tied to that group and its calculation is set to the violation's difference as
		/// text; otherwise the result is null.
		/// </summary>
		private TransferItemDoc GetItemToAdd()
		{
			if (PL != null && Violation != null)
			{
				TransferItemDoc tItemDoc = TransferItemDoc.Create();
				string cat, sel;
				Item.ExtractCodePieces(Violation.ItemToAdd ?? "", out cat, out sel);
				string aorcCode = (Item.IsDoorHardwareCat("FNH") ? "+" : "&");
				if (tItemDoc.GetFromPLAsUsedInEstimate(ED.Xm8State, ED, PL, Violation.GrpId, cat, sel,
					aorcCode,
					ItemFlags.FlagsForCreatingItem) == ErrorStatus.Success)
				{
					tItemDoc.Type = Jalterel.Core.Project.TransferItemType.Item;
					tItemDoc.RefGrpID = Violation.GrpId;
					tItemDoc.Calc = Violation.Difference.ToString();
					return tItemDoc;
				}
			}
			return null;
		}

		/// <summary>
		/// Prefixes the user code and " - " through AppendText unless HasNameTag finds them already
		/// there.
		/// </summary>
		[NotNull]
		public void AddUserName()
		{
			if (!HasNameTag(TextEditorText))
			{
				TextEditorText = AddNameTag(TextEditorText);
			}
		}

		private string AddNameTag([NotNull] string str)
		{
            var result = str;
            string text = string.Concat(ED.Xm8State.UserCode, " - ");

            Func<string, string, bool, string> appendDelegate = AppendText;
            if (appendDelegate != null)
            {
                result = appendDelegate(result, text, true) ?? result;
            }

		    return result;
		}

		/// <summary>
		/// True when the plain text's first two space-separated words are the user code and "-":
		/// with user code "U1", "U1 - done" gives ["U1","-","done"] and true, while "U1  - done"
		/// fails because of the double space. Empty text also counts as tagged, so no tag is added
		/// to an empty editor.
		/// </summary>
		private bool HasNameTag([NotNull] string str)
		{
			string strippedStr = RtfParser.PlainTextFromRtf(str).Trim();
			if (strippedStr.Length > 0)
			{
				string[] split = strippedStr.Trim().Split(' ');
				return ((split.Length >= 2) && (split[0].Equals(ED.Xm8State.UserCode)) && (split[1].Equals("-")));
			}
			return true;
		}

		/// <summary>
		/// Builds an edit entry for each selected row whose item still exists and whose row has a
		/// modify type, and reports whether any of those items came from a sketch algorithm.
		/// Selected rows must be ModifyItemSmartListRow instances because of the cast.
		/// </summary>
		public bool AnySketchItems(out List<EditLineItem> lineItems)
		{
			bool anySketchItems = false;
			var slRows = GetSLRows();
			lineItems = new List<EditLineItem>();
			for (int r = 0; r < slRows.Count; r++)
			{
				var row = (ModifyItemSmartListRow)slRows[r];
				var key = Convert.ToString(row.GetColVal("Key"));
				var itemId = Convert.ToInt32(key);
				TransferItemDoc tItemDoc = GetItemToModify(itemId);
				if (tItemDoc != null)
				{
					if (tItemDoc.SketchAlgorithmType != 0)
					{
						anySketchItems = true;
					}

					var editType = row.ModifyTypeEnum();
					if(editType != null)
					    lineItems.Add(new EditLineItem(itemId, tItemDoc, editType.Value));
				}
			}

			return anySketchItems;
		}
        #endregion

        #region SmartList Button Callbacks
		/// <summary>
		/// Reads Violation.RuleName, so it needs a violation. Sublimit rules open the sublimit
		/// editor and return; other rules add Violation.ItemToAdd, and nothing happens when it is
		/// null.
		/// </summary>
		public void SmartListAddButtonClick()
		{
			switch (Violation.RuleName)
			{
                case CONTENTS_SUBLIMITS_FIREARMS:
				case CONTENTS_SUBLIMITS_JEWELRY:
				case CONTENTS_SUBLIMITS_CASH:
				case CONTENTS_SUBLIMITS_DOCUMENTS:
				case CONTENTS_SUBLIMITS_BUSINESS_PROPERTY:
				    ShowSublimitEditorHandler showSublimitEditorDelegate = ShowSublimitEditor;
					if (showSublimitEditorDelegate != null)
					{
						ED.IgnoreLimits = true;
						showSublimitEditorDelegate();
						ED.IgnoreLimits = false;
					}
					return;
			}

			if (Violation.ItemToAdd != null)
			{
				if (PL == null)
				{
					ShowWarningBox(InspRes.RS.PI_NO_PL_CANT_ADD_ITM);
					return;
				}

			    TransferItemDoc tItemDoc = GetItemToAdd();

				if (tItemDoc != null)
				{
					// After the item is added, the violation is marked resolved by add and the new
					// item becomes an offending item so the reload shows it; the matching
					// unresolved violation in the inspection audit for the same room is marked as
					// well.
					AddLineItem(tItemDoc);
					Violation.ResolvedByAdd = true;
					Violation.AddOffendingItem(tItemDoc.RefItemID);

					LoadInspectData(true);

					InspectRoomDoc roomDoc;
					if (ED.InspectionAudit.InspectEstimate.GetRoomFromId(Violation.GrpId, out roomDoc))
					{
                        InspectViolationDoc violationDoc;
						if (roomDoc.GetUnresolvedViolationFromId(Violation.RuleName, out violationDoc))
						{
							violationDoc.InspectResolution.ResolvedByAdd = true;
						}
					}
				}
				else
				{
					ShowWarningBox(InspRes.RS.PI_CANT_ADD_ITM);
				}
			}
		}

		/// <summary>
		/// A single sketch item among the selection blocks the whole edit with one warning, and no
		/// event is raised.
		/// </summary>
		public void SmartListEditButtonClick()
		{
			var selectedRows = GetSLRows();
			if (selectedRows.Count > 0)
			{
			    List<EditLineItem> modLineItems;
				bool anySketchItems = AnySketchItems(out modLineItems);

				if (anySketchItems)
				{
                    ShowWarningBox(InspRes.RS.PI_SKT_ITM_ONE_OR_MORE);
				}
				else
				{
                    var handler = EditViolationLineItemEvent;
                    if (handler != null)
                    {
                        handler(modLineItems);
                    }
				}
			}
		}

		/// <summary>
		/// Deletes selected items one at a time and shows a warning for each sketch item; the list
		/// is reloaded once after the loop.
		/// </summary>
		public void SmartListDeleteButtonClick()
		{
			var selectedRows = GetSLRows();
			if (selectedRows.Count > 0)
			{
				foreach (var row in selectedRows)
				{
					var key = Convert.ToString(row.GetColVal("Key"));
					var itemId = Convert.ToInt32(key);
					
                    if (!FromSketchAlgorithm(itemId))
					{
						InspDataNew.DeleteItem(itemId);
					}
					else
					{
					    ShowWarningBox(InspRes.RS.PI_SKT_ITM);
					}
				}
				LoadInspectData(true);
			}
		}

        /// <summary>
        /// Enables Delete only when rows are selected, then turns Delete and Edit off if the first
        /// selected row's item came from a sketch algorithm; Edit is never turned back on here.
        /// </summary>
        public void SmartListRowChanged()
        {
            var selectedRows = GetSLRows();
            if (selectedRows.Count == 0)
            {
                SmartListModel.DeleteButton.IsEnabled = false;
                return;
            }
            
            SmartListModel.DeleteButton.IsEnabled = true;
            var row = selectedRows[0];

            var key = Convert.ToString(row.GetColVal("Key"));
            var itemId = Convert.ToInt32(key);

            if (FromSketchAlgorithm(itemId))
            {
                SmartListModel.DeleteButton.IsEnabled = false;
            }

            if (FromSketchAlgorithm(itemId))
            {
                SmartListModel.EditButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Delete-key handler that runs the same path as the Delete button.
        /// </summary>
        public void SmartListDeleteKeyPressed(object sender, EventArgs e)
        {
            SmartListDeleteButtonClick();
        }

        /// <summary>
        /// Forwards the change notice to ProjMasterInspectDataNew through a static call, so no
        /// instance state is needed.
        /// </summary>
        public void GenericChangeMade()
        {
            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }


		#endregion

    }
}
