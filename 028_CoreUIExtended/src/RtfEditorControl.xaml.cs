/*
 * Hosts a Telerik rich text editor inside a WPF control that edits RTF text and an optional name,
 * with a toolbar of formatting, clipboard, search, token, spell-check, note-template and save
 * buttons. The editor's composition imports are loaded once per process on a background STA
 * thread. Until they are ready, the constructor shows a busy indicator and subscribes to a static
 * event; when it fires, the editor is created on the dispatcher, bound to this control's
 * dependency properties and wired to the toolbar. RtfText is kept in two-way sync with the editor
 * through a data provider, and each change raises TextChanged. A presenter given to Initialize
 * records the baseline values used for change detection and supplies the token and note-template
 * dialogs, while saving is handed to subscribers of SaveAsync. Nested types remove images, tables
 * and styling from pasted content, cut the document back to MaxLength, and limit the context menu
 * to the chosen clipboard commands.
 */
#region Using Directives

using Core.Busi;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.Extensions;
using Core.UI.Converters.TypeConverters;
using NetSpell.SpellChecker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI;
using Telerik.Windows.Controls.RichTextBoxUI.Dialogs;
using Telerik.Windows.Controls.RichTextBoxUI.Menus;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI.Extensibility;
using Cultures = Core.Sys.Cultures;
using ContextMenu = Telerik.Windows.Controls.RichTextBoxUI.ContextMenu;
using ContextMenuEventArgs = Telerik.Windows.Controls.RichTextBoxUI.Menus.ContextMenuEventArgs;

#endregion

namespace Core.UI.Extended
{
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
    public partial class RtfEditorControl : ControlBase, IViewControl<RtfEditorPresenter, RtfEditorModel>,
        INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by Initialize and cleared by CleanupContextMenu; HasContentChanged and
        /// SetOriginalValues dereference it without a check, while the command handlers check it
        /// first.
        /// </summary>
        private RtfEditorPresenter _presenter;
        /// <summary>
        /// Created in AddRtfEditor; its two-way binding to RtfText is the only path by which
        /// document edits reach RtfText and RtfText assignments reach the document.
        /// </summary>
        private Xm8RtfDataProvider _rtfDataProvider;
        /// <summary>
        /// Null until the imports are satisfied and AddRtfEditor has run, and null again after
        /// CleanupContextMenu. Members such as PlainText, CanUndo, CanRedo and the selection
        /// properties read it without a check, so call them only while the editor exists.
        /// </summary>
        private InternalRtfEditor _radRichTextBox;
        /// <summary>
        /// One-shot flag for the deferred spell-checker lookup in OnKeyDown; it is set back to true
        /// only when that lookup throws NullReferenceException, so the next key press tries again.
        /// </summary>
        private bool _tryToFindSpellChecker = true;

        public RtfEditorControl()
        {
            // Only these types, plus the culture dictionaries added below, go into the composition
            // catalog, so any other Telerik part the editor might import is not available.
            var partTypes = new List<Type>
            {
                typeof(RtfFormatProvider),
                typeof(TxtFormatProvider),
                typeof(ContextMenu),
                typeof(Telerik.Windows.Controls.RichTextBoxUI.Dialogs.FindReplaceDialog),
                typeof(Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog),
                typeof(Telerik.Windows.Controls.RichTextBoxUI.Dialogs.EditCustomDictionaryDialog),
                typeof(Telerik.Windows.Controls.RichTextBoxUI.Dialogs.TabStopsPropertiesDialog)
            };
            // The current culture's dictionary is always added; the substitution culture's
            // dictionary is added only when it maps to a different type. For example, if both
            // cultures are unlisted, both fall back to EN_US_Dictionary and the type appears once.
            Type dictionaryType = GetCultureDictionaryType(Cultures.Current);
            Type substitutionDictionaryType = GetCultureDictionaryType(SysLang.GetSubstitutionCulture(Cultures.Current));
            partTypes.Add(dictionaryType);
            if (!partTypes.Contains(substitutionDictionaryType))
                partTypes.Add(substitutionDictionaryType);
            // This is a static property, so each construction replaces the catalog for the whole
            // process; it has to be set before the preload thread composes parts.
            RadCompositionInitializer.Catalog = new TypeCatalog(partTypes);

            // Commands are created before InitializeComponent because SetReadOnly, which can run
            // from a property-changed callback, dereferences them without null checks.
            InitCommands();
            InitializeComponent();
            // Needs the named buttons that InitializeComponent creates.
            SetupButtonImages();

            // The lock is shared with the preload thread, which sets _importsAreSatisfied and
            // raises OnImportsSatisfied inside the same lock. Without it, the flag could change
            // between this check and the subscription, and this control would never get its
            // editor.
            lock (_satisfactionLock)
            {
                // If imports are pending, the control subscribes and waits; once they are done,
                // the editor is added right away on this thread.
                if (!_importsAreSatisfied)
                {
                    // Cleared in FinalizeRtfEditorAddition when the editor is added.
                    _busyIndicator.IsBusy = true;
                    OnImportsSatisfied += AddWhenImportsSatisfied;

                    // Starts the single background preload only if no control or caller has
                    // already started it.
                    if (!_satisfyImportsBegun)
                        SatisfyImports();
                }
                else
                    AddRtfEditor();
            }
        }

        /// <summary>
        /// Matches the culture name without regard to case, so "FR-ca" gives FR_CA_Dictionary. Any
        /// name not listed gives EN_US_Dictionary, and a null name throws from ToLowerInvariant.
        /// </summary>
        private Type GetCultureDictionaryType(string culture)
        {
            switch (culture.ToLowerInvariant())
            {
                case "en-gb":
                    return typeof(EN_GB_Dictionary);
                case "en-us":
                    return typeof(EN_US_Dictionary);
                case "es-mx":
                    return typeof(ES_MX_Dictionary);
                case "fr-ca":
                    return typeof(FR_CA_Dictionary);
                case "fr-fr":
                    return typeof(FR_FR_Dictionary);
                case "nl-nl":
                    return typeof(NL_NL_Dictionary);
                case "es-es":
                    return typeof(ES_ES_Dictionary);
                case "de-de":
                    return typeof(DE_DE_Dictionary);
                case "pt-br":
                    return typeof(PT_BR_Dictionary);
                default:
                    return typeof(EN_US_Dictionary);
            }
        }

        #region Properties

        /// <summary>
        /// Only assigning a new collection calls OnButtonsToRemoveChanged; adding to or removing
        /// from the collection after it is assigned does not change button visibility.
        /// </summary>
        [TypeConverter(typeof(EnumListTypeConverter<RtfButtonType>))]
        public ObservableCollection<RtfButtonType> ButtonsToRemove
        {
            get => (ObservableCollection<RtfButtonType>)GetValue(ButtonsToRemoveProperty);
            set => SetValue(ButtonsToRemoveProperty, value);
        }

        /// <summary>
        /// The callback runs on each new value; a null value is ignored, so the last visibility
        /// state stays in place.
        /// </summary>
        public static readonly DependencyProperty ButtonsToRemoveProperty =
            DependencyProperty.Register("ButtonsToRemove", typeof(ObservableCollection<RtfButtonType>),
                typeof(RtfEditorControl), new PropertyMetadata(OnButtonsToRemoveChanged));

        /// <summary>
        /// Bound to the combo box's ItemsSource in SetUpBindings, with this control as the binding
        /// source.
        /// </summary>
        public IEnumerable ComboBoxItemsSource
        {
            get => (IEnumerable)GetValue(ComboBoxItemsSourceProperty);
            set => SetValue(ComboBoxItemsSourceProperty, value);
        }

        /// <summary>
        /// SetUpBindings binds by the registered name "ComboBoxItemsSource", so that name must
        /// match the CLR property name.
        /// </summary>
        private static readonly DependencyProperty ComboBoxItemsSourceProperty =
            DependencyProperty.Register("ComboBoxItemsSource", typeof(IEnumerable), typeof(RtfEditorControl),
                new PropertyMetadata());

        /// <summary>
        /// An empty or null label collapses the whole combo box panel through
        /// OnComboBoxLabelChanged.
        /// </summary>
        public string ComboBoxLabel
        {
            get => (string)GetValue(ComboBoxLabelProperty);
            set => SetValue(ComboBoxLabelProperty, value);
        }

        private static readonly DependencyProperty ComboBoxLabelProperty =
            DependencyProperty.Register("ComboBoxLabel", typeof(string), typeof(RtfEditorControl),
                new PropertyMetadata(string.Empty, OnComboBoxLabelChanged));

        /// <summary>
        /// Bound two-way, so a choice the user makes in the combo box is written back to this
        /// property.
        /// </summary>
        public object ComboBoxSelectedItem
        {
            get => GetValue(ComboBoxSelectedItemProperty);
            set => SetValue(ComboBoxSelectedItemProperty, value);
        }

        private static readonly DependencyProperty ComboBoxSelectedItemProperty =
            DependencyProperty.Register("ComboBoxSelectedItem", typeof(object), typeof(RtfEditorControl),
                new PropertyMetadata());

        /// <summary>
        /// Defaults to false, so the combo box stays disabled until a caller turns it on.
        /// </summary>
        private static readonly DependencyProperty EnableComboBoxProperty =
            DependencyProperty.Register("EnableComboBox", typeof(bool), typeof(RtfEditorControl),
                new PropertyMetadata(false));

        public bool EnableComboBox
        {
            get => (bool)GetValue(EnableComboBoxProperty);
            set => SetValue(EnableComboBoxProperty, value);
        }

        /// <summary>
        /// Bound to the name text box's IsEnabled; defaults to false, so the name cannot be edited
        /// unless a caller enables it.
        /// </summary>
        public bool EnableName
        {
            get => (bool)GetValue(EnableNameProperty);
            set => SetValue(EnableNameProperty, value);
        }

        private static readonly DependencyProperty EnableNameProperty =
            DependencyProperty.Register("EnableName", typeof(bool), typeof(RtfEditorControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Asks the presenter to compare the current RTF and name with the values recorded by
        /// SetOriginalValues; nulls are treated as empty strings. Needs a presenter from
        /// Initialize.
        /// </summary>
        public bool HasContentChanged
        {
            get { return _presenter.HasContentChanged(RtfText ?? string.Empty, NameText ?? string.Empty); }
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// OnReadOnlyChanged also switches spell checking and command availability, not only the
        /// editor's read-only state.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RtfEditorControl),
                new PropertyMetadata(false, OnReadOnlyChanged));


        /// <summary>
        /// Same result as SelectionIsEmpty.
        /// </summary>
        public bool IsSelectionEmpty
        {
            get { return _radRichTextBox.Document.Selection.IsEmpty; }
        }

        public bool IsSpellCheckingEnabled
        {
            get => (bool)GetValue(SpellCheckingIsEnabledProperty);
            set => SetValue(SpellCheckingIsEnabledProperty, value);
        }

        /// <summary>
        /// Registered as "IsSpellCheckingEnabled", which is the path the editor binding in
        /// CreateRadRichTextBox uses; the field name differs from it. Defaults to true.
        /// </summary>
        public static readonly DependencyProperty SpellCheckingIsEnabledProperty =
            DependencyProperty.Register("IsSpellCheckingEnabled", typeof(bool), typeof(RtfEditorControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Upper limit on plain-text characters, passed by binding to InternalRtfEditor, which cuts
        /// the excess in its OnDocumentContentChanged.
        /// </summary>
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        /// <summary>
        /// The default of 4000 matches the default of InternalRtfEditor.MaxLengthProperty, so the
        /// limit is the same before and after the binding takes effect.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(RtfEditorControl), new PropertyMetadata(4000));

        /// <summary>
        /// Bound to the name text box's MaxLength; defaults to 50 characters.
        /// </summary>
        public int MaxNameLength
        {
            get => (int)GetValue(MaxNameLengthProperty);
            set => SetValue(MaxNameLengthProperty, value);
        }

        public static readonly DependencyProperty MaxNameLengthProperty =
            DependencyProperty.Register("MaxNameLength", typeof(int), typeof(RtfEditorControl),
                new PropertyMetadata(50));

        /// <summary>
        /// An empty or null label collapses the name panel through OnNameLabelChanged.
        /// </summary>
        public string NameLabel
        {
            get => (string)GetValue(NameLabelProperty);
            set => SetValue(NameLabelProperty, value);
        }

        public static readonly DependencyProperty NameLabelProperty =
            DependencyProperty.Register("NameLabel", typeof(string), typeof(RtfEditorControl),
                new PropertyMetadata(string.Empty, OnNameLabelChanged));

        /// <summary>
        /// Null is accepted but replaced with an empty string by OnNameTextChanged, and the value
        /// is bound two-way to the name text box.
        /// </summary>
        [CanBeNull]
        public string NameText
        {
            get => (string)GetValue(NameTextProperty);
            set => SetValue(NameTextProperty, value);
        }

        public static readonly DependencyProperty NameTextProperty =
            DependencyProperty.Register("NameText", typeof(string), typeof(RtfEditorControl),
                new PropertyMetadata(string.Empty, OnNameTextChanged));

        /// <summary>
        /// Exports the whole document through a new TxtFormatProvider on each read, so the cost
        /// grows with document size.
        /// </summary>
        public string PlainText
        {
            get => _radRichTextBox.PlainText;
        }

        /// <summary>
        /// Bound two-way to the data provider's RTF; every new value raises TextChanged through
        /// OnRtfTextChanged.
        /// </summary>
        public string RtfText
        {
            get => (string)GetValue(RtfTextProperty);
            set => SetValue(RtfTextProperty, value);
        }

        public static readonly DependencyProperty RtfTextProperty =
            DependencyProperty.Register("RtfText", typeof(string), typeof(RtfEditorControl),
                new PropertyMetadata(string.Empty, OnRtfTextChanged));

        /// <summary>
        /// Passes straight through to the editor. OnKeyDown replaces it with the "SpellChecker"
        /// resource when one is found.
        /// </summary>
        public ISpellChecker SpellChecker
        {
            get => _radRichTextBox.SpellChecker;
            set => _radRichTextBox.SpellChecker = value;
        }


        /// <summary>
        /// The live collection of the editor; SetupKeyBindings adds the save shortcut to it.
        /// </summary>
        public InputBindingCollection TextBoxInputBindings
        {
            get => _radRichTextBox.InputBindings;
        }

        /// <summary>
        /// Runs whenever a new collection is assigned. It needs a real collection, because
        /// GetAvailableButtons would fail on null.
        /// </summary>
        private static void OnButtonsToRemoveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RtfEditorControl;
            var buttonsToRemove = e.NewValue as ObservableCollection<RtfButtonType>;
            if (control == null || buttonsToRemove == null)
                return;

            control.SetButtonVisiblity(buttonsToRemove);
        }

        private static void OnComboBoxLabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RtfEditorControl;
            if (control != null)
            {
                var label = e.NewValue as string;
                // Collapsed when the new label is null or empty, shown otherwise.
                control._comboBoxPanel.Visibility =
                    string.IsNullOrEmpty(label) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private static void OnNameLabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
                return;

            var control = d as RtfEditorControl;
            if (control != null)
            {
                // A value whose ToString is empty is treated the same as null, which collapses the
                // panel.
                control._namePanel.Visibility = e.NewValue == null || e.NewValue.ToString().Length <= 0
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        private static void OnNameTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RtfEditorControl;
            if (control == null)
                return;

            // Setting NameText here calls this callback again with an empty string, which is not
            // null, so it stops after one extra pass.
            if (e.NewValue == null)
                control.NameText = string.Empty;
        }

        private static void OnReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RtfEditorControl;
            if (control == null || !(e.NewValue is bool))
                return;

            // Making the control editable also sets IsSpellCheckingEnabled to false, while making
            // it read-only leaves spell checking as it was.
            var readOnly = (bool)e.NewValue;
            if (!readOnly)
                control.SetValue(SpellCheckingIsEnabledProperty, false);

            // Disables the custom commands and sets the editor's own flag, even though the editor
            // is also bound to IsReadOnly.
            control.SetReadOnly(readOnly);
        }

        private static void OnRtfTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RtfEditorControl;
            if (control == null)
                return;

            // Raises TextChanged; OnTextChanged reads PlainText from the editor, so the event
            // carries both the RTF and the exported text.
            control.OnTextChanged();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Removes the editor's bindings, commands, context menu and spell checker, then drops the
        /// references to the editor and the presenter. Call CleanUpControl first: it only unhooks
        /// the editor's events while _radRichTextBox is still set.
        /// </summary>
        public void CleanupContextMenu()
        {
            if (_radRichTextBox != null)
            {
                _radRichTextBox.CommandBindings.Clear();
                _radRichTextBox.ClearValue(ContentProperty);
                _radRichTextBox.ClearValue(SpellCheckingIsEnabledProperty);
                _radRichTextBox.ClearValue(DataContextProperty);
                _radRichTextBox.Commands = null;
                _radRichTextBox.ContextMenu = null;
                _radRichTextBox.SpellChecker = null;
                _radRichTextBox.SpellCheckingDialog = null;

                _radRichTextBox = null;
            }

            _presenter = null;
        }

        /// <summary>
        /// Unhooks events and commands before the base cleanup. Part of it depends on the editor
        /// still existing, which is why it must come before CleanupContextMenu.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_radRichTextBox != null)
            {
                // OnImportsSatisfied is static, so a handler left on it keeps this instance
                // reachable. AddWhenImportsSatisfied also removes itself once it has run.
                OnImportsSatisfied -= AddWhenImportsSatisfied;
                _radRichTextBox.LostFocus -= RTFLostFocus;
                _radRichTextBox.GotFocus -= RTFGotFocus;
                DetatchTextBoxEvents();
            }

            DetachCommands();
            base.CleanUpControl();
        }

        /// <summary>
        /// Stores the presenter even when it is null. In that case it returns before the presenter
        /// is told it was initialized and before the baseline is recorded.
        /// </summary>
        public void Initialize(RtfEditorPresenter presenter)
        {
            _presenter = presenter;

            if (_presenter == null)
                return;

            _presenter.Initialized();

            _nameTextBox.Focus();

            // Recording the baseline is moved to a later dispatcher turn, so values set in the
            // same pass as Initialize are part of what HasContentChanged compares against.
            Dispatcher.BeginInvoke(new Action(SetOriginalValues));
        }

        /// <summary>
        /// Used as the callback of the note-template list in LoadNote; it inserts the imported RTF
        /// at the caret.
        /// </summary>
        public void InsertRTF(string rtf)
        {
            _radRichTextBox.InsertRtf(rtf);
        }

        /// <summary>
        /// Used as the callback of the alias list in InsertToken.
        /// </summary>
        public void InsertText(string text)
        {
            _radRichTextBox.Insert(text);
        }

        /// <summary>
        /// Each caret method does nothing before the editor exists or after cleanup.
        /// </summary>
        public void MoveCaretBackwards()
        {
            if (_radRichTextBox == null) return;

            _radRichTextBox.Document.CaretPosition.MoveToPrevious();
        }

        /// <summary>
        /// Steps one position at a time, so a zero or negative count leaves the caret where it is.
        /// </summary>
        public void MoveCaretBackwards(int positions)
        {
            if (_radRichTextBox == null) return;

            for (int i = 0; i < positions; i++)
                _radRichTextBox.Document.CaretPosition.MoveToPrevious();
        }

        public void MoveCaretForward()
        {
            if (_radRichTextBox == null) return;

            _radRichTextBox.Document.CaretPosition.MoveToNext();
        }

        public void MoveCaretForward(int positions)
        {
            if (_radRichTextBox == null) return;

            for (int i = 0; i < positions; i++)
                _radRichTextBox.Document.CaretPosition.MoveToNext();
        }

        public void MoveCaretToEnd()
        {
            if (_radRichTextBox == null) return;

            _radRichTextBox.Document.CaretPosition.MoveToLastPositionInDocument();
        }

        public void MoveCaretToFront()
        {
            if (_radRichTextBox == null) return;

            _radRichTextBox.Document.CaretPosition.MoveToFirstPositionInDocument();
        }

        public void SetTextFocus()
        {
            if (_radRichTextBox == null) return;

            // Focus is requested through XactTimer 250 ms later, and the method returns at once.
            XactTimer.SetTimeOut(250, () => { _radRichTextBox.Focus(); });
        }

        public void SetFindReplaceLocation(double top, double left)
        {
            // The location is applied only when the dialog is a RadWindow; any other dialog type
            // is left alone.
            var dialog = _radRichTextBox.FindReplaceDialog as RadWindow;
            if (dialog != null)
            {
                dialog.WindowStartupLocation = WindowStartupLocation.Manual;
                dialog.Top = top;
                dialog.Left = left;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each editor command property returns null until the editor exists and the imports are
        /// satisfied. SetUpButtonCommands reads these once in AddRtfEditor, and
        /// FinalizeRtfEditorAddition raises a change for all properties so that bindings read them
        /// again.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.CopyCommand;
            }
        }

        public ICommand CutCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.CutCommand;
            }
        }

        /// <summary>
        /// Exposes the editor's own dialog command; the toolbar search button uses
        /// ShowFindReplaceCommand instead.
        /// </summary>
        public ICommand FindAndReplaceCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ShowFindReplaceDialogCommand;
            }
        }

        /// <summary>
        /// Created in InitCommands and set to null in DetachCommands, like the other relay
        /// commands.
        /// </summary>
        public RelayCommand InsertTokenCommand { get; private set; }
        public RelayCommand LoadNoteCommand { get; private set; }

        public ICommand PasteCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.PasteCommand;
            }
        }

        public ICommand RedoCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.RedoCommand;
            }
        }

        public RelayCommand SaveAndExitCommand { get; private set; }
        public RelayCommand SaveCommand { get; private set; }
        /// <summary>
        /// Starts disabled; OnDocumentContentChanged enables it only while the document has plain
        /// text.
        /// </summary>
        public RelayCommand SaveNoteCommand { get; private set; }

        public ICommand SelectAllCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.SelectAllCommand;
            }
        }

        public ICommand ToggleBoldCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ToggleBoldCommand;
            }
        }

        public ICommand ToggleItalicCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ToggleItalicCommand;
            }
        }

        public ICommand ToggleSpellCheckingCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ToggleSpellCheckingCommand;
            }
        }

        public ICommand ToggleUnderlineCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ToggleUnderlineCommand;
            }
        }

        public ICommand UndoCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.UndoCommand;
            }
        }

        /// <summary>
        /// Read once by SetupKeyBindings for the F7 binding, so that binding keeps the editor
        /// command it got at setup time.
        /// </summary>
        public ICommand ShowSpellCheckingDialogCommand
        {
            get
            {
                if (_radRichTextBox == null || !_importsAreSatisfied) return null;
                return _radRichTextBox.Commands.ShowSpellCheckingDialogCommand;
            }
        }

        #endregion

        #region RelayCommands

        /// <summary>
        /// The search button's command; ShowFindReplace checks at run time that the editor is
        /// ready, so it can be bound before the editor exists.
        /// </summary>
        public RelayCommand ShowFindReplaceCommand { get; private set; }


        #endregion

        /// <summary>
        /// Reads the document history directly, so the editor must exist.
        /// </summary>
        public bool CanRedo
        {
            get { return _radRichTextBox.Document.History.CanRedo; }
        }

        public bool CanUndo
        {
            get { return _radRichTextBox.Document.History.CanUndo; }
        }

        public bool SelectionIsEmpty
        {
            get { return _radRichTextBox.Document.Selection.IsEmpty; }
        }

        #region Importer

        /// <summary>
        /// Shared by all instances: once the flag is set, later controls add their editor at once
        /// in the constructor.
        /// </summary>
        private static bool _importsAreSatisfied;
        /// <summary>
        /// Set before the thread starts and reset only when a type fails to load, so a later call
        /// can try the preload again.
        /// </summary>
        private static bool _satisfyImportsBegun;
        private static object _satisfactionLock = new object();

        /// <summary>
        /// Instances subscribe in the constructor. The preload thread raises it inside the lock, so
        /// its handlers run on that thread and not on the UI thread.
        /// </summary>
        private static event Action OnImportsSatisfied;

        public static void SatisfyImports()
        {
            // Later calls return at once while a preload is running or after one has succeeded.
            if (_satisfyImportsBegun)
                return;

            _satisfyImportsBegun = true;

            System.Threading.ThreadStart preload = () =>
            {
                try
                {
                    // Composing a throwaway editor loads the parts from the catalog set in the
                    // constructor, so editors created afterwards do not have to wait for it.
                    var editor = new RadRichTextBox();
                    editor.SatisfyImports();

                    lock (_satisfactionLock)
                    {
                        // The flag is set before the event runs, so FinalizeRtfEditorAddition,
                        // which checks it, goes ahead.
                        _importsAreSatisfied = true;
                        SysAction.RunAction(OnImportsSatisfied);
                    }
                }
                catch (System.Reflection.ReflectionTypeLoadException)
                {
                    // On a type-load failure the event is not raised, so waiting controls stay
                    // busy until a later SatisfyImports call succeeds.
                    _satisfyImportsBegun = false;
                }
            };

            System.Threading.Thread thread = CoreThread.Create("RtfEditor Pre-Loader", preload);
            // A WPF element such as the throwaway RadRichTextBox can only be created on an STA
            // thread.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        #endregion

        #region Private

        /// <summary>
        /// The order matters: the data provider is bound to RtfText before it gets the editor, and
        /// the button commands, bindings and key bindings are set up only after _radRichTextBox is
        /// assigned, since the command properties return null while it is unset.
        /// </summary>
        private void AddRtfEditor()
        {
            _rtfDataProvider = new Xm8RtfDataProvider();
            // Fires when the provider sets up a document; the handler removes paragraph spacing
            // and sets small page margins.
            _rtfDataProvider.SetupDocument += Xm8SemanticDataProvider_SetupDocument;
            _rtfDataProvider.SetBinding(RtfDataProvider.RtfProperty,
                new Binding("RtfText") { Source = this, Mode = BindingMode.TwoWay });

            _radRichTextBox = CreateRadRichTextBox();

            _rtfDataProvider.RichTextBox = _radRichTextBox;

            // The editor goes into row 2 of LayoutRoot, the row left for it by the layout.
            _radRichTextBox.SetValue(Grid.RowProperty, 2);
            LayoutRoot.Children.Add(_radRichTextBox);
            SetUpButtonCommands();
            SetUpBindings();
            SetupKeyBindings();
            AttachTextBoxEvents();

            _radRichTextBox.Cursor = Cursors.IBeam;
            _radRichTextBox.LostFocus += RTFLostFocus;
            _radRichTextBox.GotFocus += RTFGotFocus;
        }

        private void RTFLostFocus(object sender, RoutedEventArgs e)
        {
            if (_radRichTextBox == null)
                return;

            // Only an editable, enabled editor is touched. Both flags are switched and then set
            // back, so they end as they started.
            if (!_radRichTextBox.IsReadOnly && _radRichTextBox.IsEnabled)
            {
                _radRichTextBox.IsReadOnly = true;
                _radRichTextBox.IsEnabled = false;
                _radRichTextBox.IsEnabled = true;
                _radRichTextBox.IsReadOnly = false;
            }
        }

        private void RTFGotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the preload thread inside the lock; it removes itself so it runs once per
        /// instance. Removing it during the event's own call is allowed because the delegate list
        /// was already taken.
        /// </summary>
        private void AddWhenImportsSatisfied()
        {
            FinalizeRtfEditorAddition();

            OnImportsSatisfied -= AddWhenImportsSatisfied;
        }

        /// <summary>
        /// Passes the editor's toggle-state changes on to this control's public toggle events;
        /// DetatchTextBoxEvents undoes the same four handlers.
        /// </summary>
        private void AttachTextBoxEvents()
        {
            _radRichTextBox.Commands.ToggleBoldCommand.ToggleStateChanged += OnToggleBoldFired;
            _radRichTextBox.Commands.ToggleItalicCommand.ToggleStateChanged += OnToggleItalicFired;
            _radRichTextBox.Commands.ToggleSpellCheckingCommand.ToggleStateChanged += OnToggleSpellCheckingFired;
            _radRichTextBox.Commands.ToggleUnderlineCommand.ToggleStateChanged += OnToggleUnderLineFired;
        }

        private static Visibility BoolToVisibility(bool visible)
        {
            return (visible) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Visible only when this group is required and some group checked before it is shown; once
        /// a required group is seen, the flag stays true. For example, with save on and note off,
        /// the note separator is collapsed and the flag stays true, so the next required group gets
        /// a separator.
        /// </summary>
        private static Visibility BoolToVisibility(bool required, ref bool onlyOneNeeded)
        {
            Visibility visibility = BoolToVisibility(required && onlyOneNeeded);
            onlyOneNeeded = (required) ? true : onlyOneNeeded;
            return visibility;
        }

        /// <summary>
        /// Creates a new Image on each call, because a WPF element can have only one parent and
        /// cannot be shared between buttons or menu items.
        /// </summary>
        [NotNull]
        private static Image CreateImage([NotNull] string resource)
        {
            return new Image
            {
                Source = XImage.GetBitmapImageFromByteArray(RC.GetImageResource(resource))
            };
        }

        [NotNull]
        private static RadMenuItem CreateRadMenuItem([NotNull] string header, [NotNull] ICommand command,
            [NotNull] Image image)
        {
            return new RadMenuItem { Header = header, Command = command, Icon = image };
        }

        [NotNull]
        private InternalRtfEditor CreateRadRichTextBox()
        {
            // The Name is fixed so the editor can be found by name, even though it is created in
            // code and not in XAML.
            var richTextBox = new InternalRtfEditor
            {
                Name = "_radRichTextBox",
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                BorderThickness = new Thickness(1),
                FlowDirection = FlowDirection.LeftToRight
            };

            // Each binding takes this control as its source, so the outer properties control the
            // editor.
            richTextBox.SetBinding(RadRichTextBox.IsReadOnlyProperty, new Binding("IsReadOnly") { Source = this });
            richTextBox.SetBinding(FontSizeProperty, new Binding("FontSize") { Source = this });
            richTextBox.SetBinding(FontFamilyProperty, new Binding("FontFamily") { Source = this });
            // Lets the document take the font family and size bound just above.
            richTextBox.DocumentInheritsDefaultStyleSettings = true;
            richTextBox.SetBinding(RadRichTextBox.IsSpellCheckingEnabledProperty,
                new Binding("IsSpellCheckingEnabled") { Source = this });
            richTextBox.SetBinding(InternalRtfEditor.MaxLengthProperty, new Binding("MaxLength") { Source = this });

            // Keeps SaveNoteCommand's enabled state in step with whether the document is empty.
            richTextBox.DocumentContentChanged += OnDocumentContentChanged;

            // InternalRtfEditor's constructor always sets a Telerik ContextMenu, so the template
            // group is added each time that menu opens.
            if (richTextBox.ContextMenu is ContextMenu spellCheckContextMenu)
                spellCheckContextMenu.Showing += OnRichTextContextMenuShowing;

            return richTextBox;
        }

        private void OnRichTextContextMenuShowing(object sender, ContextMenuEventArgs args)
        {
            // Both flags are true, so the group always has its two items and is never null.
            args.ContextMenuGroupCollection.Add(CreateTemplateContextMenuGroup(true, true));
        }

        private void DetatchTextBoxEvents()
        {
            if (_radRichTextBox != null)
            {
                _radRichTextBox.Commands.ToggleBoldCommand.ToggleStateChanged -= OnToggleBoldFired;
                _radRichTextBox.Commands.ToggleItalicCommand.ToggleStateChanged -= OnToggleItalicFired;
                _radRichTextBox.Commands.ToggleSpellCheckingCommand.ToggleStateChanged -= OnToggleSpellCheckingFired;
                _radRichTextBox.Commands.ToggleUnderlineCommand.ToggleStateChanged -= OnToggleUnderLineFired;
                // The context menu handler is removed here; the toggle forwarders removed above
                // mirror AttachTextBoxEvents.
                if (_radRichTextBox.ContextMenu is ContextMenu spellCheckContextMenu)
                    spellCheckContextMenu.Showing -= OnRichTextContextMenuShowing;
            }
        }

        /// <summary>
        /// Clears the commands from the properties and the buttons so they stop holding references
        /// to this control and the editor.
        /// </summary>
        private void DetachCommands()
        {
            InsertTokenCommand = null;
            LoadNoteCommand = null;
            SaveAndExitCommand = null;
            SaveCommand = null;
            SaveNoteCommand = null;

            _boldBtn.Command = null;
            _copyBtn.Command = null;
            _cutBtn.Command = null;
            _insertTokenBtn.Command = null;
            _italicBtn.Command = null;
            _loadNoteBtn.Command = null;
            _pasteBtn.Command = null;
            _saveAndExitBtn.Command = null;
            _saveBtn.Command = null;
            _saveNoteBtn.Command = null;
            _searchBtn.Command = null;
            _spellCheckBtn.Command = null;
            _underlineBtn.Command = null;

            if (_radRichTextBox != null)
                _radRichTextBox.Commands = null;
        }

        /// <summary>
        /// Always true, so FinalizeRtfEditorAddition depends only on _importsAreSatisfied.
        /// </summary>
        private bool DictionaryIsLoaded => true;

        private void FinalizeRtfEditorAddition()
        {
            if (_importsAreSatisfied && DictionaryIsLoaded)
            {
                // Called from the preload thread, so the work is sent to this control's
                // dispatcher, where UI elements may be created.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    _busyIndicator.IsBusy = false;
                    AddRtfEditor();
                    ObservableCollection<RtfButtonType> btt = ButtonsToRemove;
                    // SetButtonVisiblity may have run while the editor was still null and skipped
                    // the context menu, so the removal list is applied to the menu again here.
                    if (btt != null) SetContextMenuVisiblity(GetAvailableButtons(btt));
                    // An empty property name means all properties changed, so bindings read the
                    // command properties again now that they are no longer null.
                    OnChange(string.Empty);
                }));
            }
        }

        /// <summary>
        /// Makes one flag per RtfButtonType name, all true at first, and sets a flag to false by
        /// using the enum value as its index. This needs the enum values to run from 0 with no
        /// gaps. For example, removing Cut and Paste clears those two entries; All clears every
        /// entry; duplicates do no harm.
        /// </summary>
        [NotNull]
        private static IList<bool> GetAvailableButtons([NotNull] IEnumerable<RtfButtonType> buttonsToRemove)
        {
            var availableButtons = Enumerable.Repeat(true,
                SysEnum<RtfButtonType>.GetNames(typeof(RtfButtonType)).Length).ToArray();
            if (buttonsToRemove.Contains(RtfButtonType.All))
            {
                for (int i = 0; i < availableButtons.Length; i++)
                {
                    availableButtons[i] = false;
                }
            }
            else
            {
                foreach (RtfButtonType button in buttonsToRemove)
                {
                    availableButtons[(int)button] = false;
                }
            }

            return availableButtons;
        }

        private void InitCommands()
        {
            InsertTokenCommand = new RelayCommand(InsertToken);
            LoadNoteCommand = new RelayCommand(LoadNote);
            SaveAndExitCommand = new RelayCommand(SaveAndExit);
            SaveCommand = new RelayCommand(Save);
            // Disabled until the document has text, since OnDocumentContentChanged is the only
            // place that enables it.
            SaveNoteCommand = new RelayCommand(SaveNote) { IsEnabled = false };
            ShowFindReplaceCommand = new RelayCommand(ShowFindReplace);
        }

        private void InsertToken()
        {
            // The presenter is given InsertText as the callback, so the chosen alias is typed at
            // the caret; the list opens as a modal dialog.
            if (_presenter != null)
                ShowXpertAliasList(_presenter.GetXpertAliasListPresenter(InsertText));
        }

        private void LoadNote()
        {
            // The presenter shows the list through ShowNoteTemplateSL and inserts the chosen
            // template through InsertRTF.
            if (_presenter != null)
                _presenter.GetNoteTemplateSmartListPresenterAsync(ShowNoteTemplateSL, InsertRTF);
        }

        private void OnDocumentContentChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_presenter != null)
            {
                // Exports the whole document on each content change to decide whether there is
                // anything to save as a template.
                SaveNoteCommand.IsEnabled = !string.IsNullOrEmpty(PlainText);
            }
        }

        private void OnTextChanged()
        {
            // Nothing happens when there are no subscribers.
            TextChanged?.Invoke(this, new RtfTextChangedEventArgs
            {
                PlainText = PlainText,
                RtfText = RtfText
            });
        }

        private void OnToggleBoldFired(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            OnToggleBold?.Invoke(sender, e);
        }

        private void OnToggleItalicFired(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            OnToggleItalic?.Invoke(sender, e);
        }

        private void OnToggleSpellCheckingFired(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            OnToggleSpellChecking?.Invoke(sender, e);
        }

        private void OnToggleUnderLineFired(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            OnToggleUnderline?.Invoke(sender, e);
        }

        /// <summary>
        /// Subscribers of SaveAsync get a callback and report success through it; only success
        /// resets the baseline, so HasContentChanged then returns false.
        /// </summary>
        private void Save()
        {
            SysAction.RunAction(SaveAsync, success =>
            {
                if (success)
                    SetOriginalValues();
            });
        }

        /// <summary>
        /// Raises Exit only after the subscriber reports that the save succeeded.
        /// </summary>
        private void SaveAndExit()
        {
            SysAction.RunAction(SaveAsync, success =>
            {
                if (success)
                    SysAction.RunAction(Exit);
            });
        }

        private void SaveNote()
        {
            if (_presenter != null)
            {
                // Empty RTF does not open the dialog, even though the command itself may be
                // enabled.
                var rtf = RtfText;
                if (!string.IsNullOrEmpty(rtf))
                {
                    AddEditNoteTemplatePresenter presenter = _presenter.GetAddEditNoteTemplatePresenter(rtf);
                    ShowAddEditNoteTemplate(presenter);
                }
            }
        }

        private void SetOriginalValues()
        {
            // RtfText null becomes empty, while NameText is passed as it is; needs a non-null
            // presenter.
            _presenter.SetOriginalValues(RtfText ?? string.Empty, NameText);
        }

        private void ShowFindReplace()
        {
            // Does nothing before the editor has been added.
            if (_importsAreSatisfied && _radRichTextBox != null)
                _radRichTextBox.ShowFindReplaceDialog();
        }

        /// <summary>
        /// Hides each button whose flag is false, then updates the separators and the context menu.
        /// The toolbar is collapsed only when every flag is false, and this method never makes it
        /// visible again.
        /// </summary>
        private void SetButtonVisiblity([NotNull] ObservableCollection<RtfButtonType> buttonsToRemove)
        {
            var values = GetAvailableButtons(buttonsToRemove);

            _boldBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Bold]);
            _italicBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Italic]);
            _underlineBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Underline]);
            _cutBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Cut]);
            _copyBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Copy]);
            _pasteBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Paste]);
            _searchBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Search]);
            _insertTokenBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.InsertToken]);
            _spellCheckBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.SpellCheck]);
            _loadNoteBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.LoadNoteTemplate]);
            _saveNoteBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.SaveNoteTemplate]);
            _saveBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.Save]);
            _saveAndExitBtn.Visibility = BoolToVisibility(values[(int)RtfButtonType.SaveAndExit]);

            if (!values.Any(x => x))
            {
                _toolBar.Visibility = Visibility.Collapsed;
            }

            SetSeparatorVisiblity(values);
            SetContextMenuVisiblity(values);
        }

        private void SetContextMenuVisiblity([NotNull] IList<bool> values)
        {
            // Before the editor exists this does nothing, which is why FinalizeRtfEditorAddition
            // applies the flags again.
            if (_radRichTextBox == null)
                return;

            // Only the custom builder has the Show flags; any other builder is left as it is.
            if (((ContextMenu)_radRichTextBox.ContextMenu).ContentBuilder is RtfContextMenuBuilder contentBuilder)
            {
                contentBuilder.ShowCopy = values[(int)RtfButtonType.Copy];
                contentBuilder.ShowCut = values[(int)RtfButtonType.Cut];
                contentBuilder.ShowPaste = values[(int)RtfButtonType.Paste];
            }
        }

        /// <summary>
        /// SaveNoteCommand and ShowFindReplaceCommand are not affected by read-only; the four
        /// commands listed here are enabled exactly when the control is editable.
        /// </summary>
        private void SetReadOnly(bool value)
        {
            InsertTokenCommand.IsEnabled = !value;
            SaveAndExitCommand.IsEnabled = !value;
            SaveCommand.IsEnabled = !value;
            LoadNoteCommand.IsEnabled = !value;
            if (_radRichTextBox != null)
                _radRichTextBox.IsReadOnly = value;
        }

        private void SetSeparatorVisiblity([NotNull] IList<bool> values)
        {
            // The buttons are grouped, and a group counts as shown if any of its buttons is shown.
            var textControl = values[(int)RtfButtonType.Bold] || values[(int)RtfButtonType.Italic] ||
                              values[(int)RtfButtonType.Underline];
            var editControl = values[(int)RtfButtonType.Cut] || values[(int)RtfButtonType.Copy] ||
                              values[(int)RtfButtonType.Paste];
            var searchControl = values[(int)RtfButtonType.Search];
            var tokenControl = values[(int)RtfButtonType.InsertToken];
            var spellCheckControl = values[(int)RtfButtonType.SpellCheck];
            var noteControl = values[(int)RtfButtonType.LoadNoteTemplate] ||
                              values[(int)RtfButtonType.SaveNoteTemplate];
            var saveControl = values[(int)RtfButtonType.Save] || values[(int)RtfButtonType.SaveAndExit];
            // Save is checked first and has no separator of its own; the other groups are then
            // checked from note template back to formatting.
            var onlyOne = saveControl;
            _noteSeparator.Visibility = BoolToVisibility(noteControl, ref onlyOne);
            _spellCheckSeparator.Visibility = BoolToVisibility(spellCheckControl, ref onlyOne);
            _tokenSeparator.Visibility = BoolToVisibility(tokenControl, ref onlyOne);
            _searchSeparator.Visibility = BoolToVisibility(searchControl, ref onlyOne);
            _editSeparator.Visibility = BoolToVisibility(editControl, ref onlyOne);
            _formatSeparator.Visibility = BoolToVisibility(textControl, ref onlyOne);
        }

        /// <summary>
        /// The inner controls are bound in code with this control as the source; only the combo
        /// selection and the name text are two-way.
        /// </summary>
        private void SetUpBindings()
        {
            _comboBoxLabel.SetBinding(TextBlock.TextProperty,
                new Binding("ComboBoxLabel") { Source = this });
            _comboBox.SetBinding(ItemsControl.ItemsSourceProperty,
                new Binding("ComboBoxItemsSource") { Source = this });
            _comboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("ComboBoxSelectedItem")
                { Source = this, Mode = BindingMode.TwoWay });
            _comboBox.SetBinding(IsEnabledProperty, new Binding("EnableComboBox") { Source = this });
            _nameLabel.SetBinding(TextBlock.TextProperty,
                new Binding("NameLabel") { Source = this });
            _nameTextBox.SetBinding(TextBox.TextProperty, new Binding("NameText")
                { Source = this, Mode = BindingMode.TwoWay });
            _nameTextBox.SetBinding(TextBox.MaxLengthProperty,
                new Binding("MaxNameLength") { Source = this });
            _nameTextBox.SetBinding(IsEnabledProperty, new Binding("EnableName")
                { Source = this });
        }

        private void SetupKeyBindings()
        {
            // Ctrl on most platforms, or the platform's command key, as returned by
            // PlatformHelpers.
            ModifierKeys commonKey = PlatformHelpers.GetCmdCtrlKey();

            // F7 on the control opens the editor's spell-checking dialog; the command is read now,
            // after the editor has been assigned.
            InputBindings.Add(new KeyBinding(ShowSpellCheckingDialogCommand, Key.F7, ModifierKeys.None));
            var boundKey = new KeyBinding(SaveCommand, Key.S, commonKey);
            InputBindings.Add(boundKey);
            InputBindingCollection bindings = _radRichTextBox.InputBindings;
            // The same Ctrl/Cmd+S binding is added to both the control and the editor, so saving
            // works whichever of them has focus.
            bindings.Add(boundKey);
        }

        private void SetUpButtonCommands()
        {
            _boldBtn.Command = ToggleBoldCommand;
            // Keeps the toggle button's checked state matched to the formatting at the caret; null
            // event arguments show the button as unchecked.
            _radRichTextBox.Commands.ToggleBoldCommand.ToggleStateChanged += (o, e) =>
            {
                _boldBtn.IsChecked = e?.NewValue ?? false;
            };
            _italicBtn.Command = ToggleItalicCommand;
            _radRichTextBox.Commands.ToggleItalicCommand.ToggleStateChanged += (o, e) =>
            {
                _italicBtn.IsChecked = e?.NewValue ?? false;
            };
            _underlineBtn.Command = ToggleUnderlineCommand;
            _radRichTextBox.Commands.ToggleUnderlineCommand.ToggleStateChanged += (o, e) =>
            {
                _underlineBtn.IsChecked = e?.NewValue ?? false;
            };

            // These return the editor's commands because AddRtfEditor calls this only after the
            // editor exists.
            _cutBtn.Command = CutCommand;
            _copyBtn.Command = CopyCommand;
            _pasteBtn.Command = PasteCommand;

            _searchBtn.Command = ShowFindReplaceCommand;
            _insertTokenBtn.Command = InsertTokenCommand;
            _spellCheckBtn.Command = ShowSpellCheckingDialogCommand;

            _loadNoteBtn.Command = LoadNoteCommand;
            _saveNoteBtn.Command = SaveNoteCommand;

            _saveBtn.Command = SaveCommand;
            _saveAndExitBtn.Command = SaveAndExitCommand;
        }

        private void SetupButtonImages()
        {
            _boldBtn.Content = CreateImage("_16.Bold T.png");
            _italicBtn.Content = CreateImage("_16.Italic T.png");
            _underlineBtn.Content = CreateImage("_16.Underline T.png");

            _cutBtn.Content = CreateImage("_16.Cut T.png");
            _copyBtn.Content = CreateImage("_16.Copy T.png");
            _pasteBtn.Content = CreateImage("_16.Paste T.png");

            _searchBtn.Content = CreateImage("_16.Search T.png");
            _insertTokenBtn.Content = CreateImage("_16.Insert Token T.png");
            _spellCheckBtn.Content = CreateImage("_16.Spell-Check-T.png");

            _loadNoteBtn.Content = CreateImage("_16.Load Template T.png");
            _saveNoteBtn.Content = CreateImage("_16.Save Template T.png");

            _saveBtn.Content = CreateImage("_16.SaveT.png");
            _saveAndExitBtn.Content = CreateImage("_16.Save-And-Exit-T.png");
        }

        private static void Xm8SemanticDataProvider_SetupDocument(object sender, SetupDocumentEventArgs e)
        {
            if (e != null)
            {
                // Paragraphs get no extra space after them, and each page margin is 5 on all
                // sides.
                e.Document.ParagraphDefaultSpacingAfter = 0D;
                e.Document.SectionDefaultPageMargin = new Telerik.Windows.Documents.Layout.Padding(5);
            }
        }

        /// <summary>
        /// Each dialog view below is owned by this control and shown modally, so the call blocks
        /// until the user closes it.
        /// </summary>
        private void ShowAddEditNoteTemplate(AddEditNoteTemplatePresenter presenter)
        {
            var view = new AddEditNoteTemplateView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowNoteTemplateSL(NoteTemplateSmartListPresenter noteTemplateSmartListPresenter)
        {
            var view = new NoteTemplateSmartListView();
            view.Initialize(noteTemplateSmartListPresenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowXpertAliasList(XpertAliasListPresenter presenter)
        {
            var view = new XpertAliasListView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Raised only by SaveAndExit after a save succeeds.
        /// </summary>
        public event Action Exit;

        public event EventHandler<StylePropertyChangedEventArgs<bool>> OnToggleBold;

        public event EventHandler<StylePropertyChangedEventArgs<bool>> OnToggleItalic;

        public event EventHandler<StylePropertyChangedEventArgs<bool>> OnToggleSpellChecking;

        public event EventHandler<StylePropertyChangedEventArgs<bool>> OnToggleUnderline;

        #endregion

        #region Events

        /// <summary>
        /// The handler gets a callback and must call it with true for a successful save and false
        /// otherwise.
        /// </summary>
        public event Action<Action<bool>> SaveAsync;
        /// <summary>
        /// Raised by OnRtfTextChanged with both the RTF and the plain text.
        /// </summary>
        public event RtfTextChangedEventHandler TextChanged;

        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Shortcuts and the spell-checker lookup run only while the control is editable;
            // otherwise the key goes straight to the base handler.
            if (!IsReadOnly)
            {
                if (_tryToFindSpellChecker)
                {
                    _tryToFindSpellChecker = false;
                    const int MS_TO_ATTEMPT_FIND = 1000;
                    // The first key press schedules a single lookup one second later on the
                    // dispatcher.
                    XactTimer.SetTimeOut(MS_TO_ATTEMPT_FIND, () =>
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                // A "SpellChecker" resource found higher in the tree replaces the
                                // editor's checker, with the substitution culture filled in when
                                // it has none. Otherwise the editor's current checker is given
                                // that culture.
                                var resource = TryFindResource("SpellChecker");
                                if (resource != null)
                                {
                                    DocumentSpellChecker spellChecker = (DocumentSpellChecker)resource;
                                    if (spellChecker.SpellCheckingCulture == null)
                                        spellChecker.SpellCheckingCulture = new System.Globalization.CultureInfo(SysLang.GetSubstitutionCulture(Cultures.Current));
                                    SpellChecker = spellChecker;
                                }
                                else
                                {
                                    DocumentSpellChecker spellChecker = (DocumentSpellChecker)SpellChecker;
                                    spellChecker.SpellCheckingCulture = new System.Globalization.CultureInfo(SysLang.GetSubstitutionCulture(Cultures.Current));
                                }
                            }
                            catch (NullReferenceException)
                            {
                                _tryToFindSpellChecker = true;
                            }
                        }));
                    });
                }

                // Ctrl/Cmd+M loads a note template and Ctrl/Cmd+Shift+M saves one; both mark the
                // key as handled so the base handler does not see it.
                if (e.Key == Key.M)
                {
                    if (PlatformHelpers.IsControlOrCommandPressed() && !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        LoadNote();
                        e.Handled = true;
                        return;
                    }

                    if (PlatformHelpers.IsControlOrCommandPressed() && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        SaveNote();
                        e.Handled = true;
                        return;
                    }
                }
            }

            base.OnKeyDown(e);
        }


        #region Context Menu

        /// <summary>
        /// Adds save first, then load; when both flags are false the group is empty and null is
        /// returned so no group is added.
        /// </summary>
        private Telerik.Windows.Controls.RichTextBoxUI.Menus.ContextMenuGroup CreateTemplateContextMenuGroup(bool loadNoteIsShowing,
            bool saveNoteIsShowing)
        {
            var templateEditCommands = new ContextMenuGroup("Templates");

            if (saveNoteIsShowing)
            {
                templateEditCommands.Add(CreateRadMenuItem(RS.RTF_SAVE_NOTE_TEMPLATE, SaveNoteCommand, CreateImage("_16.Save Template T.png")));
            }

            if (loadNoteIsShowing)
            {
                templateEditCommands.Add(CreateRadMenuItem(RS.RTF_LOAD_NOTE_TEMPLATE, LoadNoteCommand, CreateImage("_16.Load Template T.png")));
            }

            if (templateEditCommands.Count <= 0)
                return null;

            return templateEditCommands;
        }

        /// <summary>
        /// Adds a plain-text length limit, paste cleaning, RTF insertion, a clipboard-only context
        /// menu, and ownership of the spell-check dialog by the host window.
        /// </summary>
        private class InternalRtfEditor : RadRichTextBox
        {
            /// <summary>
            /// Separate from the outer control's MaxLength and filled by binding to it in
            /// CreateRadRichTextBox.
            /// </summary>
            public static readonly DependencyProperty MaxLengthProperty =
                DependencyProperty.Register("MaxLength", typeof(int), typeof(InternalRtfEditor),
                    new PropertyMetadata(4000));

            public InternalRtfEditor()
            {
                IsSelectionMiniToolBarEnabled = false;

                Unloaded += OnUnload;
                Loaded += OnRTFLoaded;

                // The builder keeps a reference to this editor, and SetContextMenuVisiblity later
                // sets its Show flags.
                var spellCheckContextMenu = new ContextMenu
                {
                    ContentBuilder = new RtfContextMenuBuilder(this)
                };
                ContextMenu = spellCheckContextMenu;

                AcceptsTab = true;
                SpellCheckingDialog = new Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog();
                var spellCheckingDialog = (Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog)SpellCheckingDialog;
                var ignoreButton =
                    (Telerik.Windows.Controls.RadButton)spellCheckingDialog.FindName("buttonIgnoreAll");
                var addButton =
                    (Telerik.Windows.Controls.RadButton)spellCheckingDialog.FindName("buttonAddToDictionary");
                var editButton =
                    (Telerik.Windows.Controls.RadButton)spellCheckingDialog.FindName("buttonEditCustomDictionary");
                var changeButton =
                    (Telerik.Windows.Controls.RadButton)spellCheckingDialog.FindName("buttonChange");
                var closeButton =
                    (Telerik.Windows.Controls.RadButton)spellCheckingDialog.FindName("buttonClose");

                // A width of NaN lets these two buttons size to their content, while the other
                // three get a fixed width of 90.
                editButton.Width = Double.NaN;
                addButton.Width = Double.NaN;
                ignoreButton.Width = 90;
                changeButton.Width = 90;
                closeButton.Width = 90;
            }

            private void OnUnload(object sender, RoutedEventArgs e)
            {
                // Both lifecycle handlers remove themselves, so each runs at most once per editor
                // instance.
                Unloaded -= OnUnload;

                if (FindReplaceDialog is not null && FindReplaceDialog.IsOpen)
                {
                    FindReplaceDialog.Close();
                }

                if (SpellCheckingDialog is Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog spellCheckingDialog)
                    spellCheckingDialog.Activated -= OnSpellCheckActivated;
            }

            private void OnRTFLoaded(object sender, RoutedEventArgs e)
            {
                Loaded -= OnRTFLoaded;

                var spellCheckDialog =
                    SpellCheckingDialog as Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog;
                // The nearest UIWindowBase ancestor, if any, becomes the dialog's owner.
                var ownerWindow = this.ParentOfType<UIWindowBase>();

                if (spellCheckDialog != null)
                {
                    if (ownerWindow != null)
                        spellCheckDialog.Owner = ownerWindow;
                    // If no owner was found at load time, OnSpellCheckActivated tries again each
                    // time the dialog is activated.
                    spellCheckDialog.Activated += OnSpellCheckActivated;
                }
            }

            private void OnSpellCheckActivated(object sender, EventArgs e)
            {
                if (sender is Telerik.Windows.Controls.RichTextBoxUI.Dialogs.SpellCheckingDialog spellCheckDialog)
                    if (spellCheckDialog.Owner == null)
                        spellCheckDialog.Owner = this.ParentOfType<UIWindowBase>();
            }

            internal void InsertRtf(string rtf)
            {
                // Parses the RTF into its own document and inserts it as a fragment at the current
                // position.
                RtfFormatProvider fp = new RtfFormatProvider();
                RadDocument contentToInsert = fp.Import(rtf);
                InsertFragment(new DocumentFragment(contentToInsert));
                Delete(true);
            }

            protected override void OnCommandExecuting(CommandExecutingEventArgs e)
            {
                //This is here to remove pasted styling and graphics
                if (e.Command is Telerik.Windows.Documents.RichTextBoxCommands.PasteCommand)
                {
                    // Only runs when the clipboard holds a rich document; otherwise the normal
                    // paste runs unchanged.
                    var document = Telerik.Windows.Documents.Base.ClipboardEx.GetDocument();
                    if (document != null)
                    {
                        var clipDoc = document.ToDocument();
                        var toRemove = new List<Block>();

                        // The blocks are copied to a list first, and removals are collected and
                        // applied after the loops, so no collection is changed while it is being
                        // looped over.
                        foreach (Block block in clipDoc.EnumerateChildrenOfType<Block>().ToList())
                        {
                            if (block is Paragraph)
                            {
                                var paragraph = block as Paragraph;
                                var toRemoveInline = new List<Inline>();
                                foreach (Inline inline in paragraph.EnumerateChildrenOfType<Inline>())
                                {
                                    // Images, floating images and annotation markers are removed.
                                    // Text spans keep their text but get black color, the editor's
                                    // font family and size, and no highlight.
                                    if (inline is ImageInline || inline is FloatingImageBlock || inline is AnnotationMarkerBase)
                                        toRemoveInline.Add(inline);
                                    else if (inline is Span)
                                    {
                                        var span = inline as Span;

                                        span.ForeColor = Colors.Black;
                                        span.FontFamily = FontFamily;
                                        span.FontSize = FontSize;
                                        span.HighlightColor = Colors.Transparent;
                                    }
                                }

                                foreach (Inline inline in toRemoveInline)
                                    paragraph.Inlines.Remove(inline);
                            }
                            else if (block is Table)
                                toRemove.Add(block);
                        }

                        foreach (Block block in toRemove)
                            block.Parent.Children.Remove(block);

                        // The cleaned clipboard document is inserted as one fragment, and the
                        // original paste is cancelled so the raw content is never inserted.
                        var selection = new DocumentSelection(clipDoc);
                        selection.SelectAll();

                        InsertFragment(new DocumentFragment(selection));
                        e.Cancel = true;
                    }
                }

                base.OnCommandExecuting(e);
            }

            protected override void OnDocumentContentChanged()
            {
                var txtFormatProvider = new TxtFormatProvider();
                // Counts characters in the exported plain text, so line breaks from the export
                // count toward the limit.
                var plainText = txtFormatProvider.Export(Document);

                if (plainText.Length > MaxLength && Document != null)
                {
                    // Selects backward from the end of the document by the excess and deletes it.
                    // For example, with MaxLength 4000 and 4010 exported characters, the caret
                    // moves back 10 steps from the end. If the deletion calls this method again,
                    // the text is then within the limit and nothing more is removed.
                    Document.CaretPosition.MoveToLastPositionInDocument();
                    Document.Selection.SetSelectionStart(Document.CaretPosition);

                    for (int i = 0; i < plainText.Length - MaxLength; i++)
                        Document.CaretPosition.MoveToPrevious();

                    Document.Selection.AddSelectionEnd(Document.CaretPosition);
                    Delete(false);
                }

                base.OnDocumentContentChanged();
            }

            public int MaxLength
            {
                get => (int)GetValue(MaxLengthProperty);
                set => SetValue(MaxLengthProperty, value);
            }

            public string PlainText
            {
                get
                {
                    // Exports the whole document on each read.
                    var txtFormatProvider = new TxtFormatProvider();
                    var plainText = txtFormatProvider.Export(Document);
                    return plainText;
                }
            }

            internal ContextMenuGroup SaveLoadGroup { get; set; }
        }

        private class RtfContextMenuBuilder : ContextMenuContentBuilder
        {
            /// <summary>
            /// Created once per builder and reused each time the clipboard group is built.
            /// </summary>
            private readonly Image _cutImage;
            private readonly Image _copyImage;
            private readonly Image _pasteImage;

            public RtfContextMenuBuilder(RadRichTextBox radRichTextBox)
                : base(radRichTextBox)
            {
                _cutImage = CreateImage("_16.Cut T.png");
                _copyImage = CreateImage("_16.Copy T.png");
                _pasteImage = CreateImage("_16.Paste T.png");
                // All three start visible until SetContextMenuVisiblity changes them.
                ShowCut = ShowCopy = ShowPaste = true;
            }

            protected override ContextMenuGroup CreateClipboardCommands()
            {
                // The base group is expected to hold cut, copy and paste at indices 0, 1 and 2.
                var clipboardCommands = base.CreateClipboardCommands();
                clipboardCommands[0].Icon = _cutImage;
                clipboardCommands[1].Icon = _copyImage;
                clipboardCommands[2].Icon = _pasteImage;
                // Items are removed from the highest index down, so the lower indices still point
                // to the right items. For example, hiding copy and cut removes index 1 and then
                // index 0, which leaves only paste.
                if (!ShowPaste)
                {
                    clipboardCommands.Remove(clipboardCommands[2]);
                }

                if (!ShowCopy)
                {
                    clipboardCommands.Remove(clipboardCommands[1]);
                }

                if (!ShowCut)
                {
                    clipboardCommands.Remove(clipboardCommands[0]);
                }

                // An empty group gives null, so no clipboard section is shown.
                if (clipboardCommands.Count <= 0)
                    return null;
                return clipboardCommands;
            }

            /// <summary>
            /// Returning null leaves the hyperlink, table and text-edit groups out of the context
            /// menu.
            /// </summary>
            protected override ContextMenuGroup CreateHyperlinkCommands(bool forExistingHyperlink)
            {
                return null;
            }

            protected override ContextMenuGroup CreateTableCommands()
            {
                return null;
            }

            protected override ContextMenuGroup CreateTextEditCommands()
            {
                return null;
            }

            /// <summary>
            /// Set from the ButtonsToRemove flags and read the next time the menu is built.
            /// </summary>
            public bool ShowCopy { get; set; }
            public bool ShowCut { get; set; }
            public bool ShowPaste { get; set; }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so callers can signal property changes; FinalizeRtfEditorAddition passes an empty
        /// name to refresh all bindings.
        /// </summary>
        public void OnChange(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
