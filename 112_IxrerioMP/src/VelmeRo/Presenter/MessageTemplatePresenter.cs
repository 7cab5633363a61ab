/*
 * Edits a message template's name, description and RTF text, or just shows them when the model is
 * read-only. OK closes a read-only dialog at once. Otherwise it sets IsBusy and saves through the
 * template table's AddIfNotExistAsync, and OnSaveComplete closes the dialog on success or warns
 * that the name already exists. OkBtnEnabled depends on Name, so the Name setter also raises its
 * change notification.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.MP.VelmeRo.Presenter
    {
    public class MessageTemplatePresenter : PresenterDialog<MessageTemplateModel>
        {
        #region Constructors

        public MessageTemplatePresenter(MessageTemplateModel model) : base(model)
            {
            this.OkButtonCommand = new RelayCommand(this.OkButtonCommandClick);
            this.CancelButtonCommand = new RelayCommand(this.CancelButtonCommandClick);
            }

        #endregion

        private void CancelButtonCommandClick()
            {
            this.CloseWindow();
            }

        private void OkButtonCommandClick()
            {
            // A read-only template has nothing to save, so OK simply closes the dialog.
            if (this.ReadOnly)
                {
                this.CloseWindow();
                }
            else
                {
                // IsBusy stays true until OnSaveComplete receives the result of the asynchronous
                // save.
                this.IsBusy = true;
                this.Save(this.OnSaveComplete);
                }
            }

        private void OnSaveComplete(bool success)
            {
            this.IsBusy = false;
            // Any false result is reported as a duplicate name, and the dialog stays open so the
            // name can be changed.
            if (success)
                {
                this.CloseWindow();
                }
            else
                {
                this.SendWarning(this.TemplateAlreadyExists);
                }
            }

        #region Properties

        public string Description
            {
            get { return _model.Description; }
            set
                {
                _model.Description = value;
                this.OnChange(() => this.Description);
                }
            }

        /// <summary>
        /// Gets or sets a value indicating whether IsBusy.
        /// </summary>
        public bool IsBusy
            {
            get { return this._model.IsBusy; }
            set
                {
                this._model.IsBusy = value;
                this.OnChange(() => this.IsBusy);
                }
            }

        public string Name
            {
            get { return this._model.Name; }
            set
                {
                this._model.Name = value;
                this.OnChange(() => this.Name);
                // OkBtnEnabled is derived from Name, so the view must be notified that it changed
                // too.
                this.OnChange(() => this.OkBtnEnabled);
                }
            }

        public bool OkBtnEnabled
            {
            // && binds tighter than ||, so the rule is (Name non-empty) || ReadOnly. An editable
            // template with Name "" disables OK; with Name "A" it enables OK.
            get { return this.Name != null && this.Name.Length > 0 || this.ReadOnly; }
            }

        public bool ReadOnly
            {
            get { return this._model.ReadOnly; }
            }

        public string RtfText
            {
            get { return this._model.RtfText; }
            set
                {
                this._model.RtfText = value;
                this.OnChange(() => this.RtfText);
                }
            }

        /// <summary>
        /// Gets the this.State.
        /// </summary>
        public IXm8State State
            {
            get { return this._model.State; }
            }


        #endregion

        #region Commands

        public ICommand CancelButtonCommand
            {
            get;
            private set;
            }

        public ICommand OkButtonCommand
            {
            get;
            private set;
            }

        #endregion

        #region Methods

        private void Save(Action<bool> onComplete)
            {
            var templateRecord = new MessageTemplateRecord 
                { 
                Name = this.Name, 
                Description = this.Description, 
                Text = this.RtfText 
                };
            // The record is added only if it does not already exist, and onComplete receives the
            // bool outcome.
            this.State.Xm8Tables.MessageTemplate.AddIfNotExistAsync(templateRecord, onComplete);
            }

        #endregion

        #region Resource

        public string TemplateAlreadyExists
            {
            get { return RS.XC_UI_MSG_TMPL_D_NAME_EXISTS; }
            }
                    
        #endregion

        public override void Initialized()
            {
            }
        }
    }
