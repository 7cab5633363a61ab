/*
 * Presents a recycle-bin list dialog by delegating nearly everything to its model. Button actions
 * call the model's handlers, read-only properties read model state, and the public events are the
 * model's own events re-exported. The constructor relays the model's property-change names through
 * OnChange. It also builds a SmartListPresenter over the same model and routes that
 * sub-presenter's none-link click back to the model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Core.Data;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter
{
    public class RecycleBinSLPresenter : PresenterDialog<RecycleBinSLModel>
    {
        #region CONSTRUCTORS, DESTRUCTORS

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"></param>
        public RecycleBinSLPresenter(RecycleBinSLModel model) : base(model)
        {
            // Model changes reach bound views only through this relay, because no setter on this
            // presenter calls OnChange itself.
            _model.PropertyChanged += _model_PropertyChanged;

            // The sub-presenter shares this model instance, so list state and dialog state live in
            // one object.
            SlPresenter = new SmartListPresenter(_model, false);
            SlPresenter.NoneLinkClick += SlPresenterNoneLinkClick;
        }

        #endregion

        /// <summary>
        /// Connect to view events
        /// </summary>
        public override void Initialized()
        {
        }

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Read only. For sub-presenter collection.
        /// </summary>
        public SmartListPresenter SlPresenter { get; private set; }


        public bool ValidData
        {
            get { return _model.ValidData; }
        }
        public Visibility ShowErrorIcon
        {
            get { return _model.ShowErrorIcon; }
        }

        /// <summary>
        /// This setter and the Message setter write the model without calling OnChange; any
        /// notification has to come back through the model's PropertyChanged relay.
        /// </summary>
        public bool ShowMsg
        {
            get { return _model.ShowMsg; }
            set { _model.ShowMsg = value; }
        }
        public string Message
        {
            get { return _model.Message; }
            set { _model.Message = value; }
        }

        public string Title
        {
            get { return _model.Title; }
        }

        #endregion

        #region ACTIONS

        public void RestoreButtonClicked(List<object[]> selectedKeys)
        {
            // A null selection is ignored here, while the delete and empty actions pass their
            // arguments through unchecked.
            if (selectedKeys != null)
                _model._btnRestore_Click(selectedKeys);
        }

        public void DeleteButtonClicked(List<SmartListRow> selectedRows)
        {
            _model._btnDelete_Click(selectedRows);
        }

        public void EmptyButtonClicked(List<SmartListRow> allRows)
        {
            _model._btnEmpty_Click(allRows);
        }

        public void ShowErrorsButtonClicked()
        {
            _model._btnShowErrors_Click();
        }

        #endregion

        #region PRIVATE METHODS

        private void SlPresenterNoneLinkClick(object sender, EventArgs e)
        {
            // The list sub-presenter's NoneLinkClick ends here and is handed to the model without
            // looking at sender or arguments.
            _model.NoneLinkClicked();
        }

        private void _model_PropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }

        #endregion

        #region Model Event Actions

        /// <summary>
        /// None of these events stores anything on the presenter: add and remove go straight to the
        /// model's event, so the model invokes the subscribers, and detaching through the presenter
        /// or the model has the same effect.
        /// </summary>
        public event SmartListModel.MessageDelegate WarningMessage
        {
            add { _model.WarningMessage += value; }
            remove { _model.WarningMessage -= value; }
        }

        public event SmartListModel.YesNoQuestionDelegate YesNoQuestion
        {
            add { _model.YesNoQuestion += value; }
            remove { _model.YesNoQuestion -= value; }
        }

        public event SmartListModel.MessageDelegate InfoMessage
        {
            add { _model.InfoMessage += value; }
            remove { _model.InfoMessage -= value; }
        }

        public event ProgressFormShowDelegate progressFormShow
        {
            add { _model.progressFormShow += value; }
            remove { _model.progressFormShow -= value; }
        }

        public event RecycleBinSLModel.CloseFormDelegate CloseForm
        {
            add { _model.CloseForm += value; }
            remove { _model.CloseForm -= value; }
        }

        public event RecycleBinSLModel.OpenRecycleBinErrorLogDelegate OpenRecycleBinErrorLog
        {
            add { _model.OpenRecycleBinErrorLog += value; }
            remove { _model.OpenRecycleBinErrorLog -= value; }
        }

        #endregion

        /// <summary>
        ///  MessageBox yesno question answered
        /// </summary>
        public void EmptyConfirmed(bool b)
        {
            // The answer goes unchanged to HandleYesNoQuestion; the presenter keeps no record of
            // the pending question.
            _model.HandleYesNoQuestion(b);
        }
    }
}
