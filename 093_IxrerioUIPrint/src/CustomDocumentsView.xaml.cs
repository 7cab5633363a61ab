/*
 * Shows a navigation menu bar and a content area that follows the presenter's selected tab.
 * Initialize subscribes to the presenter's events, sets up the menu bar and data context, then
 * calls Initialized. SetContent creates the template or attached documents view once and reuses it
 * on later tab switches. The template view's RefreshXactnet event is passed on through this view's
 * own RefreshXactnet event with a null sender, and CleanUpControl removes these handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
	public partial class CustomDocumentsView : ControlBase, IViewControl<CustomDocumentsPresenter, CustomDocumentsModel>
	{
		TemplateDocumentsView _templateDocumentsView;
		AttachedDocumentsView _attachedDocumentsView;
		CustomDocumentsPresenter _presenter;

		internal event EventHandler RefreshXactnet;

		public CustomDocumentsView()
		{
			InitializeComponent();
		}

		public void Initialize(CustomDocumentsPresenter presenter)
		{
			// Stored even when null; CleanUpControl then skips unsubscribing from the presenter.
			this._presenter = presenter;

			if (presenter != null)
			{
				this._presenter.SelectedTabChanged += SetContent;
				this._presenter.ShowMessage += this.ShowMessage;
				InitializeNavigationMenuBar(presenter);

				this.DataContext = presenter;
				// Called after the handlers and DataContext are set, so a tab change or message
				// raised during it still reaches this view.
				presenter.Initialized();
			}
		}

		public override void CleanUpControl()
		{
			base.CleanUpControl();

			if (this._presenter != null)
			{
				this._presenter.SelectedTabChanged -= SetContent;
				this._presenter.ShowMessage -= this.ShowMessage;
			}

			if (this._templateDocumentsView != null)
			{
				this._templateDocumentsView.RefreshXactnet -= RefreshXN;
			}
		}

		void InitializeNavigationMenuBar([NotNull] CustomDocumentsPresenter presenter)
		{
			this._navigationMenuBar.Initialize(presenter.NavigationMenuBarPresenter);
		}

		void SetContent(ICustomDocumentsTabPresenter presenter)
		{
			// This placeholder stays when the presenter is null, its Tab matches neither case, or
			// its type does not match that tab.
			UIElement control = new TextBlock
			{
				Text = "ERROR: no content available"
			}; // default content for errors

			if (presenter != null)
			{
				switch (presenter.Tab)
				{
					case CustomDocumentsTab.TemplateDocuments:
						var templatePresenter = presenter as TemplateDocumentsPresenter;

						if (templatePresenter != null)
						{
							// Each view is built once, so a later, different presenter for the
							// same tab is not passed to it.
							if (this._templateDocumentsView == null)
							{
								this._templateDocumentsView = new TemplateDocumentsView();
								this._templateDocumentsView.RefreshXactnet += RefreshXN;
								this._templateDocumentsView.Initialize(templatePresenter);
							}

							control = this._templateDocumentsView;
						}
						break;

					case CustomDocumentsTab.AttachedDocuments:
						var attachedPresenter = presenter as AttachedDocumentsPresenter;

						if (attachedPresenter != null)
						{
							if (this._attachedDocumentsView == null)
							{
								this._attachedDocumentsView = new AttachedDocumentsView();
								this._attachedDocumentsView.Initialize(attachedPresenter);
							}

							control = this._attachedDocumentsView;
						}
						break;
				}
			}

			this._contentControl.Content = control;
		}

		void RefreshXN()
		{
			// Raising the event with no subscribers would throw a NullReferenceException.
			if (this.RefreshXactnet != null)
			{
				this.RefreshXactnet(null, EventArgs.Empty);
			}
		}
	}
}
