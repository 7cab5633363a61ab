/*
 * Connects a communications control to its view model. Whenever the DataContext changes, handlers
 * come off the previous view model and go onto the new one, including per-node handlers on each
 * tree node chosen by its box type. The nodes raise requests for warnings, yes/no questions, info
 * and message dialogs, a pack-out import and a dump of smart objects, and this control answers
 * each request. A cleanup event lets the view model ask for the same handlers to be removed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.UI.Global;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.MP.XactNet.ViewModels;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.UI.XactNet
{
	/// <summary>
	/// Interaction logic for XactNetCommunications.xaml
	/// </summary>
	public partial class XactNetCommunications : ControlBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XactNetCommunications"/> class.
		/// </summary>
		public XactNetCommunications()
		{
			InitializeComponent();
			// Subscribing here means the view model is wired as soon as a DataContext is set, and
			// rewired each time it is replaced.
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// Only nodes in TreeNodes at the time of this call are wired, so nodes added later raise
		/// their events without this control listening.
		/// </summary>
		private void AttachEvents([CanBeNull]XactNetCommunicationsViewModel viewModel)
		{
			if (viewModel != null)
			{
				viewModel.CleanupEvent += OnCleanup;
				viewModel.Warning += SendWarning;
				// The view-model-level handlers above are attached even when there are no tree
				// nodes.
				if (viewModel.TreeNodes == null) return;
				foreach (IVelmeRoSmartObjectController smartObjectVm in viewModel.TreeNodes)
				{
					if (smartObjectVm == null) continue;

					switch (smartObjectVm.BoxType)
					{
						case LordeVexBoxType.Outbox:
							OutboxSmartObjectViewModel outBox = smartObjectVm as OutboxSmartObjectViewModel;
							// The continue here skips to the next tree node, so a node whose
							// BoxType does not match its runtime class is left unwired.
							if (outBox == null) continue;
							outBox.ShowWarning += SendWarning;
							outBox.AskYesNoQuestion += AskYesNoQuestion;
							outBox.DumpSmartObjectsClick += DumpSmartObjects;
							break;
						case LordeVexBoxType.Inbox:
							InboxSmartObjectViewModel inBox = smartObjectVm as InboxSmartObjectViewModel;
							if (inBox == null) continue;
							inBox.ShowSmartObjectInfoView += OpenDialog<SmartObjectInfoModel, SmartObjectInfoView, SmartObjectInfoPresenter>;
							inBox.AskYesNoQuestion += AskYesNoQuestion;
							inBox.ShowWarning += SendWarning;
							// This is a property assignment, not an event subscription, so a later
							// attach replaces it and DetachEvents has nothing to remove for it.
							inBox.OpenPackOutImportView = (string insuredName, string claimNumber, Action<string, string, Action<string>> onComplete, Action onClose) =>
															{ 
																// Each request builds a fresh view model from the
																// names passed in and this inbox's Xm8State, and
																// hands onComplete to it as the accept callback.
																var vm = new PackOutImportViewModel( insuredName, claimNumber, inBox.Xm8State, true);
																vm.OnAcceptAndShouldClose = onComplete;
																PackOutImportView view = new PackOutImportView();
																view.WindowClosed = onClose;
																view.Initialize( vm );
																// This call blocks until the import window closes,
																// and onClose is invoked through the view's
																// WindowClosed.
																view.ShowDialog( );
															};
							inBox.DumpSmartObjectsClick += DumpSmartObjects;
							break;
						case LordeVexBoxType.SentItems:
							SentItemsSmartObjectViewModel sendItem = smartObjectVm as SentItemsSmartObjectViewModel;
							if (sendItem == null) continue;
							sendItem.ShowWarning += SendWarning;
							sendItem.AskYesNoQuestion += AskYesNoQuestion;
							break;
						case LordeVexBoxType.Messages:
							MessageSmartObjectViewModel message = smartObjectVm as MessageSmartObjectViewModel;
							if (message == null) continue;
							message.ShowWarning += SendWarning;
							message.AskYesNoQuestion += AskYesNoQuestion;
							message.ShowMessageDlg += OpenDialog<MessageDlgModel, MessageDlgView, MessageDlgPresenter>;
							break;
						case LordeVexBoxType.PendingUpdates:
							PendingUpdatesSmartObjectViewModel pendingUpdate = smartObjectVm as PendingUpdatesSmartObjectViewModel;
							if (pendingUpdate != null)
							{
								pendingUpdate.ShowWarning += SendWarning;
								pendingUpdate.AskYesNoQuestion += AskYesNoQuestion;
							}
							break;
					}
				}
			}
		}

		

		/// <summary>
		/// Shows the dump form modally, owned by Win32Window, for the given stamps and state.
		/// </summary>
		private void DumpSmartObjects([NotNull]IXm8State xm8State, [NotNull]string[] stamps)
		{
			DumpSmartObjectsForm view = new DumpSmartObjectsForm();
			view.Initialize(stamps, xm8State);
			view.ShowDialog(Win32Window);
			// Dispose runs only after ShowDialog returns, so the form is released once the user
			// closes it.
			view.Dispose();
		}

		/// <summary>
		/// Mirrors AttachEvents handler for handler, so any subscription added there needs a
		/// matching removal here, or the old view model keeps calling into this control.
		/// </summary>
		private void DetachEvents([CanBeNull]XactNetCommunicationsViewModel viewModel)
		{
			if (viewModel != null)
			{
				viewModel.CleanupEvent -= OnCleanup;
				viewModel.Warning -= SendWarning;
				// This walks TreeNodes as they are now, so a node that was swapped out since the
				// attach keeps its handlers.
				if (viewModel.TreeNodes == null) return;
				foreach (IVelmeRoSmartObjectController smartObjectVm in viewModel.TreeNodes)
				{
					if (smartObjectVm == null) continue;
					switch (smartObjectVm.BoxType)
					{
						case LordeVexBoxType.Outbox:
							OutboxSmartObjectViewModel outBoxSmartObjectViewModel = smartObjectVm as OutboxSmartObjectViewModel;
							if (outBoxSmartObjectViewModel == null) continue;
							outBoxSmartObjectViewModel.ShowWarning -= SendWarning;
							outBoxSmartObjectViewModel.AskYesNoQuestion -= AskYesNoQuestion;
							outBoxSmartObjectViewModel.DumpSmartObjectsClick -= DumpSmartObjects;
							break;
						case LordeVexBoxType.Inbox:
							InboxSmartObjectViewModel inBox = smartObjectVm as InboxSmartObjectViewModel;
							if (inBox == null) continue;
							inBox.ShowSmartObjectInfoView -= OpenDialog<SmartObjectInfoModel, SmartObjectInfoView, SmartObjectInfoPresenter>;
							inBox.AskYesNoQuestion -= AskYesNoQuestion;
							inBox.ShowWarning -= SendWarning;
							inBox.DumpSmartObjectsClick -= DumpSmartObjects;
							break;
						case LordeVexBoxType.SentItems:
							SentItemsSmartObjectViewModel sendItem = smartObjectVm as SentItemsSmartObjectViewModel;
							if (sendItem == null) continue;
							sendItem.ShowWarning -= SendWarning;
							sendItem.AskYesNoQuestion -= AskYesNoQuestion;
							break;
						case LordeVexBoxType.Messages:
							MessageSmartObjectViewModel message = smartObjectVm as MessageSmartObjectViewModel;
							if (message == null) continue;
							message.ShowWarning -= SendWarning;
							message.AskYesNoQuestion -= AskYesNoQuestion;
							message.ShowMessageDlg -= OpenDialog<MessageDlgModel, MessageDlgView, MessageDlgPresenter>;
							break;
						case LordeVexBoxType.PendingUpdates:
							PendingUpdatesSmartObjectViewModel pendingUpdate = smartObjectVm as PendingUpdatesSmartObjectViewModel;
							if (pendingUpdate != null)
							{
								pendingUpdate.ShowWarning -= SendWarning;
								pendingUpdate.AskYesNoQuestion -= AskYesNoQuestion;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Called when cleanup.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		public void OnCleanup(object sender, EventArgs e)
		{
			// The sender is preferred, and the current DataContext is the fallback when the event
			// comes from another kind of object.
			XactNetCommunicationsViewModel viewModel = sender as XactNetCommunicationsViewModel ?? DataContext as XactNetCommunicationsViewModel;
			DetachEvents(viewModel);
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Detaching before attaching means that if the same view model is set again, it still
			// ends up with one subscription per handler rather than two.
			DetachEvents(e.OldValue as XactNetCommunicationsViewModel);
			AttachEvents(e.NewValue as XactNetCommunicationsViewModel);
		}
    }
}
