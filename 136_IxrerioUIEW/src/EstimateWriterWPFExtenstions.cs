/*
 * Extension methods on EstimateWriterWPF that show message boxes and open the windows for various
 * presenters, parenting them to the estimate writer window. Most methods follow one pattern:
 * create the view, pass it the presenter through Initialize, set the estimate writer as owner
 * control, then block in ShowDialog until the user closes it. OpenCalculatorView uses Show
 * instead, so that window is modeless and the call returns at once. OpenImportOptions and
 * ShowSaveAsDialog pass their outcome back through callbacks rather than return values.
 */
using System;
using System.IO;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Extended;
using Microsoft.Win32;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.Proj;
using Ixrerio.UI.QualityReviewWizard;
using Ixrerio.UI.VendorInvoice;
using Ixrerio.UI.WorkOrder;
// The form 197's presenter raises (the name stands in Core.Sys and Core.Sys.Windows).
using SaveAsArgs = Core.Sys.SaveAsArgs;

namespace Ixrerio.UI.EW
{
	public static class EstimateWriterWPFExtenstions
	{
		/// <summary>
		/// A null info is replaced with a default MessageBoxInfo. An info without an owner gets
		/// this window as owner, so the caller's object is changed in place, while an owner the
		/// caller already set is kept.
		/// </summary>
		public static void ShowMessage(this EstimateWriterWPF ewv, MessageType type, string message,
			MessageBoxInfo info, MessageBoxAutoId autoId)
		{
			if (info == null)
				info = new MessageBoxInfo();
			if (info.Owner == null)
				info.Owner = ewv;
			MessageBoxNew.Show(type, message, info, autoId);
		}

		public static void OpenWorkOrderSmartList(this EstimateWriterWPF ewv, WorkOrderSLPresenter presenter)
		{
			var view = new WorkOrderSLView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OpenSaveAs(this EstimateWriterWPF ewv, SaveAsPresenter presenter)
		{
			var view = new SaveAsView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog(presenter);
		}

		public static void OpenPrepareEstimateReprice(this EstimateWriterWPF ewv, PrepareEstimateRepricePresenter presenter)
		{
			var view = new PrepareEstimateRepriceView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OnShowSaveSnapshot(this EstimateWriterWPF ewv, SaveSnapshotPresenter presenter)
		{
			var view = new SaveSnapshotView();
			view.SetOwnerControl(ewv);
			view.Initialize(presenter);
			view.ShowDialog();
		}

		public static void OnShowSnapshotSmartlist(this EstimateWriterWPF ewv, SnapshotSLPresenter presenter)
		{
			var view = new SnapshotSLView();
			view.SetOwnerControl(ewv);
			view.Initialize(presenter);
			view.ShowDialog();
		}

		public static void OpenFilterView(this EstimateWriterWPF ewv, QRFilterViewModel presenter)
		{
			var view = new QRFilter();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OnShowEstimateSaveOptions(this EstimateWriterWPF ewv, EstimateSaveOptionsPresenter estimateSaveOptionsPresenter)
		{
			var view = new EstimateSaveOptions();
			view.Initialize(estimateSaveOptionsPresenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OnShowEmailVendorItems(this EstimateWriterWPF ewv, EmailVendorItemsDialogPresenter presenter)
		{
			var view = new EmailVendorItemsDialog();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		/// <summary>
		/// The view gets the presenter only through ShowDialog here, not through Initialize.
		/// </summary>
		public static void OpenImportOptions(this EstimateWriterWPF ewv, [NotNull] ImportOptionsPresenter presenter,
			[CanBeNull] Action<ImportOptionsPresenter> onComplete)
		{
			// The handler is attached before the dialog opens so that it sees the presenter's
			// WindowClosedEvent. A DialogResult of true runs onComplete, which may be null per its
			// attribute; false or null shows the import-later prompt instead.
			presenter.WindowClosedEvent += model =>
			{
				if (presenter.DialogResult == true)
				{
					SysAction.RunAction(onComplete, presenter);
					return;
				}

				var info = new MessageBoxInfo
				{
					Owner = ewv,
					Title = Ixrerio.Data.Res.RS.CONTENTS_COLLABORATION
				};
				MessageBoxNew.Show(MessageType.Info, Ixrerio.Data.Res.RS.IMPORT_LATER_PROMPT, info, default(MessageBoxAutoId));
			};

			var view = new ImportCollabInventory();
			view.SetOwnerControl(ewv);
			view.ShowDialog(presenter);
		}

		public static void OnShowRoofRequestResult(this EstimateWriterWPF ewv, MultResultsLogPresenter presenter)
		{
			var view = new MultResultsLogView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OnShowRoofRequestNote(this EstimateWriterWPF ewv, RoofRequestNotePresenter presenter)
		{
			var view = new RoofRequestNoteDialog();
			view.Initialize(presenter);
			view.InitializeCtrl();
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OpenCalculatorView(this EstimateWriterWPF ewv, PopupCalculatorPresenter presenter)
		{
			var view = new PopupCalculatorView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			// Show rather than ShowDialog, so the estimate writer stays usable while the
			// calculator is open.
			view.Show();
		}

		public static void OpenDamageEvalAndDepr(this EstimateWriterWPF ewv, DamageEvalAndDeprPresenter presenter)
		{
			var view = new DamageEvalAndDeprView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		public static void OpenVendorInvoice(this EstimateWriterWPF ewv, VendorInvoiceSLDialogPresenter presenter)
		{
			var view = new VendorInvoiceSLDialogView();
			view.Initialize(presenter);
			view.SetOwnerControl(ewv);
			view.ShowDialog();
		}

		/// <summary>
		/// The dialog is configured from args; on confirmation args.FileName is overwritten with
		/// the chosen path before oncomplete runs.
		/// </summary>
		public static void ShowSaveAsDialog(this EstimateWriterWPF ewv, SaveAsArgs args, Action<SaveAsArgs> oncomplete)
		{
			var dialog = new SaveFileDialog
			{
				CheckPathExists = args.CheckPathExists,
				OverwritePrompt = args.OverwritePrompt,
				FileName = args.FileName,
				DefaultExt = args.DefaultExt,
				Filter = args.Filter
			};

			var result = dialog.ShowDialog();
			// ShowDialog returns bool?, where null or false means the user cancelled; in that
			// case, or with a null oncomplete, args is left untouched and nothing is called.
			if (result.HasValue && result.Value && oncomplete != null)
			{
				args.FileName = dialog.FileName;
				if (args.ReturnStream)
				{
					try
					{
						// Only requested when args.ReturnStream is set; the stream comes from
						// SaveFileDialog.OpenFile on the chosen file.
						args.FileStream = dialog.OpenFile();
					}
					catch (Exception exception)
					{
						// An IOException shows a file-in-use message naming the file, and any
						// other exception is caught with no message. In both cases FileStream is
						// not set by this call, but oncomplete still runs below.
						if (exception is IOException)
						{
							var info = new MessageBoxInfo
							{
								Owner = ewv,
								Title = Core.Data.Res.RS.ERROR
							};
							MessageBoxNew.Show(MessageType.Info, Ixrerio.Data.Res.RS.FILE_IN_USE(dialog.SafeFileName), info, default(MessageBoxAutoId));
						}
					}
				}
				oncomplete(args);
			}
		}
	}
}
