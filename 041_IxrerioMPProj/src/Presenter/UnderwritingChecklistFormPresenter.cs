/*
 * Hosts the underwriting checklist in a dialog: it builds the checklist model from the form
 * model's estimate data, wraps it in a child presenter created on first use, and relays that
 * presenter's SaveEnabled changes. Save asks the checklist model to persist, then records the
 * result as the dialog outcome and closes; Cancel records a refusal and closes. Closing detaches
 * from the child presenter, passes the outcome to EventCloseView and then closes the window.
 */
using Ixrerio.MP.Proj.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter
{
    public class UnderwritingChecklistFormPresenter : PresenterDialog<UnderwritingChecklistFormModel>
    {
        #region Fields
                private bool _waitingOnData;
                public UnderwritingChecklistPresenter _underwritingChecklistPresenter;
                              
        #endregion Fields
        
        #region Constructor and Destructor
    
            public UnderwritingChecklistFormPresenter([NotNull]UnderwritingChecklistFormModel model) : base(model)
            {                
                // The Save command is disabled for read-only forms; this is set once here and is
                // not updated afterwards.
                bool bSaveEnabled = !_model.ReadOnly;

                var cmd2 = new RelayCommand(this.Save);
                cmd2.IsEnabled = bSaveEnabled;

                SaveCommand = cmd2;

                CancelCommand = new RelayCommand(this.Cancel);
                WindowTitle = Ixrerio.Data.Res.RS.EWD2_STATWIN_UND_CHK;
                // The repair title replaces the default when repairs on the workfile are
                // available.
                if (model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RepairsOnWorkfile))
                {
                    WindowTitle = Ixrerio.Data.Res.RS.EWD2_STATWIN_REPAIR_CHK;
                }

                UnderwritingChecklistModel = new UnderwritingChecklistModel();
                // Initialised in the constructor, before anything reaches
                // UnderwritingChecklistPresenter, which wraps this model.
                UnderwritingChecklistModel.Initialize(model.EstData, model.ReadOnly);

            }
        
        
        #endregion Constructor and Destructor
        #region Commands
        #region CommandGethering
        [NotNull]
        public RelayCommand SaveCommand { get; private set; }

        
        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        #endregion CommandGethering
        #endregion Commands

        public override void Initialized()
        {
            // Announces SaveEnabled once the view is ready; its value comes from the child
            // presenter.
            this.OnChange(() => SaveEnabled);
        }
        #region Bound Properties
        #region INPC Bound
        
        public string WindowTitle { get; private set; }
        #endregion INPC Bound


        public UnderwritingChecklistModel UnderwritingChecklistModel{get; private set;}
        

        public UnderwritingChecklistPresenter UnderwritingChecklistPresenter
        {
            get
            { 
                // Created on first access and reused afterwards; the field is assigned before the
                // subscription line, so the getter's re-entry there returns the same instance.
                if (this._underwritingChecklistPresenter != null)
                    return this._underwritingChecklistPresenter;
                
                _underwritingChecklistPresenter = new UnderwritingChecklistPresenter(UnderwritingChecklistModel);
                this.UnderwritingChecklistPresenter.PropertyChanged += UnderwritingPresenterPropertyChanged;
                return _underwritingChecklistPresenter;
            }
        }

        void UnderwritingPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SaveEnabled is relayed, because this presenter's SaveEnabled reads the child's.
            if (e.PropertyName == "SaveEnabled")
            {
                this.OnChange(() => SaveEnabled);
            }
        }

        public bool WaitingOnData
        {
            get
            {
                return _waitingOnData;
            }
            set
            {
                _waitingOnData = value;
                this.OnChange(() => WaitingOnData);
            }
        }

        public bool IsReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public bool SaveEnabled
        {
            get{ return this.UnderwritingChecklistPresenter.SaveEnabled;}
        }
        #endregion Bound Properties

        #region Events


        public delegate void DelegateCloseView(bool dialogResult);
        public DelegateCloseView EventCloseView { get; set; }

        #endregion Events

        #region Command Implementation
        public void Save()
        {
            if (!IsReadOnly)
            {
                // The completion callback sets the dialog result from the value the model reports
                // and then closes; a read-only form closes without changing DialogAccepted.
                UnderwritingChecklistModel.SaveData(AskYesNoQuestion, (value) => { _model.DialogAccepted = value; CloseView(); });
            }
            else
            {
                CloseView();
            }
        }

        public void Cancel()
        {
            _model.DialogAccepted = false;

            this.CloseView();
        }

        public void Help()
        {
            ShowHelp();
        }
        public void CloseView()
        {
            // Reaching the presenter through its getter creates it if it was never used, so there
            // is always an instance to detach from.
            this.UnderwritingChecklistPresenter.PropertyChanged -= UnderwritingPresenterPropertyChanged;

            // Listeners get the result before the window closes.
            if (this.EventCloseView != null)
                this.EventCloseView(_model.DialogAccepted);

            this.CloseWindow();
        }

        #endregion Command Implementation
    }
}
