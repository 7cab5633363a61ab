/*
 * Binds one TagPresenter as DataContext and relays this view's UI events to it or to the
 * container: losing focus calls TagChanged, and the remove link raises EventRemoveClicked.
 * Initialize must run once, and it calls Initialized on the presenter after binding.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.PL.Presenter;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Interaction logic for TagView.xaml
	/// </summary>
	public partial class TagView : ControlBase
	{
		#region Private Members

		private TagPresenter _presenter;
		
		#endregion

		#region Public Methods and Functions

		public TagView()
		{
			InitializeComponent();
		}

		public void Initialize([NotNull]TagPresenter presenter)
		{
			if (presenter == null)
			{
				throw new ArgumentNullException("presenter");
			}

			if (_presenter != null)
			{
				throw new System.InvalidOperationException("TagView has already been initialized");
			}

			_presenter = presenter;

			this.DataContext = _presenter;

			_presenter.Initialized();
		}
		
		#endregion

		#region Private Methods and Functions

		private void OnRemoveLinkClicked(object sender, RoutedEventArgs e)
		{
			// With no subscriber the click does nothing.
			if (this.EventRemoveClicked != null)
			{
				this.EventRemoveClicked(_presenter.TagName, _presenter.TagValue);
			}
		}

		private void OnFocusLost(object sender, RoutedEventArgs e)
		{
			_presenter.TagChanged();
		}

		#endregion

		#region Public Properties and Events
		/// <summary>
		/// Arguments are the tag name, then the tag value, both read from the presenter at click
		/// time.
		/// </summary>
		public event Action<string, string> EventRemoveClicked;
		#endregion

	}
}
