/*
 * Wraps a CalculatorModel for a popup calculator dialog: most calculator properties read and write
 * straight through to CalcModel, while this model itself stores only the dialog outcome, list
 * data, a Tag and the OK button state. Changes to IsOkEnabled are reported through an internal
 * PropertyChanged event that carries just the property name.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// PopupCalcModel
    /// </summary>
    public class PopupCalculatorModel : IModel
    {
        #region Nested Types

        public delegate void OnChangedDelegate(string propertyName);

        #endregion

        #region Events

        internal event OnChangedDelegate PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds its own CalculatorModel but subscribes to no expression changes, so IsOkEnabled
        /// stays false unless set directly.
        /// </summary>
        public PopupCalculatorModel()
        {
            CalcModel = new CalculatorModel();
        }

        public PopupCalculatorModel(CalculatorModel calculatorModel)
        {
            CalcModel = calculatorModel;

            // Keeps the OK button in step with the expression: any non-empty expression enables
            // it, null or empty disables it. The subscription is not removed here, so the
            // passed-in CalculatorModel keeps this model reachable.
            CalcModel.ExpressionChanded += expression =>
            {
                IsOkEnabled = !string.IsNullOrEmpty(expression);
            };
        }

        #endregion

        #region Properties

        #region Model Properties

        internal CalculatorModel CalcModel { get; set; }

        /// <summary>
        /// Gets or sets DialogAccepted.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Gets or sets ListData.
        /// </summary>
        public CalculatorData.ListData ListData { get; set; }

        /// <summary>
        /// Gets or sets a reference to some property holder like an option data row
        /// </summary>
        public object Tag { get; set; }

        #endregion

        #region Calculator Properties

        /// <summary>
        /// EvalFlags
        /// </summary>
        public EvaluatorFlags EvalFlags 
        {
            // Calculator settings are not stored here; every get and set goes to CalcModel, so a
            // CalculatorModel shared with other code sees the same values.
            get { return CalcModel.EvalFlags; }
            set { CalcModel.EvalFlags = value; }
        }

        /// <summary>
        /// StandardFunction
        /// </summary>
        [NotNull]
        public List<string> StandardFunction
        {
            get { return CalcModel.StandardFunction; }
            set { CalcModel.StandardFunction = value; }
        }

        /// <summary>
        /// VariableButtons
        /// </summary>
        public CalculatorData.VarButtons VarButtons
        {
            get { return CalcModel.VarButtons; }
            set { CalcModel.VarButtons = value; }
        }

        /// <summary>
        /// Formulas
        /// </summary>
        public CalculatorData.Formulas Formulas
        {
            get { return CalcModel.Formulas; }
            set { CalcModel.Formulas = value; }
        }

        /// <summary>
        /// Handler
        /// </summary>
        [NotNull]
        public EvalHandler Handler
        {
            get { return CalcModel.Handler; }
            set { CalcModel.Handler = value; }
        }

        /// <summary>
        /// NoParensOnFunctions
        /// </summary>
        public bool NoParensOnFunctions
        {
            get { return CalcModel.NoParensOnFunctions; }
            set { CalcModel.NoParensOnFunctions = value; }
        }

        /// <summary>
        /// Result
        /// </summary>
        public object Result
        {
            get { return CalcModel.Result; }
        }

        #endregion

        #region View Properties

        /// <summary>
        /// Gets or sets IsOkEnabled.
        /// </summary>
        public bool IsOkEnabled
        {
            get { return _isOkEnabled; }
            set
            {
                // Notifies on every assignment, including one that keeps the same value, so
                // listeners may see repeated IsOkEnabled notices as the expression changes.
                _isOkEnabled = value;
                OnChange("IsOkEnabled");
            }
        }
        private bool _isOkEnabled;

        /// <summary>
        /// Gets Expression.
        /// </summary>
        public string Expression
        {
            get { return CalcModel.Expression; }
        }

        #endregion

        #endregion
        #region Methods

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the event is internal, so only
        /// code in this assembly can listen.
        /// </summary>
        private void OnChange(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(propName);
        }

        #endregion
    }
}
