using System;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// Provides info on a Price List, and displays the data in the view PLInfoView.
	/// </summary>
	public class PLInfoPresenter : PresenterDialog<PLInfoModel>
	{
		#region Fields

		/// <summary>
		/// Null while the price list document is still loading, so every property built on it falls
		/// back to an empty string.
		/// </summary>
		PLInfoDoc _plInfoDoc { get { return (_model.PLDoc == null) ? null : _model.PLDoc.PLInfo; } }
		PLDataCollectionInfo _plDCInfo { get { return _model.PLInfo; } }

		#endregion

		#region Constructors

		public PLInfoPresenter(PLInfoModel model)
			: base(model)
		{
			CloseCommand = new RelayCommand(OnCloseCommand);
			_model.PLDocLoadedEvent += RefreshView;
			_model.PLInfoLoadedEvent += RefreshView;
			// Loading starts only after both handlers are attached, so a load event that fires
			// straight away is not missed.
			_model.LoadData();
		}

		#endregion

		void RefreshView()
		{
			// Both load events call this, but the title and bindings refresh only once both the
			// document and its info are present.
			if (!WaitingForData)
			{
				Title = RS.PL_UI_PL_INFO(Name);
				// An empty property name tells the bindings that every property changed, so all
				// fields refresh at once.
				OnChange(string.Empty);
			}
		}

		void OnCloseCommand()
		{
			// The handlers are detached before closing so the model no longer holds a reference to
			// this presenter.
			_model.PLDocLoadedEvent -= RefreshView;
			_model.PLInfoLoadedEvent -= RefreshView;
			CloseWindow();
		}

		public override void Initialized()
		{
		}

		#region Properties

		public string Name { get { return (_plInfoDoc == null) ? string.Empty : _plInfoDoc.Name; } }
		public string Description { get { return (_plInfoDoc == null) ? string.Empty : _plInfoDoc.Desc; } }
		public string Version { get { return (_plInfoDoc == null) ? string.Empty : _plInfoDoc.Version; } }
		public string AssignmentStamp { get { return (_plInfoDoc == null) ? string.Empty : _plInfoDoc.AssignmentStamp; } }
		public string SmartObject { get { return (_plDCInfo == null) ? string.Empty : _plDCInfo.SmartObject; } }

		public string Created { get { return (_plInfoDoc == null) ? string.Empty : GetDateString(_plInfoDoc.Created); } }
		public string Modified { get { return (_plInfoDoc == null) ? string.Empty : GetDateString(_plInfoDoc.Modified); } }
		public string SalesTaxModified { get { return (_plInfoDoc == null) ? string.Empty : GetDateString(_plInfoDoc.SalesTaxesModified); } }
		public string Archived { get { return (_plDCInfo == null) ? string.Empty : GetDateString(_plDCInfo.Archived); } }
		public string Collected { get { return (_plDCInfo == null) ? string.Empty : GetDateString(_plDCInfo.Collected); } }
		public string Sent { get { return (_plDCInfo == null) ? string.Empty : GetDateString(_plDCInfo.Sent); } }
		/// <summary>
		/// FixLineBreaks dereferences its text, so Note must not be null here.
		/// </summary>
		public string Notes { get { return (_plInfoDoc == null) ? string.Empty : FixLineBreaks(_plInfoDoc.Note); } }

		public bool WaitingForData { get { return (_model.PLInfo == null) || (_model.PLDoc == null); } }
		public bool ReadOnly { get { return true; } }
		public string Title { get; private set; }

		public ICommand CloseCommand { get; private set; }

		#endregion

		/// <summary>
		/// Formats the date and time for display as short date followed by short time.
		/// </summary>
		/// <returns>DateTime string</returns>
		static string GetDateString(XWDateTime dt)
		{
			if (dt == null)
			{
				return string.Empty;
			}

			// The minimum value stands for a date that was never set and is shown blank.
			return (dt == XWDateTime.MinValue) ? string.Empty : (dt.ToShortDateString() + " " + dt.ToShortTimeString());
		}

		/// <summary>
		/// This method was created to correctly parse carriage return/line feed for the detail views scrolling panel.
		/// </summary>
		/// <returns>Text with every line feed preceded by a carriage return</returns>
		static string FixLineBreaks(string text)
		{
			int index = text.IndexOf('\n');
			
			while (index >= 0)
			{
				int increment = 1;

				// Add a \r to any \n which doesn't have one
				if (index == 0 || text[index - 1] != '\r')
				{
					text = text.Insert(index, "\r");
					// Skips the inserted '\r' and the '\n' it now precedes, so the same line feed
					// is not found again.
					increment = 2;
				}

				index = text.IndexOf('\n', index + increment);
			}

			return text;
		}
	}
}
