/*
 * Model for one coverage limit entry. It takes the coverage with the given ID from the estimate's
 * coverage list. It works out read-only state from the estimate status or a template project, and
 * that state blocks the remove action. It turns coverage descriptions between their stored form
 * and their display form through the estimate's translator. It also builds the list of display
 * names offered for the coverage choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Model
{
	public class LimitItemModel : IModel
	{
		#region Fields and Autoprops

		public delegate void PropertyChangedDelegate(string propName);
		public event PropertyChangedDelegate OnChange;

		public bool IsReadOnly { get; private set; }

		public EstData EstData { get; private set; }

		public bool IsRemoveEnabled
		{
			get
			{
				return _isRemoveEnabled;
			}
			set
			{
				// In read-only mode any value is stored as false. The change is announced either
				// way.
				_isRemoveEnabled = IsReadOnly ? false : value;
				OnPropertyChanged("IsRemoveEnabled");
			}
		}
		#endregion
		#region Constructors

		public LimitItemModel(EstData estData, int covID)
		{
			EstData = estData;
			IsReadOnly = (EstData.IsReadOnlyStatus() || estData.Info.ProjType == ProjectType.Template);
			_coverages = estData.Adm.CoverageLossInfo.Coverages;
			// If no coverage has this ID, _coverage stays null and the Coverage getter later
			// replaces it with an empty CoverageDoc.
			_coverages.GetByID(covID, out _coverage);
			CoverageID = covID;
			_isRemoveEnabled = !IsReadOnly;
		}
		#endregion

		#region Private methods
		private void OnPropertyChanged(string propName)
		{
			PropertyChangedDelegate handler = OnChange;
			if (handler != null)
			{
				handler(propName);
			}
		}
		#endregion

		#region Private fields
		private CoveragesDoc _coverages;
		private CoverageDoc _coverage;
		private int _coverageID;
		private string _feature;
		private bool _isRemoveEnabled;
		#endregion

		#region Properties

		public int CoverageID
		{
			get
			{
				return _coverageID;
			}
			set
			{
			    _coverageID = value;
			}
		}

		public CoverageDoc Coverage
		{
			get
			{
				if (_coverage == null)
				{
					_coverage = new CoverageDoc();
				}
				return _coverage;
			}
			set
			{
				_coverage = value;
				// The value is read back through the getter, so assigning null is turned into an
				// empty CoverageDoc before the policy limit and the feature are worked out from
				// it.
				CoverageDoc cov = Coverage;
				PolicyLimit = EstData.GetPolicyLimitAmount(cov);
				Feature = cov.Name;
			}
		}

		public double PolicyLimit { get; set; }

		public string Feature
		{
			get
			{
				// _feature keeps the stored description, and each read converts it to display
				// form. The setter converts back, so values go in and come out in display form.
				return EstData.Translator.CoverageDescToDisplay(_feature);
			}
			set
			{
				_feature = EstData.Translator.CoverageDescFromDisplay(value);
			    string.IsNullOrEmpty(value);
			}
		}
		#endregion

		/// <summary>
		/// Collects the display names of the coverages available for the current coverage, without
		/// duplicates. It then adds the current coverage's own name if that is not empty and not
		/// already listed. For example, available "A","B" with current "C" gives A, B, C, while
		/// current "A" gives A, B.
		/// </summary>
		public List<string> CoverageOptionTypes
		{
			get
			{
			    List<string> result = new List<string>();

			    List<CoverageData> availableCovs = EstData.GetCoveragesAvailableToEstimate(Coverage.Name);
			    foreach (CoverageData iter in availableCovs)
			    {
			        string covString = EstData.Xm8State.Translator.CoverageDescToDisplay(iter.Name);
			        if (!result.Contains(covString))
			            result.Add(covString);
			    }

			    // The current coverage may not be associated with any product,
			    // so add it explicitly to keep it available in the combo box.
			    string covStr = EstData.Xm8State.Translator.CoverageDescToDisplay(Coverage.Name);
			    if (covStr.Length > 0 && !result.Contains(covStr))
			    {
			        result.Add(covStr);
			    }

			    return result;
			}
		}
	}
}
