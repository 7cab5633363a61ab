/*
 * Holds the spinner logic shared by numeric boxes. DoScroll reads the text, parses it with the
 * subclass's ParseText (0 on failure), adds Increment in the chosen direction after
 * ConstrainIncrement, and writes FormatText's result back through the setter callback.
 */
using System;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
	public abstract class XactNumberUpDownBasePresenter<TM> : XactUpDownBasePresenter<TM>
		where TM : XactNumberUpDownBaseModel
	{
		protected XactNumberUpDownBasePresenter(TM model)
			: base(model)
		{

		}

		/// <summary>
		/// Default is to return inc. Child classes may change this.
		/// </summary>
		protected virtual double ConstrainIncrement(double inc)
		{
			return inc;
		}

		public override void DoScroll(bool up, [NotNull] Func<TextBoxData> getData, [NotNull] Action<TextBoxData> setData)
		{
			TextBoxData text_data = SysFunc.RunFunc(getData, (TextBoxData) null);

			double val = ParseText(text_data.Text, 0);
			double inc = Increment;

			if(up == false)
			{
				inc *= -1;
			}

			double newval = val + ConstrainIncrement(inc);

			text_data.Text = FormatText(newval);

			SysAction.RunAction(setData, text_data);
		}

		public override void Initialized()
		{

		}

		[NotNull]
		public abstract string FormatText(double value);
		public abstract double ParseText(string text, double value);

		public override void SetupMask(Func<string, bool, char> getDynamicMaskChar)
		{
			char c = SysFunc.RunFunc(getDynamicMaskChar, _model.DynamicMaskRegex, false, (char)0);
			// The mask is MaxLength followed by the character the callback returns for the model's
			// dynamic regex; 10 and a returned 'n' give "10n".
			Mask = MaxLength + c.ToString();
		}

		#region Properties

		public double Increment
		{
			get { return _model.Increment; }
			set { _model.Increment = value; }
		}

		public double Maximum
		{
			get { return _model.Maximum; }
			set { _model.Maximum = value; }
		}

		public int MaxLength
		{
			get { return _model.MaxLength; }
			set { _model.MaxLength = value; }
		}

		public double Minimum
		{
			get { return _model.Minimum; }
			set { _model.Minimum = value; }
		}

		#endregion

		public void ValidateText(ref string text, double currentValue)
		{
			// Text that cannot be parsed falls back to currentValue, and the result is always
			// reformatted.
			double new_value = ParseText(text, currentValue);
			text = FormatText(new_value);
		}

		public virtual double Constrain(double val)
		{
			// Clamps to Minimum..Maximum: with 0..100, 150 becomes 100 and -5 becomes 0.
			return Math.Max(Math.Min(val, Maximum), Minimum);
		}
	}
}
