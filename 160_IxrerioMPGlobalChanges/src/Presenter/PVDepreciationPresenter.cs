/*
 * Presents depreciation changes by forwarding properties to PVDepreciationModel, casting _model on
 * every access. Its only state of its own is a CalcBoxPresenter, built once in the constructor
 * over the model's DeprCalcBoxModel and handed to the view through DeprCalcBoxPresenter. Warnings
 * for that calc box reach the view through ShowCalcBoxWarning, whose handlers are stored on the
 * model's event.
 */
using System;
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.MP.Presenter;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVDepreciationPresenter : PVBasePresenter
    {
        /// <summary>
        /// Add and remove act directly on the model's event; a handler added here and never removed
        /// stays referenced by the model.
        /// </summary>
        public event Action<string> ShowCalcBoxWarning
        {
            add
            {
                ((PVDepreciationModel)(_model)).ShowCalcBoxWarning += value;
            }
            remove
            {
                ((PVDepreciationModel)(_model)).ShowCalcBoxWarning -= value;
            }
        }

        /// <summary>
        /// Created once and never reassigned. If the model later returns a different
        /// DeprCalcBoxModel, this presenter still wraps the one read at construction.
        /// </summary>
        private CalcBoxPresenter _deprCalcBoxPresenter;

        public PVDepreciationPresenter(PVDepreciationModel model)
            : base(model)
        {
            _deprCalcBoxPresenter = new CalcBoxPresenter(((PVDepreciationModel)(_model)).DeprCalcBoxModel);
        }

        #region Initializes

        public override void Initialized()
        {
        }

        #endregion

        public int ItemCount
        {
            get
            {
                return ((PVDepreciationModel)(_model)).ItemCount;
            }
        }

        public string IgnoreItemDeprValue
        {
            get
            {
                return ((PVDepreciationModel)(_model)).IgnoreItemDeprValue;
            }
            set
            {
                ((PVDepreciationModel)(_model)).IgnoreItemDeprValue = value;
            }
        }

        public string MaxDepreciation
        {
            get
            {
                return ((PVDepreciationModel)(_model)).MaxDepreciation;
            }
            set
            {
                ((PVDepreciationModel)(_model)).MaxDepreciation = value;
            }
        }

        public bool DoNotChangeAge
        {
            get
            {
                return ((PVDepreciationModel)(_model)).DoNotChangeAge;
            }
            set
            {
                ((PVDepreciationModel)(_model)).DoNotChangeAge = value;
            }
        }

        /// <summary>
        /// List&lt;T&gt; raises no change notifications, so the view sees new list content only
        /// when it reads the property again.
        /// </summary>
        public List<DeprecType> DeprList
        {
            get
            {
                return ((PVDepreciationModel)(_model)).DeprList;
            }
        }

        public List<string> UseList
        {
            get
            {
                return ((PVDepreciationModel)(_model)).UseList;
            }
        }

        /// <summary>
        /// Passed to the model unchanged; this setter does not range-check the index against
        /// UseList.
        /// </summary>
        public int SelectedUseIndex
        {
            get
            {
                return ((PVDepreciationModel)(_model)).SelectedUseIndex;
            }
            set
            {
                ((PVDepreciationModel)(_model)).SelectedUseIndex = value;
            }
        }

        public DeprecType SelectedDepreciation
        {
            get
            {
                return ((PVDepreciationModel)(_model)).SelectedDepreciation;
            }
            set
            {
                ((PVDepreciationModel)(_model)).SelectedDepreciation = value;
            }
        }

        public CalcBoxPresenter DeprCalcBoxPresenter
        {
            get
            {
                return _deprCalcBoxPresenter;
            }
        }

        public string OldDepreciation
        {
            get
            {
                return ((PVDepreciationModel)(_model)).OldDepreciation;
            }
        }

        /// <summary>
        /// Age is a double, unlike the string-typed MaxDepreciation and IgnoreItemDeprValue, which
        /// this presenter passes through as text without parsing.
        /// </summary>
        public double Age
        {
            get
            {
                return ((PVDepreciationModel)(_model)).Age;
            }
            set
            {
                ((PVDepreciationModel)(_model)).Age = value;
            }
        }

        /// <summary>
        /// IsRecoverable and IsNonRecoverable are two separate flags. This presenter does not keep
        /// them opposite; each setter writes only its own flag.
        /// </summary>
        public bool IsRecoverable
        {
            get
            {
                return ((PVDepreciationModel)(_model)).IsRecoverable;
            }
            set
            {
                ((PVDepreciationModel)(_model)).IsRecoverable = value;
            }
        }

        public bool IsNonRecoverable
        {
            get
            {
                return ((PVDepreciationModel)(_model)).IsNonRecoverable;
            }
            set
            {
                ((PVDepreciationModel)(_model)).IsNonRecoverable = value;
            }
        }

        public string DeprecResult
        {
            get
            {
                return ((PVDepreciationModel)(_model)).DeprecResult;
            }
            set
            {
                ((PVDepreciationModel)(_model)).DeprecResult = value;
            }
        }

        /// <summary>
        /// This is a flag in the model only. Setting it has no effect on _deprCalcBoxPresenter,
        /// which exists whether or not the box is shown.
        /// </summary>
        public bool IsDeprCalcBoxVisible
        {
            get
            {
                return ((PVDepreciationModel)(_model)).IsDeprCalcBoxVisible;
            }
            set
            {
                ((PVDepreciationModel)(_model)).IsDeprCalcBoxVisible = value;
            }
        }

        /// <summary>
        /// Changed and the Old* values come from the model and cannot be set through this
        /// presenter.
        /// </summary>
        public bool Changed
        {
            get
            {
                return ((PVDepreciationModel)(_model)).Changed;
            }
        }

        public string OldDeprType
        {
            get
            {
                return ((PVDepreciationModel)(_model)).OldDeprType;
            }
        }

    }

}
