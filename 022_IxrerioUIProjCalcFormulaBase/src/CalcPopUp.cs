/*
 * A text box paired with a calculator button that edits a length value in feet. Clicking the
 * button opens a modal calculator seeded with the stored formula, or with the current text if no
 * formula is stored. When the calculator is accepted, its result is formatted into the text box
 * and its formula is saved in Expression. Typing any key other than a letter discards the saved
 * formula. On leaving the control, the text is parsed and reformatted, or reset to zero when it
 * can't be parsed.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;

namespace Ixrerio.UI.ProjCalcFormulaBase
{
	/// <summary>
	/// Summary description for CalcPopUp.
	/// </summary>
	public class CalcPopUp : System.Windows.Forms.UserControl
	{
		bool _zeroAllowed = false;
		double _minValue = 0;
		double _maxValue = double.MaxValue;
		/// <summary>
		/// The calculator formula behind the current text; empty means the text itself is used as
		/// the formula.
		/// </summary>
		string _expression = "";

		private System.Windows.Forms.TextBox _textBox;
		private Core.UI.ThemableButton _button;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public bool ZeroAllowed
		{
			set{ this._zeroAllowed = value; }
			get{ return this._zeroAllowed; }
		}
		public double MinValue
		{
			set{ this._minValue = value; }
			get{ return this._minValue; }
		}
		public double MaxValue
		{
			set{ this._maxValue = value; }
			get{ return this._maxValue; }
		}
		public String Text
		{
			set{ this._textBox.Text = value; }
			get{ return this._textBox.Text; }
		}
		public String Expression
		{
			set{ this._expression = value; }
			get{ return this._expression; }
		}

		public CalcPopUp()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CalcPopUp));
			this._textBox = new System.Windows.Forms.TextBox();
			this._button = new Core.UI.ThemableButton();
			this.SuspendLayout();
			// 
			// _textBox
			// 
			this._textBox.Location = new System.Drawing.Point(0, 0);
			this._textBox.Name = "_textBox";
			this._textBox.Size = new System.Drawing.Size(72, 20);
			this._textBox.TabIndex = 0;
			this._textBox.Text = "";
			this._textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._textBox_KeyPress);
			// 
			// _button
			// 
			this._button.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._button.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._button.BackColor = System.Drawing.Color.Empty;
			this._button.Image = ((System.Drawing.Image)(resources.GetObject("_button.Image")));
			this._button.Location = new System.Drawing.Point(72, 0);
			this._button.Name = "_button";
			this._button.Size = new System.Drawing.Size(20, 20);
			this._button.TabIndex = 1;
			this._button.TabStop = false;
			this._button.Click += new System.EventHandler(this._button_Click);
			// 
			// CalcPopUp
			// 
			this.Controls.Add(this._button);
			this.Controls.Add(this._textBox);
			this.Name = "CalcPopUp";
			this.Size = new System.Drawing.Size(92, 20);
			this.Leave += new System.EventHandler(this.CalcPopUp_Leave);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CalcPopUp_Layout);
			this.ResumeLayout(false);

		}
		#endregion

		private void CalcPopupClosedHandler(PopupCalculatorModel model)
		{
			// A cancelled dialog leaves the text and the saved formula unchanged.
			if(model.DialogAccepted == false)
				return;

			// If the cast or formatting throws, the text and formula stay as they were.
			try
			{
				Text = SysConvert.FeetToString( (double)model.Result );
				Expression = model.Expression;
			}
			catch
			{}
		}
		
		private void _button_Click(object sender, System.EventArgs e)
		{
			//Create calc model
			CalculatorModel calcModel = new CalculatorModel();
			// A stored formula takes precedence, so reopening the calculator shows the formula
			// rather than its formatted result.
			if(Expression.Length > 0)
			{
				calcModel.Expression = Expression;
			}
			else
			{
				calcModel.Expression = Text;
			}
			
			//Define calc popup model
			PopupCalculatorModel popupModel = new PopupCalculatorModel( calcModel );

			//Create calc popup 
			PopupCalculatorPresenter presenter = new PopupCalculatorPresenter( popupModel );
			// The handler is attached before ShowDialog, which blocks until the popup closes and
			// the handler has run.
			presenter.WindowClosedEvent += new  Core.Sys.Presenter<Core.MP.Model.PopupCalculatorModel>.ClosedAction (this.CalcPopupClosedHandler);
			PopupCalculatorView view = new PopupCalculatorView();
			view.Initialize( presenter );
			view.SetOwner( this );
			view.ShowDialog();
		}

		private void CalcPopUp_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			// Example: a width of 40 is raised to 50, and with the 20-wide button the text box
			// gets 30.
			if(Width <= 50)
				Width = 50;
			_textBox.Width = Width - _button.Width; 
		}

		private void _textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Letters are swallowed by setting Handled; any other key, including digits and
			// backspace, clears the saved formula because the text no longer matches it.
			if(char.IsLetter(e.KeyChar))
			{
				String text = this._textBox.Text;
				int charIndex = text.IndexOf(e.KeyChar);

				e.Handled = true;
			}
			else
			{
				Expression = "";
			}
		}

		private void CalcPopUp_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Round-tripping through the feet parser normalizes the text to the standard
				// display format.
				double value = SysConvert.StringToFeet(_textBox.Text);
				_textBox.Text = SysConvert.FeetToString(value);
			}
			catch
			{
				// Unparsable text becomes zero inches, and focus is kept so the user can correct
				// it.
				_textBox.Text = "0\"";
				Focus();   //stay here so we can fix the value
			}
		}
	}
}
