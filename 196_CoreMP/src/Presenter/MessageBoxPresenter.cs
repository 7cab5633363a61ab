namespace Core.MP.Presenter
{
    using Core.MP.Model;
    using Core.Sys;

    /// <summary>Presenter to popup a message dialog</summary>
    public class MessageBoxPresenter : PresenterDialog<MessageBoxModel>
    {
        /// <summary>Constructor to create and initialize pointer to MessageBox Model</summary>        
        public MessageBoxPresenter(MessageBoxModel model)
            : base(model)
        {
            // Model property changes are re-raised as this presenter's change notifications. A
            // close request from the model closes the window.
            this._model.PropertyChanged += this.ModelPropertyChanged;
            this._model.CloseMessageBox += this.CloseWindow;
        }

        /// <summary>It is called when view is initialized/loaded.</summary>
        public override void Initialized()
        {
        }

        /// <summary>Gets LocationChanged</summary>
        public bool LocationChanged => this._model.LocationChanged;

        /// <summary>Gets or sets ShowInTaskBar</summary>
        public bool ShowInTaskBar
        {
            get => this._model.ShowInTaskBar;
            set => this._model.ShowInTaskBar = value;
        }

        /// <summary>Gets or sets horizontal position</summary>
        public WindowHorizontalPositionEnum HorizontalPosition
        {
            get => this._model.HorizontalPosition;
            set => this._model.HorizontalPosition = value;
        }

        /// <summary>Gets or sets vertical position</summary>
        public WindowVerticalPositionEnum VerticalPosition
        {
            get => this._model.VerticalPosition;
            set => this._model.VerticalPosition = value;
        }

        /// <summary>Gets or sets text</summary>
        public string Text
        {
            get => this._model.Text;
            set => this._model.Text = value;
        }

        /// <summary>Gets or sets detail of the text</summary>
        public string Detail
        {
            get => this._model.Detail;
            set => this._model.Detail = value;
        }

        /// <summary>Gets or sets caption</summary>
        public string Caption
        {
            get => this._model.Caption;
            set => this._model.Caption = value;
        }

        /// <summary>Gets or sets ShowAgainText</summary>
        public string ShowAgainText
        {
            get => this._model.ShowAgainText;
            set => this._model.ShowAgainText = value;
        }

        /// <summary>Gets or sets IsShowAgainChecked</summary>
        public bool IsShowAgainChecked
        {
            get => this._model.IsShowAgainChecked;
            set => this._model.IsShowAgainChecked = value;
        }

        /// <summary>Gets icon to show on message box</summary>
        public MessageIcon Icon => this._model.Icon;

        /// <summary>Gets default button</summary>        
        public DefaultButton DefaultButton => this._model.DefaultButton;

        /// <summary>Gets message box type.</summary>
        public MessageType MessageType => this._model.MessageType;

        /// <summary>Gets DisableCloseButton</summary>
        public bool DisableCloseButton => this._model.DisableCloseButton;

        /// <summary>Gets or sets ShowButton3</summary>
        public bool ShowButton3
        {
            get => this._model.ShowButton3;
            set => this._model.ShowButton3 = value;
        }

        /// <summary>Gets or sets Button3Content</summary>        
        public string Button3Content
        {
            get => this._model.Button3Content;
            set => this._model.Button3Content = value;
        }

        /// <summary>Gets or sets ShowButton2</summary>
        public bool ShowButton2
        {
            get => this._model.ShowButton2;
            set => this._model.ShowButton2 = value;
        }

        /// <summary>Gets or sets Button2Content</summary>        
        public string Button2Content
        {
            get => this._model.Button2Content;
            set => this._model.Button2Content = value;
        }

        /// <summary>Gets or sets ShowButton1</summary>
        public bool ShowButton1
        {
            get => this._model.ShowButton1;
            set => this._model.ShowButton1 = value;
        }

        /// <summary>Gets or sets Button1Content</summary>        
        public string Button1Content
        {
            get => this._model.Button1Content;
            set => this._model.Button1Content = value;
        }

        /// <summary>Get button text Ok.</summary>
        public string BtnTextOK => this._model.BTN_TEXT_OK;

        /// <summary>Get button text Cancel.</summary>
        public string BtnTextCancel => this._model.BTN_TEXT_CANCEL;

        /// <summary>Get button text Yes.</summary>
        public string BtnTextYes => this._model.BTN_TEXT_YES;

        /// <summary>Get button text No.</summary>
        public string BtnTextNo => this._model.BTN_TEXT_NO;

        /// <summary>Get button text Abort.</summary>
        public string BtnTextAbort => this._model.BTN_TEXT_ABORT;

        /// <summary>Get button text Retry.</summary>
        public string BtnTextRetry => this._model.BTN_TEXT_RETRY;

        /// <summary>Get button text Ignore.</summary>
        public string BtnTextIgnore => this._model.BTN_TEXT_IGNORE;

        /// <summary>Button clicked function</summary>
        /// <param name="buttonText">Button text</param>
        public void ButtonClicked(string buttonText)
        {
            // The model decides what the clicked text means and whether to close. It reports back
            // through CloseMessageBox.
            this._model.ButtonClicked(buttonText);
        }

        private void ModelPropertyChanged(string propertyName)
        {
            this.OnChange(propertyName);
        }
    }
}
