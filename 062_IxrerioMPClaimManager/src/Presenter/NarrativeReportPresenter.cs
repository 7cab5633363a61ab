/*
 * Runs the narrative report screen, keeping its bound properties in step with the model's
 * NarrativeReportDoc and the estimate data. The constructor builds the commands and sets NFIP
 * header visibility. It then copies the enclosure names into a local array, loads the narrative
 * sections asynchronously and seeds the single merge document. Most setters follow one pattern:
 * compare with the getter, write the doc, set EstData.Changed, then raise OnChange. Loss rows,
 * narrative sections and template imports each open a dialog presenter through an event, and the
 * presenter handles the result in that dialog's WindowClosedEvent handler. Deinitialized detaches
 * whichever of those handlers were attached.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Core.Busi.XactNet;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.MP.Model.UI.Extended;
	using Core.MP.Presenter.UI.Extended;
	using Core.Sys;
	using Data.ClaimDoc;
	using Data.ProjDoc;
	using Data.Res;
	using Interface.ITables;
	using Model;

	public class NarrativeReportPresenter : ClaimManagerPresenter<NarrativeReportModel, AdminFlag>
	{
		/// <summary>
		/// Sizes _allEnclosures; the properties Enclosure1 through Enclosure12 map to indices 0
		/// through 11.
		/// </summary>
		private const int EnclosureLimit = 12;
		/// <summary>
		/// Holds one enclosure name per slot, with an empty string where the doc has no enclosure,
		/// so the getters don't read the doc each time.
		/// </summary>
		private readonly string[] _allEnclosures;
		/// <summary>
		/// Is true only while the constructor runs, so assigning NarrativeSections there does not
		/// mark the estimate as changed.
		/// </summary>
		private readonly bool _initializing; // Initializing skips the data changed flags.

		/// <summary>
		/// These are kept in fields so that Deinitialized can unsubscribe from them; each is
		/// created only when its dialog is opened.
		/// </summary>
		private RtfTemplateSlPresenter _templateSlPresenter;
		private NarrativeSectionSlPresenter _narrativeSlPresenter;

		// Loss
		private NarrativeReportAddEditEstLossPresenter _addLossPresenter;
		/// <summary>
		/// Holds separate add and edit presenters so each closed handler can be detached on its
		/// own.
		/// </summary>
		private NarrativeReportAddEditEstLossPresenter _editLossPresenter;
		public RelayCommandBase AddLossCommand { get; private set; }
		public RelayCommandBase EditLossCommand { get; private set; }
		public RelayCommandBase DeleteLossCommand { get; private set; }

		public RelayCommandBase PreviousBtnCommand { get; private set; }
		public RelayCommandBase NextBtnCommand { get; private set; }
		public RelayCommandBase NarrativeSlCommand { get; private set; }
		[NotNull]
		public RelayCommandBase ImportListCommand { get; private set; }

		/// <summary>
		/// These are raised without a null check, so the view must subscribe before any command
		/// that opens a dialog runs, or the call throws.
		/// </summary>
		public event Action<NarrativeReportAddEditEstLossPresenter> ShowAddEditEstLossView;
		public event Action<NarrativeSectionSlPresenter> ShowNarrativeSl;
		public event Action<RtfTemplateSlPresenter> ShowTemplateSl;

		public NarrativeReportPresenter(NarrativeReportModel model)
			: base(model)
		{
			// Buttons
			Header = RS.NARRATIVE_REPORT;
			HasTemplate = true;
			AddLossCommand = new RelayCommand(OnAddLossClickedMethod);
			EditLossCommand = new RelayCommand(OnEditLossClickedMethod);
			DeleteLossCommand = new RelayCommand(OnDeleteLossClickedMethod);
			PreviousBtnCommand = new RelayCommand(OnPreviousClickedMethod);
			NextBtnCommand = new RelayCommand(OnNextBtnClickedMethod);
			NarrativeSlCommand = new RelayCommand(NarrativeSlClickedMethod);
			ImportListCommand = new RelayCommand(ImportListClickedMethod);

			//show NFIP Header selection only if SumHasNFIP or SumNoNFIP
			//else don't show AND set it to false
			if (_model.Xm8State.IsAvailable(AvailableEnum.ENABLED_SUM))
			{
				IsIncludeNFIPHeaderSelectionVisible = true;
			}
			else
			{
				// When the sum feature is unavailable, the selection is forced off as well, so a
				// hidden option cannot stay selected.
				IsIncludeNFIPHeaderSelectionVisible = false;
				IsIncludeNFIPHeaderSelected = false;
			}

			// This is set before the loaders so that the NarrativeSections assignment below is not
			// counted as a user edit.
			_initializing = true;

			// The array must exist before LoadEnclosures fills it.
			_allEnclosures = new string[EnclosureLimit];
			// Enclosures are in a local array for easy access.
			LoadEnclosures();

			// This assignment goes through the property setter and replaces the model's
			// collection; the async load below only adds to it and never reassigns it.
			NarrativeSections = new ObservableCollection<NarrativeSectionItem>();
			LoadNarrativeSelections();

			Documents = new ObservableCollection<MergeDocumentItem>
				{ new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)};

			// The section load may still be pending at this point, but its callback only adds
			// items and never passes through the flagged setter.
			_initializing = false;
		}

		/// <summary>
		/// Overrides and runs any unsubscribers.
		/// </summary>
		public override void Deinitialized()
		{
			// Each handler was attached only if its dialog was opened, so every presenter is
			// checked for null before its handler is detached.
			base.Deinitialized();
			if (_templateSlPresenter != null)
			{
				_templateSlPresenter.WindowClosedEvent -= ImportListSLDialogClosed;
			}
			if (_narrativeSlPresenter != null)
			{
				_narrativeSlPresenter.WindowClosedEvent -= OnNarrativeSlClosed;
			}
			if (_addLossPresenter != null)
			{
				_addLossPresenter.WindowClosedEvent -= OnAddLossClosed;
			}
			if (_editLossPresenter != null)
			{
				_editLossPresenter.WindowClosedEvent -= OnEditLossClosed;
			}
		}

		/// <summary>
		/// Loads the narrative selections from the db.
		/// </summary>
		/// <param name="onComplete">Callback when the data load completes. Useful for loading after clearing settings in slists and rtf editors, which are by nature async.</param>
		private void LoadNarrativeSelections(Action onComplete = null)
		{
			// The selected name is captured before Clear, because the index stops meaning anything
			// once the list is rebuilt. For example, index 2 pointing at "Scope" is restored by
			// name even if "Scope" comes back at index 3.
			string currentItemName = string.Empty;
			// Treats -1 or an index past the end as no selection, so a load at construction leaves
			// the selection as the model has it.
			bool isCurrentSelection = SelectedNarrativeIndex != -1 && SelectedNarrativeIndex < NarrativeSections.Count;
			if (isCurrentSelection)
				currentItemName = NarrativeSections[SelectedNarrativeIndex].Name;

			// The list is emptied at once but refilled only when the async callback runs, so
			// bindings briefly see an empty list.
			NarrativeSections.Clear();
			// For each selection item, the callback finds the doc section whose raw name matches
			// and copies its text. If none matches, it appends an empty section to the doc, so
			// every listed item has a doc section for NarrativeText to edit.
			_model.Xm8State.Xm8Tables.NarrativeSection.GetSelectionItemsAsync(
				delegate(ObservableCollection<NarrativeSectionSelectionItem> narrativeSelectionItems)
			{
				// Variables out of the loop to keep from repeating.
				string text = string.Empty;
				bool isEmpty = true;

				foreach (var item in narrativeSelectionItems)
				{
					foreach (NarrSectionDoc section in _model.NarrativeReportDoc.Sections)
					{
						if (section.Name == item.Name)
						{
							text = section.Text;
							isEmpty = false;
							break;
						}
					}
					// Null instructions become empty, and a doubled ampersand collapses to a
					// single one, so "A && B" is shown as "A & B".
					string instruction = item.Instructions == null ? string.Empty : item.Instructions.Replace("&&", "&");
					if (isEmpty)
						_model.NarrativeReportDoc.Sections.Add(new NarrSectionDoc { Name = item.Name, Instructions = instruction });

					NarrativeSections.Add(new NarrativeSectionItem
					{
						Name = _model.Xm8State.Translator.MiscStrToDisplay(item.Name),
						Instructions = instruction,
						Text = text,
						IsNonDeletable = item.IsNonDeletable
					});

					// These are reset because they are declared outside the loop; otherwise a
					// matched section's text would carry over to the next unmatched item.
					text = string.Empty;
					isEmpty = true;
				}
				// The selection is restored by its display name; without a prior selection,
				// SelectedNarrativeIndex is left untouched.
				if (isCurrentSelection)
				{
					SetSelectedIndex(currentItemName);
				}
				// onComplete runs only after the list is refilled, which is why callers that must
				// fix the selection afterwards pass their work in here.
				SysAction.RunAction(onComplete);
			});
		}

		/// <summary>
		/// Selects the first section whose display name matches, or falls back to index 0 when none
		/// does. Going through the property setter also updates the Previous and Next buttons.
		/// </summary>
		private void SetSelectedIndex(string selectedName)
		{
			var items = from x in NarrativeSections
						where x.Name == selectedName
						select x;
			// The query is materialized once so that Any and First don't run it twice.
			var narrativeSectionItems = items as NarrativeSectionItem[] ?? items.ToArray();
			SelectedNarrativeIndex = narrativeSectionItems.Any() ? NarrativeSections.IndexOf(narrativeSectionItems.First()) : 0;
		}

		/// <summary>
		/// Gets type for merge documents.
		/// </summary>
		public override AdminFlag Type
		{
			get { return AdminFlag.Narrative; }
		}

		#region LossGrid
		/// <summary>
		/// Subscribes the closed handler before raising the event; all changes happen in
		/// OnAddLossClosed.
		/// </summary>
		private void OnAddLossClickedMethod()
		{
			var model = new NarrativeReportAddEditEstLossModel(null);
			_addLossPresenter = new NarrativeReportAddEditEstLossPresenter(model);
			_addLossPresenter.WindowClosedEvent += OnAddLossClosed;
			ShowAddEditEstLossView(_addLossPresenter);
		}

		/// <summary>
		/// On cancel nothing changes. On OK the entry is appended to both the grid collection and
		/// the doc's Items, which keeps the two lists in the same order.
		/// </summary>
		private void OnAddLossClosed(NarrativeReportAddEditEstLossModel returnedModel)
		{
			if (!returnedModel.DialogResult)
				return;

			EstimatedLossItems.Add(new EstimateLossItem
			{
				EstimatedLoss = returnedModel.EstimatedLoss,
				Insurance = returnedModel.InsuranceValue,
				ItemDesc = returnedModel.ItemDesc
			});

			_model.NarrativeReportDoc.Items.Add(new NarrItemDoc
			{
				EstimatedLoss = returnedModel.EstimatedLoss,
				Insurance = returnedModel.InsuranceValue,
				Description = returnedModel.ItemDesc
			});
		}

		/// <summary>
		/// With no selected row the command does nothing; otherwise the dialog model is seeded with
		/// that row.
		/// </summary>
		private void OnEditLossClickedMethod()
		{
			if (SelectedEstimatedItem != null)
			{
				var model = new NarrativeReportAddEditEstLossModel(SelectedEstimatedItem);
				_editLossPresenter = new NarrativeReportAddEditEstLossPresenter(model);
				_editLossPresenter.WindowClosedEvent += OnEditLossClosed;
				ShowAddEditEstLossView(_editLossPresenter);
			}
		}

		/// <summary>
		/// The values are written into the selected grid item, and then the doc's Items are rebuilt
		/// from the grid, because the grid item is not linked to a NarrItemDoc.
		/// </summary>
		private void OnEditLossClosed(NarrativeReportAddEditEstLossModel returnedModel)
		{
			if (!returnedModel.DialogResult)
				return;
			SelectedEstimatedItem.EstimatedLoss = returnedModel.EstimatedLoss;
			SelectedEstimatedItem.Insurance = returnedModel.InsuranceValue;
			SelectedEstimatedItem.ItemDesc = returnedModel.ItemDesc;
			ReAddNarrativeReportItems();
		}

		/// <summary>
		/// Makes the doc's Items an ordered copy of EstimatedLossItems; edits and deletes rely on
		/// it instead of locating the matching NarrItemDoc.
		/// </summary>
		private void ReAddNarrativeReportItems()
		{
			//Removed all from the listing and then re-added the items in the Item.
			_model.NarrativeReportDoc.Items.RemoveAll();
			foreach (var item in EstimatedLossItems)
			{
				_model.NarrativeReportDoc.Items.Add(new NarrItemDoc
					{
						Description = item.ItemDesc,
						EstimatedLoss = item.EstimatedLoss,
						Insurance = item.Insurance
					});
			}
		}

		/// <summary>
		/// Returns early when nothing is selected; otherwise it removes every selected row from the
		/// grid and then rebuilds the doc's Items.
		/// </summary>
		private void OnDeleteLossClickedMethod()
		{
			if (_model.SelectedEstimatedItems == null || _model.SelectedEstimatedItems.Count < 1)
				return;

			//Removed from Loss
			for (int i = 0; i < SelectedEstimatedItems.Count; i++)
			{
				int count = SelectedEstimatedItems.Count;
				EstimatedLossItems.Remove((EstimateLossItem) SelectedEstimatedItems[i]); 
				if (count != SelectedEstimatedItems.Count)
					i--;
			}
			ReAddNarrativeReportItems();
		}
		#endregion

		#region Narrative Settings

		/// <summary>
		/// These only move the index; the SelectedNarrativeIndex setter disables each button at its
		/// end of the list.
		/// </summary>
		private void OnPreviousClickedMethod()
		{
			SelectedNarrativeIndex--;
		}

		private void OnNextBtnClickedMethod()
		{
			SelectedNarrativeIndex++;
		}

		/// <summary>
		/// Opens the narrative section list, where sections can be added or removed; the result is
		/// handled in OnNarrativeSlClosed.
		/// </summary>
		private void NarrativeSlClickedMethod()
		{
			//Show Narrative SL.
			var model = new NarrativeSectionSlModel(_model.Xm8State);
			_narrativeSlPresenter = new NarrativeSectionSlPresenter(model);
			_narrativeSlPresenter.WindowClosedEvent += OnNarrativeSlClosed;
			ShowNarrativeSl(_narrativeSlPresenter);
		}

		/// <summary>
		/// The sections are reloaded after the dialog closes, whatever its result. The row picked
		/// in the dialog is selected by its "Name" column inside the completion callback, after the
		/// async reload has refilled the list.
		/// </summary>
		private void OnNarrativeSlClosed(NarrativeSectionSlModel returnedModel)
		{
			// Call back for loading is necessary since the list takes a while to clear.
			LoadNarrativeSelections(delegate
			{
				// Fix the selected item after update.
				if (returnedModel.SelectedRow != null)
					SetSelectedIndex(returnedModel.SelectedRow.GetColVal("Name").ToString());
			});
		}
		#endregion

		#region Select Template

		/// <summary>
		/// Lists the stored templates of the NarrativeSectionText instance data type; the chosen
		/// one is loaded in ImportListSLDialogClosed.
		/// </summary>
		private void ImportListClickedMethod()
		{
			// NarrativeReport uses progress notes for options.
			var templateSlModel = new RtfTemplateSlModel(InstanceDataType.NarrativeSectionText, _model.Xm8State);
			_templateSlPresenter = new RtfTemplateSlPresenter(templateSlModel);
			_templateSlPresenter.WindowClosedEvent += ImportListSLDialogClosed;
			ShowTemplateSl(_templateSlPresenter);
		}

		/// <summary>
		/// On OK, the first selected row's Code fetches the instance data asynchronously. The bytes
		/// are parsed into a TextDoc, and its text replaces the current section's NarrativeText.
		/// The handler is detached and the field cleared whatever the result.
		/// </summary>
		private void ImportListSLDialogClosed([NotNull] RtfTemplateSlModel returnedmodel)
		{
			if (returnedmodel.DialogResult)
			{
				var rows = returnedmodel.GetSelectedRows();
				var row = rows[0] as RtfTemplateSlRow;
				if (row != null)
					returnedmodel.XState.CoreTables.InstanceData.GetAsync(InstanceDataType.NarrativeSectionText, row.Code,
						delegate(bool b, string s, byte[] arg3)
						{
							var doc = new TextDoc();
							doc.Load(arg3, true);
							NarrativeText = doc.Text;
						});
			}
			_templateSlPresenter.WindowClosedEvent -= ImportListSLDialogClosed;
			_templateSlPresenter = null;
		}
		#endregion


		/// <summary>
		/// Several getters below switch their source or format on this.
		/// </summary>
		public bool IsGaltavex
		{
			get { return CoreStateBase.IsGaltavexCompanyType(_model.Xm8State); }
		}

		/// <summary>
		/// The enclosures in the doc are loaded into a local array for easy access.
		/// </summary>
		private void LoadEnclosures()
		{
			// Copies each of the 12 slots, writing an empty string wherever the doc's indexer
			// returns null.
			EnclosuresDoc enclosures = _model.NarrativeReportDoc.Enclosures;
			for (int i = 0; i < _allEnclosures.Length; i++)
			{
				_allEnclosures[i] = enclosures[i] != null ? enclosures[i].Name : string.Empty;
			}
		}

		/// <summary>
		/// Both overrides do nothing for this report.
		/// </summary>
		public override void SaveMergeDocsList()
		{
		}

		public override void UpdateImageCountIfNecessary()
		{
		}

		#region TextLength

		/// <summary>
		/// These fixed limits are exposed for binding; nothing in this presenter enforces them.
		/// </summary>
		public int MaxEnclosureTextLength
		{
			get { return 30; }
		}

		public int MaxTitleTextLength
		{
			get { return 30; }
		}

		public int MaxReportHeadingLegth
		{
			get { return 32; }
		}

		/// <summary>
		/// For non-Galtavex files, while FirstTime is set and the doc's attention is blank, the
		/// insurance company's primary contact is shown but not stored. The setter compares with
		/// that shown value, so re-entering the default writes nothing. A real change stores the
		/// value and calls UpdateFirstTime.
		/// </summary>
		public string AttentionText
		{
			get
			{
				//if a galtavex file, only pull the information from the doc, otherwise the task has precedence
				if (!IsGaltavex)
				{
					if (_model.FirstTime && string.IsNullOrWhiteSpace(_model.NarrativeReportDoc.Attention))
					{
						return _model.InsCompanyDoc.PrimaryContact;//The default first time, but doesn't save, until editted again.
					}
					return _model.NarrativeReportDoc.Attention;
				}
				return _model.NarrativeReportDoc.Attention;
			}
			set
			{
				if (AttentionText != value)
				{
					_model.NarrativeReportDoc.Attention = value;
					_model.UpdateFirstTime();
					EstData.Changed = true;
					OnChange(() => AttentionText);
				}
			}
		}

		/// <summary>
		/// This limit is exposed for binding only.
		/// </summary>
		public int AttnTxtMaxLen
		{
			get { return 85; }
		}

		/// <summary>
		/// This line isn't being put into the Report Doc directly from the Line Items.
		/// </summary>
		public String AdjustingCompany
		{
			get { return _model.ClaimRepDoc.Company.Name; }
		}

		public String AdjustingAddress
		{
			// Formats the claim rep company's addresses with the inherited GetAddress.
			get { return GetAddress(_model.ClaimRepDoc.Company.Addresses); }
		}

		public String InsuranceCompany
		{
			get { return _model.InsCompanyDoc.Name; }
		}

		/// <summary>
		/// Returns the primary address as separate lines joined by "\n". It is empty when there is
		/// no primary address or that address is empty.
		/// </summary>
		public String InsuranceAddress
		{
			get
			{ 
				Data.Contact.AddressDoc priAddress;
				bool gotAddress = _model.InsCompanyDoc.Addresses.GetPrimary(out priAddress);
				return gotAddress
					? IsAddressEmpty(priAddress)
						? string.Empty
						: priAddress.StreetCityStatePostal("\n", "\n")
							: string.Empty;
			}
		}

		#endregion TextLength

		/// <summary>
		/// Written only when the value differs, so rebinding the same text does not mark the
		/// estimate as changed.
		/// </summary>
		public String ReportHeading
		{
			get { return _model.NarrativeReportDoc.ReportHeading; }
			set
			{
				if (ReportHeading != value)
				{
					_model.NarrativeReportDoc.ReportHeading = value;
					EstData.Changed = true;
					OnChange(() => ReportHeading);
				}
			}
		}

		/// <summary>
		/// While FirstTime is set, the getter shows today's date whatever the doc holds. The setter
		/// compares dates only, so picking today on a first visit writes nothing and the report
		/// stays first time.
		/// </summary>
		public XWDateTime SelectedOpeningStatementDate
		{
			get
			{
				//Default to today.
				if (!_model.FirstTime)
					return _model.NarrativeReportDoc.ReportDate;
				return new XWDateTime(DateTime.Today, SaveFormat.Date);
			}
			set
			{
				if (SelectedOpeningStatementDate.Date != value.Date)
				{
					_model.NarrativeReportDoc.ReportDate = value;
					_model.UpdateFirstTime();
					EstData.Changed = true;
					OnChange(() => SelectedOpeningStatementDate);
				}
			}
		}

		public String OpeningStatementText
		{
			get { return _model.NarrativeReportDoc.OpeningStatement; }
			set
			{
				if (OpeningStatementText != value)
				{
					_model.NarrativeReportDoc.OpeningStatement = value;
					EstData.Changed = true;
					OnChange(() => OpeningStatementText);
				}
			}
		}

		/// <summary>
		/// Pulled from the ClaimNoAssignment widget
		/// </summary>
		public string InsuranceDateOfLoss
		{
			get
			{
				// Ticks of zero or less mean the date of loss is not set, and an empty string is
				// shown.
				XWDateTime damageDateTime = _model.EstData.Adm.DateOfLoss;
				return damageDateTime.Ticks <= 0 ? string.Empty : damageDateTime.ToShortDateString();
			}
		}

		/// <summary>
		/// Pulled from the ClaimNoAssignment widget
		/// </summary>
		public String PolicyNoText
		{
			get { return _model.EstData.Adm.CoverageLossInfo.Policy; }
		}

		/// <summary>
		/// Pulled from the ClaimNoAssignment widget
		/// </summary>
		public String ClaimNoText
		{
			get { return _model.EstData.Adm.CoverageLossInfo.Claim; }
		}

		/// <summary>
		/// Pulled from the ClaimNoAssignment widget
		/// </summary>
		public String InsuredText
		{
			get { return _model.EstData.Client.Name; }
		}

		public string AdjustmentFileNo
		{
			get
			{
				// For Galtavex files the branch is prefixed, so branch "12" with file "345" reads
				// "12-345".
				return !IsGaltavex ? _model.EstData.Adm.FileNumber : _model.EstData.Adm.BranchNumber + "-" + _model.EstData.Adm.FileNumber;
			}
		}

		public string AdjustmentFileNoLabel
		{
			get { return !IsGaltavex ? RS.NARRATIVE_REPORT_ADJ_FILE_NO : RS.XC_CM_BWKST_OUR_FILE;  }
		}
		#region LossModel Item

		/// <summary>
		/// The setter marks the estimate as changed only when a different collection is assigned,
		/// and it raises no change notification.
		/// </summary>
		public ObservableCollection<EstimateLossItem> EstimatedLossItems
		{
			get { return _model.EstimatedLossItems; }
			set
			{
				if (EstimatedLossItems != value)
				{
					_model.EstimatedLossItems = value;
					EstData.Changed = true;
				}
			}
		}

		/// <summary>
		/// Edit and Delete are enabled exactly when a row is selected, and IsItemSelected is
		/// notified because it derives from this value.
		/// </summary>
		public EstimateLossItem SelectedEstimatedItem
		{
			get { return _model.SelectedEstimatedItem; }
			set
			{
				_model.SelectedEstimatedItem = value;
				if (value != null)
				{
					EditLossCommand.IsEnabled = true;
					DeleteLossCommand.IsEnabled = true;
				}
				else
				{
					EditLossCommand.IsEnabled = false;
					DeleteLossCommand.IsEnabled = false;
				}
				OnChange(() => SelectedEstimatedItem);
				OnChange(() => IsItemSelected);
			}
		}

		/// <summary>
		/// A null collection is replaced by an empty one on first read, so callers can use Count
		/// without a null check. The setter only notifies IsOnlyOneItemSelected.
		/// </summary>
		public ObservableCollection<object> SelectedEstimatedItems
		{
			get { return _model.SelectedEstimatedItems ?? (_model.SelectedEstimatedItems = new ObservableCollection<object>()); }
			set
			{
				_model.SelectedEstimatedItems = value;
				OnChange(() => IsOnlyOneItemSelected);
			}
		}

		public bool IsItemSelected
		{
			get { return SelectedEstimatedItem != null; }
		}

		public bool IsOnlyOneItemSelected
		{
			get { return SelectedEstimatedItems.Count == 1; }
		}
		#endregion Loss Model Item

		public string EstimatedLossRtfText
		{
			get { return _model.NarrativeReportDoc.Notes; }
			set
			{
				if (EstimatedLossRtfText != value)
				{
					_model.NarrativeReportDoc.Notes = value;
					EstData.Changed = true;
					OnChange(() => EstimatedLossRtfText);
				}
			}
		}

		#region Narrative Selections
		/// <summary>
		/// Outside construction, assigning a new collection counts as an edit.
		/// </summary>
		public ObservableCollection<NarrativeSectionItem> NarrativeSections
		{
			get { return _model.NarrativeSections; }
			set
			{
				_model.NarrativeSections = value;

				// If initializing, the presenter will take care of this, if it's at runtime, we need to update this.
				if (!_initializing)
					EstData.Changed = true;

				OnChange(() => NarrativeSections);
			}
		}

		/// <summary>
		/// The setter does not clamp the value. With 5 sections, index 0 disables Previous and
		/// index 4 disables Next. With none, index -1 equals Count - 1, so both buttons are
		/// disabled. NarrativeText and NarrativeInstruction are notified because both read this
		/// index.
		/// </summary>
		public int SelectedNarrativeIndex
		{
			get { return _model.SelectedNarrativeIndex; }
			set
			{
				// Disables the Go Back button if it's already at zero.
				PreviousBtnCommand.IsEnabled = value > 0;

				// Disables the Skip To button if it's the last possible index.
				NextBtnCommand.IsEnabled = value != NarrativeSections.Count - 1;

				_model.SelectedNarrativeIndex = value;
				OnChange(() => SelectedNarrativeIndex);
				OnChange(() => NarrativeText);
				OnChange(() => NarrativeInstruction);
			}
		}

		/// <summary>
		/// Empty when nothing is selected or the list is empty.
		/// </summary>
		public string NarrativeInstruction
		{
			get { return SelectedNarrativeIndex > -1 && NarrativeSections.Count > 0
							? NarrativeSections[SelectedNarrativeIndex].Instructions
							: string.Empty; }
		}

		/// <summary>
		/// Reads and writes the matching doc section, not the list item, so the Text copied into
		/// NarrativeSectionItem at load is not updated by this setter.
		/// </summary>
		public string NarrativeText
		{
			get
			{
				//Null check to prevent an inner "DataBinding" exception from killing the set
				NarrSectionDoc section = GetSelectedSectionDoc();
				return section != null
					? section.Text
					: string.Empty;
			}
			set
			{
				NarrSectionDoc section = GetSelectedSectionDoc();
				if (section != null && section.Text != value)
				{
					section.Text = value;
					EstData.Changed = true;
					OnChange(() => NarrativeText);
				}
			}
		}

		/// <summary>
		/// Doc section names are translated with MiscStrToDisplay before comparing, because the
		/// list holds display names; the first match wins. It returns null for an index outside the
		/// list or when no section matches.
		/// </summary>
		private NarrSectionDoc GetSelectedSectionDoc()
		{
			if (SelectedNarrativeIndex < 0 || SelectedNarrativeIndex >= NarrativeSections.Count)
				return null;
			string name = NarrativeSections[SelectedNarrativeIndex].Name;
			foreach (NarrSectionDoc section in _model.NarrativeReportDoc.Sections)
			{
				if (_model.Xm8State.Translator.MiscStrToDisplay(section.Name) == name)
					return section;
			}
			return null;
		}
		#endregion

		public string AdjusterName
		{
			get {
				// When AutoUpdateCM is set, the name comes from the contacts: the Estimator when
				// AGENCY_CRWD is available, otherwise the claim rep. If it is not set, the name
				// stored in the doc is used; there is no setter.
				if (_model.EstData.ClaimInfo.AutoUpdateCM)
				{
					//Galtavex uses the Estimator for the adjustor
					if (_model.Xm8State.IsAvailable(AvailableEnum.AGENCY_CRWD))
						return _model.EstData.Contacts.Estimator.Name;
					return _model.EstData.Contacts.ClaimRep.Name;
				}
				return _model.NarrativeReportDoc.AdjusterName; 
			}
		}

		/// <summary>
		/// Unlike the other setters, this one marks the estimate as changed and notifies on every
		/// assignment, even if the value is the same.
		/// </summary>
		public string AdditionalInfoTitle
		{
			get { return _model.NarrativeReportDoc.Title; }
			set
			{
				_model.NarrativeReportDoc.Title = value;
				EstData.Changed = true;
				OnChange(() => AdditionalInfoTitle);
			}
		}

		/// <summary>
		/// Written only when the value differs.
		/// </summary>
		public string CarbonCopy
		{
			get { return _model.NarrativeReportDoc.CC; }
			set
			{
				if (CarbonCopy != value)
				{
					_model.NarrativeReportDoc.CC = value;
					EstData.Changed = true;
					OnChange(() => CarbonCopy);
				}
			}
		}

		#region Enclosures
		/// <summary>
		/// Each enclosure property passes a 1-based number to the shared helpers below.
		/// </summary>
		public string Enclosure1
		{
			get { return GetEnclosure(1); }
			set { UpdateEnclosure(1, value); }
		}

		public string Enclosure2
		{
			get { return GetEnclosure(2); }
			set { UpdateEnclosure(2, value); }
		}

		public string Enclosure3
		{
			get { return GetEnclosure(3); }
			set { UpdateEnclosure(3, value); }
		}

		public string Enclosure4
		{
			get { return GetEnclosure(4); }
			set { UpdateEnclosure(4, value); }
		}

		public string Enclosure5
		{
			get { return GetEnclosure(5); }
			set { UpdateEnclosure(5, value); }
		}

		public string Enclosure6
		{
			get { return GetEnclosure(6); }
			set { UpdateEnclosure(6, value); }
		}

		public string Enclosure7
		{
			get { return GetEnclosure(7); }
			set { UpdateEnclosure(7, value); }
		}

		public string Enclosure8
		{
			get { return GetEnclosure(8); }
			set { UpdateEnclosure(8, value); }
		}

		public string Enclosure9
		{
			get { return GetEnclosure(9); }
			set { UpdateEnclosure(9, value); }
		}

		public string Enclosure10
		{
			get { return GetEnclosure(10); }
			set { UpdateEnclosure(10, value); }
		}

		public string Enclosure11
		{
			get { return GetEnclosure(11); }
			set { UpdateEnclosure(11, value); }
		}

		public string Enclosure12
		{
			get { return GetEnclosure(12); }
			set { UpdateEnclosure(12, value); }
		}

		private string GetEnclosure(int enclosureNumber)
		{
			// Number 1 reads index 0 and number 12 reads index 11; numbers below 1 return an empty
			// string.
			int enclosureIndex = enclosureNumber - 1; // Enclosure 1 == Index 0
			return enclosureIndex >= 0 && enclosureIndex <= EnclosureLimit ? _allEnclosures[enclosureIndex] : string.Empty;
		}

		/// <summary>
		/// Updates the enclosures doc and local enclosures array for access during the run time.
		/// </summary>
		/// <param name="enclosureNumber">The index value for tool use. Starts at 1.</param>
		/// <param name="name">The Enclosure's name.</param>
		private void UpdateEnclosure(int enclosureNumber, string name)
		{
			// The local array is updated first. If the doc already has an entry at that slot, it
			// is renamed in place. Otherwise the doc's list is rebuilt from all 12 local names.
			// For example, a doc with 3 enclosures gets Enclosure5 set, then holds 12 entries with
			// the unused slots empty. Changed is set even when the name is the same.
			int enclosureIndex = enclosureNumber - 1; // Enclosure 1 == Index 0
			if (enclosureIndex >= 0 && enclosureIndex <= EnclosureLimit)
			{
				EnclosuresDoc enclosures = _model.NarrativeReportDoc.Enclosures;
				EstData.Changed = true;
				_allEnclosures[enclosureIndex] = name;
				if (enclosures[enclosureIndex] != null)
				{
					enclosures[enclosureIndex].Name = name;
				}
				else
				{
					enclosures.RemoveAll();
					foreach (var enclosure in _allEnclosures)
					{
						enclosures.Add(new EnclosureDoc { Name = enclosure });
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns a new rtf editor presenter for the current state.
		/// </summary>
        [NotNull]
		public RtfEditorPresenter GetRtfEditorPresenter()
		{
			// Builds a fresh editor presenter on the current state each call; no instance is
			// cached or shared.
			var rtfEditorModel = new RtfEditorModel(_model.Xm8State);
			return new RtfEditorPresenter(rtfEditorModel);
		}
	}
}
