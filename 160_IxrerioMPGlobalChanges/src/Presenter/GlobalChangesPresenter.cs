/*
 * Drives the global changes dialog and the work that follows it. The constructor builds one
 * presenter for each page model that exists, and Initialized restores the change type chosen last
 * time and shows only that type's page. When the dialog closes with OK and the model's return
 * flags show a change, a restore point is saved, the affected items are collected on a background
 * task, and the UI thread builds a queue of follow-up presenters. DeQueuePresenters hands these to
 * the PresentQueueItem callback one at a time; after the last one it restores the estimate's UI
 * exchange and runs ChangesFinished.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.Global;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
	public class GlobalChangesPresenter : PresenterDialog<GlobalChangesModel>
	{
		/// <summary>
		/// Follow-up presenters waiting to be shown, in the order ProcessChanges added them;
		/// DeQueuePresenters always takes from the front.
		/// </summary>
		private readonly List<PresenterQueueItem> _presenterQueue;

		public event Action<CatSLPresenter> ShowCategorySL
		{
			add { _model.ShowCategorySL += value; }
			remove { _model.ShowCategorySL -= value; }
		}
		public event Action<CategoryFormPresenter> ShowPLCategorySL
		{
			add { _model.ShowPLCategorySL += value; }
			remove { _model.ShowPLCategorySL -= value; }
		}

		public event EventHandler Closed;

		public void OnClosed(object sender, EventArgs e)
		{
			// Copying to a local first means a handler removed on another thread between the null
			// check and the call cannot cause a null invocation.
			var handler = Closed;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Receives a presenter (null when its selection had no items), the warning text, and a
		/// continuation. The continuation must be invoked to show the next queued item; if it is
		/// never called, the queue stops and ChangesFinished never runs.
		/// </summary>
		public Action<IPostWizardPresenter, string, Action> PresentQueueItem;
		public Action ChangesFinished;

		public ICommand CatSLClickedCommand
		{
			get { return _model.CatSLClickedCommand; }
			set { _model.CatSLClickedCommand = value; }
		}

		public ICommand CancelCommand
		{
			get { return _model.CancelCommand; }
			set { _model.CancelCommand = value; }
		}

		public ICommand OkCommand
		{
			get { return _model.OkCommand; }
			set { _model.OkCommand = value; }
		}

		public CoveragesPresenter CoveragePresenter
		{
			get;
			private set;
		}

		/// <summary>
		/// Encapsulates information to be used to show the labor minimum general
		/// change wizard view.
		/// </summary>
		public LaborMinimumPresenter LaborMinimumPresenter
		{
			get;
			private set;
		}

		public FactoringPresenter FactoringPresenter
		{
			get;
			private set;
		}

		public TOPRBPresenter ToprbPresenter
		{
			get;
			private set;
		}

		public TagsPresenter TagsPresenter
		{ get;
			private set;
		}

		public DepreciationPresenter DeprPresenter
		{
			get;
			private set;
		}

		public JobTaxTypePresenter JobTaxTypePresenter
		{
			get;
			private set;
		}

		public CatSelChangePresenter CatSelChangePresenter
		{
			get;
			private set;
		}

		public NotesPresenter NotesPresenter
		{
			get;
			private set;
		}

		public bool IsBusy
		{
			get { return _model.IsBusy; }
			set { _model.IsBusy = value; }
		}

		[CanBeNull]
		public IBusyIndicator BusyIndicator { get; set; }

		[CanBeNull]
		public Action CancelClicked { get; set; }

		/// <summary>
		/// Hooked to the model's CloseWizard event. The window is closed first, and CancelClicked
		/// runs only when the model's result is Cancel.
		/// </summary>
		void GlobalChangesCloseWindow()
		{
			CloseWindow();
			if (_model.DialogResult == Result.Cancel)
			{
				SysAction.RunAction(CancelClicked);
			}
		}

		public GlobalChangesPresenter(GlobalChangesModel model)
			: base(model)
		{
			_presenterQueue = new List<PresenterQueueItem>();

			_model.OnPropertyChange += OnChange;
            _model.CloseWizard += GlobalChangesCloseWindow;

			// Each page model is optional; when it is null its presenter stays null, and the
			// matching visibility setter then only updates the model.
			if (_model.CoveragesModel != null)
			{
				this.CoveragePresenter = new CoveragesPresenter(_model.CoveragesModel);
			}

			if (_model.FactoringModel != null)
				this.FactoringPresenter = new FactoringPresenter(_model.FactoringModel);

			if (_model.ToprbModel != null)
				this.ToprbPresenter = new TOPRBPresenter(_model.ToprbModel);

			if (_model.TagsModel != null)
				this.TagsPresenter = new TagsPresenter(_model.TagsModel);

			if (_model.DeprModel != null)
				this.DeprPresenter = new DepreciationPresenter(_model.DeprModel);

			if (_model.JobTaxTypeModel != null)
				this.JobTaxTypePresenter = new JobTaxTypePresenter(_model.JobTaxTypeModel);

			if (_model.CatSelChangeModel != null)
				this.CatSelChangePresenter = new CatSelChangePresenter(_model.CatSelChangeModel);

			if (_model.NotesModel != null)
				this.NotesPresenter = new NotesPresenter(_model.NotesModel);

			if (_model.LaborMinimumModel != null)
				this.LaborMinimumPresenter = new LaborMinimumPresenter(_model.LaborMinimumModel);
		}

		/// <summary>
		/// SetChangeTypeToLastUsed may already apply page visibility through the CurrentChangeType
		/// setter. The second call still shows the page of the model's current type when no earlier
		/// type was stored or the stored one is not in ChangesTypeList.
		/// </summary>
		public override void Initialized()
		{
			SetChangeTypeToLastUsed();
			GlobalChangesTypeChanged();
		}

		/// <summary>
		/// Only an OK result with at least one change flag saves a restore point. The save happens
		/// before processing starts, so the stored state is the estimate before the changes.
		/// </summary>
		public override void DialogClosed()
		{
			if (_model.DialogResult == Result.OK)
			{
				if (ChangesMade())
				{
					_model.EDPL.SaveRestorePoint(RS.EWD2_CHANGE_GLOBAL);

					BeginProcessChanges();
				}
			}

			base.DialogClosed();
		}

		/// <summary>
		/// True if any of the twelve listed flags in the model's return object is set.
		/// </summary>
		bool ChangesMade()
		{
			GlobalEstChangesReturn changesReturn = _model.Ret;

			return changesReturn.CatChanged ||
				   changesReturn.TOPRBChanged ||
				   changesReturn.CoverageChanged ||
				   changesReturn.LaborMinimumChanged ||
				   changesReturn.FactorChanged ||
				   changesReturn.TagsChanged ||
				   changesReturn.JobTaxTypeChanged ||
				   changesReturn.DepreciationChanged ||
				   changesReturn.ChangeAge ||
				   changesReturn.ChangeUse ||
				   changesReturn.ChangeRecoverable ||
				   changesReturn.NotesAdded;
		}

		void BeginProcessChanges()
		{
			// Leftover items from an earlier run are dropped, so only this run's presenters are
			// shown.
			_presenterQueue.Clear();

			if (BusyIndicator != null)
				BusyIndicator.IsBusy = true;

			// Item collection runs off the UI thread. The anonymous result carries the items
			// together with the same return object read from the model.
			Task.Factory.StartNew(() =>
			{
				var groupMarks = _model.GroupMarks;
				var lines = _model.LinIDs;
				var changesReturn = _model.Ret;
				var geci = new GlobalEstChangesItems(_model.EDPL, groupMarks, lines, changesReturn);
				return new {GlobalEstChangesItems = geci, ChangesReturn = changesReturn};					
			})
			.ContinueWith(task =>
			{
				// The continuation runs on the synchronization context that was current when
				// BeginProcessChanges was called, so the busy flag is cleared and the queue is
				// built on that thread whether the task succeeded or failed.
				// FromCurrentSynchronizationContext throws when there is no current context, so
				// this method must be called from the UI thread.
				if (BusyIndicator != null) 
					BusyIndicator.IsBusy = false;

				// Anything thrown while collecting items is posted back to the UI thread, so such a
				// failure surfaces there.
				if (task.IsFaulted)
				{
					// Capturing the innermost exception keeps its original stack trace when it is
					// rethrown.
					var error = ExceptionDispatchInfo.Capture(task.Exception.GetBaseException());
					SynchronizationContext.Current.Post(_ => error.Throw(), null);
					return;
				}
				ProcessChanges(task.Result.GlobalEstChangesItems, task.Result.ChangesReturn);
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		void ProcessChanges(GlobalEstChangesItems geci, GlobalEstChangesReturn changesReturn)
		{
			// Pause decides the flow: when set, each changed area gets its own preview presenter;
			// otherwise one RunAutoPresenter handles all changes together. Example: with
			// CatChanged and TagsChanged set and no tagged items in the selection, the queue holds
			// the category presenter with an empty message, then a null presenter with
			// NO_ITEMS_IN_SELECTION.
			if (changesReturn.Pause)
			{
				//categories
				if (changesReturn.CatChanged)
				{
					var model = new PVCatSelChangeModel(geci);
					var presenter = new PVCatSelChangePresenter(model);
					// An area whose preview finds no items still gets a queue entry, but with a
					// null presenter and the no-items warning, so the view can tell the user.
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//toprb
				if (changesReturn.TOPRBChanged)
				{
					var model = new PVTOPRBModel(geci);
					var presenter = new PVTOPRBPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
										{
											Presenter = (itemCount > 0) ? presenter : null,
											WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION 
										});
				}

				//coverages
				if (changesReturn.CoverageChanged)
				{
					var model = new PV_CoveragesModel(geci);
					var presenter = new PV_CoveragesPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//labor minimum
				if (changesReturn.LaborMinimumChanged)
				{
					var model = new PV_LaborMinimumModel(geci);
					var presenter = new PV_LaborMinimumPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//factoring
				if (changesReturn.FactorChanged)
				{
					var model = new PVFactoringModel(geci);
					var presenter = new PVFactoringPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//tags
				if (changesReturn.TagsChanged)
				{
					var model = new PVTagsModel(geci);
					var presenter = new PVTagsPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//job tax type
				if (changesReturn.JobTaxTypeChanged)
				{
					var model = new PVJobTaxTypeModel(geci);
					var presenter = new PVJobTaxTypePresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//depreciation
				if (changesReturn.DepreciationChanged || changesReturn.ChangeAge || changesReturn.ChangeUse || changesReturn.ChangeRecoverable)
				{
					// One depreciation preview covers four flags: depreciation type, age, use and
					// recoverable.
					var model = new PVDepreciationModel(geci);
					var presenter = new PVDepreciationPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}

				//notes
				if (changesReturn.NotesAdded)
				{
					var model = new PVNotesModel(geci);
					var presenter = new PVNotesPresenter(model);
					var itemCount = presenter.ItemCount;
					_presenterQueue.Add(new PresenterQueueItem
					{
						Presenter = (itemCount > 0) ? presenter : null,
						WarningMessage = (itemCount > 0) ? "" : RS.NO_ITEMS_IN_SELECTION
					});
				}
			}
			else
			{
				// Added without an item-count check, so this entry always carries a presenter and
				// an empty warning.
				var model = new RunAutoModel(geci);
				var presenter = new RunAutoPresenter(model);
				_presenterQueue.Add(new PresenterQueueItem() { Presenter = presenter, WarningMessage=""});
			}

			// The estimate's UI exchange is detached while the queue is worked through and kept
			// here so DeQueuePresenters can put it back at the end.
			_uiExchange = _model.EDPL.ED.UIExchange;
			_model.EDPL.ED.UIExchange = null;
			DeQueuePresenters();
		}

		/// <summary>
		/// Holds the detached UI exchange between ProcessChanges and the final DeQueuePresenters
		/// call; it is null before the first run.
		/// </summary>
		CSEstUIExchange _uiExchange = null;

		class PresenterQueueItem
		{
			public IPostWizardPresenter Presenter;
			public string WarningMessage;
		}

		/// <summary>
		/// Called once to start the queue, then again by the view through the continuation passed
		/// with each item, so the queue advances one item per callback.
		/// </summary>
		void DeQueuePresenters()
		{
			if (_presenterQueue.Count > 0)
			{
				var item = _presenterQueue[0];
				_presenterQueue.RemoveAt(0);
				SysAction.RunAction(PresentQueueItem, item.Presenter, item.WarningMessage, DeQueuePresenters);
			}
			else
			{
				// Runs after the last item: reattaches the exchange, marks the estimate changed,
				// refreshes grouping on the restored exchange, then signals ChangesFinished.
				_model.EDPL.ED.UIExchange = _uiExchange;
				_model.EDPL.ED.Changed = true;
				_model.EDPL.ED.UIExchange.Refresh(CommunicateMessage.RefreshGrouping);
				SysAction.RunAction(ChangesFinished);
			}			
		}

		#region changes types

		public List<GlobalChangesType> ChangesTypeList
		{
			get { return _model.ChangesTypeList; }
		}

		/// <summary>
		/// Static, so the last accepted change type is shared by every instance and survives
		/// reopening the dialog. None means no type has been chosen yet.
		/// </summary>
		static GlobalChangesTypeEnum _lastChangeType = GlobalChangesTypeEnum.None;

		public GlobalChangesTypeEnum CurrentChangeType
		{
			get { return _model.CurrentChangeType; }
			set
			{
				// A value not in ChangesTypeList is ignored: the model, the remembered type and
				// the visible page stay as they are, and no change is raised.
				foreach (var typ in _model.ChangesTypeList)
				{
					if (typ.ChangesType == value)
					{
						_model.CurrentChangeType = value;
						_lastChangeType = value;
						GlobalChangesTypeChanged();
						OnChange(() => CurrentChangeType);
						break;
					}
				}
			}
		}

		public void SetChangeTypeToLastUsed()
		{
			if (_lastChangeType != GlobalChangesTypeEnum.None)
			{
				CurrentChangeType = _lastChangeType;
			}
		}

		public bool IsAllCategory
		{
			get { return _model.IsAllCategory; }
			set { _model.IsAllCategory = value; }
		}

		public bool IsSelectCategory
		{
			get { return _model.IsSelectCategory; }
			set { _model.IsSelectCategory = value; }
		}

		public List<string> CatList
		{
			get { return _model.CatList; }
		}

		public string SelectedCategory
		{
			get { return _model.SelectedCategory; }
			set
			{
				_model.SelectedCategory = value;
				OnChange(() => SelectedCategory);
			}
		}

		/// <summary>
		/// Each visibility setter writes the model, copies the value onto its page presenter when
		/// that presenter exists, and raises the change for this property.
		/// </summary>
		public bool IsCoveragesVisible
		{
			get { return _model.IsCoveragesVisible; }
			set
			{
				_model.IsCoveragesVisible = value;
				if (CoveragePresenter != null)
					CoveragePresenter.IsVisible = value;
				OnChange(() => IsCoveragesVisible);
			}
		}

		public bool IsLaborMinimumVisible
		{
			get { return _model.IsLaborMinimumVisible; }
			set
			{
				_model.IsLaborMinimumVisible = value;
				if (LaborMinimumPresenter != null)
					LaborMinimumPresenter.IsVisible = value;
				OnChange(() => IsLaborMinimumVisible);
			}
		}

		public bool IsFactoringVisible
		{
			get { return _model.IsFactoringVisible; }
			set
			{
				_model.IsFactoringVisible = value;
				if (FactoringPresenter != null)
					FactoringPresenter.IsVisible = value;
				OnChange(() => IsFactoringVisible);
			}
		}

		public bool IsTOPRBVisible
		{
			get { return _model.IsTOPRBVisible; }
			set
			{
				_model.IsTOPRBVisible = value;
				if (ToprbPresenter != null)
					ToprbPresenter.IsVisible = value;
				OnChange(() => IsTOPRBVisible);
			}
		}

		public bool IsTagsVisible
		{
			get { return _model.IsTagsVisible; }
			set
			{
				_model.IsTagsVisible = value;
				if (TagsPresenter != null)
					TagsPresenter.IsVisible = value;
				OnChange(() => IsTagsVisible);
			}
		}

		public bool IsDepreciationVisible
		{
			get { return _model.IsDepreciationVisible; }
			set
			{
				_model.IsDepreciationVisible = value;
				if (DeprPresenter != null)
					DeprPresenter.IsVisible = value;
				OnChange(() => IsDepreciationVisible);
			}
		}

		public bool IsJobTaxTypeVisible
		{
			get { return _model.IsJobTaxTypeVisible; }
			set
			{
				_model.IsJobTaxTypeVisible = value;
				if (JobTaxTypePresenter != null)
					JobTaxTypePresenter.IsVisible = value;
				OnChange(() => IsJobTaxTypeVisible);
			}
		}

		public bool IsCatSelChangeVisible
		{
			get { return _model.IsCatSelChangeVisible; }
			set
			{
				_model.IsCatSelChangeVisible = value;
				if (CatSelChangePresenter != null)
					CatSelChangePresenter.IsVisible = value;
				OnChange(() => IsCatSelChangeVisible);
			}
		}

		public bool IsNotesVisible
		{
			get { return _model.IsNotesVisible; }
			set
			{
				_model.IsNotesVisible = value;
				if (NotesPresenter != null)
					NotesPresenter.IsVisible = value;
				OnChange(() => IsNotesVisible);
			}
		}

		public bool IsPV
		{
			get { return _model.IsPV; }
			set
			{
				_model.IsPV = value;
				OnChange(() => IsPV);
			}
		}

		void GlobalChangesTypeChanged()
		{
			// All nine page flags are cleared first, so at most one page shows. A change type with
			// no case below, such as None, leaves every page hidden.
			IsCoveragesVisible = IsFactoringVisible = IsTOPRBVisible = IsTagsVisible = IsDepreciationVisible = IsJobTaxTypeVisible = IsCatSelChangeVisible = IsNotesVisible = IsLaborMinimumVisible = false;
			switch (this.CurrentChangeType)
			{
				case GlobalChangesTypeEnum.Coverage:
					IsCoveragesVisible = true;
					break;
				case GlobalChangesTypeEnum.Factoring:
					IsFactoringVisible = true;
					break;
				case GlobalChangesTypeEnum.TOPRB:
					IsTOPRBVisible = true;
					break;
				case GlobalChangesTypeEnum.Tags:
					IsTagsVisible = true;
					break;
				case GlobalChangesTypeEnum.Depreciation:
					IsDepreciationVisible = true;
					break;
				case GlobalChangesTypeEnum.JobTaxType:
					IsJobTaxTypeVisible = true;
					break;
				case GlobalChangesTypeEnum.CatSel:
					IsCatSelChangeVisible = true;
					break;
				case GlobalChangesTypeEnum.Notes:
					IsNotesVisible = true;
					break;
				case GlobalChangesTypeEnum.LaborMinimum:
					IsLaborMinimumVisible = true;
					break;
			}
		}
		#endregion
	}
}
