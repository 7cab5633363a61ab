/*
 * Holds the read-only flag, the add-enabled flag and the coverage list for the limits control.
 * Read-only comes from the estimate status or a template project and overrides the add flag.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Model
{
	public class LimitsControlModel : IModel
	{
		private List<CoverageDoc> _coverageList;
		private bool _isAddEnabled;

		public delegate void PropertyChangedDelegate(string propName);

		public event PropertyChangedDelegate OnChange;

		public bool IsReadOnly { get; private set; }

		public bool IsAddEnabled
		{
			// Read-only always wins. Setting true while read-only still raises OnChange, but the
			// getter keeps returning false.
			get { return !IsReadOnly && _isAddEnabled; }
			set
			{
				_isAddEnabled = value;
				OnPropertyChanged("IsAddEnabled");
			}
		}

		private void OnPropertyChanged(string propName)
		{
			PropertyChangedDelegate handler = OnChange;
			if (handler != null)
			{
				handler(propName);
			}
		}

		public LimitsControlModel([NotNull] EstData estData)
		{
			EstimateData = estData;
			IsReadOnly = (EstimateData.IsReadOnlyStatus() || estData.Info.ProjType == ProjectType.Template);
		}

		public List<CoverageDoc> CoverageList
		{
			get
			{
				// A missing list is created empty on first read. Assigning null therefore produces
				// a new empty list on the next read.
				if (_coverageList == null)
				{
					_coverageList = new List<CoverageDoc>();
				}
				return _coverageList;
			}
			set { _coverageList = value; }
		}

		public EstData EstimateData { get; private set; }
	}
}
