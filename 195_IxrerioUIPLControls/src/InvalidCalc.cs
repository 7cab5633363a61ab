using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.Interface.ITables;
using static Core.Data.CalculatorData;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// The dialog the item and sales tax screens show when a calculation (or a tax base) does not evaluate: the
	/// evaluator's error above the text, which is corrected in a calc box with the screen's handler, variable buttons
	/// and formulas. OK takes the corrected text (CalcStr); the screens check it again. No part of the tree holds it;
	/// written from Item's and SalesTaxes' calls.
	/// </summary>
	internal class InvalidCalc : Form
	{
		private readonly Label _error = new Label();
		private readonly CalcBox _calcBox = new CalcBox();
		private readonly Button _ok = new Button();
		private readonly Button _cancel = new Button();

		public InvalidCalc()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 120);

			_error.SetBounds(10, 10, 380, 40);
			_calcBox.SetBounds(10, 55, 380, 22);
			_calcBox.Format = Core.MP.Model.CalcBoxFormat.Text;
			_ok.SetBounds(230, 88, 75, 23);
			_ok.Text = Ixrerio.Data.Res.RS.OK;
			_ok.DialogResult = DialogResult.OK;
			_cancel.SetBounds(315, 88, 75, 23);
			_cancel.Text = Ixrerio.Data.Res.RS.CANCEL;
			_cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = _ok;
			CancelButton = _cancel;
			Controls.AddRange(new Control[] { _error, _calcBox, _ok, _cancel });
		}

		public void Initialize(string calc, string error, EvalHandler handler, VarButtons varButtons, Formulas formulas,
			string title, IXm8State xm8State)
		{
			Text = title;
			_error.Text = error;
			_calcBox.EvaluationHandler = handler;
			_calcBox.VarButtons = varButtons;
			_calcBox.Formulas = formulas;
			_calcBox.Text = calc;
		}

		/// <summary>The text as corrected in the dialog.</summary>
		public string CalcStr
		{
			get { return _calcBox.Text; }
		}
	}
}
