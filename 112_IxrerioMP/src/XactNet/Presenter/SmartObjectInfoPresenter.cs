/*
 * Shows a note in a dialog with OK, Print and, when editable, Cancel buttons, and closes with a
 * DialogResult. The constructor builds the buttons first, and the NoteText setter relies on the OK
 * button existing because it enables OK only while the note is non-empty. Printing raises
 * PrintNote with the state and the text for a listener to handle.
 */
namespace Ixrerio.MP.XactNet.Presenter
{
    using System;

    using Core.Data;
    using Core.Data.Res;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.ButtonControllers;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.XactNet.Model;

    public class SmartObjectInfoPresenter : PresenterDialog<SmartObjectInfoModel>
    {
        public event Action<IXm8State, string> PrintNote;
        
        public SmartObjectInfoPresenter(SmartObjectInfoModel model) : base(model)
        {
            SetupButtons();
        }

		#region Public Members
        public ButtonListModel ButtonList 
		{ 
			get
			{
				return _model.ButtonList;
			}
		}

		public override void Initialized()
		{
			OnChange(String.Empty);
		}

		public string NoteText
		{
			get
			{
				return this._model.NoteText;
			}
			set
			{
				this._model.NoteText = value;
				this._model.OkButton.IsEnabled = !String.IsNullOrEmpty(value);
				OnChange("NoteText");
			}
		}

        public bool ReadOnly
        {
            get
            {
                return this._model.ReadOnly;
            }
        }

		public String Title
		{
			get
			{
				return this._model.Title;
			}
		}
		#endregion

		#region Private Methods
		void OnCancel()
		{
			OkOrCancel(false);
		}

		void OkOrCancel(bool isOk)
		{
			// Stores the result before closing; OK passes true and Cancel false.
			_model.DialogResult = isOk;
			CloseWindow();
		}

        void OnOK()
        {
            // Editable notes must not be empty; read-only ones close with OK regardless.
            if (!ReadOnly && String.IsNullOrEmpty(NoteText))
			{
                SendWarning(Ixrerio.Data.Res.RS.XC_UI_REJ_EMPTY_REASON);
                return;
            }
            OkOrCancel(true);
        }

        void PrintInfo()
        {
            // Empty notes warn instead of printing; with no PrintNote listener nothing happens.
            if (string.IsNullOrEmpty(this.NoteText))
            {
                SendWarning(Ixrerio.Data.Res.RS.PRINT_UI_NO_PAGES);
                return;
            }
            var printNote = PrintNote;
            if (printNote != null)
            {
                printNote(_model.Xm8State, this.NoteText);
            }
        }

        void SetupButtons()
        {
            this.ButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
            // OK starts enabled only if the model already holds text; Cancel is added only when
            // the note is editable, so read-only dialogs close through OK.
            this._model.OkButton = new ButtonController(true, RS.OK, OnOK) { IsEnabled = !string.IsNullOrEmpty(this.NoteText) };
            this.ButtonList.CreateButton(_model.OkButton);
            if (!ReadOnly)
            {
                this.ButtonList.CreateButton(new ButtonController(true, Ixrerio.Data.Res.RS.CANCEL, OnCancel));
            }
            this.ButtonList.CreateButton(new ButtonController(true, Ixrerio.Data.Res.RS.PRINT, PrintInfo));
        }
		#endregion
    }
}
