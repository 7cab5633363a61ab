/*
 * Tracks extracted and restored material quantities per material type and derives the restored
 * percentage. RestoredMaterialInfo holds one type's quantities. RestoredMaterialList keys them by
 * the integer value of the type and merges another list or a restored-materials document into
 * itself, either summing into an existing entry or adding a new one.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class RestoredMaterialInfo
	{
		private double					_qtyRestored;
		private double					_qtyExtracted;
		private RestoredMaterialType	_type;

		public RestoredMaterialInfo(double qtyRestored, double qtyExtracted, RestoredMaterialType type)
		{
			_qtyRestored	= qtyRestored;
			_qtyExtracted	= qtyExtracted;
			_type			= type;
		}

		public RestoredMaterialInfo(RestoredMaterialInfo peer) { Assign(peer); }

		public double					QtyRestored				{ get { return _qtyRestored; } }
		public double					QtyExtracted			{ get { return _qtyExtracted; } }
		public RestoredMaterialType		MaterialType			{ get { return _type; } }

		public void Assign(RestoredMaterialInfo peer)
		{
			_qtyRestored	= peer.QtyRestored;
			_qtyExtracted	= peer.QtyExtracted;
			_type			= peer.MaterialType;
		}

		/// <summary>
		/// Returns false and changes nothing when the peer is null or of another material type, so
		/// quantities of different types are never mixed.
		/// </summary>
		public bool Add(RestoredMaterialInfo peer)
		{
			if (peer == null || peer.MaterialType != MaterialType)
				return false;

			_qtyRestored	+= peer.QtyRestored;
			_qtyExtracted	+= peer.QtyExtracted;
			return true;
		}

		public void Add(double qtyRestored, double qtyExtracted)
		{
			_qtyRestored	+= qtyRestored;
			_qtyExtracted	+= qtyExtracted;
		}

		/// <summary>
		/// E.g. 30 restored of 120 extracted gives 25; zero extracted gives 0 instead of dividing
		/// by zero.
		/// </summary>
		public double GetPercentRestored()
		{
			if (_qtyExtracted != 0)
				return ((_qtyRestored / _qtyExtracted) * 100);
			else
				return 0;
		}
	}

	public class RestoredMaterialList : SysSortedList<int, RestoredMaterialInfo>
	{
		public RestoredMaterialList() { }
		public RestoredMaterialList(RestoredMaterialList peer) { Add(peer); }

		public void Assign(RestoredMaterialList peer)
		{
			Clear();
			Add(peer);
		}

		/// <summary>
		/// New keys get a new RestoredMaterialInfo built from the peer's, so later additions here
		/// do not alter the peer's entries.
		/// </summary>
		public void Add(RestoredMaterialList peer)
		{
			int count = peer.Count;
			for (int i = 0; i < count; i++)
			{
				int key = peer.Keys[i];
				RestoredMaterialInfo info = peer.Values[i];
				RestoredMaterialInfo thisInfo;
				if (TryGetValue(key, out thisInfo))
				{	// Key already exists; add to the existing info
					thisInfo.Add(info);
				}
				else
				{	// Doesn't exist; add it
					this[key] = new RestoredMaterialInfo(info);
				}
			}
		}

		public void Add(Jalterel.Core.Project.ProjDoc.IRestoredMaterialsDoc materialsDoc)
		{
			foreach (Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc materialDoc in materialsDoc.Items)
			{
				int key = (int)materialDoc.Type;
				RestoredMaterialInfo info;
				double qtyExtracted = materialDoc.Qty;
				// The document gives the extracted quantity and a percent, and the restored
				// quantity is derived from both.
				double qtyRestored = Calculate.RestoredMaterialQty(qtyExtracted, materialDoc.Percent);
				if (TryGetValue(key, out info))
				{	// Key already exists; add to the existing info
					info.Add(qtyRestored, qtyExtracted);
				}
				else
				{	// Doesn't exist; add it
					this[key] = new RestoredMaterialInfo(qtyRestored, qtyExtracted, materialDoc.Type);
				}
			}
		}

		public double GetMaterialTotal(bool getExtracted)
		{
			double total = 0;
			int count = Count;
			for (int i = 0; i < count; i++)
			{
				RestoredMaterialInfo info = Values[i];
				if (info != null)
					total += (getExtracted) ? info.QtyExtracted : info.QtyRestored;
			}

			return total;
		}

		/// <summary>
		/// Uses the ratio of the summed totals, not the mean of per-type percentages: 10 of 10 and
		/// 0 of 30 give 10/40 = 25, not 50.
		/// </summary>
		public double GetRestoredPercent()
		{
			double qtyRestored = GetMaterialTotal(false);
			double qtyExtracted = GetMaterialTotal(true);
			if (qtyExtracted != 0)
				return ((qtyRestored / qtyExtracted) * 100);

			return 0;
		}
	}
}
