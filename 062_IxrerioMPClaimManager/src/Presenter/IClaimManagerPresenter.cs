/*
 * Declares what a claim manager view can ask of its presenter: report actions (view, print,
 * upload, export, email export), refresh, read-only and busy state, a FEMA flood check, and a
 * bindable merge-document list with selection, drop, save and update checks, plus five print
 * action choices.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Core.Sys;
	using Ixrerio.Rpt.DataParse;

	public interface IClaimManagerPresenter
	{
		void ViewReport();

		void PrintReport();

		void UploadReport();

		void ExportReport();

		void ExportEmailReport();

		void Refresh();

		void SetReadOnly(bool isReadOnly);

		bool IsProjFemaFlood();

		ObservableCollection<MergeDocumentItem> Documents { get; }

		void SelectAll(bool value);

		void AddDroppedItems(IList<MergeDocumentItem> items);

		void SaveMergeDocsList();

		bool HasAttOrTemDocsInList();

		bool HasPhotoInMergeList();

		void UpdateAttTemDocsIfNecessary();

		void UpdateImageCountIfNecessary();

		void SetBusy(bool isBusy);
	}

	public enum PrintActionSelection
	{
		Print,
		Preview,
		Upload,
		Export,
		Email,
	}
}
