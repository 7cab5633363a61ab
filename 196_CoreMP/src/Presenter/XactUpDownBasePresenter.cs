/*
 * Serves as the base for spinner text boxes. Arrow keys and spinner clicks both go to the
 * subclass's DoScroll, which reads and writes the box through the getData and setData callbacks.
 * Setting Mask or UnMaskedText raises a change notification.
 */
using System;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;

// ReSharper disable ArrangeThisQualifier

namespace Core.MP.Presenter
{
	public abstract class XactUpDownBasePresenter<M> : Sys.Presenter<M>
		where M : XactUpDownBaseModel
	{
		protected XactUpDownBasePresenter(M model)
			: base(model)
		{

		}

		public virtual void KeyPressed(Key key, Func<TextBoxData> getData, Action<TextBoxData> setData)
		{
			// Arrow keys scroll only when key control is allowed and the box is not read-only;
			// other keys are ignored here.
			if (_model.AllowUpDownKeyControl && !_model.UpDownReadOnly)
			{
				if (key == Key.Up)
				{
					DoScroll(true, getData, setData);
				}
				else if (key == Key.Down)
				{
					DoScroll(false, getData, setData);
				}
			}
		}

		public void OnClick(bool up, Func<TextBoxData> getData, Action<TextBoxData> setData)
		{
			_model.DoUp = up;
			DoScroll(_model.DoUp, getData, setData);

			// One step happens at once, then the model's timer repeats DoScroll, reading DoUp on
			// each tick, until StopTimer is called.
			_model.SpinnerTimer.Start(() => DoScroll(_model.DoUp, getData, setData));
		}

		public void Reset()
		{
			Mask = string.Empty;
		}

		public void StopTimer()
		{
			_model.SpinnerTimer.Stop();
		}

		public abstract void DoScroll(bool up, Func<TextBoxData> getData, Action<TextBoxData> setData);
		public abstract void SetupMask(Func<string, bool, char> getDynamicMaskChar);

		public bool AllowUpDownKeyControl
		{
			get { return _model.AllowUpDownKeyControl; }
			set { _model.AllowUpDownKeyControl = value; }
		}

		public string Mask
		{
			get { return _model.Mask; }
			set { _model.Mask = value; OnChange("Mask"); }
		}

		public int MaxEnterableChars { get; set; }

		public string UnMaskedText 
		{
			get { return _model.UnMaskedText; }
			set { _model.UnMaskedText = value; OnChange("UnMaskedText"); }
		}

		public bool UpDownReadOnly
		{
			get { return _model.UpDownReadOnly; }
			set { _model.UpDownReadOnly = value; }
		}
	}
}
