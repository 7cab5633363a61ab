/*
 * Lets the user pick a type of loss and a cause of loss, with a free-text field for an other
 * cause. LoadData reads the project's coverage loss info into cached fields and fills the type
 * spinner. Choices from either spinner come back through the spinner listener, update those
 * caches, rebuild the cause list and notify an optional listener. SaveData writes the caches back
 * to the project's loss info. SetInformationLossModel must come before LoadData, and LoadData
 * before any selection or SaveData, since they rely on the model and the loaded type list.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using System.Collections.Generic;
using System.Linq;
using Ixdalor.Helpers.States;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Controls
{
    public class XactLossTypeControl : LinearLayout, VelroFenSpinnerListener, IDataEntryType
    {
		private XactSpinner _typeoflossSpinner;
		private XactSpinner _causeSpinner;
        private XactEditText _lossCauseOther;
        private LossInformationModel _lossInformationModel;
        /// <summary>
        /// Code of the chosen type of loss; set from the project in LoadData and changed only when
        /// a different type is picked.
        /// </summary>
        private string _lossCode;
        /// <summary>
        /// The cause is held by its display text; SaveData maps it back to the stored description.
        /// </summary>
        private string _causeDisplayDesc;
        private List<LossTypeData> _typeOfLossList; 
        private VelroFenLossTypeListener _listener;

        public DataEntryType DataEntryType => DataEntryType.Compound;

        #region Listener

        public interface VelroFenLossTypeListener
        {
            void OnTypeOfLossItemSelected(string value, string lossCode);
            void OnCauseItemSelected(string value);
        }

        #endregion // Listener
        

        #region Constructor

        public XactLossTypeControl(Context context) : base(context)
        {
            this.Initialize(context);
        }

        public XactLossTypeControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize(context);
        }

        public XactLossTypeControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.Initialize(context);
        }

        public void SetListener(VelroFenLossTypeListener listener)
        {
            _listener = listener;
        }

        #endregion // Constructor


        #region Initialization

        protected void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.loss_type_control, this, true);

            _typeoflossSpinner = (XactSpinner)this.GetChildAt(0);
            _typeoflossSpinner.Title = RS.LBL_LOSS_TYPE;
            _typeoflossSpinner.SetListener(this);

            _causeSpinner = (XactSpinner)this.GetChildAt(1);
            _causeSpinner.Title = RS.LBL_LOSS_CAUSE;
            _causeSpinner.SetListener(this);

            // Children are taken by index from loss_type_control: type spinner, cause spinner,
            // then this other-cause field, which starts hidden.
            _lossCauseOther = (XactEditText)this.GetChildAt(2);
            _lossCauseOther.Title = RS.CAUSE_OF_LOSS + " " + RS.OTHER;
            _lossCauseOther.Visibility = ViewStates.Gone;
        }

        #endregion

        public void SetInformationLossModel(LossInformationModel model)
        {
            _lossInformationModel = model;
        }

        public void LoadData()
        {
            var projectModel = ModelManager.CurrentProjectModel;
            var coverageLossInfo = projectModel.EstimateData.EstimateDoc.Adm.CoverageLossInfo;

            _lossCode = coverageLossInfo.TOL.Code;

            // The stored cause may match either the raw or the display description; with no match
            // the cached cause becomes empty.
            var currentCauseOfLoss = _lossInformationModel.CauseOfLossSortedAndTranslatedList
                .FirstOrDefault(cause => cause.Desc == coverageLossInfo.CauseOfLoss || cause.DisplayDesc == coverageLossInfo.CauseOfLoss);
            _causeDisplayDesc = currentCauseOfLoss?.DisplayDesc ?? string.Empty;

            _typeOfLossList = projectModel.LossInfo.TypeOfLossList;
            var tolArray = _typeOfLossList.Select(item => item.Desc).ToArray();
			_typeoflossSpinner.SetOptions(tolArray, SpinnerSelectionState.HasInitialDeselectedOption, XactSpinner.NoSelectionString);
            _typeoflossSpinner.SetSelection(_lossInformationModel.GetTranslatedSelectedTypeOfLoss);

			_lossCauseOther.Text = coverageLossInfo.OtherCause;
            // A type that may not be modified leaves the spinner disabled but still showing the
            // loaded value.
            _typeoflossSpinner.Enabled = _lossInformationModel.TypeOfLossModifiable;
        }

        public void SaveData()
        {
            var lossInfoModel = ModelManager.CurrentProjectModel.LossInfo;

            // The type is written only while its spinner is visible and the cached code differs
            // from the stored one. A code missing from the loaded list leaves the stored type
            // unchanged.
            if (_typeoflossSpinner.Visibility == ViewStates.Visible && _lossCode != lossInfoModel.CoverageLossInfo.TOL.Code)
            {
                var matchingTOL = _typeOfLossList.FirstOrDefault(lType => lType.Code.Equals(_lossCode, System.StringComparison.Ordinal));
                if (matchingTOL != null)
                {
                    lossInfoModel.CoverageLossInfo.TOL = new TOLDoc 
                    { 
                        Code = _lossCode, 
                        Desc = matchingTOL.Desc,
                    };
                }
            }

            if (_causeSpinner.Visibility == ViewStates.Visible)
            {
                // Maps the cached display text back to its description; with no match, such as
                // after a deselect emptied it, the stored cause stays as it was.
                var causeOfLoss = lossInfoModel.CauseOfLossSortedAndTranslatedList.FirstOrDefault(cause => cause.DisplayDesc == _causeDisplayDesc);
                if (causeOfLoss != null)
                {
					lossInfoModel.CoverageLossInfo.CauseOfLoss = causeOfLoss.Desc;
                }

                // A hidden other-cause field clears the stored other cause, so text typed before
                // picking a different cause is not kept.
                if (_lossCauseOther.Visibility == ViewStates.Visible)
                {
					lossInfoModel.CoverageLossInfo.OtherCause = _lossCauseOther.Text;
                }
                else
                {
					lossInfoModel.CoverageLossInfo.OtherCause = string.Empty;
                }
            }
        }

        #region Selection Listeners
        /// <summary>
        /// Both spinners report here and are told apart by reference.
        /// </summary>
        void VelroFenSpinnerListener.OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _typeoflossSpinner)
            {
                OnLossSelected(value);
            }
            else if (view == _causeSpinner)
            {
                OnCauseSelected(value);
            }
        }

        /// <summary>
        /// A deselect is passed on as an empty string, which both handlers treat as no choice.
        /// </summary>
        void VelroFenSpinnerListener.OnDeselected(XactSpinner view)
        {
            if (view == _typeoflossSpinner)
            {
                OnLossSelected(string.Empty);
            }
            else if (view == _causeSpinner)
            {
                OnCauseSelected(string.Empty);
            }
        }

        private void OnCauseSelected(string causeDesc)
        {
            _causeDisplayDesc = causeDesc;

            _listener?.OnCauseItemSelected(causeDesc);
            // The other-cause field ends up visible only when the cause equals RS.LBL_OTHER and
            // hidden for every other value, including an empty one.
            if (string.IsNullOrEmpty(causeDesc) && _lossCauseOther != null)
            {
                _lossCauseOther.Visibility = ViewStates.Gone;
            }
            if (causeDesc == RS.LBL_OTHER)
            {
                if (_lossCauseOther != null)
                {
                    _lossCauseOther.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (_lossCauseOther != null)
                {
                    _lossCauseOther.Visibility = ViewStates.Gone;
                }
            }
        }

        private void OnLossSelected(string lossDesc)
        {
            // With no type chosen, the cause spinner is hidden and the listener gets a null code;
            // the cached code and cause stay as they were.
            if (string.IsNullOrEmpty(lossDesc))
            {
                if (_causeSpinner != null)
                {
                    _causeSpinner.Visibility = ViewStates.Gone;
                }

                _listener?.OnTypeOfLossItemSelected(lossDesc, null);
                return;
            }
            
            var selectedTol = _lossInformationModel.TypeOfLossList.FirstOrDefault(tol => tol.Desc == lossDesc);
            // Only a different type updates the code, logs the untranslated description and sets
            // the model's selected type. Picking the same type again skips this but still rebuilds
            // the cause list below.
            if (selectedTol != null && selectedTol.Code != _lossCode)
            {
                _lossCode = selectedTol.Code;
                ProjectLogger.TypeOfLossSelected(selectedTol.UntranslatedDesc);
                var typeOfLoss = _lossInformationModel.TypesOfLoss.FirstOrDefault(tol => tol.Code == selectedTol.Code);
                if (typeOfLoss != null)
                {
					_lossInformationModel.SelectedTypeOfLoss = typeOfLoss;
                }
            }

            var causes = ModelManager.CurrentProjectModel.LossInfo.CauseOfLossSortedAndTranslatedList.Select(cause => cause.DisplayDesc).ToList();
            _causeSpinner.SetOptions(causes, SpinnerSelectionState.AlwaysHasDeselectedOption, XactSpinner.NoSelectionString);
            // Restores the cached cause; if the position then reads -1 and the list is non-empty,
            // position 0 is selected instead.
            _causeSpinner.SetSelection(_causeDisplayDesc);
            if (_causeSpinner.GetSelectedItemPosition() == -1 && causes.Count > 0)
            {
                _causeSpinner.SetSelection(0);
            }
            _causeSpinner.Visibility = ViewStates.Visible;

            // The code passed is the previous one when the description was not found in the type
            // list.
            _listener?.OnTypeOfLossItemSelected(lossDesc, _lossCode);
        }
		#endregion // Selection Listeners
	}
}
