/*
 * Lists the items related to one CatSel code by supplying ItemsListFragment's item list. The code
 * and its category doc code arrive as arguments from NewInstance and are read in OnCreate. They
 * are copied to and from a bundle through IBundleStorage, and Retrieve replaces Arguments so the
 * next OnCreate reads the restored values. Items load off the UI thread from a related-items model
 * taken from the current project. The back button clears that model.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixrerio.Busi;
using Shared;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using Ixrerio.Busi.Transfer;
using Res = Shared.Res;

namespace EldeRex.Items
{
	public class RelatedItemsFragment : ItemsListFragment, IBundleStorage
	{
		public const string FragmentTag = "RelatedItemsFragment";
		public const string RelatedCodeKey = "RelatedItemsFragment.RelatedCode";
		public const string CurrentCatSelKey = "RelatedItemsFragment.CurrentCatSel";
		public const string CurrentCatDocCodeKey = "RelatedItemsFragment.CurrentCatDocCode";

		private RelatedItemsModel _relatedItemsModel;
		private string _currentCatSel;
		private string _currentCatDocCode;

		/// <summary>
		/// Derived again from the doc code on each access.
		/// </summary>
		private Color CategoryColor => ItemUtil.ItemCodeToHexColor(_currentCatDocCode);

		public override string Tag => FragmentTag;

		/// <summary>
		/// The title shows the display form of the CatSel code.
		/// </summary>
		public override string Title => Res.RS.RELATED_TO(ModelManager.TranslatorModel.ItemCodeToDisplay(_currentCatSel));

		public override int ContentDescriptionResId => Resource.String.cd_fragment_related_items;

		public static RelatedItemsFragment NewInstance(string catsel, string catDocCode)
		{
			var fragment = new RelatedItemsFragment();
			var bundle = new Bundle();
			bundle.PutString(CurrentCatSelKey, catsel);
			bundle.PutString(CurrentCatDocCodeKey, catDocCode);
			fragment.Arguments = bundle;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_currentCatSel = Arguments.GetString(CurrentCatSelKey);
			_currentCatDocCode = Arguments.GetString(CurrentCatDocCodeKey);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// The as cast leaves _provider null when the host does not implement
			// IEstimateProvider.
			_provider = context as IEstimateProvider;
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_provider = null;
		}

		public override bool OnBackButton()
		{
			_relatedItemsModel?.ClearModel();
			// Always returns false after clearing the model.
			return false;
		}

		protected override Task<List<TransferItemDoc>> GetTransferItems()
		{
			return Task.Run(() =>
			{
				_relatedItemsModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateRelatedItemsModel();
				// Refreshes only when the model holds a different CatSel. Otherwise it reuses the
				// items already loaded for this code.
				if (_relatedItemsModel.CurrentCatSel != _currentCatSel)
				{
					_relatedItemsModel.RefreshRelatedItems(_currentCatSel);
				}
				return _relatedItemsModel.TransferItemDocs;
			});
		}

		#region IBundleStorage

		public void Store(Bundle bundle, string uniqueKey)
		{
			bundle.PutString(CurrentCatSelKey, _currentCatSel);
			bundle.PutString(CurrentCatDocCodeKey, _currentCatDocCode);
		}

		public void Retrieve(Bundle bundle, string uniqueKey)
		{
			// Builds new arguments rather than editing the current ones, carrying over only the
			// two keys.
			var newArgs = new Bundle();
			newArgs.PutString(CurrentCatSelKey, bundle.GetString(CurrentCatSelKey));
			newArgs.PutString(CurrentCatDocCodeKey, bundle.GetString(CurrentCatDocCodeKey));
			Arguments = newArgs;
		}

		#endregion
	}
}
