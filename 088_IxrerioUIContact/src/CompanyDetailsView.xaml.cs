/*
 * Shows a company's details bound to a presenter set as DataContext. Flags passed at
 * initialization become presenter settings for hiding Xnet and read-only mode. The presenter asks
 * the view to open a modal contact smart list or a warning box.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.UI.Contact
{
	public partial class CompanyDetailsView : ControlBase, IViewControl<CompanyDetailsPresenter, CompanyDetailsModel>
	{
		private CompanyDetailsPresenter _presenter;

		private ContactFlags _flags;
		/// <summary>
		/// The setter writes to _presenter, so it must only run after a presenter is assigned.
		/// </summary>
		public ContactFlags Flags
		{
			get
			{
				return _flags;
			}

			set
			{
				_flags = value;
				_presenter.HideXnet = FlagFunctions.IsFlagOn(_flags, ContactFlags.HIDE_XNET);
				bool readOnly = FlagFunctions.IsFlagOn(_flags, ContactFlags.READ_ONLY);
				_presenter.ReadOnly = readOnly;
			}
		}

		public CompanyDetailsView()
		{
			InitializeComponent();
			_labelPrimaryContact.TextWrapping = TextWrapping.WrapWithOverflow;
		}

		public void Initialize([NotNull] CompanyDetailsPresenter presenter)
		{
			// Defaults to NO_FLAGS, leaving Xnet shown and the view editable.
			Initialize(presenter, ContactFlags.NO_FLAGS);
		}

		/// <summary>
		/// A null presenter means Initialize never ran, so only base cleanup happens.
		/// </summary>
		public override void CleanUpControl()
		{
			if (_presenter != null)
			{
				_presenter.CleanupControl();
				_presenter.ShowContactSmartList -= ShowContactSmartList;
			}
			base.CleanUpControl();
		}

		/// <summary>
		/// Flags is set after _presenter is stored, since the setter writes to it.
		/// </summary>
		public void Initialize([NotNull] CompanyDetailsPresenter presenter, ContactFlags flags)
		{
			_presenter = presenter;

			_presenter.ShowContactSmartList += ShowContactSmartList;

			_presenter.Initialized();

			DataContext = _presenter;

			Flags = flags;

			_presenter.ShowWarningPopUp += ShowWarning;
		}

        private void ShowWarning(String message)
		{
            MessageBoxNew.Warning(this, message);
		}

		/// <summary>
		/// The smart list opens as a modal dialog owned by this control, blocking it until closed.
		/// </summary>
		private void ShowContactSmartList([NotNull] ContactSmartListPresenter cslPresenter)
		{
			var view = new ContactSmartListView();

			view.Initialize(cslPresenter);

			view.SetOwnerControl(this);

			view.ShowDialog();
		}
	}
}
