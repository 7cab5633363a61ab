/*
 * Lists items similar to a search term. The term travels in Arguments from Create and through
 * IBundleStorage. GetTransferItems runs a price-list search for the term, builds a similar-items
 * model from the results, and pages through it until no pages remain. On back press, the
 * provider's manager is told that similar-item searching has finished, but only when the base
 * class did not handle the press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Res = Shared.Res;

namespace EldeRex.Items
{
	public class SimilarItemsFragment : ItemsListFragment, IBundleStorage
	{
		public const string FragmentTag = "SimilarItemsFragment";
		private const string SearchTermKey = "SimilarItemsFragment.SearchTerm";

		public override string Title => Res.RS.SIMILAR_ITEMS;

		public override string Tag => FragmentTag;

		public override int ContentDescriptionResId => Resource.String.cd_fragment_similar_items;

		public static SimilarItemsFragment Create(string searchTerm)
		{
			// Set arguments
			var fragment = new SimilarItemsFragment
			{
				Arguments = new Bundle()
			};
			fragment.Arguments.PutString(SearchTermKey, searchTerm);
			return fragment;
		}

		protected override async Task<List<TransferItemDoc>> GetTransferItems()
		{
			var cancellation = new CancellationTokenSource();

			// Get a model of the results from the search
			PLItemSearchModel searchModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreatePLItemSearchModel(false);
			await searchModel.PLSearchAsync(Arguments.GetString(SearchTermKey), cancellation.Token);

			// Get a model of the transfer items
			var similarItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateSimilarItemsModel(searchModel.PLSearchResults);
			// Fetches every page before returning, so the list receives the full set at once.
			while (similarItemModel.HasMoreItems)
			{
				await similarItemModel.GetNextTransferItems();
			}

			return similarItemModel.TransferItemDocs;
		}

		public override bool OnBackButton()
		{
			bool result = base.OnBackButton();

			if (!result)
			{
				// Either the provider or its manager may be null, and in that case nothing is
				// notified.
				_provider?.ProvideManager()?.FinishSearchingSimilarItems();
			}

			return result;
		}

		#region IBundleStorage

		public void Store(Bundle bundle, string uniqueKey)
		{
			// Copies the term from the current Arguments, so after a Retrieve it stores the
			// restored term.
			bundle.PutString(SearchTermKey, Arguments.GetString(SearchTermKey));
		}

		public void Retrieve(Bundle bundle, string uniqueKey)
		{
			var newArgs = new Bundle();
			newArgs.PutString(SearchTermKey, bundle.GetString(SearchTermKey));
			Arguments = newArgs;
		}

		#endregion
	}
}
