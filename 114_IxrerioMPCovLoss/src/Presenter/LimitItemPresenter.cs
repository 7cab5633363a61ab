/*
 * Presenter for a single limit item. It passes the LimitItemModel's coverage, policy limit,
 * feature and remove/read-only flags through to the view, and adds focus handling and duplicate
 * checking. For IDataErrorInfo, only the Feature column is validated, by asking the
 * FeatureValidate handler whether the feature and ItemName pair is allowed. The view subscribes to
 * TextBoxFocusAction to receive focus requests. The model's OnChange event is hooked in the
 * constructor and unhooked in CleanUpMemory.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class LimitItemPresenter : PresenterDialog<LimitItemModel>, IDataErrorInfo
	{
		#region Public Properties

		public EstData EstData { get { return _model.EstData; } }
		public int CoverageID { get { return _model.CoverageID; } set { _model.CoverageID = value; } }
		public CoverageDoc Coverage { get { return _model.Coverage; } set { _model.Coverage = value; } }
		public bool IsRemoveEnabled { get { return _model.IsRemoveEnabled; } set { _model.IsRemoveEnabled = value; } }
		public bool IsReadOnly { get { return _model.IsReadOnly; } }
		public double PolicyLimit { get { return _model.PolicyLimit; } set{ _model.PolicyLimit = value;} }
		public string Feature { get { return _model.Feature; } set { _model.Feature = value; } }
		/// <summary>
		/// Held on the presenter rather than the model and passed to FeatureValidate with the
		/// feature.
		/// </summary>
		public string ItemName { get; set; }
		public List<string> CoverageOptionTypes { get { return _model.CoverageOptionTypes; } }

		#endregion

		/// <summary>
		/// Handlers return true when the combination is allowed.
		/// </summary>
		public delegate bool DelegateColumnValidate(string covName, string itemName);
		public event Action TextBoxFocusAction;
		public event DelegateColumnValidate FeatureValidate;

		public void FocusTextBox()
		{
			if (TextBoxFocusAction != null)
				TextBoxFocusAction();
		}
		#region Constructor / CleanUp

		public LimitItemPresenter(EstData estData, int covID) : base(new LimitItemModel(estData, covID))
		{		
			// The model holds a reference to this presenter through this subscription until
			// CleanUpMemory removes it.
			_model.OnChange += OnChange;
		}
		
		public override void Initialized()
		{ }

		public override void CleanUpMemory()
		{
			if (_model != null)
				_model.OnChange -= OnChange;

			base.CleanUpMemory();
		}

		#endregion
		#region Public Commands

		public void OkClick()
		{
			CloseWindow();
		}

		public void ViewLoaded()
		{
			// Focuses only on the first load after FocusOnLoad is set, because the flag is cleared
			// here.
			if (FocusOnLoad)
			{
				FocusTextBox();
				FocusOnLoad = false;
			}
		}
		#endregion

		#region IDataErrorInfo

		public override string Error
		{
			// No object-level error is ever reported; only the per-column indexer validates.
			get { return null; }
		}

		public override string this[string columnName]
		{
			get
			{
				string result = null;

				if (columnName == "Feature")
				{
					// With no handler attached, Feature is always valid; a false answer gives the
					// duplicates message, and every other column returns null.
					if  (FeatureValidate != null && !FeatureValidate(this.Feature, this.ItemName))
						result = RS.GLOBAL_DUPLICATES_NOT_ALLOWED;
				}

				return result;
			}
		}

		#endregion

		#region Public Fields

		public bool FocusOnLoad { get; set; }
		#endregion
	}
}
