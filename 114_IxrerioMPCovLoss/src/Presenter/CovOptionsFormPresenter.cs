/*
 * Dialog shell around the coverage options control. OK runs the DataVal delegate and, only when it
 * reports valid, runs DataSave with SaveComplete as its callback and closes the window; Cancel
 * just closes. The host supplies the three delegates, so validation and saving are defined by
 * whoever assigns them.
 */
#region Using Directives

using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.Busi.EstimateData;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{
	public class CovOptionsFormPresenter : PresenterDialog<CovOptionsFormModel>
	{
		#region Public Properties

		[NotNull]
		public ICommand OkCommand { get; private set; }
		[NotNull]
		public ICommand CancelCommand { get; private set; }
		public EstData EstimateData { get { return _model.EstimateData; } }
		public int CoverageID { get { return _model.CoverageID; } }
		[CanBeNull]
		public string OriginalMacroName { get; set; }
		public bool IsAddMacroView { get; set; }
		public bool IsEditMacroView { get; set; }
		/// <summary>
		/// The Cancel button shows only in the add-macro or edit-macro views.
		/// </summary>
		public bool CancelVisible { get { return IsAddMacroView || IsEditMacroView; } }

		#endregion

		#region Life Time

		public CovOptionsFormPresenter(CovOptionsFormModel model) : base(model)
		{
			OkCommand = new RelayCommand(OnOk);
			CancelCommand = new RelayCommand(OnCancel);
		}

		public override void Initialized()
		{ }

		#endregion 

		#region Private Methods

		private void OnOk()
		{
			SysAction.RunAction(DataVal, isValid => {
				if (isValid) {	
					SysAction.RunAction(DataSave, SaveComplete);
					// The window closes right after DataSave is started, without waiting for its
					// callback to report.
					CloseWindow();
				}
			});
		}

		private void OnCancel()
		{
			CloseWindow();
		}

		#endregion


		#region Public Fields

		public System.Action<System.Action<bool>> DataSave;
		public System.Action<System.Action<bool>> DataVal;
		public System.Action<bool> SaveComplete;

		#endregion
	}
}
