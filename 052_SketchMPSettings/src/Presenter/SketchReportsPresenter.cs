/*
 * Exposes the report preference model to the view. Each font-size and orientation setter forwards
 * to the model and then raises OnChange with the property name, while the min and max font bounds
 * pass straight through. Saving and loading delegate to the model.
 */
using Core.Sys.NoRes;
using Sketch.CoreInterface;
using Sketch.MP.Settings.Model;
using System.ComponentModel;

namespace Sketch.MP.Settings.Presenter
{
	public class SketchReportsPresenter : PreferencePagePresenter<SketchReportsModel>
	{
		private bool _enableInputControls = true;
		
		public SketchReportsPresenter(SketchReportsModel model) : base(model)
		{
		}
		
		public override void Initialized()
		{
		}
		
		public void SaveSkData([NotNull]Preferences prefs)
		{
			// The model's result saying whether anything changed is dropped here.
			_model.SaveSkData(prefs);
		}

		public void LoadSkData([NotNull]Preferences prefs)
		{
			_model.LoadSkData(prefs);
		}
		
		public bool ReportOrientLandscape
		{
			get => _model.ReportOrientLandscape;
			set 
			{
				// The model marks its change flag only when the new value differs and flags exist,
				// before OnChange fires.
				_model.ReportOrientLandscape = value;
				OnChange(nameof(ReportOrientLandscape));
			}
		}
		
		public int MaxReportBaseFont => _model.MaxReportBaseFont;
		public int MinReportBaseFont => _model.MinReportBaseFont;
		public int ReportBaseFontSize
		{
			get => _model.ReportBaseFontSize;
			set
			{
				_model.ReportBaseFontSize = value;
				OnChange(nameof(ReportBaseFontSize));
			}
		}
		
		public int MaxReportMsrFont => _model.MaxReportMsrFont;
		public int MinReportMsrFont => _model.MinReportMsrFont;
		public int ReportMsrFontSize
		{
			get => _model.ReportMsrFontSize;
			set
			{
				_model.ReportMsrFontSize = value;
				OnChange(nameof(ReportMsrFontSize));
			}				
		}
		
		/// <summary>
		/// DefaultValue is metadata only; the field initializer is what makes this start as true.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableInputControls
		{
			get => _enableInputControls;
			set => _enableInputControls = value;
		}
	}
}
