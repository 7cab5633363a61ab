/*
 * Hosts a calculator keypad that edits a formula in an EditText by inserting digits, operators,
 * parentheses, the culture's decimal separator and named variables at the cursor, or deleting
 * before it. Create supplies the starting formula and group IDs, and Initialize finds the views,
 * restores saved state and uses the groups to set the room, roof and level flags. Those flags
 * decide which variables the choice dialog lists, and the variables button is switched off when
 * none is set. Click handlers added in Initialize are removed in OnPause. On save, CalcText
 * rewrites the text to culture delimiters and passes it to SaveCalcAction.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using static Core.Data.CalculatorData;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.Sketch;
using Sketch.Busi;
using Shared.Res;
using System.Globalization;
using Ixrerio;
using Jalterel.Core.Project.Busi;
using Shared.Xm8Operations;
using Ixrerio.Data;
using Shared.Data;
using Core.Data;
using Jalterel.Core.Project;
using View = Android.Views.View;

namespace EldeRex.Items.ItemDetails
{
    public class CalculatorDialog : XactDialogFragment
    {
        /// <summary>
        /// The same tag is used to show the choice dialog and to find it again through
        /// FragmentManager, so both uses must keep this one value.
        /// </summary>
        private const string VARIABLE_CHOICE_DIALOG_TAG = "VariableChoiceDialog";
        /// <summary>
        /// Bundle keys that OnSaveInstanceState writes and Initialize reads back.
        /// </summary>
        private const string CALC_VALUE_KEY = "CalculatorDialog.CalcValue";
        private const string GROUP_IDS_KEY = "CalculatorDialog.GroupIDs";
        private EditText _calcValueEt;
        private Button _backBtn;

        #region Buttons

        private Button _sevenButton;
        private Button _eightButton;
        private Button _nineButton;
        private Button _plusBtn;

        private Button _fourButton;
        private Button _fiveButton;
        private Button _sixButton;
        private Button _minusBtn;

        private Button _oneButton;
        private Button _twoButton;
        private Button _threeButton;
        private Button _starBtn;

        private Button _zeroButton;
        private Button _dotBtn;
        private Button _slashBtn;
        private Button _leftParenBtn;
        private Button _rightParenBtn;
        private Button _variablesBtn;
        #endregion

        /// <summary>
        /// Formula shown when the view is set up; Create sets it, a saved bundle replaces it, and
        /// OnSaveInstanceState overwrites it with CalcText.
        /// </summary>
        private string _calcValue;

        /// <summary>
        /// Loaded on the first variables click; entry i of _optionNames summarizes entry i of
        /// _optionValues, so an index from the choice dialog maps straight back into _optionValues.
        /// </summary>
        private VarButtons _optionValues;
        private string[] _optionNames;

        /// <summary>
        /// Set once in Initialize from the selected groups; they pick which variable types
        /// LoadVariables offers.
        /// </summary>
        private bool _roomSelected, _roofSelected, _levelSelected;

        /// <summary>
        /// Must be non-null by the time Initialize runs, because it is queried with Any and passed
        /// to GetGroups.
        /// </summary>
        private int[] GroupIDs;

        CalculatorUtil _calculatorUtil;

        /// <summary>
        /// A fragment built through this constructor has no formula, group IDs or util, so
        /// Initialize takes them from the bundle and creates the util when it is missing.
        /// </summary>
        public CalculatorDialog() : base() { }

        /// <summary>
        /// Passes the calculator layout, the caller's save text and the cancel text to the base
        /// dialog.
        /// </summary>
        private CalculatorDialog(string saveText) 
            : base(Resource.Layout.layout_calculator, null, saveText, RS.CANCEL, null) { }

        /// <summary>
        /// Sets the fields in an object initializer, so they already hold values when Initialize
        /// runs.
        /// </summary>
        public static CalculatorDialog Create(string calcValue, string saveText, int[] groupIDs)
        {
            CalculatorDialog instance = new CalculatorDialog(saveText)
            {
                _calcValue = calcValue,
                GroupIDs = groupIDs,
                _calculatorUtil = new CalculatorUtil()
            };
            return instance;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            _calcValueEt = view.FindViewById<EditText>(Resource.Id.calcValue_et);
            _calcValueEt.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterAllCaps() });
            _backBtn = view.FindViewById<Button>(Resource.Id.resetBtn);
            _backBtn.Text = RS.BACK;

            _plusBtn = view.FindViewById<Button>(Resource.Id.plusBtn);
            _minusBtn = view.FindViewById<Button>(Resource.Id.minusBtn);
            _starBtn = view.FindViewById<Button>(Resource.Id.starBtn);
            _dotBtn = view.FindViewById<Button>(Resource.Id.dot_btn);
            // The dot key shows the preference culture's decimal separator, for example "," for a
            // culture that writes 1,5.
            _dotBtn.Text = DecimalSeparator;
            _slashBtn = view.FindViewById<Button>(Resource.Id.slashBtn);
            _leftParenBtn = view.FindViewById<Button>(Resource.Id.leftParenBtn);
            _rightParenBtn = view.FindViewById<Button>(Resource.Id.rightParenBtn);
            
            _zeroButton = view.FindViewById<Button>(Resource.Id.zeroButton);
            _oneButton = view.FindViewById<Button>(Resource.Id.oneButton);
            _twoButton = view.FindViewById<Button>(Resource.Id.twoButton);
            _threeButton = view.FindViewById<Button>(Resource.Id.threeButton);
            _fourButton = view.FindViewById<Button>(Resource.Id.fourButton);
            _fiveButton = view.FindViewById<Button>(Resource.Id.fiveButton);
            _sixButton = view.FindViewById<Button>(Resource.Id.sixButton);
            _sevenButton = view.FindViewById<Button>(Resource.Id.sevenButton);
            _eightButton = view.FindViewById<Button>(Resource.Id.eightButton);
            _nineButton = view.FindViewById<Button>(Resource.Id.nineButton);
            _variablesBtn = view.FindViewById<Button>(Resource.Id.variablesBtn);

            _variablesBtn.Text = RS.CALCULATOR_VARIABLES;

            // Each key falls back to the value already held when it is missing from the bundle.
            if (savedInstanceState != null)
            {
                _calcValue = savedInstanceState.GetString(CALC_VALUE_KEY) ?? _calcValue;
                GroupIDs = savedInstanceState.GetIntArray(GROUP_IDS_KEY) ?? GroupIDs;
            }
            // Null after recreation through the parameterless constructor.
            _calculatorUtil = _calculatorUtil ?? new CalculatorUtil();

            // The groups are fetched once and shared by all three type checks.
            global::Sketch.Busi.Groups groupTypes = GetTypeFromID();
            _roomSelected = GroupIDs.Any(groupId => _calculatorUtil.IsRoom(groupId, groupTypes));
            _roofSelected = GroupIDs.Any(groupId => _calculatorUtil.IsRoof(groupId, groupTypes));
            _levelSelected = GroupIDs.Any(groupId => _calculatorUtil.IsLevel(groupId, groupTypes));

            // With &= this line can only turn the button off, so a button the layout already
            // disabled stays disabled.
            _variablesBtn.Enabled &= _roomSelected || _roofSelected || _levelSelected;

            AddButtonHandlers();

            // Null when no formula was given and none was saved, which leaves the field as the
            // layout set it.
            if (_calcValue != null)
            {
                Init(_calcValue);
            }
        }

        public override void OnPositiveButton()
        {
            // Hands over the converted text, not the raw field contents.
            SaveCalcAction?.Invoke(CalcText);
        }

        public override void OnPause()
        {
            // The child choice dialog is closed before the handlers are removed.
            if (VariableChoiceDialog != null)
            {
                VariableChoiceDialog.Dismiss();
            }

            RemoveButtonHandlers();

            base.OnPause();
        }

        private void AddButtonHandlers()
        {
            _zeroButton.Click += ZeroButtonClickHandler;
            _oneButton.Click += OneButtonClickHandler;
            _twoButton.Click += TwoButtonClickHandler;
            _threeButton.Click += ThreeButtonClickHandler;
            _fourButton.Click += FourButtonClickHandler;
            _fiveButton.Click += FiveButtonClickHandler;
            _sixButton.Click += SixButtonClickHandler;
            _sevenButton.Click += SevenButtonClickHandler;
            _eightButton.Click += EightButtonClickHandler;
            _nineButton.Click += NineButtonClickHandler;
            _backBtn.Click += BackButtonClickHandler;
            _plusBtn.Click += PlusButtonClickHandler;
            _minusBtn.Click += MinusButtonClickHandler;
            _starBtn.Click += StarButtonClickHandler;
            _dotBtn.Click += DotButtonClickHandler;
            _slashBtn.Click += SlashButtonClickHandler;
            _leftParenBtn.Click += LeftParenButtonClickHandler;
            _rightParenBtn.Click += RightParenButtonClickHandler;
            _variablesBtn.Click += VariableButtonClickHandler;
        }

        private void RemoveButtonHandlers()
        {
            _zeroButton.Click -= ZeroButtonClickHandler;
            _oneButton.Click -= OneButtonClickHandler;
            _twoButton.Click -= TwoButtonClickHandler;
            _threeButton.Click -= ThreeButtonClickHandler;
            _fourButton.Click -= FourButtonClickHandler;
            _fiveButton.Click -= FiveButtonClickHandler;
            _sixButton.Click -= SixButtonClickHandler;
            _sevenButton.Click -= SevenButtonClickHandler;
            _eightButton.Click -= EightButtonClickHandler;
            _nineButton.Click -= NineButtonClickHandler;
            _backBtn.Click -= BackButtonClickHandler;
            _plusBtn.Click -= PlusButtonClickHandler;
            _minusBtn.Click -= MinusButtonClickHandler;
            _starBtn.Click -= StarButtonClickHandler;
            _dotBtn.Click -= DotButtonClickHandler;
            _slashBtn.Click -= SlashButtonClickHandler;
            _leftParenBtn.Click -= LeftParenButtonClickHandler;
            _rightParenBtn.Click -= RightParenButtonClickHandler;
            _variablesBtn.Click -= VariableButtonClickHandler;
        }

        private global::Sketch.Busi.Groups GetTypeFromID()
        {
            // Resolves the stored IDs to group objects of the current project so their types can
            // be tested.
            return AndroidShared.ModelManager.CurrentProjectModel.WorkspaceController.GetGroups(GroupIDs.ToList());
        }
        
        public string CalcText
        {
            get
            {
                // Only text containing a period is handed to Evaluator.SwapToCultureDelimiters
                // with the preference culture, which rewrites formulaStr through ref. Any other
                // text is returned as typed.
                if (_calcValueEt.Text.Contains("."))
                {
                    string formulaStr = _calcValueEt.Text;

                    Evaluator.SwapToCultureDelimiters(CultureInfo.CreateSpecificCulture(AndroidShared.Preferences.Instance.CultureCode), ref formulaStr);

                    return formulaStr;
                }
                else
                {
                    return _calcValueEt.Text;
                }
            }
        }

        private static string DecimalSeparator
        {
            // Reads the culture preference on every access, so the dot key and the inserted
            // separator follow the current setting.
            get { return CultureInfo.CreateSpecificCulture(AndroidShared.Preferences.Instance.CultureCode).NumberFormat.NumberDecimalSeparator; }
        }

        private void BackButtonClickHandler(object sender, EventArgs e)
        {
            HandleBack();
        }

        private void PlusButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("+");
        }

        private void MinusButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("-");
        }

        private void StarButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("*");
        }

        private void DotButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue(DecimalSeparator);
        }

        private void SlashButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("/");
        }

        private void LeftParenButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("(");
        }

        private void RightParenButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue(")");
        }

        private void ZeroButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("0");
        }

        private void OneButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("1");
        }

        private void TwoButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("2");
        }

        private void ThreeButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("3");
        }

        private void FourButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("4");
        }

        private void FiveButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("5");
        }

        private void SixButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("6");
        }

        private void SevenButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("7");
        }

        private void EightButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("8");
        }

        private void NineButtonClickHandler(object sender, EventArgs e)
        {
            WriteValue("9");
        }

        public void VariableButtonClickHandler(object sender, EventArgs e)
        {
            // Loads the variable list the first time only, so later clicks reuse it.
            if (_optionValues == null || _optionNames == null)
            {
                LoadVariables();
            }

            // Looking the dialog up by tag stops a second choice dialog from opening while one is
            // already showing.
            if (VariableChoiceDialog == null)
            {
                var choiceDialog = XactChoiceDialogFragment.Create(null, _optionNames, 0);
                choiceDialog.OnXactChoiceSelected += this.OnVariableSelected;
                choiceDialog.Show(FragmentManager, VARIABLE_CHOICE_DIALOG_TAG);
            }
        }

        /// <summary>
        /// Putting the cursor at the end makes later key presses append to the restored formula.
        /// </summary>
        public void Init(string calcValue)
        {
            _calcValueEt.Text = calcValue;
            _calcValueEt.SetSelection(_calcValueEt.Text.Length);
        }

        /// <summary>
        /// Replaces the current selection with value and puts the cursor just after it. For "12+3"
        /// with the cursor at 2, "*" gives "12*+3" and cursor 3. With 1 to 3 selected, "1*3" and
        /// cursor 2.
        /// </summary>
        private void WriteValue(string value)
        {
            int calcValueCursorPosition = _calcValueEt.SelectionStart;
            // Text to the right of the selection; empty when the selection ends at the end of the
            // text.
            string rightText = _calcValueEt.SelectionEnd == _calcValueEt.Text.Length ? string.Empty : _calcValueEt.Text.Substring(_calcValueEt.SelectionEnd);
            _calcValueEt.Text = _calcValueEt.Text.Substring(0, _calcValueEt.SelectionStart) + value + rightText;
            _calcValueEt.SetSelection(calcValueCursorPosition + value.Length);
        }

        public Action<string> SaveCalcAction { get; set; }

        /// <summary>
        /// Deletes the selection if there is one, otherwise the one character before the cursor.
        /// For "12+3" with the cursor at 3 this gives "123" with the cursor at 2. With 1 to 3
        /// selected it gives "13" with the cursor at 1.
        /// </summary>
        private void HandleBack()
        {
            int selectionStart = _calcValueEt.SelectionStart;
            int selectionLength = _calcValueEt.SelectionEnd - selectionStart;
            // With the cursor at the start and nothing selected there is nothing to delete, and
            // Substring would be given a negative length.
            if (selectionStart == 0 && selectionLength == 0) { return; }

            string rightText = _calcValueEt.SelectionEnd == _calcValueEt.Text.Length ? string.Empty : _calcValueEt.Text.Substring(_calcValueEt.SelectionEnd);

            if (selectionLength > 0)
            {
                _calcValueEt.Text = _calcValueEt.Text.Substring(0, _calcValueEt.SelectionStart) + rightText;
            }
            else
            {
                _calcValueEt.Text = _calcValueEt.Text.Substring(0, _calcValueEt.SelectionStart - 1) + rightText;
            }

            // A deleted selection leaves the cursor at its start. A single deleted character moves
            // it back by one.
            _calcValueEt.SetSelection(selectionStart - (selectionLength > 0 ? 0 : 1));
        }

        /// <summary>
        /// Keeps the current formula, already in culture delimiters, in _calcValue and in the
        /// bundle, with the group IDs, so Initialize can restore it through Init.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            _calcValue = CalcText;
            outState.PutString(CALC_VALUE_KEY, _calcValue);
            outState.PutIntArray(GROUP_IDS_KEY, GroupIDs);
            base.OnSaveInstanceState(outState);
        }

        private XactChoiceDialogFragment VariableChoiceDialog
        {
            // Returns null when no choice dialog with the tag is attached.
            get { return FragmentManager.FindFragmentByTag(VARIABLE_CHOICE_DIALOG_TAG) as XactChoiceDialogFragment; }
        }

        public void DismissVariableChoiceDialog()
        {
            if (VariableChoiceDialog != null)
            {
                VariableChoiceDialog.Dismiss();
            }
        }

        public void OnVariableSelected(XactChoiceDialogFragment sender, int selectedIndex, string selectedValue)
        {
            // The index is checked against _optionValues, so any value outside its range,
            // including -1, inserts nothing.
            if (selectedIndex > -1
                && selectedIndex < _optionValues.Count)
            {
                VarButton variable = _optionValues[selectedIndex];
                // Inserts only the variable's name, not the summary text shown in the list.
                WriteValue(variable.Name);
            }

            // The dialog is closed whether or not a variable was inserted.
            DismissVariableChoiceDialog();
        }

        #region Variables

        private void LoadVariables()
        {
            Shared.Project.ProjectModel projectModel = AndroidShared.ModelManager.CurrentProjectModel;

            // Always asks for translated names, so the list shows display names.
            _optionValues = GetCalculatorVars(_roomSelected, _roofSelected, _levelSelected, true);
            // Each entry reads as the name, a dash and the tooltip, in the same order as
            // _optionValues.
            _optionNames = _optionValues.Select(value => GetCalculatorVarSummary(value)).ToArray();
        }

        /// <summary>
        /// Keeps the buttons whose type matches a requested flag, translates them when asked, then
        /// sorts them by name, ignoring case in the current culture.
        /// </summary>
        public VarButtons GetCalculatorVars(bool includeRoomVars, bool includeRoofVars, bool includeLevelVars, bool translate)
        {
            Xm8EstimateOperations estimateOperations = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            VarButtons filteredVars = new VarButtons();

            // This availability result and the estimate's metric setting decide which base set
            // GetVarButtons returns.
            var isIS = estimateOperations.IsAvailable(AvailableEnum.LWOS);

            // The variable set depends on whether the estimate is metric and on whether the
            // InsurancbrimeRel feature is available.
            VarButtons buttons = global::Ixrerio.Data.ProjPLShared.Calculator.GetVarButtons(AndroidShared.ModelManager.CurrentProjectModel.EDPL.ED.EstimateDoc.Info.IsMetric, isIS);
            foreach (VarButton btn in buttons)
            {
                // Buttons of any other type are dropped whatever the flags are.
                if ((includeRoomVars && btn.Type == ButtonType.Room)
                    || (includeRoofVars && btn.Type == ButtonType.Roof)
                    || (includeLevelVars && btn.Type == ButtonType.Level))
                {
                    filteredVars.Add(btn);
                }
            }

            if (translate)
            {
                // Translation runs before sorting, so the order follows the translated names.
                filteredVars = AndroidShared.ModelManager.CurrentProjectModel.EDPL.ED.Xm8State.Translator.VarButtonsToDisplay(filteredVars);
            }

            // Sorting by name gives the same list order for each call with the same flags.
            filteredVars.Sort((x, y) => StringComparer.CurrentCultureIgnoreCase.Compare(x.Name, y.Name));

            return filteredVars;
        }

        public string GetCalculatorVarSummary(VarButton variable)
        {
            // For example, a variable with name AREA and tooltip Floor area shows as "AREA - Floor
            // area".
            return $"{variable.Name} - {variable.ToolTip}";
        }

        #endregion
    }
}
