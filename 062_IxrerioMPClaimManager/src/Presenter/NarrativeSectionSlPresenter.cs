/*
 * Drives a dialog that lists narrative sections through a SmartListPresenter, wiring the list's
 * add, edit, Insert-key and OK events to handlers here and routing the model's change callback to
 * this presenter's OnChange. Add and edit build a NarrativeSectionAddEditPresenter, hand it out
 * through ShowAddEditWindow for the view to show, and refresh the list only when that dialog
 * closes with a true DialogResult. OK stores the first selected row on the model and closes the
 * window. IsBusy mirrors whether the model's BusyReasons collection is non-empty.
 */
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using System;
using System.Collections.Specialized;
using System.Linq;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using Core.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class NarrativeSectionSlPresenter : 
            PresenterDialog<NarrativeSectionSlModel>
    {
        #region events

        /// <summary>
        /// Most model event will occur inside SmartListPresenter, 
        /// but this event bubbles up to initiate the AddEdit sequence.
        /// </summary>
        public event Action<NarrativeSectionAddEditPresenter> ShowAddEditWindow;

        #endregion events

        #region constructor and destructor

        /// <summary>
        /// HookupSmartlistEvents subscribes to SlPresenter, so it must run after SlPresenter is
        /// created.
        /// </summary>
        public NarrativeSectionSlPresenter(NarrativeSectionSlModel model)
            : base(model)
        {
            SlPresenter = new SmartListPresenter(_model, false);

            HookupSmartlistEvents();

            _model.BusyReasons.CollectionChanged +=
                     new NotifyCollectionChangedEventHandler(OnBusyReasonsChanged);
        }

        /// <summary>
        /// See comments just before definition of CloseWindow in presenter base
        /// </summary>
        public override void Initialized()
        {
            // no-op
        }

        /// <summary>
        /// Removing a newly built delegate works because delegates compare equal by target and
        /// method; CloseWindow removes the same handlers too, and a second removal does nothing.
        /// </summary>
        public override void CleanUpMemory()
        {
            _model.BusyReasons.CollectionChanged -=
                  new NotifyCollectionChangedEventHandler(OnBusyReasonsChanged);

            SlPresenter.AddButtonClick -= new EventHandler(AddButtonClicked);
            SlPresenter.EditButtonClick -= new SmartListModel.SelectedRowEventHandler(EditButtonClicked);
            SlPresenter.OkButtonClick -= new EventHandler(OkButtonClicked);
            SlPresenter.InsertKeyEvent -= new EventHandler(AddButtonClicked);

            base.CleanUpMemory();
        }

        #endregion constructor and destructor

        #region property defs

        public SmartListPresenter SlPresenter { get; set; }

        public bool IsBusy { get; private set; }  // needed to block other activities

        #endregion property defs

        #region busy logic

        /// <summary>
        /// Recomputed on every change to BusyReasons, but OnChange fires only when the flag flips:
        /// adding two reasons to an empty collection raises it once (count 0 to 1), not again at 2.
        /// </summary>
        private void OnBusyReasonsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var isBusy = _model.BusyReasons.Count > 0;

            if (IsBusy != isBusy)
            {
                IsBusy = isBusy;
                OnChange("IsBusy");
            }
        }

        #endregion busy logic

        #region model event handlers

        /// <summary>
        /// Opens an empty add dialog; ShowAddEditWindow is raised directly, so a handler must be
        /// attached before the add button or Insert key is used.
        /// </summary>
        private void AddButtonClicked(object sender, EventArgs e)
        {
            var model = new NarrativeSectionAddEditModel(_model.Xm8State);
            var presenter = new NarrativeSectionAddEditPresenter(model);

            presenter.WindowClosedEvent += (returnedModel) =>
            {
                if (returnedModel.DialogResult)
                    _model.UpdateList();
            };

            ShowAddEditWindow(presenter);
        }

        private void EditButtonClicked(object sender, EventArgs e)
        {
            var item = GetNarrativeItemFromSelected();

            if (item == null)
                return;

            // Predefined sections, marked non-deletable, may be edited only when the XVIEW_XTREME
            // feature is available; otherwise a warning is shown and no dialog opens.
            if (item.IsNonDeletable
            && !_model.Xm8State.IsAvailable(AvailableEnum.XVIEW_XTREME))
            {
                SendWarning(RS.XC_CM_NR_NOT_EDIT_PREDEFINED);
                return;
            }

            var model = new NarrativeSectionAddEditModel(_model.Xm8State, item);
            var presenter = new NarrativeSectionAddEditPresenter(model);

            presenter.WindowClosedEvent += (returnedModel) =>
            {
                if (returnedModel.DialogResult)
                    _model.UpdateList();
            };

            ShowAddEditWindow(presenter);
        }

        /// <summary>
        /// Returns null unless exactly one row is selected; otherwise copies the row's name,
        /// instructions, order and non-deletable flag into a new NarrativeSectionItem for the edit
        /// dialog.
        /// </summary>
        public NarrativeSectionItem GetNarrativeItemFromSelected()
        {
            var selectedRows = _model.GetSelectedRows();

            if (selectedRows.Count != 1)
                return null;

            var nsRow = (NarrativeSectionSLRow)selectedRows[0];

            if (nsRow == null)
                return null;

            var narrativeItem = new NarrativeSectionItem
            {
                Name = nsRow.Name,
                Instructions = nsRow.Instructions,
                Order = nsRow.Order,
                IsNonDeletable = nsRow.IsNonDeletable
            };

            return narrativeItem;
        }

        /// <summary>
        /// Expects at least one selected row, since First throws on an empty selection; the as cast
        /// leaves SelectedRow null if the row is of another type.
        /// </summary>
        private void OkButtonClicked(object sender, EventArgs e)
        {
            _model.SelectedRow = _model.GetSelectedRows().First() as NarrativeSectionSLRow;
            CloseWindow();
        }

        #endregion model event handlers

        #region window control event handlers

        public override void CloseWindow()
        {
            // Clearing the callback stops the model from pushing change notifications into a
            // closing presenter.
            _model.NotifyPresenterOnChanged = null;

            SlPresenter.AddButtonClick -= new EventHandler(AddButtonClicked);
            SlPresenter.EditButtonClick -= new SmartListModel.SelectedRowEventHandler(EditButtonClicked);
            SlPresenter.OkButtonClick -= new EventHandler(OkButtonClicked);
            SlPresenter.InsertKeyEvent -= new EventHandler(AddButtonClicked);

            base.CloseWindow();
        }

        /// <summary>
        /// Passes onComplete straight through to the model's MakeMoves.
        /// </summary>
        public void MakeMoves(Action onComplete)
        {
            _model.MakeMoves(onComplete);
        }

        #endregion window control event handlers

        #region smartlist hookup
        private void HookupSmartlistEvents()
        {
            // Lets the model raise PropertyChanged on this presenter through its
            // NotifyPresenterOnChanged callback; CloseWindow sets it back to null.
            _model.NotifyPresenterOnChanged = this.OnChange;

            SlPresenter.AddButtonClick += new EventHandler(AddButtonClicked);
            SlPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditButtonClicked);
            SlPresenter.OkButtonClick += new EventHandler(OkButtonClicked);
            SlPresenter.InsertKeyEvent += new EventHandler(AddButtonClicked);
        } 
        #endregion smartlist hookup
    }
}
