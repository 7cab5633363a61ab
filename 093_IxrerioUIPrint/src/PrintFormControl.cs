/*
 * A user control that builds one tab for each print presenter supplied by the PrintFormPresenter
 * set as its data context. When the data context changes, Initialize subscribes to the presenter's
 * email-failure and attached-document events and adds a tab for each entry in TabPages. AddTab
 * picks a view type from the presenter's PrintType, wires that view's refresh events and
 * initializes it. Refresh events from child views are passed on through RefreshVelmero. On window
 * close the subscriptions are removed, and the presenter saves and refreshes when no dialog result
 * is set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Telerik.Windows.Controls;
using Jalterel.Core.Report;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Print.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Print
{
	/// <summary>
	/// Interaction logic for PrintForm.xaml
	/// </summary>
	public partial class PrintFormControl
	{
		public event EventHandler RefreshVelmero;

		public bool ForceSave { get; internal set; }
		/// <summary>
		/// This is null whenever DataContext is anything other than a PrintFormPresenter.
		/// </summary>
		PrintFormPresenter Presenter => DataContext as PrintFormPresenter;

		public PrintFormControl()
		{
			InitializeComponent();
			DataContextChanged += Initialize;
		}

		public void AddTab(IPrintPresenter presenter)
		{
			// The placeholder content and "Error" header stay when presenter is null or its
			// PrintType matches no case, so each call adds exactly one tab.
			UIElement uiElement = new TextBlock { Text = "Failed To Find Tab" };
			var item = new RadTabItem { Header = "Error" };

			if (presenter != null)
			{
				item.Header = presenter.Name;
				switch (presenter.PrintType)
				{
					case PrintControl.EstReport:
					case PrintControl.ValReport:
						{
							var view = new EstimateReportView();
							view.SetLogicalOwner(this);
							view.RefreshXactnet += RefreshXN;
							view.RefreshAttachedDocs += UpdateAttachedDocs;
							var estPresenter = presenter as EstReportPresenter;
							view.Initialize(estPresenter);
							// Window_Closed removes this subscription and the two view handlers
							// above, but only for the first EstimateReportView tab it finds.
							Presenter.AllItemsAreFiltered += view.ShowFilteredItemsMessage;

							uiElement = view;
							break;
						}
					case PrintControl.AdmReport:
						{
							// The presenter's method is assigned to the view directly instead of
							// being subscribed through UpdateAttachedDocs.
							var view = new AdmReportView { RefreshAttachedDocs = Presenter.RefreshAttachedDocs };
							view.RefreshXactnet += RefreshXN;
							view.Initialize(presenter as AdmReportPresenter);

							uiElement = view;
							break;
						}
					case PrintControl.CustomDoc:
						{
							var view = new CustomDocumentsView();
							view.RefreshXactnet += RefreshXN;
							view.Initialize(presenter as CustomDocumentsPresenter);

							uiElement = view;
							break;
						}
					case PrintControl.ReportMacro:
						{
							var view = new ReportMacroView();
							view.RefreshXactnet += RefreshXN;
							view.Initialize(presenter as ReportMacroPresenter);

							uiElement = view;
							break;
						}
					case PrintControl.UploadedDoc:

						var view1 = new UploadedDocumentsView();
						view1.RefreshXactnet += RefreshXN;
						view1.Initialize(presenter as UploadedDocumentsPresenter);

						uiElement = view1;
						break;

					// No refresh event is wired for custom forms.
					case PrintControl.CustomForms:
						var view2 = new CustomFormsPrintView();
						view2.Initialize(presenter as CustomFormsPresenter);

						uiElement = view2;
						break;
				}
			}

			item.Content = uiElement;
			_tabs.Items.Add(item);
		}

		protected void Initialize(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (Presenter == null) return;
			Presenter.FailedToComposeEmail += OnCantComposeEmail;
			Presenter.RefreshAttDocs += RefreshAttachedDocs;

			// New tabs are appended after any tabs already in _tabs.
			foreach (var tabpage in Presenter.TabPages)
				AddTab(tabpage);
		}

		private void OnCantComposeEmail(string err)
		{
			var converted = ErrorMessageConverter.ConvertForUser(err)
				.InCaseOfFailure(() => RS.EMAIL_FAILED_CHECK_HOST);

			ShowMessage(MessageType.Error, converted, new MessageBoxInfo { Owner = this });
		}

		void PrintFormViewLoaded(object sender, EventArgs e)
		{
			Presenter.SelectDelayedTab();
		}

		private void RefreshAttachedDocs([NotNull] CustomDocumentsPresenter presenter)
		{
			presenter.RefreshAttachedDocs();
		}

		private void UpdateAttachedDocs()
		{
			Presenter.RefreshAttachedDocs();
		}

		#region Cleanup on page unload

		void Window_Closed(object sender, EventArgs e)
		{
			Presenter.RefreshAttDocs -= RefreshAttachedDocs;
			Presenter.FailedToComposeEmail -= OnCantComposeEmail;
			Presenter.GetWindowHandle = null;
			// The view is found by scanning tab contents, so only the first estimate view's
			// handlers are removed.
			var est = _tabs.Items.OfType<RadTabItem>().Select(tab => tab.Content).OfType<EstimateReportView>().FirstOrDefault();
			if (est != null)
			{
				Presenter.AllItemsAreFiltered -= est.ShowFilteredItemsMessage;
				est.RefreshXactnet -= RefreshXN;
				est.RefreshAttachedDocs -= UpdateAttachedDocs;
			}
			// When no DialogResult is set, the window closed without an explicit result, and the
			// presenter saves and refreshes.
			if (!Presenter.DialogResult.HasValue)
				Presenter.SaveAndRefresh();
		}
		#endregion

		/// <summary>
		/// Links a new PrintUIProgressHandler to the template. The init and step handlers are
		/// stored on the template and subscribed, while the close handler is only stored.
		/// </summary>
		public static void AttachProgressHandlers(ParseTemplate template)
		{
			var uiHandler = new PrintUIProgressHandler();
			template.ProgressInitHandler = uiHandler.PrintUIProgressBarInit;
			template.ProgressInit += template.ProgressInitHandler;
			template.ProgressStepHandler = uiHandler.PrintUIProgressBarStep;
			template.ProgressStep += template.ProgressStepHandler;
			template.ProgressCloseHandler = uiHandler.PrintUIProgressBarClose;
		}

		/// <summary>
		/// Unsubscribes the handlers stored by AttachProgressHandlers, so it only has an effect
		/// after that call on the same template.
		/// </summary>
		public static void DetachProgressHandlers(ParseTemplate template)
		{
			template.ProgressInit -= template.ProgressInitHandler;
			template.ProgressStep -= template.ProgressStepHandler;
		}

		private void RefreshXN(object sender, EventArgs e)
		{
			RefreshVelmero?.Invoke(sender, e);
		}

		/// <summary>
		/// Navigation requests are not handled here and always return false.
		/// </summary>
		public override bool NavigateTo(MP.Low.Data.NotifyControlData data, bool notify = true, bool focus = true)
		{
			return false;
		}

		/// <summary>
		/// Key presses are not handled here and always return false.
		/// </summary>
		public override bool ProcessKey(MP.Low.Model.KeyPressedData data)
		{
			return false;
		}
	}
}
