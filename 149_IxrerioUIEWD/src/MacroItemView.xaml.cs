/*
 * Hosts the macro item editor: Initialize binds the presenter as data context, hands
 * sub-presenters to the smart list, calculator box and rich-text editor, then subscribes to
 * presenter events. Those events open modal dialogs owned by this view (price notes, categories,
 * estimate selector, tags) or move keyboard focus. The tag flow is split in two: ShowTagDialog
 * stores the caller's collection and opens the dialog once tag data loads, and TagDialogClosed
 * writes the result back. CleanUpView detaches the handlers it removes and cleans up the
 * presenter. The second class wires a macro smart-list dialog's warning requests to message boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Telerik.Windows.Data;
using Ixrerio.UI.EWD.CategorySmartList;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
    public partial class MacroItemView : IViewControl<MacroItemPresenter, Ixrerio.MP.EWD.Model.Macro.MacroItemModel>
    {

        #region Private Fields

        /// <summary>
        /// Set in Initialize and set to null by CleanUpView; TagDialogClosed and OnKeyDown call
        /// through it.
        /// </summary>
        private MacroItemPresenter _presenter;
        /// <summary>
        /// Holds the collection from the latest ShowTagDialog call so TagDialogClosed can rewrite
        /// that same instance in place.
        /// </summary>
        private TagCollection _tagCollection;
        /// <summary>
        /// Kept so TagDialogClosed can unsubscribe from the presenter whose close event it is
        /// handling.
        /// </summary>
        private TagPaneDialogPresenter _tagPaneDialogPresenter;

        #endregion

        public MacroItemView()
        {
            InitializeComponent();

            _smartList.DataGrid.RowStyle = (System.Windows.Style)ResourceDictionaryBase.GetResource("SmartListWithAttachment");
            // Alternate rows reuse the same style, so every row looks alike instead of
            // alternating.
            _smartList.DataGrid.AlternateRowStyle = _smartList.DataGrid.RowStyle;
        }

        public void Initialize(MacroItemPresenter presenter)
        {
            // Bindings in the markup resolve against the presenter, so the data context is set
            // before the child controls are initialized.
            DataContext = _presenter = presenter;
            _smartList.Initialize(presenter.SLPresenter);
            _calcCbx.Initialize(_presenter.CalcBoxPresenter);
            _rtfEditor.Initialize(_presenter.RtfEditorPresenter);

            // When the category editor reaches its end, the presenter's command runs with a null
            // parameter.
            _catSed.ReachedEnd = () => presenter.CatReachedEndCommand.Execute(null);

            // InitEvents reads _presenter, so it must run after the assignment above.
            InitEvents();
        }

        private void InitEvents()
        {
            _presenter.ShowPriceNoteSL += ShowPriceNoteSL;
            _presenter.ShowCategorySL += ShowCategorySL;
            _presenter.ShowSelectorSL += ShowSelectorSL;
            _presenter.ShowTagDialog += ShowTagDialog;
            // Lets the presenter pull the editor's current plain text on demand.
            _presenter.PlainText += (() => _rtfEditor.PlainText);

            _presenter.SetSelectionFocus += SetSelectionEditorFocus;
        }

        public void CleanUpView()
        {
            // A second call finds _presenter null and does nothing, so cleanup may run more than
            // once.
            if (_presenter != null)
            {
                _presenter.ShowPriceNoteSL -= ShowPriceNoteSL;
                _presenter.ShowCategorySL -= ShowCategorySL;
                _presenter.ShowSelectorSL -= ShowSelectorSL;
                _presenter.ShowTagDialog -= ShowTagDialog;
                _presenter.SetSelectionFocus -= SetSelectionEditorFocus;
                _presenter.CleanUpPresenter();
                _presenter = null;
            }
        }

        private void ShowTagDialog(Ixrerio.Interface.ITables.IXm8State xm8State, bool readOnly, Core.Data.TagCollection tagCollection)
        {
            _tagCollection = tagCollection;

            // The dialog is built inside the callback, so it opens only after the tag data has
            // been fetched.
            xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(Core.Interface.ITables.InstanceDataType.TagData, true, items =>
            {
                // Candidate tags start as the current tags; each fetched item with a Doc adds a
                // cloned tag, items without one are skipped, and a null list leaves only the
                // current tags.
                var existingTags = new System.Collections.ObjectModel.ObservableCollection<Core.Data.Tag>(tagCollection);
                if (items != null)
                    foreach(var item in items)
                    {
                        if(item.Doc != null)
                        {
                            var tagDoc = new Core.Data.TagDoc ();
                            tagDoc.CloneReferenceFrom(item.Doc);
                            existingTags.Add(tagDoc.Tag);
                        }
                    }

                // A separate copy, so edits in the dialog leave the caller's collection alone
                // unless the dialog is accepted.
                var selectionTags = new System.Collections.ObjectModel.ObservableCollection<Core.Data.Tag>(tagCollection);
                var tagItemSync = new Core.Data.TagItemSync(existingTags);
                var model = new Ixrerio.MP.Proj.Model.Preferences.TagPaneModel(tagItemSync, selectionTags, xm8State);

                // A read-only request opens the dialog with editing disabled.
                model.Enabled = !readOnly;
                _tagPaneDialogPresenter = new TagPaneDialogPresenter(model);
                _tagPaneDialogPresenter.WindowClosedEvent += this.TagDialogClosed;
                TagPaneDialog tagPaneDialogView = new TagPaneDialog();
                tagPaneDialogView.SetOwnerControl(this);
                tagPaneDialogView.ShowDialog(_tagPaneDialogPresenter);
            });
        }

        void TagDialogClosed(Ixrerio.MP.Proj.Model.Preferences.TagPaneModel model)
        {
            // Unsubscribing first means this handler runs once per opened dialog.
            _tagPaneDialogPresenter.WindowClosedEvent -= TagDialogClosed;
            // On cancel, neither the collection nor the presenter is touched.
            if (model.DialogAccepted)
            {
                // Clearing and refilling keeps the same collection instance that the caller passed
                // in.
                _tagCollection.RemoveAll();
                foreach (var tag in model.CurrentTags)
                {
                    _tagCollection.Add(tag);
                }
                _presenter.TagDialogClosed(_tagCollection);
            }
        }

        private void ShowSelectorSL(Ixrerio.MP.Proj.Presenter.EstimateSelectorSmartListPresenter presenter)
        {
            EstimateSelectorSmartList view = new EstimateSelectorSmartList();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowCategorySL(Ixrerio.MP.Proj.Presenter.CategorySL.CategorySLPresenter catSLPresenter)
        {
            CategorySLView view = new CategorySLView();
            view.Initialize(catSLPresenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowPriceNoteSL(Ixrerio.MP.Proj.Presenter.PriceNoteListPresenter priceNoteListPresenter)
        {
            PriceNoteSmartListView view = new PriceNoteSmartListView();
            view.Initialize(priceNoteListPresenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void SetSelectionEditorFocus()
        {
            // Focus goes to the selection editor when it is enabled, otherwise to the category
            // editor.
            if (_selSed.IsEnabled)
            {
                _selSed.Focus();
            }
            else
            {
                _catSed.Focus();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return notifies the presenter, and the base handler still runs, so the key continues
            // through normal processing.
            if(e.Key == Key.Return)
                _presenter.OnEnterKeyPressed();

            base.OnKeyDown(e);
        }

    }

    /// <summary>
    /// Closes the generic WindowBase over the macro smart-list dialog presenter and model types.
    /// </summary>
    public class MacroSLDialogViewWrapper : WindowBase<MacroSLDialogPresenter, Ixrerio.MP.EWD.Model.Macro.MacroSLModel>{ }
    public partial class MacroSLDialogView
    {
        public MacroSLDialogView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(MacroSLDialogPresenter presenter)
        {
            // With a null presenter nothing is subscribed and the base initialization is skipped.
            if (presenter == null)
                return;

            _presenter = presenter;

            _presenter.ShowWarningMessage += ShowWarningMessage;
            // Plain assignment, so only this one handler is held and any earlier one is replaced.
            _presenter.ShowWarningMessageWithCallback = ShowWarningMessageWithCallback;

            _macroSLView.Initialize(presenter.MacroSLPresenter);
            base.OnInitialize(presenter);
        }

        private void ShowWarningMessage(string msg)
        {
            MessageBoxNew.Warning(this, msg);
        }

        private void ShowWarningMessageWithCallback(string msg, System.Action onComplete)
        {
            // onComplete runs after the warning is dismissed, whatever result the box returns.
            MessageBoxNew.Warning(this, msg, (result, model) =>
            {
                SysAction.RunAction(onComplete);
            });
        }

        public void CleanUpView()
        {
            if (_presenter != null)
            {
                _presenter.ShowWarningMessage -= ShowWarningMessage;
                // Detaches both handlers but keeps the presenter reference.
                _presenter.ShowWarningMessageWithCallback = null;
            }
        }
    }
}
