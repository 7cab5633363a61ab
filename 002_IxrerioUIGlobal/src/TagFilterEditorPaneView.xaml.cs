/*
 * Holds a stack of tag filter editors. The presenter calls AddRemoveTagFilterToView either to add
 * a new editor view for a given presenter or to remove the one bound to it.
 */
using Core.Sys;
using System.Windows.Controls;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using System.Windows;

namespace Ixrerio.UI.Global
{
	public partial class TagFilterEditorPaneView : IViewControl<TagFilterEditorPanePresenter, TagFilterEditorPaneModel>
	{
		private TagFilterEditorPanePresenter _presenter;

		public TagFilterEditorPaneView()
		{
			InitializeComponent();
		}

		public void Initialize( TagFilterEditorPanePresenter presenter )
		{
			DataContext = _presenter = presenter;
			_presenter.AddRemoveTagFilterToView = AddRemoveTagFilterToView;
		}

		private void AddRemoveTagFilterToView( TagFilterEditorBasePresenter tagEditorPresenter, bool add )
		{
			if (add)
			{
				TagFilterEditorBaseView newFilter = new TagFilterEditorBaseView();
				newFilter.Initialize( tagEditorPresenter );
				_tagFilterEditorList.Children.Add( newFilter );
				// Focus moves to the new editor so it can be filled in at once.
				newFilter.Focus();
			}
			else
			{
				foreach (object thing in _tagFilterEditorList.Children)
				{
					TagFilterEditorBaseView view = thing as TagFilterEditorBaseView;

					// Matched by reference to the presenter; only the first match is removed.
					if (view != null && view.Presenter == tagEditorPresenter)
					{
						_tagFilterEditorList.Children.Remove( view );
						view.CleanUpControl();
						// Stops right after the removal, since the loop is enumerating the
						// collection that was just changed.
						break;
					}
				}
			}
		}

		private void LinkLabelView_LinkClicked(object sender, RoutedEventArgs e)
		{
			
		}

	}
}
