using Ixrerio.Busi.EstimateData;
using Core.MP.Model;
using Core.Sys;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.MP.Proj.Model.BestPractices
{
	public abstract class BestPrcaticesCommonModel : IModel, IInspectionModel
	{
		protected EstData _data;
		private CalcBoxModel _overheadModel;
		private CalcBoxModel _profitModel;
		private bool _valuesChanged;

		/// <summary>
		/// Function which will initialize with EstData...
		/// </summary>
		/// <param name="ed"></param>
		protected void Initialize([NotNull]EstData ed)
		{
			_data = ed;
		}

		#region OP Routines

		/// <summary>
		/// When called, will check if the change is valid and will fire up audit trail, if required
		/// </summary>
		internal void OverheadLeave()
		{
			// Values above the maximum are clamped before the comparison, so the stored value and
			// the audit entry record the clamped value. Nothing here checks the minimum.
			if (_overheadModel.DoubleVal > _overheadModel.MaxValue)
			{
				_overheadModel.DoubleVal = _overheadModel.MaxValue;
			}
			// The tolerant comparison avoids writing an audit entry for floating-point noise.
			if (SysMath.CompareDoubles(_data.Prm.Overhead, _overheadModel.DoubleVal) == 0)
				return;

			// Overhead and profit both set _valuesChanged before the stored value is updated.
			_valuesChanged = true;
			double prev = _data.Prm.Overhead;
			_data.Prm.Overhead = _overheadModel.DoubleVal;
			_data.ProjectAuditTrailFromTo(AuditType.Overhead, prev.ToString(), _overheadModel.DoubleVal.ToString(), "", "", "");
		}


		/// <summary>
		/// When called, will check if the change is valid and will fire up audit trail, if required..
		/// </summary>
		internal void ProfitLeave()
		{

			if (_profitModel.DoubleVal > _profitModel.MaxValue)
			{
				_profitModel.DoubleVal = _profitModel.MaxValue;
			}

			if (SysMath.CompareDoubles(_data.Prm.Profit, _profitModel.DoubleVal) == 0)
				return;
			
			_valuesChanged = true;
			double prev = _data.Prm.Profit;
			_data.Prm.Profit = _profitModel.DoubleVal;
			_data.ProjectAuditTrailFromTo(AuditType.Profit, prev.ToString(), _profitModel.DoubleVal.ToString(), "", "", "");
		}


		internal void CumOPLeave()
		{
			// The audit entry records the new state only, as "1" or "0".
			if (_data.Prm.CumulativeOP == CumOPChecked)
				return;

			_data.Prm.CumulativeOP = CumOPChecked;
			_data.ProjectAuditTrail(AuditType.CumOP, CumOPChecked ? "1" : "0", "", "", "");
		}
		private bool _cumOPChecked;
		public bool CumOPChecked
		{
			get
			{
				return _cumOPChecked;
			}
			set
			{
				_cumOPChecked = value;
				OnChange("CumOPChecked");
			}
		}



		/// <summary>
		/// Function to return the setup of Overfead Sub Model
		/// </summary>
		/// <returns></returns>
		[NotNull]
		internal CalcBoxModel GetOverheadModel()
		{
			// The model is built lazily. SetOPValues calls both getters, and this early return
			// keeps that call from recursing while the other model is still being built.
			if (_overheadModel != null) return _overheadModel;

			_overheadModel = new CalcBoxModel();
			_overheadModel.ShowCalcButton = false;
			_overheadModel.NumDecimalPlaces = 1;
			_overheadModel.MinValue = 0;
			// The limit is 0 to 999 with one decimal place, shown as a percent.
			_overheadModel.MaxValue = 999;
			_overheadModel.Format = CalcBoxFormat.Rate;
			SetOPValues();

			return _overheadModel;
		}


		/// <summary>
		/// Function to return the setup of Profit Sub Model
		/// </summary>
		/// <returns></returns>
		[NotNull]
		internal CalcBoxModel GetProfitModel()
		{
			if (_profitModel != null) return _profitModel;

			_profitModel = new CalcBoxModel();
			_profitModel.ShowCalcButton = false;
			_profitModel.NumDecimalPlaces = 1;
			_profitModel.MinValue = 0;
			_profitModel.MaxValue = 999;
			_profitModel.Format = CalcBoxFormat.Rate;
			SetOPValues();

			return _profitModel;
		}


		/// <summary>
		/// Function to check is OP values were changed..
		/// </summary>
		/// <returns></returns>
		protected internal bool OPValuesChanged()
		{
			// Unlike the Leave handlers, this uses exact equality, so any tiny difference counts
			// as a change.
			return _valuesChanged || _data.Prm.Profit != GetProfitModel().DoubleVal
				|| _data.Prm.Overhead != GetOverheadModel().DoubleVal || _data.Prm.CumulativeOP != this.CumOPChecked;
		}

		/// <summary>
		/// Sets O&amp;P Values of OP Fields...
		/// </summary>
		/// <returns></returns>
		protected internal bool SetOPValues()
		{
			var prm = _data.Prm;
			GetProfitModel().DoubleVal = prm.Profit;
			GetOverheadModel().DoubleVal = prm.Overhead;

			this.CumOPChecked = _data.Prm.CumulativeOP;
			// Returns true only when both overhead and profit are exactly zero.
			return prm.Overhead == 0 && prm.Profit == 0;
		}
		#endregion


		#region Dependency Properties
		internal OnPropertyChangedDelegate PropertyChanged { get; set; }
		#endregion

		internal EstData Data
		{
			get
			{
				return _data;
			}
		}

		protected void OnChange(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(propName);
		}
		internal delegate void OnPropertyChangedDelegate(string propertyName);
	}



}  // namespace
