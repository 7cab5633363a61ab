using Core.Sys;
using static Ixrerio.MP.EWD.Model.GroupingControlModel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EWD.Model
{
	/// <summary>
	/// A summary-row grouping whose depreciation, calc and quantity can be edited in place.
	/// </summary>
	public class SummaryGroupingFilterInfo : GroupingFilterInfo
	{
		private DepreciationEditModel _deprEditModel;
		private bool _calcReadOnly;
		private string _calc;
		private string _depr;
		private double? _quantity;
		private QLLinItem _linItem;

		public SummaryGroupingFilterInfo([NotNull] string roomType, [NotNull] string roomName, [NotNull] string roomPath,
			IconType type, int id, int parentID, double subtotal, EDPL edpl,
			bool partOfFilterToSelected, bool showInCurrFilter)
			: base(roomType, roomName, roomPath, type, id, parentID, subtotal, edpl, partOfFilterToSelected, showInCurrFilter)
		{
			// Summary rows stop following filter and undo changes, so their counts stay as built.
			// The base constructor has already subscribed, and this undoes it.
			CleanupCountEvents();
		}

		/// <summary>
		/// Passing a null transferItem clears the depreciation editor, which makes the row
		/// read-only for depreciation.
		/// </summary>
		public void SetSummaryProperties([NotNull] TransferItemDoc transferItem, [NotNull] EstData estData)
		{
			EstimateData = estData;
			TransferItem = transferItem;

			if (transferItem != null)
			{
				_deprEditModel = new DepreciationEditModel(transferItem, null);
				DepreciationEditController = new DepreciationEditPresenter(_deprEditModel);
			}
			else
			{
				_deprEditModel = null;
				DepreciationEditController = null;
			}
		}

		[NotNull]
		public DepreciationEditPresenter DepreciationEditController { get; private set; }

		public bool IsCalcReadOnly
		{
			get { return _calcReadOnly; }
			set
			{
				if (value != _calcReadOnly)
				{
					_calcReadOnly = value;

					BeginInvokeOnPropertyChanged("IsCalcReadOnly");
				}
			}
		}

		public bool IsDepreciationReadOnly
		{
			get { return (_deprEditModel == null || _deprEditModel.IsReadOnly); }
			set
			{
				// When no depreciation model is present the setter does nothing, and the getter
				// keeps reporting read-only.
				if ((_deprEditModel != null) && (value != _deprEditModel.IsReadOnly))
				{
					DepreciationEditController.IsReadOnly = value;

					BeginInvokeOnPropertyChanged("IsDepreciationReadOnly");
				}
			}
		}

		/// <summary>
		/// The current calc % for a summary item.
		/// </summary>
		[CanBeNull]
		public string Calc
		{
			get { return _calc; }
			set
			{
				if (value != _calc)
				{
					_calc = value;
					BeginInvokeOnPropertyChanged("Calc");
				}
			}
		}

		/// <summary>
		/// The current depreciation % for a summary item.
		/// </summary>
		[CanBeNull]
		public string DepreciationDisplay
		{
			get { return _depr; }
			set
			{
				if (value != _depr)
				{
					_depr = value;
					BeginInvokeOnPropertyChanged("DepreciationDisplay");
				}
			}
		}

		/// <summary>
		/// The current qty of a summary item.
		/// </summary>
		[CanBeNull]
		public double? Quantity
		{
			get { return _quantity; }
			set
			{
				if (value != _quantity)
				{
					_quantity = value;
					BeginInvokeOnPropertyChanged("Quantity");
				}
			}
		}

		/// <summary>
		/// Determines if the sketch options should be visible - which is true only when a sketch item is present.
		/// </summary>
		public bool SketchOptionsVisible
		{
			get { return _linItem != null; }
		}

		/// <summary>
		/// Determines if the sketch options should be read only - which is true when a sketch item is absent.
		/// </summary>
		public bool SketchOptionsReadOnly
		{
			get { return _linItem == null; }
		}

		/// <summary>
		/// Gets or sets an instant of a current sketch item
		/// </summary>
		[CanBeNull]
		public QLLinItem LineItem
		{
			get { return _linItem; }
			set
			{
				// Compares by reference, so assigning an equal but different instance still raises
				// the notifications.
				if (!ReferenceEquals(value, _linItem))
				{
					_linItem = value;

					BeginInvokeOnPropertyChanged("LineItem");
					BeginInvokeOnPropertyChanged("SketchOptionsVisible");
					BeginInvokeOnPropertyChanged("SketchOptionsReadOnly");
				}
			}
		}

		internal EstData EstimateData { [CanBeNull] get; [CanBeNull] private set; }
		internal TransferItemDoc TransferItem { [CanBeNull] get; [CanBeNull] private set; }
	}
}
