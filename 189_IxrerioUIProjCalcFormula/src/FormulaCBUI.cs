#region Using Directives

// local
using Ixrerio.Data.Res;

// links
using Core.UI;

#endregion Using Directives



namespace Ixrerio.UI.ProjCalcFormula
{
    /// <summary>
    /// The Form interface for the Concrete Beam formula
    /// </summary>
    public partial class FormulaCBUI : BaseFormulaUI
    {

        /// <summary>
        /// Stores the actual formula data
        /// </summary>
        private Data.ProjCalcFormula.FormulaCB _formulaCB;





        /// <summary>
        /// Constructs the Form
        /// </summary>
        public FormulaCBUI()
        {
            // Every control used below is created here, so this call has to run before anything
            // else touches the form's fields.
            InitializeComponent();
            ReplaceLanguage();
        }



        /// <summary>
        /// Initializes the Form according to the referenced data
        /// </summary>
        /// <param name="storage"></param>
        public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
        {
            // base-level
            Initialize(new Ixrerio.Data.ProjCalcFormula.FormulaCB(storage));
            // The cast reads back the FormulaCB just handed to the base Initialize; if _formula
            // held any other type, this line would throw InvalidCastException.
            _formulaCB = (Data.ProjCalcFormula.FormulaCB)_formula;

            _inputName.Text = _formulaCB.Alias;

            // length
            _inputLength.Text = Core.Sys.SysConvert.FeetToString(_formulaCB.Length);
            // Length keeps both its value as feet text and the expression it came from;
            // SaveFormulaVars writes both back to the formula.
            _inputLength.Expression = _formulaCB.LengthCalc;
            _inputLength.MaxValue = Data.ProjCalcFormula.FormulaCB.MAX_LEN;
            _inputLength.MinValue = Data.ProjCalcFormula.FormulaCB.MIN_LEN;

            // width
            _inputWidth.InchesOnly = true;
            // Width and height switch to inches-only entry, stepping by 2, which replaces the
            // designer settings for these spinners.
            _inputWidth.Increment = 2;
            _inputWidth.MaxValue = Data.ProjCalcFormula.FormulaCB.MAX_WID;
            _inputWidth.MinValue = Data.ProjCalcFormula.FormulaCB.MIN_WID;
            // Value is assigned after the formula's limits, so these limits are in place in place
            // of the designer's defaults (width 2, maximum 100).
            _inputWidth.Value = _formulaCB.Width;

            // height
            _inputHeight.InchesOnly = true;
            _inputHeight.Increment = 2;
            _inputHeight.MaxValue = Data.ProjCalcFormula.FormulaCB.MAX_HGT;
            _inputHeight.MinValue = Data.ProjCalcFormula.FormulaCB.MIN_HGT;
            _inputHeight.Value = _formulaCB.Height;

            // count
            _inputCount.Value = checked((int)_formulaCB.Count);
            // The checked casts throw OverflowException when a count or limit does not fit in an
            // int, rather than wrapping silently.
            _inputCount.MinValue = checked((int)Data.ProjCalcFormula.FormulaCB.MIN_CNT);
            _inputCount.MaxValue = checked((int)Data.ProjCalcFormula.FormulaCB.MAX_CNT);


            // The status bar is placed 8 pixels below the lower panel, and the form is sized to 40
            // pixels past the bar. With the designer's panel (Top 264, Height 96), Bottom is 360,
            // so Top becomes 368.
            _statusBar.Top = _lowerPanel.Bottom + 8;
            Height = _statusBar.Bottom + 40;

            // The array order sets the highlight indices: 0 for length, 1 for width, 2 for height,
            // matching the Enter handlers.
            _pictureBox.Lines = GetLines();
        }



        /// <summary>
        /// Saves the user-defined vars into the Formula database
        /// </summary>
        protected override void SaveFormulaVars() 
		{
			_formulaCB.Alias = _inputName.Text;
			// The length is parsed from the typed text, so the stored value follows what the user
			// entered, not a spinner value.
			_formulaCB.Length = Core.Sys.SysConvert.StringToFeet(_inputLength.Text);
            _formulaCB.LengthCalc = _inputLength.Expression;
			_formulaCB.Width = _inputWidth.Value;
			_formulaCB.Height = _inputHeight.Value;
			_formulaCB.Count = _inputCount.Value;		
		}



		/// <summary>
		/// Each entry is built from six fixed points in the picture's pixel coordinates, rebuilt on
		/// each call.
		/// </summary>
		private static LineData[] GetLines()
		{
			LineData[] lines = new LineData[3];
			lines[0] = new LineData(new System.Drawing.Point(128, 194), new System.Drawing.Point(313, 102),
				new System.Drawing.Point(314, 93), new System.Drawing.Point(314, 106),
				new System.Drawing.Point(127, 186), new System.Drawing.Point(127, 200));
			lines[1] = new LineData(new System.Drawing.Point(100, 188), new System.Drawing.Point(126, 195),
				new System.Drawing.Point(99, 179), new System.Drawing.Point(99, 192),
				new System.Drawing.Point(127, 186), new System.Drawing.Point(127, 200));
			lines[2] = new LineData(new System.Drawing.Point(85, 110), new System.Drawing.Point(85, 173),
				new System.Drawing.Point(81, 109), new System.Drawing.Point(94, 109),
				new System.Drawing.Point(81, 174), new System.Drawing.Point(94, 174));
			return lines;
		}



        /// <summary>
        /// Clear the status and picture bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            _statusBar.Text = "";
            // A LineIndex of -1 clears the highlight, matching the summary's purpose for every
            // input's Leave.
            _pictureBox.LineIndex = -1;
        }



        /// <summary>
        /// Show the field's help in the status bar and highlight its line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            // Name and quantity have no drawn line, so they change only the status text; the
            // previous Leave has already cleared the highlight.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }
        /// <summary>
        /// The designer also wires this handler to the form's own Enter, so entering the form
        /// highlights the length line.
        /// </summary>
        private void _inputLength_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_CB_LENGTH;
            _pictureBox.LineIndex = 0;
        }
        private void _inputWidth_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_CB_WIDTH;
            _pictureBox.LineIndex = 1;
        }
        private void _inputHeight_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_CB_HEIGHT;
            _pictureBox.LineIndex = 2;
        }
        private void _inputCount_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_CB_COUNT;
        }



		/// <summary>
		/// The fields are checked in tab order and the method returns at the first failure. Later
		/// fields go unchecked, and the result is true only when all five pass.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true)) { return false; }
			if (!ValidateCalc(_inputLength, true)) { return false; }
			if (!ValidateSpinner(_inputWidth, true)) { return false; }
			if (!ValidateSpinner(_inputHeight, true)) { return false; }
			if (!ValidateCount(_inputCount, true)) { return false; }

			// return true if valid
			return true;			
		}


    }//end_class

}//end_namespace
