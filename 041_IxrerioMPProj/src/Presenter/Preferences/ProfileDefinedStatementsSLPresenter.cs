/*
 * Runs the smart list of profile-defined statements: its add and edit buttons open a
 * select-statements dialog, and the dialog's result is written back to the model. Before the
 * dialog is built, the price-list catalog is fetched asynchronously from the global data tables,
 * so the dialog presenter is created and shown only inside that callback. When the dialog window
 * closes, aborted results are ignored; the rest go to AddStatement or EditStatement on the model.
 * An edit request records the statement's State in a map keyed by the document, and a stored edit
 * removes that entry.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.Proj.Model.Preferences;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class ProfileDefinedStatementsSLPresenter : Presenter<ProfileDefinedStatementsSLModel>
    {
        /// <summary>
        /// Maps a statement document to the State it had when its edit dialog was opened.
        /// </summary>
        private readonly Dictionary<StatementDoc, String> _editDocMap = new Dictionary<StatementDoc, string>();
        /// <summary>
        /// Called with each new dialog presenter; when it is null the dialog is built but never
        /// shown.
        /// </summary>
        public Action<SelectStatementsPresenter> ShowSelectStatementsView;
        
        public ProfileDefinedStatementsSLPresenter(ProfileDefinedStatementsSLModel model) : base(model)
        {
            // make a new smartListPresenter
            SLPresenter = new SmartListPresenter(model, false);
            // handle add/edit request
            SLPresenter.AddButtonClick += OnAddClick;
            // Both handlers are attached once, here, for the life of the presenter.
            SLPresenter.EditButtonClick += OnEditClick;
        }
        
        public override void Initialized()
        {
            TestEventList(ShowSelectStatementsView);
        }

        public SmartListPresenter SLPresenter { get; private set; }

        /// <summary>
        /// A null doc with isEdit false asks the dialog to create a new statement.
        /// </summary>
        private void OnAddClick(Object s, EventArgs e)
        {
            //show dialog
            SetupSelectStatementsView(null, false);
        }
        
        private void OnEditClick(Object s, EventArgs e)
        {
            // With nothing selected, the edit click does nothing.
            var statementProfileDoc = _model.GetSelectedStatementDoc();
            if (statementProfileDoc != null)
            {
                // The indexer overwrites, so opening the same document for edit twice replaces the
                // saved state without a duplicate-key error.
                _editDocMap[statementProfileDoc] = statementProfileDoc.State;
                SetupSelectStatementsView(statementProfileDoc, true);
            }
        }
        
        private void SetupSelectStatementsView(StatementDoc doc, bool isEdit)
        {
            // get the PL catalog
            _model.XM8State.CoreTables.GlobalData.GetAsync(GlobalDataType.PriceListCatalog, (bytes) =>
                                        {
                                            var plCatalogDoc = new PLCatalogDoc();
                                            // Null bytes or a failed Load both give a fresh empty
                                            // catalog, so the dialog still opens, just with no
                                            // price lists.
                                            if (bytes == null || !plCatalogDoc.Load(bytes, true))
                                            {
                                                plCatalogDoc = new PLCatalogDoc();
                                            }
                                            var selectStatementsModel = new SelectStatementsModel(_model.XM8State, _model.ReadOnly, _model.DefaultStatements, doc, plCatalogDoc, isEdit);
                                            var statementsPresenter = new SelectStatementsPresenter(selectStatementsModel);
                                            // DialogFinished is attached to every dialog presenter
                                            // made here, so each closed dialog reports back once.
                                            statementsPresenter.WindowClosedEvent += DialogFinished;
                                            if (ShowSelectStatementsView != null)
                                            {
                                                ShowSelectStatementsView(statementsPresenter);
                                            }
                                        });
        }
        
        private void DialogFinished(SelectStatementsModel model)
        {
            //Did I get back the document or did I abort?
            if (!model.StoreStatementDoc)
            {
                // StoreStatementDoc false means the dialog was abandoned, and the model is left as
                // it was.
                return;
            }
            if (model.IsEdit)
            {
                FinishedEditing(model.StatementDoc);
                // The entry is removed only after the model has taken the edit.
                _editDocMap.Remove(model.StatementDoc);
            }
            else
            {
                FinishedAdding(model.StatementDoc);
            }
        }

        public void FinishedAdding(StatementDoc doc)
        {
            _model.AddStatement(doc);
        }
        
        public void FinishedEditing(StatementDoc doc)
        {
            // The State passed to EditStatement is read from the document the dialog returned.
            var oldState = doc.State;
            _model.EditStatement(oldState, doc);
        }
    }
}
