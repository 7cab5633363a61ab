using System.Threading;

using Android.App;
using Android.OS;
using Android.Views;

using Shared.Res;

using EldeRex.AndroidShared.Dialogs;
using static EldeRex.AndroidShared.ModelManager;

namespace EldeRex.ClaimInfo.Pricing
{
	public class RepriceItemsDialog : XactProgressDialogFragment
	{
		public IRepriceItemsDialogListener Listener { get; private set; }

		public static RepriceItemsDialog Create(IRepriceItemsDialogListener listener)
		{
			var dialog = new RepriceItemsDialog
			{
				Arguments = CreateStartingArguments(ProgressStyle.IndeterminateWheel, RS.REPRICING),
				Listener = listener,
			};

			return dialog;
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			base.Initialize(savedInstanceState, view);

			// Start prepping in the background of the init for the dialog from the onViewCreated for
			// the first time, unless saved instance state is brought in - then don't need to reload.
			if (savedInstanceState == null)
			{
				ThreadPool.QueueUserWorkItem(o =>
					{
						RepriceItems();
					}
				);
			}
		}

		private void RepriceItems()
		{
			double beforeTotal;
			double afterTotal;
			// This runs on a thread-pool thread, so the listener is called back on the UI thread.
			var totalItemsRepriced = CurrentProjectModel.Pricing.Reprice(true, out beforeTotal, out afterTotal);

			// If the dialog is no longer attached to an activity, Activity is null and the
			// listener is never told that the reprice has finished.
			Activity?.RunOnUiThread(() =>
			{
				Listener?.Finished(this, totalItemsRepriced, beforeTotal, afterTotal);
			});
		}
	}
}
