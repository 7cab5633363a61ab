using System;
using System.Drawing;

using Ixrerio.MP.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula {
	/// <summary>
	/// UI for managing the Concrete in Step formula.
	/// </summary>
	public partial class FormulaSTPUI : BaseFormulaUI {

		/// <summary>
		/// Typed view of the base class's _formula, set once in Initialize; every other member
		/// assumes Initialize ran first.
		/// </summary>
		private Data.ProjCalcFormula.FormulaSTP _formulaSTP;

		public FormulaSTPUI() {
			InitializeComponent();
			base.ReplaceLanguage();
		}

		/// <summary>
		/// Configures the UI properties once initialization is complete.
		/// </summary>
		public void Initialize(Core.Sys.ABSymbolTree3Doc storage) {
			// The base must be initialized before the cast below, because it creates _formula from
			// the FormulaSTP passed here.
			base.Initialize(new Data.ProjCalcFormula.FormulaSTP(storage));

			this._formulaSTP = (Data.ProjCalcFormula.FormulaSTP)this._formula;
			this._inputName.Text = this._formulaSTP.Alias;
			// Each Max/MinValue pair here replaces the designer's placeholder limits with the
			// formula's own bounds before Value is assigned, so the stored value is checked
			// against the real range.
			this._inputCount.Value = (int)this._formulaSTP.Count;
			this._inputCount.MaxValue = (int)Data.ProjCalcFormula.FormulaSTP.MAX_CNT;
			this._inputCount.MinValue = (int)Data.ProjCalcFormula.FormulaSTP.MIN_CNT;
			// Rise and run are shown in inches only and step by one inch; the widths and landing
			// sizes keep feet-and-inches entry and step by six.
			this._inputRise.InchesOnly = true;
			this._inputRise.Increment = 1;
			this._inputRise.MaxValue = Data.ProjCalcFormula.FormulaSTP.MAX_RISE;
			this._inputRise.MinValue = Data.ProjCalcFormula.FormulaSTP.MIN_RISE;
			this._inputRise.Value = this._formulaSTP.Rise;
			this._inputRun.InchesOnly = true;
			this._inputRun.Increment = 1;
			this._inputRun.MaxValue = Data.ProjCalcFormula.FormulaSTP.MAX_RUN;
			this._inputRun.MinValue = Data.ProjCalcFormula.FormulaSTP.MIN_RUN;
			this._inputRun.Value = this._formulaSTP.Run;
			this._inputStepWidth.Increment = 6;
			this._inputStepWidth.MaxValue = Data.ProjCalcFormula.FormulaSTP.MAX_STEP_WID;
			this._inputStepWidth.MinValue = Data.ProjCalcFormula.FormulaSTP.MIN_STEP_WID;
			this._inputStepWidth.Value = this._formulaSTP.StepWidth;
			this._inputLandingLength.Increment = 6;
			this._inputLandingLength.MaxValue = Data.ProjCalcFormula.FormulaSTP.MAX_LAND_LEN;
			this._inputLandingLength.MinValue = Data.ProjCalcFormula.FormulaSTP.MIN_LAND_LEN;
			this._inputLandingLength.Value = this._formulaSTP.LandingLength;
			this._inputLandingWidth.Increment = 6;
			this._inputLandingWidth.MaxValue = Data.ProjCalcFormula.FormulaSTP.MAX_LAND_WID;
			this._inputLandingWidth.MinValue = Data.ProjCalcFormula.FormulaSTP.MIN_LAND_WID;
			this._inputLandingWidth.Value = this._formulaSTP.LandingWidth;
			
			// Resize to available height.
			this._statusBar.Top = this._lowerPanel.Bottom + 8;
			// The status bar is moved under the lower panel first, and the form height is then
			// taken from its new bottom, so the order of these two lines matters.
			this.Height = this._statusBar.Bottom + 40;

			// The lines are loaded once here; the Enter handlers only choose among them by index.
			this._pictureBox.Lines = this.GetLines();

		}
		
		/// <summary>
		/// The BaseFormulaUI calls this method when it needs to save the input field data to the formula variables.
		/// This method should be implemented so that it copies the input field data into the correct formula variables.
		/// </summary>
		protected override void SaveFormulaVars() {

			// Copies each field straight into the formula with no conversion; ValidateXpert is
			// what keeps out-of-range values from reaching here.
			this._formulaSTP.Alias = this._inputName.Text;
			this._formulaSTP.Count = this._inputCount.Value;
			this._formulaSTP.Rise = this._inputRise.Value;
			this._formulaSTP.Run = this._inputRun.Value;
			this._formulaSTP.StepWidth = this._inputStepWidth.Value;
			this._formulaSTP.LandingLength = this._inputLandingLength.Value;
			this._formulaSTP.LandingWidth = this._inputLandingWidth.Value;

		}

		/// <summary>
		/// Performs field level validations on Xpert Formulas.  BaseFormulaUI super class knows when
		/// this function needs to be called, and will prevent the OK click event from completing
		/// if this method returns false. 
		/// </summary>
		/// <returns>True if the entire form is valid, otherwise false.</returns>
		protected override bool ValidateXpert() {

			// Checks run in tab order and stop at the first failure, so only one field is reported
			// at a time.
			if (!ValidateName(this._inputName, true)) {
				return false;
			}

			if (!ValidateCount(this._inputCount, true)) {
				return false;
			}

			if (!this.ValidateSpinner(this._inputRise, true)) {
				return false;
			}

			if (!this.ValidateSpinner(this._inputRun, true)) {
				return false;
			}

			if (!this.ValidateSpinner(this._inputStepWidth, true)) {
				return false;
			}

			if (!this.ValidateSpinner(this._inputLandingLength, true)) {
				return false;
			}

			if (!this.ValidateSpinner(this._inputLandingWidth, true)) {
				return false;
			}

			return true;

		}

		/// <summary>
		/// Returns an array of LineData objects that correspond to picture lines
		/// 1 - 5 that indicate the current input field. LineIndex -1 is no line.
		/// </summary>
		private Core.UI.LineData[] GetLines() {

			// Exactly five entries, one per spinner; the Enter handlers use indexes 0 to 4 (rise,
			// run, step width, landing length, landing width), so changing this order or count
			// breaks the highlighting.
			Core.UI.LineData[] result = new Core.UI.LineData[5];
			// Each entry's points are pixel positions on the embedded picture and must follow the
			// image if it is redrawn.
			result[0] = new Core.UI.LineData(new Point(61, 140), new Point(61, 159), new Point(57, 139), new Point(74, 139), new Point(57, 160), new Point(74, 160));
			result[1] = new Core.UI.LineData(new Point(80, 114), new Point(113, 110), new Point(114, 106), new Point(114, 113), new Point(79, 110), new Point(79, 134));
			result[2] = new Core.UI.LineData(new Point(62, 161), new Point(111, 177), new Point(106, 178), new Point(128, 178), new Point(57, 160), new Point(74, 160));
			result[3] = new Core.UI.LineData(new Point(181, 57), new Point(268, 48), new Point(180, 53), new Point(180, 66), new Point(269, 44), new Point(269, 57));
			result[4] = new Core.UI.LineData(new Point(270, 48), new Point(324, 67), new Point(325, 63), new Point(325, 76), new Point(269, 44), new Point(269, 57));
			return result;

		}

 		#region Event Handlers

		/// <summary>
		/// Shared by every input, so leaving any field clears the hint and removes the highlight
		/// line.
		/// </summary>
		private void _input_Leave(object sender, EventArgs e) {
			this._statusBar.Text = "";
			this._pictureBox.LineIndex = -1;
		}

		/// <summary>
		/// Name and count have no matching picture line, so their handlers leave LineIndex at -1.
		/// </summary>
		private void _inputName_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputCount_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_COUNT;
		}

		private void _inputRise_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_RISE;
			this._pictureBox.LineIndex = 0;
		}

		private void _inputRun_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_RUN;
			this._pictureBox.LineIndex = 1;
		}

		private void _inputStepWidth_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_WIDTH;
			this._pictureBox.LineIndex = 2;
		}

		private void _inputLandingLength_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_LAND_LENGTH;
			this._pictureBox.LineIndex = 3;
		}

		private void _inputLandingWidth_Enter(object sender, EventArgs e) {
			this._statusBar.Text = Data.Res.RS.PROJCALCFORMULA_UI_STP_LAND_WIDTH;
			this._pictureBox.LineIndex = 4;
		}

		#endregion

	}
}
