/*
 * Shows one vendor's request history. The constructor loads every request in the project document
 * whose vendor ID matches this vendor, wraps each in a VendorRequestItem and stores the list on
 * the model. RequestsMadeShortList shows the first five entries while UseShortList is set, and the
 * show-more and show-less commands switch that flag together with ShowingLongerList. The
 * new-request command builds a VendorRequestPresenter and passes it to the OpenVendorRequestView
 * callback. When that dialog finishes an import, the history is reloaded and OnImportFinish is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys.Windows;
using Telerik.Windows.Controls;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.VendorExport;
using Core.MP.ExtensionMethods;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	public class VendorInfoPresenter : Presenter<VendorInfoModel>
	{
		private bool _useShortList;

		private bool _showingLongerList;

		private bool _isExpanded;

		private bool _hideThisVendor;

		private const int REQUEST_HISTORY_ITEMS_TO_SHOW = 5;

		/// <summary>
		/// The same collection instance is refilled on every read of RequestsMadeShortList, so
		/// bindings keep one reference.
		/// </summary>
		private readonly ObservableCollection<VendorRequestItem> _rquestsMadeShortList = new ObservableCollection<VendorRequestItem>();

		public Action<VendorRequestPresenter> OpenVendorRequestView;

		public bool HideThisVendor
		{
			get
			{
				return _hideThisVendor;
			}
			set
			{
				_hideThisVendor = value;
				OnChange(() => HideThisVendor);
			}
		}

		public Core.Data.VendorDoc VendorDoc => _model.VendorDoc;

		public string VendorName => _model.VendorName;

		public List<VendorRequestItem> RequestsMade
		{
			get
			{
				return _model.RequestsMade;
			}
			set
			{
				_model.RequestsMade = value;
			}
		}

		public ObservableCollection<VendorRequestItem> RequestsMadeShortList
		{
			get
			{
				// The collection is rebuilt from RequestsMade on each read. ShowLessHistoryHandler
				// sets UseShortList only when there are more than five requests, so taking the
				// first five stays in range. Example: 8 requests show 5, or all 8 after
				// ShowMoreHistory.
				_rquestsMadeShortList.Clear();
				_rquestsMadeShortList.AddRange(UseShortList ? RequestsMade.GetRange(0, 5) : RequestsMade);
				return _rquestsMadeShortList;
			}
		}

		public bool UseShortList
		{
			get
			{
				return _useShortList;
			}
			set
			{
				_useShortList = value;
				OnChange(() => UseShortList);
				// Signalling RequestsMadeShortList makes bindings read the getter again, which
				// rebuilds the shown list.
				OnChange(() => RequestsMadeShortList);
			}
		}

		public bool ShowingLongerList
		{
			get
			{
				return _showingLongerList;
			}
			set
			{
				_showingLongerList = value;
				OnChange(() => ShowingLongerList);
			}
		}

		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			set
			{
				_isExpanded = value;
				OnChange(() => IsExpanded);
			}
		}

		public Action OnImportFinish { get; set; }

		public System.Windows.Input.ICommand PreferencesClick { get; set; }

		public System.Windows.Input.ICommand ShowMoreHistory { get; set; }

		public System.Windows.Input.ICommand ShowLessHistory { get; set; }

		public System.Windows.Input.ICommand MakeNewRequest { get; set; }

		public VendorInfoPresenter(VendorInfoModel model)
			: base(model)
		{
			LoadRequests();
			ShowMoreHistory = new RelayCommand(ShowMoreHistoryHandler);
			ShowLessHistory = new RelayCommand(ShowLessHistoryHandler);
			MakeNewRequest = new RelayCommand(ShowVendorRequestView);
		}

		public override void Initialized()
		{
		}

		public void Cleanup()
		{
			// Only the three commands are cleared; the callbacks OpenVendorRequestView and
			// OnImportFinish keep their values.
			ShowMoreHistory = null;
			ShowLessHistory = null;
			MakeNewRequest = null;
		}

		private void LoadRequests()
		{
			// The existing list is reused when there is one, so the model keeps the same list
			// instance across reloads.
			if (RequestsMade == null)
			{
				RequestsMade = new List<VendorRequestItem>();
			}
			else
			{
				RequestsMade.Clear();
			}
			RequestsMade.AddRange(GetRequestsFromEstimate());
			// IsExpanded and the short-list choice use the real count before the placeholder is
			// added. With no requests the view collapses, UseShortList is false, and one
			// placeholder built from null is shown.
			IsExpanded = RequestsMade.Count > 0;
			ShowLessHistoryHandler();
			if (RequestsMade.Count == 0)
			{
				RequestsMade.Add(new VendorRequestItem(null));
			}
			OnChange(() => RequestsMade);
		}

		private IEnumerable<VendorRequestItem> GetRequestsFromEstimate()
		{
			// Requests are filtered by vendor ID and keep the order of the project document's
			// list.
			return (from request in ((ProjectDoc)_model.EDPL.ED.EstimateDoc).VendorRequests
				where request.GetVendorID() == VendorDoc.ID
				select request).ToList().Select(delegate(VendorRequestDoc request)
			{
				VendorRequestDoc requestDoc = request;
				VendorRequestItem item = new VendorRequestItem(requestDoc);
				return item;
			}).ToList();
		}

		private void ShowMoreHistoryHandler()
		{
			UseShortList = false;
			ShowingLongerList = true;
		}

		private void ShowLessHistoryHandler()
		{
			// Example: 6 requests give true and a five-item list; 5 or fewer give false, so
			// everything is shown.
			UseShortList = RequestsMade.Count > 5;
			ShowingLongerList = false;
		}

		private void ShowVendorRequestView()
		{
			// Nothing happens when no owner has set OpenVendorRequestView.
			if (OpenVendorRequestView != null)
			{
				VendorRequestModel model = new VendorRequestModel(_model.EDPL, VendorDoc);
				VendorRequestPresenter presenter = new VendorRequestPresenter(model);
				// Delegate.Combine appends ImportFinished to any handler already set on the new
				// presenter.
				presenter.OnImportFinish = (Action)Delegate.Combine(presenter.OnImportFinish, new Action(ImportFinished));
				presenter.WindowClosedEvent += delegate
				{
					// Clearing the handler when the dialog closes stops later imports from
					// reaching this presenter.
					presenter.OnImportFinish = null;
				};
				OpenVendorRequestView(presenter);
			}
		}

		private void ImportFinished()
		{
			// History is rebuilt from the project document before the owner is notified.
			LoadRequests();
			OnImportFinish?.Invoke();
		}
	}
}
