/*
 * Shows the report preferences page and hands preference saving and loading straight to its
 * presenter. Initialize must run before SaveSkData or LoadSkData, because both use the presenter
 * without a null check.
 */
using Core.Sys.Windows;
using Core.Sys.NoRes;
using System.Windows.Controls;
using Sketch.MP.Settings;
using Sketch.CoreInterface;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;

namespace Sketch.UI.Settings
{
	/// <summary>
	/// Interaction logic for SketchReportPreferencesView.xaml
	/// </summary>
	public partial class SketchReportPreferencesView: SketchOptionsCtrl, IPreferencePageView<SketchReportsPresenter, SketchReportsModel>
	{
		#region public methods
		public SketchReportPreferencesView()
		{
			this.InitializeComponent();
		}

		public void Initialize([NotNull] SketchReportsPresenter presenter)
		{
			_presenter = presenter;
			DataContext = presenter;
			// Called after DataContext is set, so the presenter is already bound to the view when
			// it is notified.
			presenter.Initialized();
		}

		public override void SaveSkData([NotNull]Preferences prefs)
		{
			_presenter.SaveSkData(prefs);
		}

		public override void LoadSkData([NotNull]Preferences prefs)
		{
			_presenter.LoadSkData(prefs);
		}
		#endregion
		private SketchReportsPresenter _presenter;
	}
}
