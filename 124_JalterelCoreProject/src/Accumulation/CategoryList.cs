using System;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Class to hold a collection of category information.
	/// </summary>
	public class CategoryList : SysSortedList<string, CategoryInfo>
	{
		#region construction

		/// <summary>
		/// Construction as empty.
		/// </summary>
		public CategoryList() { }

		/// <summary>
		/// All setup as a copy of the peer.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public CategoryList(CategoryList peer)
		{
			Add(peer);
		}

		#endregion construction

		#region member functions

		/// <summary>
		/// Clear this instance, and add as a copy of the peer.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public void Assign(CategoryList peer)
		{
			Clear();
			Add(peer);
		}

		/// <summary>
		/// Add as a copy of the peer.
		/// </summary>
		/// <param name="peer">The peer.</param>
		private void Add(CategoryList peer)
		{
			var pCount = peer.Count;
			for (int i = 0; i < pCount; ++i)
			{
				var key = peer.Keys[i];
				var peerValue = peer.Values[i];
				CategoryInfo peerCatInfo;
				if (!TryGetValue(key, out peerCatInfo))
				{
					var catInfo = new CategoryInfo(peerValue);
					this[key] = catInfo;
				}
			}
		}

		/// <summary>
		/// Adds the specified cat code.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="catCode">The cat code.</param>
		/// <param name="actCode">The act code.</param>
		/// <param name="item">The item.</param>
		/// <param name="minusAccumsWithCat">if set to <c>true</c> [minus accums with cat].</param>
		/// <param name="trContainer">The transfer container.</param>
		public void Add(Settings settings, string catCode, string actCode, ActivityBreakdown item,
			bool minusAccumsWithCat, ITransferContainerWithItem trContainer)
		{
			ActivityInfo actInfo;
			if (catCode == settings.EstData.Estimate.EmbeddedPL.CategoryForRemove)
			{
				if (item.TryGetValue("-", out actInfo))
					AddPart(settings, catCode, "-", actInfo.ActTotals, trContainer);
			}
			else
			{
				var addToMinus = false;
				var addToPlus = false;
				var addToAmpers = false;

				if (actCode == "-")
					addToMinus = true;
				else if (actCode == "+")
					addToPlus = true;
				else if (actCode == "&")
					addToAmpers = true;

				if ((addToMinus || addToAmpers) && item.TryGetValue("-", out actInfo))
				{
					// Unless minus amounts accumulate with their own category, they are moved into
					// the removal category.
					if (minusAccumsWithCat)
						AddPart(settings, catCode, "-", actInfo.ActTotals, trContainer);
					else
						AddPart(settings, settings.EstData.Estimate.EmbeddedPL.CategoryForRemove,
							"-", actInfo.ActTotals, trContainer);
				}
				if ((addToPlus || addToAmpers) && item.TryGetValue("+", out actInfo))
					AddPart(settings, catCode, "+", actInfo.ActTotals, trContainer);

				// Any other activity code is added only if the item holds a part under that same
				// code.
				if (!(addToMinus || addToPlus || addToAmpers) &&
					item.TryGetValue(actCode, out actInfo))
					AddPart(settings, catCode, actCode, actInfo.ActTotals, trContainer);
			}
		}

		/// <summary>
		/// Adds the specified cat code.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="catCode">The cat code.</param>
		/// <param name="actCode">The act code.</param>
		/// <param name="totals">The totals.</param>
		/// <param name="trContainer">The transfer container.</param>
		private void AddPart(Settings settings, string catCode, string actCode,
			RepairedByBreakdown totals, ITransferContainerWithItem trContainer)
		{
			ITransferItemDoc trItem = trContainer.Item;
			CategoryInfo catInfo;
			if (TryGetValue(catCode, out catInfo))
				catInfo.Add(actCode, totals, (trItem.RefLabMinID > 0));
			else
			{
				catInfo = new CategoryInfo(catCode, actCode, totals, (trItem.RefLabMinID > 0));
				this[catCode] = catInfo;
			}

			catInfo.ComponentList.Add(settings, trContainer, actCode);

			// Ignore is a bit mask; T and M accumulation happens only when its flag bit is clear.
			if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) == 0)
				catInfo.CategoryTandMInfo.Add(actCode, totals, settings, trContainer);
		}

		public void AdjustExtendedAmountsByCategory(Settings settings)
		{
			if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) != 0)
				return;

			foreach (var kvp in this)
			{
				if (kvp.Value == null) continue;
				
				CategoryInfo catInfo = kvp.Value;

				InfoByAddonType categoryTandMInfoOandP = catInfo.CategoryTandMInfo.OandP;
				InfoByAddonType categoryTandMInfoNonOandP = catInfo.CategoryTandMInfo.NonOandP;
				InfoByAddonType categoryTandMInfoBoth = catInfo.CategoryTandMInfo.Both;
				ActivityBreakdown catTotals = catInfo.CatTotals;

				// The overall list and the "both" list are adjusted against the "both" info; the
				// OP and non-OP lists use their own.
				catInfo.ComponentList.AdjustExtendedAmountsByCategory(categoryTandMInfoBoth, catTotals, OPBreakdown.Type.All);
				categoryTandMInfoOandP.CompList.AdjustExtendedAmountsByCategory(categoryTandMInfoOandP, catTotals, OPBreakdown.Type.OP);
				categoryTandMInfoNonOandP.CompList.AdjustExtendedAmountsByCategory(categoryTandMInfoNonOandP, catTotals, OPBreakdown.Type.NonOP);
				categoryTandMInfoBoth.CompList.AdjustExtendedAmountsByCategory(categoryTandMInfoBoth, catTotals, OPBreakdown.Type.All);
			}
		}
		#endregion member functions
	}
}
