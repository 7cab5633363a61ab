/*
 * Holds the editing boxes for an estimate's overhead and profit rates and its CumulativeOP flag,
 * and writes edits back to the estimate parameters with an audit entry. Initialize must supply the
 * estimate data before any getter runs, because the lazy box getters call SetOPValues, which reads
 * those parameters. Each Leave method caps or compares the edited value, skips it when unchanged,
 * and otherwise stores it and logs the old and new values. OPValuesChanged then compares the boxes
 * with the stored values to tell whether an edit is pending.
 */
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;

namespace Ixrerio.MP.Proj.Model.BestPractices
{
	public abstract class BestPracticesCommonModel : IInspectionModel
	{
		public delegate void OnPropertyChangedDelegate(string propertyName);

		public OnPropertyChangedDelegate PropertyChanged { get; set; }

		protected EstData _data;

		private CalcBoxModel _overheadModel;
		private CalcBoxModel _profitModel;
		private bool _cumOPChecked;
		/// <summary>
		/// Set only by OverheadLeave after it stores a new overhead and never cleared here, so
		/// OPValuesChanged returns true from then on.
		/// </summary>
		private bool _valuesChanged;

		internal EstData Data
		{
			get { return _data; }
		}

		public bool CumOPChecked
		{
			get { return _cumOPChecked; }
			set
			{
				_cumOPChecked = value;
				OnChange("CumOPChecked");
			}
		}

		internal void OverheadLeave()
		{
			// Caps the box at MaxValue before comparing; for example 1200 is stored and logged as
			// 999.
			if (_overheadModel.DoubleVal > _overheadModel.MaxValue)
				_overheadModel.DoubleVal = _overheadModel.MaxValue;

			// A zero result means the values match, so an unchanged value writes nothing and adds
			// no audit entry.
			if (SysMath.CompareDoubles(_data.EstimateDoc.Prm.Overhead, _overheadModel.DoubleVal) == 0) { return; }

			_valuesChanged = true;

			// The old value is kept before overwriting so the audit entry records both, e.g. 10 to
			// 12.5.
			double oldOverhead = _data.EstimateDoc.Prm.Overhead;
			_data.EstimateDoc.Prm.Overhead = _overheadModel.DoubleVal;

			_data.ProjectAuditTrailFromTo(AuditType.Overhead, oldOverhead.ToString(),
				_overheadModel.DoubleVal.ToString(), string.Empty, string.Empty, string.Empty);
		}

		internal void ProfitLeave()
		{
			if (_profitModel.DoubleVal > _profitModel.MaxValue)
				_profitModel.DoubleVal = _profitModel.MaxValue;

			if (SysMath.CompareDoubles(_data.EstimateDoc.Prm.Profit, _profitModel.DoubleVal) == 0) { return; }

			double oldProfit = _data.EstimateDoc.Prm.Profit;
			_data.EstimateDoc.Prm.Profit = _profitModel.DoubleVal;

			_data.ProjectAuditTrailFromTo(AuditType.Profit, oldProfit.ToString(),
				_profitModel.DoubleVal.ToString(), string.Empty, string.Empty, string.Empty);
		}

		internal void CumOPLeave()
		{
			// Writes and logs only when the checkbox differs from the stored flag; the audit gets
			// the new state as "1" or "0" with no old value.
			if (_data.EstimateDoc.Prm.CumulativeOP == CumOPChecked) { return; }

			_data.EstimateDoc.Prm.CumulativeOP = CumOPChecked;

			_data.ProjectAuditTrail(AuditType.CumOP, CumOPChecked ? "1" : "0", string.Empty, string.Empty, string.Empty);
		}

		[NotNull]
		internal CalcBoxModel GetOverheadModel()
		{
			// Built once; later calls return the same instance, so the view and the Leave methods
			// share one box.
			if (_overheadModel != null) { return _overheadModel; }

			_overheadModel = new CalcBoxModel();
			_overheadModel.ShowCalcButton = false;
			_overheadModel.NumDecimalPlaces = 1;
			_overheadModel.MinValue = 0;
			_overheadModel.MaxValue = 999;
			_overheadModel.Format = CalcBoxFormat.Rate;

			// The field is already assigned, so when SetOPValues calls this getter again it
			// returns the existing box instead of recursing.
			SetOPValues();

			return _overheadModel;
		}

		[NotNull]
		internal CalcBoxModel GetProfitModel()
		{
			if (_profitModel != null) { return _profitModel; }

			_profitModel = new CalcBoxModel();
			_profitModel.ShowCalcButton = false;
			_profitModel.NumDecimalPlaces = 1;
			_profitModel.MinValue = 0;
			_profitModel.MaxValue = 999;
			_profitModel.Format = CalcBoxFormat.Rate;

			SetOPValues();

			return _profitModel;
		}

		protected void Initialize([NotNull] EstData ed)
		{
			_data = ed;
		}

		/// <summary>
		/// We need to do this calculation because we show 2 fields, and if O or P change, the
		/// fields will have different values even if the values were not changed.
		/// </summary>
		protected internal bool OPValuesChanged()
		{
			if (_valuesChanged) { return true; }

			// Uses exact != rather than CompareDoubles, and calling the getters creates the boxes
			// if they do not exist yet.
			return (_data.EstimateDoc.Prm.Profit != GetProfitModel().DoubleVal)
				   || (_data.EstimateDoc.Prm.Overhead != GetOverheadModel().DoubleVal)
				   || (_data.EstimateDoc.Prm.CumulativeOP != CumOPChecked);
		}

		/// <summary>
		/// Loads the stored values into both boxes and the checkbox, raising PropertyChanged for
		/// CumOPChecked; returns true only when both rates are exactly zero.
		/// </summary>
		protected internal bool SetOPValues()
		{
			PrmDoc prm = _data.EstimateDoc.Prm;
			GetProfitModel().DoubleVal = prm.Profit;
			GetOverheadModel().DoubleVal = prm.Overhead;
			CumOPChecked = _data.EstimateDoc.Prm.CumulativeOP;

			return (prm.Overhead == 0) && (prm.Profit == 0);
		}

		protected void OnChange(string propName)
		{
			// Copying to a local means a handler removed between the null check and the call
			// cannot cause a null invoke.
			OnPropertyChangedDelegate handler = PropertyChanged;
			if (handler != null)
			{
				handler.Invoke(propName);
			}
		}
	}
}
