/*
 * Mediates between a calculator text box's model and its view. It forwards model property changes,
 * exposes the model's settings as bindable properties, and pushes values to the view through
 * assignable delegates. Pressing the calculator button can be vetoed by CheckClick. If the text
 * names a known formula, the user may be offered the formula view instead. Otherwise a popup
 * calculator is built from the box's formulas, handler, buttons and functions. When that popup is
 * accepted, CalculatorClosed writes its text or numeric result back and raises PopupChange.
 * CleanUp must run to detach the presenter from the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class CalcBoxPresenter : Presenter<CalcBoxModel>
    {
        public delegate void PopupCalculatorDelegate(PopupCalculatorPresenter popupCalculatorPresenter);

        public PopupCalculatorDelegate PopupCalculator;

        public delegate void SetNumericValueDelegate(double doubleVal);

        public SetNumericValueDelegate SetNumericValue;

        public delegate void SetTextValueDelegate(string text);

        private int _maxLength;

        public SetTextValueDelegate SetTextValue;

        public Action<bool> FocusHandler;

        public Action ChangeFormat;

        public Action ShowFormulaView;

        /// <summary>
        /// Sets the defaults: maximum length 256, tab stop on, and a collapsed hidden button. It
        /// subscribes to the model so that value refreshes reach the view delegates and model
        /// property names pass through OnChange.
        /// </summary>
        public CalcBoxPresenter([NotNull] CalcBoxModel model):base(model)
        {
            _maxLength = 256;
            _tabStop = true;
            _defaultHiddenButtonVisibility = CoreVisibility.Collapsed;
            _model.RefreshValue += RefreshValue;
            _model.PropertyChanged += OnChange;
        }

        /// <summary>
        /// Hands the three view delegates to TestEventList, then raises ReadOnly and
        /// ControlsEnabled so the view picks up the starting edit state.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(PopupCalculator, SetNumericValue, SetTextValue);
            OnChange("ReadOnly");
            OnChange("ControlsEnabled");
        }

        /// <summary>
        /// Drops every view delegate and event subscriber, so nothing outside keeps receiving
        /// calls.
        /// </summary>
        public void CleanUp()
        {
            PopupCalculator = null;
            FocusHandler = null;
            ChangeFormat = null;
            ShowFormulaView = null;
            SetNumericValue = null;
            SetTextValue = null;

            if (CheckClick != null) CheckClick = null;
            if (PopupChange != null) PopupChange = null;
            if (IsValidChanged != null) IsValidChanged = null;

            // Unsubscribes from the model before CleanUpModel, so the model can no longer call
            // back into this presenter.
            _model.PropertyChanged -= OnChange;
            _model.RefreshValue -= RefreshValue;
            _model.CleanUpModel();
        }

        private bool _isValid;

        /// <summary>
        /// IsValidChanged is raised on every assignment, even when the value does not change.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                SysEventHandler.RunEvent(IsValidChanged, this, new EventArgs());
            }
        }

        private CoreVisibility _defaultHiddenButtonVisibility;

        public CoreVisibility DefaultHiddenButtonVisibility
        {
            get { return _defaultHiddenButtonVisibility; }
            set
            {
                // Only Hidden is kept as given; any other value is stored as Collapsed.
                _defaultHiddenButtonVisibility = value == CoreVisibility.Hidden ? value : CoreVisibility.Collapsed;
            }
        }

        public string CalcBtnToolTipText { get { return RS.CALC_BOX_TT; } }

        private CoreHorizontalAlignment _textAlign;

        public CoreHorizontalAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; OnChange("TextAlign"); } }

        public ListData ListData { get { return _model.ListData; } set { _model.ListData = value; } }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set
            {
                // Returning early on an unchanged value avoids toggling the button and sending
                // redundant notifications.
                if (value == _model.ReadOnly) return;
                _model.ReadOnly = value;
                // When the model asks to hide the button in read-only mode, the button is hidden
                // while read-only and shown again when editing is allowed.
                if (_model.HideButtonWhenReadOnly)
                    ShowCalcButton = !value;
                OnChange("ReadOnly");
                OnChange("ControlsEnabled");
            }
        }

        /// <summary>
        /// Always the inverse of ReadOnly, which is why every ReadOnly notification is paired with
        /// one for ControlsEnabled.
        /// </summary>
        public bool ControlsEnabled
        {
            get { return !ReadOnly; }
        }

        public int NumDecPlaces
        {
            get { return _model.NumDecimalPlaces; }
            set
            {
                _model.NumDecimalPlaces = value;
                OnChange("NumDecPlaces");
            }
        }

        public int NumDigits
        {
            get { return _model.NumDigits; }
            set
            {
                _model.NumDigits = value;
                OnChange("NumDigits");
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = value;
                OnChange("MaxLength");
            }
        }

        private bool _tabStop;

        public bool TabStop
        {
            get { return _tabStop; }
            set
            {
                _tabStop = value;
                OnChange("TabStop");
            }
        }

        public bool SelectAllWhenZero { get; set; }

        public bool AutoAdjustToMinMax { get; set; }

        public string Text { get { return _model.InternalText; } set { _model.InternalText = value; } }

        public bool ShowCalcButton
        {
            get { return _model.ShowCalcButton; }
            set
            {
                _model.ShowCalcButton = value;
                OnChange("ShowCalcButton");
            }
        }

        public double DoubleVal { get { return _model.InternalDoubleVal; } set { _model.InternalDoubleVal = value; } }

        /// <summary>
        /// After the model takes the new format, ChangeFormat lets the view reformat its display.
        /// </summary>
        public CalcBoxFormat Format
        {
            get { return _model.Format; }
            set
            {
                _model.Format = value;
                SysAction.RunAction(ChangeFormat);
            }
        }

        public double MaxValue { get { return _model.MaxValue; } }

        public double MinValue { get { return _model.MinValue; } }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _model.ValueChanged += value; }
            remove { _model.ValueChanged -= value; }
        }

        public void Focus(bool selectAll)
        {
            SysAction.RunAction(FocusHandler, selectAll);
        }

        /// <summary>
        /// CheckClick receives a null sender, and setting Cancel stops both the formula question
        /// and the calculator.
        /// </summary>
        public void CalcButtonPressed()
        {
            CancelEventHandler checkClick = CheckClick;
            if (checkClick != null)
            {
                var ev = new CancelEventArgs();
                checkClick(null, ev);
                if (ev.Cancel) return;
            }

            // Text containing a colon may name a formula.
            if (Text.IndexOf(':') >= 0)
            {
                // The name is the text minus its last character; for example, "Tax:" gives "Tax".
                string calcName = Text.Substring(0, Text.Length - 1);
                
                // Only when a formula has exactly that name is the user asked. Yes runs
                // ShowFormulaView, and no opens the calculator.
                if (_model.Formulas != null && _model.Formulas.Any(formula => formula.Name == calcName))
                {
                    AskYesNoQuestion(RS.SHOW_FORMULAS_INSTEAD_OF_CALCULATOR, yes =>
                    {
                        if (yes)
                            SysAction.RunAction(ShowFormulaView);
                        else 
                            OpenCalculator();
                        } );

                    return;
                }
            }

            OpenCalculator();
        }

        /// <summary>
        /// Does nothing unless the view has set PopupCalculator. Otherwise it builds a fresh
        /// calculator model each time and copies over only the settings the box model has set.
        /// </summary>
        private void OpenCalculator()
        {
            var popupCalc = PopupCalculator;
            if (popupCalc != null)
            {
                CalculatorModel calculatorModel = new CalculatorModel();
                PopupCalculatorModel popupCalculatorModel = new PopupCalculatorModel(calculatorModel);
                PopupCalculatorPresenter popupCalculatorPresenter = new PopupCalculatorPresenter(popupCalculatorModel);

                Formulas formulas = _model.Formulas;
                if (formulas != null)
                    calculatorModel.Formulas = formulas;

                // Handler precedence is the box's own handler first, then a numeric-only handler
                // for any non-text format. A text-format box with no handler leaves the
                // calculator's default.
                EvalHandler handler = _model.EvaluationHandler;
                if (handler != null)
                    calculatorModel.Handler = handler;
                else if (Format != CalcBoxFormat.Text)
                    calculatorModel.Handler = new EvalHandler(EvaluatorFlags.NumericOnly);

                VarButtons vb = _model.VarButtons;
                if (vb != null)
                    calculatorModel.VarButtons = vb;
                List<string> functions = _model.Functions;
                bool noParensOnFunctions = _model.NoParensOnFunctions;
                if (functions != null)
                {
                    calculatorModel.StandardFunction = functions;
                    calculatorModel.NoParensOnFunctions = noParensOnFunctions;
                }

                // Text boxes open with their raw text, while numeric boxes open with the current
                // double formatted by ToString.
                calculatorModel.Expression = Format == CalcBoxFormat.Text ? Text : DoubleVal.ToString();

                ListData ld = _model.ListData;
                if (ld != null)
                    popupCalculatorModel.ListData = ld;
                popupCalc(popupCalculatorPresenter);
            }
        }

        /// <summary>
        /// Ignored unless the dialog was accepted. In text format, the expression replaces the
        /// text.
        /// </summary>
        public void CalculatorClosed([NotNull] PopupCalculatorModel model)
        {
            if (model.DialogAccepted)
            {
                if (_model.Format == CalcBoxFormat.Text)
                {
                    ChangeText(model.Expression);
                    OnPopupChange();
                }
                else
                {
                    object result = model.Result;
                    // A numeric box takes the result only when it is a boxed double. Any other
                    // result leaves the value alone and skips PopupChange.
                    if (result is double)
                    {
                        ChangeValue((double)result);
                        OnPopupChange();
                    }
                }
            }
        }

        public void SetEvalHandler(EvalHandler handler)
        {
            _model.EvaluationHandler = handler;
        }

        private void RefreshValue()
        {
            ChangeText(_model.InternalText);
            ChangeValue(_model.InternalDoubleVal);
        }

        private void ChangeText(string newText)
        {
            SetTextValueDelegate settv = SetTextValue;
            if (settv != null) settv(newText);
        }

        /// <summary>
        /// A NaN value is dropped without updating anything. Otherwise DoubleVal is written only
        /// when CompareDoubles reports a difference.
        /// </summary>
        private void ChangeValue(double newValue)
        {
            if (Double.IsNaN(newValue))
                return;
            if (SysMath.CompareDoubles(DoubleVal, newValue) != 0)
                DoubleVal = newValue;
            // The view is notified even when the stored value was already equal, so its display is
            // re-synced.
            var setnumver = SetNumericValue;
            if (setnumver != null) 
                setnumver(newValue);
        }

        protected virtual void OnPopupChange()
        {
            EventHandler popupChange = PopupChange;
            if (popupChange != null)
                popupChange(this, EventArgs.Empty);
        }

        private void SetReadOnly(bool val)
        {
            OnChange("ReadOnly");
            OnChange("ControlsEnabled");
        }

        public void SetMaxValue(double maxValue)
        {
            _model.MaxValue = maxValue;
        }

        public void SetMinValue(double minValue)
        {
            _model.MinValue = minValue;
        }

        ///<summary>
        /// Event triggering when user click on calc buton. Used in cancel property on CalcButtonPressed event.
        ///</summary>
        public event CancelEventHandler CheckClick;

        ///<summary>
        /// Triggering when value change from popup calculator. For now just calling on OK button
        ///</summary>
        public event EventHandler PopupChange;

        /// <summary>
        /// Raised by the IsValid setter with this presenter as the sender.
        /// </summary>
        public event EventHandler IsValidChanged;
    }
}
