using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;

// ReSharper disable InconsistentNaming

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	/// <summary>
	/// Dialog view model that collects feedback on a search and copies it to a
	/// SearchFeedbackManager only when the user submits.
	/// </summary>
	public class SearchFeedbackViewModel : INotifyPropertyChanged
	{
		[NotNull]
		private readonly SearchFeedbackManager _source;

		/// <summary>
		/// Event fired when a property has updated.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event so all
		/// subscribers are notified of the change.
		/// </summary>
		/// <param name="prop">The property name that changed.</param>
		private void OnChange(string prop)
		{
			// Copied to a local so a subscriber removed on another thread between the check and
			// the call cannot cause a null invocation.
			var propertyChangedHandler = PropertyChanged;
			if (propertyChangedHandler != null)
				propertyChangedHandler(this, new PropertyChangedEventArgs(prop));
		}

		public event Action CloseDialog;
		
		public event Action AttemptedEmptyFeedback;

		/// <summary>
		/// Gets or sets the command that will be raised when the submit button is clicked.
		/// </summary>
		public RelayCommand SubmitCommand { get; private set; }

		/// <summary>
		/// Gets or sets the command that will be raised when the cancel button is clicked.
		/// </summary>
		public RelayCommand CancelCommand { get; private set; }

		/// <summary>
		/// Creates the view model for the feedback on a search.
		/// </summary>
		/// <param name="source">The feedback manager that receives the entered feedback.</param>
		/// <param name="submitCallback">The callback to be run once the feedback is submitted</param>
		public SearchFeedbackViewModel([NotNull] SearchFeedbackManager source, Action<SearchFeedbackViewModel> submitCallback)
		{
			// The vendor and general-quote flags and the phrase are read once here; later changes
			// on the manager are not reflected.
			_source = source;

			SubmitCommand = new RelayCommand(OnSubmitCommand);
			CancelCommand = new RelayCommand(OnCancelCommand);

			_submitCallback = submitCallback;

			IsVendorSelected = source.VendorFinished;
			IsGeneralQuoteSelected = source.GeneralQuoteFinished;
			SearchPhrase = source.SearchTerm;
		}

		/// <summary>
		/// Copies the entered feedback to the feedback manager.
		/// </summary>
		private void ApplyChanges()
		{
			_source.IsAnonymous = SubmitAnonymously;
			_source.IsNoMatchingGeneralQuoteItem = NoMatchingGeneralQuoteItem;
			_source.IsNoMatchingVendorItem = NoMatchingVendorItem;
			_source.IsPriceMismatch = PriceMismatch;
			_source.IsMissingFeature = MissingFeature;
			_source.Comments = Comments;
		}

		/// <summary>
		/// Fired when the cancel button is clicked.
		/// </summary>
		private void OnCancelCommand()
		{
			OnCloseDialog();
		}

		/// <summary>
		/// Fired when the submit button is clicked.
		/// </summary>
		private void OnSubmitCommand()
		{
			// Submission needs either non-blank comments or at least one checkbox; otherwise the
			// view is told via AttemptedEmptyFeedback and the dialog stays open.
			if (Submitable)
			{
				// Changes are applied before the callback runs, so the callback sees the manager
				// already filled in.
				ApplyChanges();
				OnCloseDialog();
				SysAction.RunAction(_submitCallback, this);
			}
			else
			{
				SysAction.RunAction(AttemptedEmptyFeedback);	
			}
		}

		/// <summary>
		/// Fires the close dialog event.
		/// </summary>
		private void OnCloseDialog()
		{
			SysAction.RunAction(CloseDialog);
		}

		#region Properties

		/// <summary>
		/// Whitespace-only comments count as empty, so "   " alone with no boxes ticked is refused.
		/// </summary>
		private bool Submitable
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_comments)
					|| _noMatchingVendorItem
					|| _noMatchingGeneralQuoteItem
					|| _priceMismatch
					|| _missingFeature;
			}
		}

		#region _searchPhrase "SearchPhrase" [string]
		private readonly System.Action<SearchFeedbackViewModel> _submitCallback;
		private string _searchPhrase;
		public string SearchPhrase
		{
			get { return _searchPhrase; }
			set
			{
				_searchPhrase = value;
				OnChange("SearchPhrase");
				// SearchPhraseBlurb is derived from SearchPhrase, so it must be raised here as
				// well or the bound text goes stale.
				OnChange("SearchPhraseBlurb");
			}
		}
		#endregion

		public string SearchPhraseBlurb
		{
			get { return string.Format("Please provide search results feedback for: {0}", SearchPhrase); }
		}

		#region _comments "Comments" [string]
		private string _comments;
		public string Comments
		{
			get { return _comments; }
			set
			{
				_comments = value;
				OnChange("Comments");
			}
		}
		#endregion

		#region _noMatchingVendorItem "NoMatchingVendorItem" [bool]
		private bool _noMatchingVendorItem;
		public bool NoMatchingVendorItem
		{
			get { return _noMatchingVendorItem; }
			set
			{
				_noMatchingVendorItem = value;
				OnChange("NoMatchingVendorItem");
			}
		}
		#endregion

		#region _noMatchingGeneralQuoteItem "NoMatchingGeneralQuoteItem" [bool]
		private bool _noMatchingGeneralQuoteItem;
		public bool NoMatchingGeneralQuoteItem
		{
			get { return _noMatchingGeneralQuoteItem; }
			set
			{
				_noMatchingGeneralQuoteItem = value;
				OnChange("NoMatchingGeneralQuoteItem");
			}
		}
		#endregion

		#region _priceMismatch "PriceMismatch" [bool]
		private bool _priceMismatch;
		public bool PriceMismatch
		{
			get { return _priceMismatch; }
			set
			{
				_priceMismatch = value;
				OnChange("PriceMismatch");
			}
		}
		#endregion

		#region _missingFeature "MissingFeature" [bool]
		private bool _missingFeature;
		public bool MissingFeature
		{
			get { return _missingFeature; }
			set
			{
				_missingFeature = value;
				OnChange("MissingFeature");
			}
		}
		#endregion

		#region _submitAnonymously "SubmitAnonymously" [bool]
		private bool _submitAnonymously;
		public bool SubmitAnonymously
		{
			get { return _submitAnonymously; }
			set
			{
				_submitAnonymously = value;
				OnChange("SubmitAnonymously");
			}
		}
		#endregion

		#region _isVendorSelected "IsVendorSelected" [bool]
		private bool _isVendorSelected;
		public bool IsVendorSelected
		{
			get { return _isVendorSelected; }
			set
			{
				_isVendorSelected = value;
				OnChange("IsVendorSelected");
			}
		}
		#endregion

		#region _isGeneralQuoteSelected "IsGeneralQuoteSelected" [bool]
		private bool _isGeneralQuoteSelected;
		public bool IsGeneralQuoteSelected
		{
			get { return _isGeneralQuoteSelected; }
			set
			{
				_isGeneralQuoteSelected = value;
				OnChange("IsGeneralQuoteSelected");
			}
		}
		#endregion

		#endregion
	}
}
