/*
 * Shows a presenter's tag list as a panel of TagView children and rebuilds them each time the
 * presenter raises EventTagListChanged. Initialize must be called exactly once with a non-null
 * presenter, which also becomes the DataContext for bindings. Add and remove clicks both call
 * SaveTags before asking the presenter to change the list, so the rebuild that follows starts from
 * saved values.
 */
using System.Windows;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.PL.Presenter;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Interaction logic for TagContainerView.xaml
	/// </summary>
	public partial class TagContainerView : ControlBase
	{
		#region Private Members

		private TagCollectionPresenter _presenter;

		#endregion

		#region Public Methods and Functions

		public TagContainerView()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties and Events

		public void Initialize(TagCollectionPresenter presenter)
		{
			if (presenter == null)
			{
				throw new System.ArgumentNullException("presenter");
			}

			// A second call throws rather than subscribing the view to another presenter as well.
			if (_presenter != null)
			{
				throw new System.InvalidOperationException("TagContainerView already initialized");
			}

			_presenter = presenter;

			this.DataContext = presenter;

			_presenter.EventTagListChanged += OnTagListChanged;
		}

		#endregion

		#region Private Methods and Functions

		private void OnTagListChanged()
		{
			// The old views are removed first, so the panel never holds old and new views for the
			// same tags at once.
			ClearChildViews();
			// TagPresenters is walked with MoveNext and Current, and a new TagView is built for
			// each entry.
			var iter = _presenter.TagPresenters;
			while (iter.MoveNext())
			{
				var presenter = iter.Current;
				var tagView = new TagView();
				tagView.Initialize(presenter);
				tagView.EventRemoveClicked += this.OnRemoveClicked;

				_pnlTagViewLayout.Children.Add(tagView);
			}
		}

		private void OnAddNewClicked(object sender, RoutedEventArgs e)
		{
			_presenter.SaveTags();
			_presenter.AddTag(new Tag());
		}

		private void OnRemoveClicked(string tagName, string tagValue)
		{
			_presenter.SaveTags();
			_presenter.RemoveTag(tagName, tagValue);
		}

		private void ClearChildViews()
		{
			foreach (var element in _pnlTagViewLayout.Children)
			{
				var view = element as TagView;
				if (view != null)
				{
					// Unhooking stops a discarded TagView from still reaching OnRemoveClicked.
					view.EventRemoveClicked -= OnRemoveClicked;
				}
			}
			_pnlTagViewLayout.Children.Clear();
		}
		#endregion
	}
}
