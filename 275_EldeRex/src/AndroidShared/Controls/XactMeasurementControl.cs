/*
 * Shows a measurement as formatted text and edits it through a picker dialog. The parameterless
 * Init registers the control as its own text view listener, so a tap reaches OnClick. OnClick
 * opens the dialog with the current value and bounds, and the chosen value returns through OnDone
 * into Value. Value reformats the text in metric or feet-and-inch form and notifies an optional
 * listener.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch;
using static Android.Text.InputTypes;
using Jalterel.Core.Project.Calculations;

namespace EldeRex.AndroidShared.Controls
{
	/// <summary>
	/// Custom measurement control that opens a measurement dialog and updates a resulting XactText
	/// </summary>
	public class XactMeasurementControl : XactTextView, ISavableDialog, VelroFenTextViewListener,
											IMeasurementPickerDialogListener, IDataEntryType
	{
		#region Interface

		public interface VelroFenMeasurementListener
		{
			void OnMeasurementChanged(XactMeasurementControl measurementControl, double newMeasurement);
		}

		#endregion Interface 

		#region Private fields

		private bool _isMetric;
		private double _min;
		private double _max;
		private VelroFenMeasurementListener _listener;

		#endregion

		#region Private Properties

		/// <summary>
		/// The dialog is looked up by tag on every access rather than cached. It is null when there
		/// is no fragment manager or no fragment shown under PickerDialogTag.
		/// </summary>
		private MeasurementPickerDialog PickerDialog => FragmentManager?.FindFragmentByTag(PickerDialogTag) as MeasurementPickerDialog;

		#endregion

		#region Public Constants

		public const string PickerDialogTag = "EldeRex.sketchdroid.PickerDialog";

		#endregion

		#region Private Constants

		private const int NoButton = -2;
		private const int YesButton = -1;

		private const int MinMeasurement = 0;
		private const int MaxMeasurement = 1000;

		#endregion

		#region Public Variables

		private double _value;

		#endregion

		#region Constructors

		public XactMeasurementControl(Context context) : base(context)
		{
			Init();
		}

		public XactMeasurementControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init();
		}

		public XactMeasurementControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Init();
		}

		#endregion Constructors

		#region Methods

		private void Init()
		{
			SetListener(this);
		}

		/// <summary>
		/// The unit system is stored before Value so the text is formatted in it. A negative min or
		/// max selects the default bound. Because MinMeasurement is 0, the default minimum is 0,
		/// and the default maximum is 1000 × 1524 = 1,524,000 imperial or 1000 × 4572 = 4,572,000
		/// metric. The value is then clamped, so -5 becomes the minimum.
		/// </summary>
		public void Init(double value, bool isMetric, string title, double min = -1, double max = -1)
		{
			_isMetric = isMetric;
			Title = title;
			if (min < 0)
				_min = MinMeasurement * (isMetric ? 4572d : 1524d);
			else
				_min = min;
			if (max < 0)
				_max = MaxMeasurement * (isMetric ? 4572d : 1524d);
			else
				_max = max;
			if (value < _min)
				value = _min;
			if (value > _max)
				value = _max;
			Value = value;
		}

		/// <summary>
		/// The dialog data is copied from the control so the picker opens at what the text shows.
		/// Without a fragment manager, nothing is shown.
		/// </summary>
		public void OnClick(XactTextView view)
		{
			var data = new MeasurementPickerDialogData();
			data.IsMetric = _isMetric;
			data.Max = _max;
			data.Min = _min;
			data.Title = Title;
			data.Value = Value;

			var dialog = MeasurementPickerDialog.Create(0, data);
			dialog.SetListener(this);
			if (FragmentManager != null)
				dialog.Show(FragmentManager, PickerDialogTag);
		}

		public void OnDone(int callerId, MeasurementPickerDialogData data)
		{
			Value = data.Value;
		}

		public void OnCancel(int callerId)
		{
			PickerDialog.Dismiss();
		}

		/// <summary>
		/// Used when the measurement is changed
		/// </summary>
		public void SetOnMeasurementChangedListener(VelroFenMeasurementListener listener)
		{
			_listener = listener;
		}

		#endregion Methods

		#region Public Methods

		/// <summary>
		/// Returns true if a dialog is showing and was saved.
		/// </summary>
		public bool SaveAndClose()
		{
			// Runs the dialog's positive action and then dismisses it. Returns false when no
			// dialog is found under the tag or it is not added.
			if (PickerDialog != null && PickerDialog.IsAdded)
			{
				PickerDialog.OnPositiveButton();
				PickerDialog.Dismiss();
				return true;
			}

			return false;
		}

		#endregion Public Methods

		#region Overridden Properties

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		#endregion Overridden Properties

		#region Overridden Methods

		public double Value
		{
			get { return _value; }
			set
			{
				// Every assignment rewrites the text and notifies the listener, including the
				// clamped one from Init and assignments that do not change the value.
				_value = value;
				UnitConvert unitConvert = new UnitConvert(_isMetric);
				var format = ConvertFormat.FtInch;

				Text = _isMetric ?
					unitConvert.MakeMetricString(value) :
					unitConvert.MakeEnglishString(value, format);

				if (_listener != null)
				{
					_listener.OnMeasurementChanged(this, value);
				}
			}
		}

		#endregion Overridden Methods
	}
}
