/*
 * Background service that reprices the current project through Pricing.Reprice. It returns the
 * before and after totals, the number of repriced items and the serialized estimate key in the
 * result intent under the DATA_* keys. Run returns false when there is no current project model.
 * Factory builds the start request with the price list code under ARG_PRICELIST_CODE.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;

using Shared.Project;

using static EldeRex.AndroidShared.ModelManager;
using EldeRex.AndroidShared.Services;

using Ixrerio.Interface.ITables;

namespace EldeRex.ClaimInfo.Pricing
{
	[Service(Label = ServiceNameId)]
	public class RepriceService : XactService
	{
		public const string ServiceNameId = "RepriceService";

		public const string DATA_BEFORE_TOTAL_KEY = "BeforeTotal";
		public const string DATA_AFTER_TOTAL_KEY = "AfterTotal";
		public const string DATA_EST_KEY_KEY = "EstKey";
		public const string DATA_NUM_ITEMS_REPRICED_KEY = "NumItemsRepriced";
		public const string ARG_PRICELIST_CODE = "PriceListCode";

		public RepriceService() : base(ServiceNameId) {}

		protected RepriceService(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer) {}

		/// <summary>
		/// Status and running state are looked up in XactService by the service name.
		/// </summary>
		public static string DisplayStatus => XactService.GetDisplayStatus(ServiceNameId);

		public static bool Running => XactService.IsRunning(ServiceNameId);

		/// <summary>
		/// The service runs without requiring a logged-in session.
		/// </summary>
		protected override bool MustBeLoggedIn(Intent intent)
		{
			return false;
		}

		protected override bool Run(Intent inputIntent, Intent resultIntent)
		{
			if (CurrentProjectModel == null)
			{
				return false;
			}

			// Read once, so the reprice and the estimate key come from the same model.
			var curModel = CurrentProjectModel;
			double beforeTotal, afterTotal;
			var numItemsRepriced = curModel.Pricing.Reprice(true, out beforeTotal, out afterTotal);

			BundleData(resultIntent, beforeTotal, afterTotal, numItemsRepriced, curModel.EstKey);

			return true;
		}

		private static void BundleData(Intent result, double beforeTotal, double afterTotal, int numItemsRepriced,
			EstimatePrimaryKey estKey)
		{
			result.PutExtra(DATA_BEFORE_TOTAL_KEY, beforeTotal);
			result.PutExtra(DATA_AFTER_TOTAL_KEY, afterTotal);
			result.PutExtra(DATA_NUM_ITEMS_REPRICED_KEY, numItemsRepriced);
			// The estimate key is stored as its serialized string form.
			result.PutExtra(DATA_EST_KEY_KEY, estKey.SerializeEstKey());
		}

		public class Factory : XactServiceFactory<RepriceService>
		{
			public Factory(string priceListCode) : base(ServiceNameId)
			{
				AddParameter(ARG_PRICELIST_CODE, priceListCode);
			}
		}
	}
}
