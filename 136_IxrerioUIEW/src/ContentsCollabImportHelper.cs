using Core.Sys.Windows;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.UI.EWD.XactContents.Collaboration;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EW;

internal class ContentsCollabImportHelper
{
	public void ShowImportDialog(EDPL edpl, CollaborationImportViewModel viewModel,
		System.Windows.Window dialogOwner)
	{
		// Declared as null first so the lambda can refer to itself and unsubscribe when it runs.
		Core.Sys.Presenter<ICollaborationImportModel>.ClosedAction onClosed = null;
		onClosed = (model) =>
		{
			// Unsubscribing here makes the handler fire once, so a reused view model never imports
			// twice.
			viewModel.WindowClosedEvent -= onClosed;
			if (viewModel.DialogResult == true)
			{
				ImportCollaborationItems(model, edpl);
			}
			else
			{
				MessageBoxInfo messageBoxInfo = new()
				{
					Owner = dialogOwner,
					Title = RS.CONTENTS_COLLABORATION
				};
				MessageBoxNew.Show(MessageType.Info, RS.IMPORT_LATER_PROMPT, messageBoxInfo);
			}
		};
		viewModel.WindowClosedEvent += onClosed;

		// Queued on the owner's dispatcher so the modal dialog opens after the current work on the
		// UI thread finishes.
		dialogOwner.Dispatcher.BeginInvoke(new System.Action(() =>
		{
            CollaborationImportView dlg = new();
			dlg.SetOwnerControl(dialogOwner);
			dlg.ShowDialog(viewModel);
		}));
	}
	
	public bool CheckWritableCollabAssignment(EstData estData)
	{
		return CollabUtils.IsCollabAssignment(estData) && !estData.IsReadOnly();
	}

#if false // No caller; CollabImportInfo.Contractor/Both and CollaborationImportType.Both/ContractorOnly are another version's (172's flags are Inventory/AdditionalInfo/Receipts, 142's import types AdditionalInfo/Receipts): no member of that meaning.
	public CollaborationImportViewModel MakeImportViewModel(EDPL edpl)
	{
		CollabImportInfo importInfo = CollabUtils.HasPendingImports(edpl?.ED);
		// Both flags have to be set to pick Both; anything else, including no pending imports,
		// falls back to ContractorOnly.
		CollaborationImportType importType = CollaborationImportInfoContains(importInfo, CollabImportInfo.Both) ? CollaborationImportType.Both : CollaborationImportType.ContractorOnly;

        // Unlike the call above, this dereferences edpl, so a null edpl throws here.
        return new CollaborationImportViewModel(new CollaborationImportModel(importType, edpl.ED));
    }
	
	public bool CheckHasImportData(EstData estData)
	{
		CollabImportInfo importInfo = CollabUtils.HasPendingImports(estData);
		return CollaborationImportInfoContains(importInfo, CollabImportInfo.Contractor) ||
		       CollaborationImportInfoContains(importInfo, CollabImportInfo.Both);
	}

#endif

	private bool CollaborationImportInfoContains(CollabImportInfo importInfo, CollabImportInfo testValue)
	{
		// True only when every bit of testValue is set, so a testValue that combines several flags
		// needs all of them.
		return (importInfo & testValue) == testValue;
	}

	private void ImportCollaborationItems(ICollaborationImportModel model, EDPL edpl)
	{
		// A closed dialog without import data does nothing, and the view is not refreshed.
		if (model != null && model.ImportData != null)
		{
			Messenger messenger = EstimateMessenger.GetMessenger(edpl?.ED);
			CollabUtils.Import(model.ImportInfo, edpl, model.ImportData, (success) =>
			{
				// The refresh is sent whatever the success flag says, so a failed import also
				// refreshes the view.
				messenger.Send(new XCRefreshMessage(true));
			});
		}
	}
}
