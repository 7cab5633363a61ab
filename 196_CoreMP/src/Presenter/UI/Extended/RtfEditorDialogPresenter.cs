/*
 * Drives a dialog that edits rich text along with a name, an optional combo-box choice and a
 * language selection, wrapping an embedded RtfEditorPresenter. Most properties forward to the
 * dialog model and raise change notifications. The view hooks the public delegates and events
 * (Save, Exiting, ShowWarning, OpenWebSite, ShowPrompt, HasContentChanged) to do the actual work.
 * Closing goes through ShouldExit: if the content changed and is not read-only, the user is asked
 * to save, and only a Yes followed by a successful save, or a No, calls Close. _okToClose and
 * _closing coordinate Close with OnClosing so the window is not closed again from inside its own
 * closing handler.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.Sys;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;

namespace Core.MP.Presenter.UI.Extended
{
    public class RtfEditorDialogPresenter : PresenterDialog<RtfEditorDialogModel>
    {
        /// <summary>
        /// Lets outside code veto a save; when it returns false it may set warning, which is shown
        /// to the user if not empty.
        /// </summary>
        public delegate bool ExternalOkToCloseDelegate(RtfEditorDialogModel model, out string warning);

        public ExternalOkToCloseDelegate ExternalOkToSave;
        /// <summary>
        /// Backing store for the ShowPrompt event; its handlers receive the save prompt so the view
        /// can display it.
        /// </summary>
        private Action<MessageBoxPresenter> _showPromptHandlers;
        public Action<string> OpenWebSite;
        public Action<Action<bool>> Save;
        public Action Exiting;
        public Action<string> ShowWarning;
        private bool _okToClose;
        private bool _showLanguageMenu;
        private bool _closing;

        private const string RTF_TEXT_PROPERTY = "RtfText";
        public const string HELP_FENDANEX = "helpFendanex";
        public const string HELP_SUPPORT = "helpSupport";
        public const string HELP_LORDEVEX = "helpVelmero";

        public RtfEditorPresenter RtfEditorPresenter { get; private set; }

        private bool _enableName = true;
        public bool EnableName
        {
            get { return _enableName; }
            protected internal set
            {
                if (value != _enableName)
                {
                    _enableName = value;
                    OnChange("EnableName");
                }
            }
        }

        private bool _enableComboBox = true;
        public bool EnableComboBox
        {
            get { return _enableComboBox; }
            protected internal set
            {
                if (value != _enableComboBox)
                {
                    _enableComboBox = value;
                    OnChange("EnableComboBox");
                }
            }
        }

        public RtfEditorDialogPresenter(RtfEditorDialogModel model)
            : base(model)
        {
            // The embedded editor gets its own model built on the same core state.
            RtfEditorPresenter = new RtfEditorPresenter(new RtfEditorModel(model.CoreState));

            MenuCommand = new RelayCommand<string>(ReceivedCommand);

            // Decided once, at construction.
            ShowHelpMenu = model.CoreState.IsAvailable(AvailableEnum.RFTEditorHelp);
        }

        public override void Initialized()
        {
            TestEventList(_showPromptHandlers, ShowWarning);
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public void ExitClicked()
        {
            if (ShouldExit())
                Close();
        }

        public void HelpItemSelected(string helpItemCode)
        {
            // Each known help code opens a URL built for the running product over HTTPS; unknown
            // codes are ignored.
            BuildProductEnum buildProduct = _model.CoreState.InstanceProduct;

            switch (helpItemCode)
            {
                case HELP_FENDANEX:
                    SysAction.RunAction(OpenWebSite, Urls.GetURL(UrlEnum.Helps, UrlPrefixEnum.HTTPS,
                                                                 buildProduct));
                    break;
                case HELP_SUPPORT:
                    SysAction.RunAction(OpenWebSite, Urls.GetURL(UrlEnum.RenneRolaysisSupport, UrlPrefixEnum.HTTPS,
                                                                 buildProduct));
                    break;
                case HELP_LORDEVEX:
                    SysAction.RunAction(OpenWebSite, Urls.GetURL(UrlEnum.LordeVex, UrlPrefixEnum.HTTPS,
                                                                 buildProduct));
                    break;
                default:
                    break;
            }
        }

        public void RtfEditorLoaded()
        {
        }

        public ICommand MenuCommand { get; private set; }

        // Override these properties in the child as appropriate
        public virtual  bool IsEdit { get { return false; } }

        public bool ShowHelpMenu { get; private set; }

        public bool ShowLanguageMenu
        {
            get { return _showLanguageMenu; }
            // Setting this recomputes which language entries are shown.
            set
            {
                _showLanguageMenu = value;
                ResetLangMenu();
            }
        }

        public bool ShowDutchLang { get; private set; }
        public bool ShowEnglishLang { get; private set; }
        public bool ShowFrenchLang { get; private set; }
        public bool ShowSpanishLang { get; private set; }

        public IEnumerable ComboBoxItemsSource
        {
            get { return _model.ComboBoxItemsSource; }
        }

        public object ComboBoxSelectedItem
        {
            get { return _model.ComboBoxSelectedItem; }
            set
            {
                _model.ComboBoxSelectedItem = value;
                OnChange("ComboBoxSelectedItem");
            }
        }

        public string ComboBoxLabel
        {
            get { return _model.ComboBoxLabel; }
        }

        private void ResetLangMenu()
        {
            // A language entry is shown only when the menu is on and that language is available in
            // the core state; turning the menu off hides all four.
            if (_showLanguageMenu)
            {
                ShowDutchLang = _model.CoreState.IsAvailable(AvailableEnum.Dutch);
                ShowFrenchLang = _model.CoreState.IsAvailable(AvailableEnum.French);
                ShowEnglishLang = _model.CoreState.IsAvailable(AvailableEnum.English);
                ShowSpanishLang = _model.CoreState.IsAvailable(AvailableEnum.Spanish);
            }
            else
            {
                ShowDutchLang = false;
                ShowFrenchLang = false;
                ShowEnglishLang = false;
                ShowSpanishLang = false;
            }
        }

        private void ChangeLangCommandHandler(string lang)
        {
            // ReceivedCommand forwards only the four language names, and each is mapped here to a
            // two-letter code.
            string lang2 = null;
            switch (lang)
            {
                case "english":
                    lang2 = "en";
                    break;
                case "dutch":
                    lang2 = "nl";
                    break;
                case "spanish":
                    lang2 = "es";
                    break;
                case "french":
                    lang2 = "fr";
                    break;
            }
            // Once the model has switched language, an RtfText change is raised so the view
            // reloads the text.
            _model.ChangeLangAsync(lang2, () => OnChange(RTF_TEXT_PROPERTY));
        }

        public string Title { get; protected internal set; }

        /// <summary>
        /// Runs the save only if CheckOKToSave allows it; otherwise a non-empty warning is shown
        /// and onComplete is not called. The Save delegate reports success through the callback.
        /// </summary>
        public void SaveAsync([NotNull] Action<bool> onComplete)
        {
            string warning;
            if (CheckOKToSave(out warning))
            {
                SysAction.RunAction(Save, success =>
                    {
                        // onComplete runs before the original name and text are updated, so it
                        // still sees the pre-save baseline in the model.
                        _model.SaveOccurred = success;
                        SysAction.RunAction(onComplete, success);
                        if (success)
                        {
                            // A successful save makes the current name and text the new baseline.
                            _model.OriginalName = NameText;
                            _model.OriginalText = RtfText;
                        }
                    });
            }
            else if (!string.IsNullOrEmpty(warning))
            {
                SysAction.RunAction(ShowWarning, warning);
            }
        }

        /// <summary>
        /// Marks the dialog as allowed to close. When called from within OnClosing, while _closing
        /// is set, it only sets the flag because the window is already closing; otherwise it raises
        /// Exiting and closes the window itself.
        /// </summary>
        public void Close()
        {
            _okToClose = true;
            if (!_closing)
            {
                if (Exiting != null)
                    Exiting();
                CloseWindow();
            }
        }

        protected virtual bool CheckOKToSave(out string warning)
        {
            warning = string.Empty;
            ExternalOkToCloseDelegate handler = ExternalOkToSave;
            // When no external check is registered, saving is always allowed.
            return handler == null || handler(_model, out warning);
        }

        internal void ReceivedCommand(string command)
        {
            if (command == null)
                return;

            switch (command)
            {
                case "english":
                case "spanish":
                case "french":
                case "dutch":
                    ChangeLangCommandHandler(command);
                    break;
                case "exit":
                    ExitClicked();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Flags the closing phase so that a Close reached during ShouldExit does not close the
        /// window a second time; the result tells the window whether to continue closing.
        /// </summary>
        public override bool OnClosing()
        {
            _closing = true;
            bool res = ShouldExit();
            _closing = false;
            return res;
        }

        private void PromptForSave()
        {
            MessageBoxModel saveYesNoCancelModel = new MessageBoxModel(MessageType.YesNoCancel,
                                                                       RS.THE_CONTENT_HAS_BEEN_CHANGED_WOULD_YOU_LIKE_TO_SAVE_IT,
                                                                       messageBoxButtonDefault: DefaultButton.Button1);
            // When all windows are being closed, the prompt is answered Yes without being shown,
            // so the changes are saved.
            if (GlobalWindowManager.CloseAllWindowsOverride)
            {
                saveYesNoCancelModel.ButtonClicked(saveYesNoCancelModel.BTN_TEXT_YES);
                OnPromptForSaveComplete(saveYesNoCancelModel);
            }
            else
            {
                MessageBoxPresenter saveYesNoCancelPresenter = new MessageBoxPresenter(saveYesNoCancelModel);
                saveYesNoCancelPresenter.WindowClosedEvent += OnPromptForSaveComplete;
                // Without a ShowPrompt subscriber, the model is handled at once, without any
                // button being clicked.
                if (_showPromptHandlers != null)
                    _showPromptHandlers(saveYesNoCancelPresenter);
                else
                    OnPromptForSaveComplete(saveYesNoCancelModel);
            }
        }

        public event Action<MessageBoxPresenter> ShowPrompt
        {
            add { _showPromptHandlers += value; }
            // ReSharper disable once DelegateSubtraction
            remove { _showPromptHandlers -= value; }
        }

        private void OnPromptForSaveComplete(MessageBoxModel saveYesNoCancelModel)
        {
            // Yes saves and then closes only if the save succeeds, No closes without saving, and
            // any other result, such as Cancel, leaves the dialog open.
            if (Result.Yes == saveYesNoCancelModel.Result)
                SaveAsync(success =>
                    {
                        if (success) 
                            Close();
                    });
            else if (Result.No == saveYesNoCancelModel.Result)
                Close();
        }

        protected virtual bool OnHasContentChanged()
        {
            // Passes false as the fallback result for the HasContentChanged handler.
            return SysFunc.RunFunc(HasContentChanged, false);
        }

        public event Func<bool> HasContentChanged;

        /// <summary>
        /// Returns true when closing was already approved, when the dialog is read-only, or when
        /// nothing has changed.
        /// </summary>
        private bool ShouldExit()
        {
            if (_okToClose)
                return true;
            // ReSharper disable RedundantJumpStatement
            else if (!ReadOnly && OnHasContentChanged())
            {
                // If the prompt completes at once and leads to Close, _okToClose is now true; if
                // the prompt is shown and answered later, this returns false and the later answer
                // calls Close itself.
                PromptForSave();
                //Don't close document if changed was not handled
                return _okToClose;
            }
            // ReSharper restore RedundantJumpStatement

            return true;
        }

        public int MaxLength
        {
            get { return _model.MaxLength; }
            set
            {
                _model.MaxLength = value;
                OnChange("MaxLength");
            }
        }

        public int MaxNameLength
        {
            get { return _model.MaxNameLength; }
            set
            {
                _model.MaxNameLength = value;
                OnChange("MaxNameLength");
            }
        }
        
        public string NameText
        {
            get { return _model.NameText; }
            set
            {
                _model.NameText = value;
                OnChange("NameText");
            }
        }

        public string NameLabel
        {
            get { return _model.NameLabel; }
            set
            {
                _model.NameLabel = value;
                OnChange("NameLabel");
            }
        }

        public string RtfText
        {
            get { return _model.RtfText; }
            set
            {
                _model.RtfText = value;
                // Uses the same property name that language changes raise.
                OnChange(RTF_TEXT_PROPERTY);
            }
        }

    }
}
