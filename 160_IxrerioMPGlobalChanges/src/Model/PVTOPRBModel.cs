/*
 * Backs a global-change page where the user picks, for each estimate item, price or note text,
 * taxable or exempt, OP or non-OP, contractor or homeowner repair, and paid-when-incurred. Most
 * choices are a pair of radio-style properties over one field. Setting either one to true updates
 * the field and calls a handler that writes the matching New value into ChangeItems.
 * SetFieldsForCurrentItem loads the item's old and new values with _settingValues raised, so the
 * handlers skip writing back during the load. Note text is compared with the PriceNotes profile
 * list, loaded asynchronously into NotesList, and a picker dialog is shown through ShowPriceNoteSL
 * when a typed note is missing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.GlobalChanges.Model
{
	public class PVTOPRBModel : PVBaseModel
	{

		/// <summary>
		/// Set by the view to display the price-note picker; when null, ShowPriceNoteList builds
		/// the presenter but nothing is shown.
		/// </summary>
		internal System.Action<PriceNoteListPresenter> ShowPriceNoteSL;

		public PVTOPRBModel(GlobalEstChangesItems items)
			: base(items)
		{

			Init();

		}

		private void Init()
		{
			NotesList = new ObservableCollection<string>();

			InitCommand();

			// Computed once per model: true when the estimate has any non-zero add-on, which keeps
			// the OP section shown even without the OverheadAndProfit feature.
			this._hasOnPValues = !EstData.IsAddonsAllZero();

			// Only the caption texts differ between the branches; OP and NonOP hold labels, not
			// the selection.
			if (Xm8State.IsAvailable(AvailableEnum.LOCAL_IS_EW))
			{
				OP = RS.EWD2_M_M;
				NonOP = RS.EWD2_NON_M_M;
			}
			else
			{
				OP = RS.PL_UI_EXT_O_P;
				NonOP = RS.PL_UI_EXT_NON_O_P;
			}

			this.IsHomeOwnerVisible = Xm8State.IsAvailable(AvailableEnum.RepairedBy);

			// IsPV comes from the base model; the paid-when-incurred option shows only when both
			// the feature and IsPV hold.
			this.IsPWIVisible = (Xm8State.IsAvailable(AvailableEnum.PaidIfIncurred)
				&& IsPV);

			// Must run after _hasOnPValues is set, since it reads it; it may clear _isOP and set
			// NewOP to DoNotChange.
			SetOnPVisibility();


		}

		private void InitCommand()
		{
			NoteSLClickedCommand = new RelayCommand(NoteSLClicked);
			NoteSELostFocusCommand = new RelayCommand(NoteLostFocus);
		}

		private bool _isPrice;
		private bool _isTaxable = false;
		/// <summary>
		/// Null means neither OP nor non-OP is selected, so IsOP and IsNonOP both read false; only
		/// SetOnPVisibility sets it back to null, during construction.
		/// </summary>
		private bool? _isOP = null;
		private bool _repairedBy;
		private string _op;
		private string _nonOP;

		private string _note;
		private ObservableCollection<string> _notesList;
		private bool _isPaidWhenIncurred;

		internal ICommand NoteSLClickedCommand { get; set; }
		internal ICommand NoteSELostFocusCommand { get; set; }

		internal  string OP
		{
			get
			{
				return _op;
			}
			set
			{
				_op = value;
				OnChange("OP");
			}
		}

		internal  string NonOP
		{
			get
			{
				return _nonOP;
			}
			set
			{
				_nonOP = value;
				OnChange("NonOP");
			}
		}

		/// <summary>
		/// IsPrice and IsNote share _isPrice like a radio pair: only setting one to true changes
		/// the field and calls the handler, while setting false just raises the notification.
		/// </summary>
		internal  bool IsPrice
		{
			get
			{
				return _isPrice;
			}
			set
			{
				if (value)
				{
					this._isPrice = true;
					PriceOrNoteChanged();
				}
				OnChange("IsPrice");
			}
		}

		internal  bool IsNote
		{
			get
			{
				return !_isPrice;
			}
			set
			{
				if (value)
				{
					this._isPrice = false;
					PriceOrNoteChanged();
				}

				OnChange("IsNote");
			}
		}

		internal  bool IsTaxable
		{
			get
			{
				return _isTaxable;
			}
			set
			{
				if (value)
				{
					this._isTaxable = true;
					TaxExemptChanged();
				}

				OnChange("IsTaxable");
			}
		}

		internal  bool IsExempt
		{
			get
			{
				return !_isTaxable;
			}
			set
			{
				if (value)
				{
					this._isTaxable = false;
					TaxExemptChanged();
				}

				OnChange("IsExempt");
			}
		}

		internal  bool IsOP
		{
			get
			{
				return _isOP == true && _isOP != null;
			}
			set
			{
				if (value)
				{
					this._isOP = true;
					OnPChanged();
				}


				OnChange("IsOP");
			}
		}

		internal  bool IsNonOP
		{
			get
			{
				return _isOP == false  && _isOP != null;
			}
			set
			{
				if (value)
				{
					this._isOP = false;
					OnPChanged();
				}

				OnChange("IsNonOP");
			}
		}

		internal  bool IsRepairedByContractor
		{
			get
			{
				return _repairedBy;
			}
			set
			{
				if (value)
				{
					this._repairedBy = true;
					RepairedByChanged();
				}

				
				OnChange("IsRepairedByContractor");
			}
		}

		internal  bool IsRepairedByHomeOwner
		{
			get
			{
				return !_repairedBy;
			}
			set
			{
				if (value)
				{
					this._repairedBy = false;
					RepairedByChanged();
				}
			
				OnChange("IsRepairedByHomeOwner");
			}
		}

		/// <summary>
		/// Unlike the pairs above, this is a single flag: both true and false are stored and passed
		/// to PWIChanged.
		/// </summary>
		internal  bool IsPaidWhenIncurred
		{
			get
			{
				return _isPaidWhenIncurred;
			}
			set
			{
				this._isPaidWhenIncurred = value;
				PWIChanged();

				OnChange("IsPaidWhenIncurred");
			}
		}

		private bool _isHomeOwnerVisible = true;
		internal bool IsHomeOwnerVisible
		{
			get
			{
				return _isHomeOwnerVisible;
			}
			set
			{
				this._isHomeOwnerVisible = value;
				OnChange("IsHomeOwnerVisible");
			}
		}

		private bool _isPWIVisible = true;
		internal bool IsPWIVisible
		{
			get
			{
				return _isPWIVisible;
			}
			set
			{
				this._isPWIVisible = value;
				OnChange("IsPWIVisible");
			}
		}
		private bool _isOPSectionVisible = true;
		internal bool IsOPSectionVisible
		{
			get
			{
				return _isOPSectionVisible;
			}
			set
			{
				this._isOPSectionVisible = value;
				OnChange("IsOPSectionVisible");
			}
		}

		internal  string Note
		{
			get
			{
				return _note;
			}
			set
			{
				this._note = value;
				OnChange("Note");
			}
		}

		internal  ObservableCollection<string> NotesList
		{
			get
			{
				return _notesList;
			}
			set
			{
				this._notesList = value;
				OnChange("NotesList");
			}
		}


		private string _oldPriceOrNoteValue;
		/// <summary>
		/// The Old* properties hold the current item's values as display strings, copied from
		/// ChangeItems in SetFieldsForCurrentItem.
		/// </summary>
		internal string OldPriceOrNoteValue
		{
			get { return _oldPriceOrNoteValue; }
			set
			{
				_oldPriceOrNoteValue = value;
				OnChange("OldPriceOrNoteValue");
			}
		}
		private string _oldNoteValue;
		internal string OldNoteValue
		{
			get { return _oldNoteValue; }
			set
			{
				_oldNoteValue = value;
				OnChange("OldNoteValue");
			}
		}

		private string _oldOpOrNonOpValue;
		internal string OldOpOrNonOpValue
		{
			get { return _oldOpOrNonOpValue; }
			set
			{
				_oldOpOrNonOpValue = value;
				OnChange("OldOpOrNonOpValue");
			}
		}

		private string _oldTaxValue;
		internal string OldTaxValue
		{
			get { return _oldTaxValue; }
			set
			{
				_oldTaxValue = value;
				OnChange("OldTaxValue");
			}
		}

		private string _oldRepairedByValue;
		internal string OldRepairedByValue
		{
			get { return _oldRepairedByValue; }
			set
			{
				_oldRepairedByValue = value;
				OnChange("OldRepairedByValue");
			}
		}

		private string _oldPWIValue;
		internal string OldPWIValue
		{
			get { return _oldPWIValue; }
			set
			{
				_oldPWIValue = value;
				OnChange("OldPWIValue");
			}
		}

		private bool _hasOnPValues;
		private string _prevNote;
		/// <summary>
		/// Raised while SetFieldsForCurrentItem pushes stored values into the properties; every
		/// change handler returns early while it is true, so loading an item neither rewrites
		/// ChangeItems nor starts the note-list load.
		/// </summary>
		private bool _settingValues;



		protected override void SetFieldsForCurrentItem()
		{

			try
			{
				_settingValues = true;

				base.SetFieldsForCurrentItem();

				// Save old/current values
				OldPriceOrNoteValue = ChangeItems.CurrentPriceNoteStatus;
				OldNoteValue = ChangeItems.CurrentPriceNote;
				OldOpOrNonOpValue = ChangeItems.CurrentOP;
				OldTaxValue = ChangeItems.CurrentTax;
				OldRepairedByValue = ChangeItems.CurrentRepairedBy;
				OldPWIValue = ChangeItems.CurrentPWI;

				// Set the model's valid properties with defaults
				if (_hasOnPValues || Xm8State.IsAvailable(AvailableEnum.OverheadAndProfit))
				{
					if (this.ChangeItems.NewOP == GlobalEstChangesReturn.OPOption.OP)
						this.IsOP = true;
					else
						this.IsNonOP = true;
				}

				if (ChangeItems.NewTax == GlobalEstChangesReturn.TaxOption.Taxable)
					this.IsTaxable = true;
				else
					this.IsExempt = true;

				// With the homeowner option hidden, the item is forced to contractor whatever
				// NewRepairedBy says.
				if (!IsHomeOwnerVisible || ChangeItems.NewRepairedBy == GlobalEstChangesReturn.RepairedByOption.Contractor)
					this.IsRepairedByContractor = true;
				else
					IsRepairedByHomeOwner = true;

				if (IsPWIVisible)
					this.IsPaidWhenIncurred = (ChangeItems.NewPWI == GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred);


				string newText;
				var priceNoteResult = ChangeItems.GetNewPriceNote(out newText);

				// Kept even when the result is Price, so that switching to Note later restores
				// this text through PriceOrNoteChanged.
				this._prevNote = newText; // Save last note regardless if we use it

				if (priceNoteResult == GlobalEstChangesReturn.PriceNoteOption.Price)
				{
					this.IsPrice = true;
				}
				else
				{
					this.IsNote = true;
					this.Note = newText;
				}
			}
			finally
			{
				// Reset in finally so an exception while loading cannot leave every handler
				// disabled.
				_settingValues = false;
			}
		}

		protected override void CommitChangesForCurrentItem()
		{
			ChangeItems.MakeTOPRBChangesForCurrentItem();

			base.CommitChangesForCurrentItem();
		}

		private void SetOnPVisibility()
		{
			
			if (!this._hasOnPValues && !Xm8State.IsAvailable(AvailableEnum.OverheadAndProfit))
			{
				this.IsOPSectionVisible = false;
				_isOP = null;
				ChangeItems.NewOP = GlobalEstChangesReturn.OPOption.DoNotChange;
			}


		}

		/// <summary>
		/// Switching to Price saves the current Note in _prevNote, records Price with an empty note
		/// and clears Note. Switching to Note first reloads NotesList and only then records Note
		/// with _prevNote, so ChangeItems changes when the load completes. Example: note "A" typed,
		/// Price chosen, then Note chosen again gives Note "A".
		/// </summary>
		private void PriceOrNoteChanged()
		{
			if (_settingValues)
			{
				return;
			}

			var opt = GlobalEstChangesReturn.PriceNoteOption.Price;
			string note = string.Empty;

			if (IsPrice)
			{
				_prevNote = Note;
				ChangeItems.SetNewPriceNote(opt, note);
				this.Note = note;
			}
			else
			{
				GetPriceNoteData(() =>
				{
					opt = GlobalEstChangesReturn.PriceNoteOption.Note;
					note = _prevNote;
					ChangeItems.SetNewPriceNote(opt, note);
					this.Note = note;
				});
			}


		}

		/// <summary>
		/// Replaces NotesList with the PriceNotes profile list and then calls onComplete, so work
		/// that needs the filled list belongs in onComplete.
		/// </summary>
		private void GetPriceNoteData([NotNull] Action onComplete)
		{
			Xm8State.CoreTables.ProfileLists.GetItemsAsync(ProfileListType.PriceNotes,
				items =>
				{
					NotesList.Clear();
					foreach (var note in items)
					{
						NotesList.Add(note);
					}
					onComplete();
				});
		}

		private void ShowPriceNoteList()
		{

			var model = new PriceNoteListModel(
				this.Xm8State.CoreTables.ProfileLists);

			var p = new PriceNoteListPresenter(model);
			p.WindowClosedEvent += PriceNoteSLClosed;

			ShowPriceNoteSL?.Invoke(p);

		}

		private void PriceNoteSLClosed(PriceNoteListModel model)
		{
			// The list is reloaded whether or not the dialog was accepted; Note and ChangeItems
			// change only on acceptance.
			GetPriceNoteData(() =>
			{
				if (model.DialogAccepted)
				{
					this.Note = model.SelectedNote;
					ChangeItems.SetNewPriceNote(GlobalEstChangesReturn.PriceNoteOption.Note, model.SelectedNote);
				}

			});
		}

		/// <summary>
		/// With _isOP null, IsOP reads false, so this maps to NonOP.
		/// </summary>
		private void OnPChanged()
		{
			if (_settingValues)
			{
				return;
			}
			ChangeItems.NewOP = IsOP ? GlobalEstChangesReturn.OPOption.OP : GlobalEstChangesReturn.OPOption.NonOP;
		}

		private void TaxExemptChanged()
		{
			if (_settingValues)
			{
				return;
			}
			ChangeItems.NewTax = IsTaxable ? GlobalEstChangesReturn.TaxOption.Taxable : GlobalEstChangesReturn.TaxOption.Exempt;
		}

		/// <summary>
		/// Contractor repair re-derives NewOP from the current OP choice; homeowner repair sets
		/// NewOP to DoNotChange whatever the OP radios show.
		/// </summary>
		private void RepairedByChanged()
		{
			if (_settingValues)
			{
				return;
			}

			if (IsRepairedByContractor)
			{
				ChangeItems.NewRepairedBy = GlobalEstChangesReturn.RepairedByOption.Contractor;
				OnPChanged();
			   
			}
			else
			{
				ChangeItems.NewRepairedBy = GlobalEstChangesReturn.RepairedByOption.Homeowner;
				ChangeItems.NewOP = GlobalEstChangesReturn.OPOption.DoNotChange;
			}

			// This kicks the notify event
			this.Item = ChangeItems.CurrentItemDescription;
		}

		private void PWIChanged()
		{
			if (_settingValues)
			{
				return;
			}
			ChangeItems.NewPWI = IsPaidWhenIncurred ? GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred : GlobalEstChangesReturn.PWIOption.UnsetPaidWhenIncurred;
		}

		/// <summary>
		/// A non-empty note missing from the cached NotesList is checked against the stored profile
		/// list, and the picker opens only if it is missing there too.
		/// </summary>
		private void NoteLostFocus()
		{
			if (IsNote && Note.Length > 0 && !NotesList.Contains(Note))
			{

				Xm8State.CoreTables.ProfileLists.ItemExistsAsync(Note, ProfileListType.PriceNotes, (exists) =>
					{
						if (!exists)
							ShowPriceNoteList();
					});

			}
		}

		private void NoteSLClicked()
		{
			ShowPriceNoteList();
		}
		

		
		
	}
}
