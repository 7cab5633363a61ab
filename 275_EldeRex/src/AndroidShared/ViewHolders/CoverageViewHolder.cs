/*
 * Shows a CoverageFieldState as a coverage row that can be tapped and, optionally, swiped. Bind
 * copies the title, policy limit, deductible and deductible visibility into the CoverageView. A
 * tap sends the coverage's ID, and whether it is a CombinedCoverageModel, to the event listener in
 * a Bundle. Foreground and IsSwipeEnabled let swipe handling move the coverage view, and each row
 * decides whether it can be swiped from the IsSwipable flag captured at bind.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Shared.Project;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class CoverageViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, ISwipeableViewHolder
    {
        /// <summary>
        /// These are Bundle keys for the coverage click. The combined flag lets the handler tell a
        /// CombinedCoverageModel apart from other coverage values.
        /// </summary>
        public const string CoverageIdKey = "CoverageIdKey";
        public const string IsCombinedCoverageKey = "CombinedCoverageKey";

        public CoverageViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _coverageView = view.FindViewById<CoverageView>(Resource.Id.view_holders_coverage_coverageview);
            EventListener = eventListener;
        }

        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }
        public IState State { get { return _fieldState; } }

        private CoverageFieldState _fieldState;
        private CoverageView _coverageView;
        private bool _allowSwipe;

        public void Bind(IFieldState state, IFieldStateSaver saver)
        {
            // The saver is stored but never read in this class, so a null saver is accepted. Val
            // must be non-null, because its members are read below.
            _fieldState = state as CoverageFieldState;
            if (_fieldState == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            // The click listener is removed while the view is filled and set again at the end, so
            // clicks reach this holder again only after the new state is in place.
            ClearListeners();
            Saver = saver;
            _coverageView.Title = _fieldState.Title;
            _coverageView.PolicyLimit = _fieldState.Val.DisplayedPolicyLimit;
            _coverageView.Deductible = _fieldState.Val.Deductible;
            _coverageView.ShowDeductible = _fieldState.DeductibleVisible;
            _allowSwipe = _fieldState.IsSwipable;
            SetListeners();
        }

        private void ClearListeners()
        {
            _coverageView.SetOnClickListener(null);
        }

        private void SetListeners()
        {
            _coverageView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt(CoverageIdKey, _fieldState.Val.ID);
            bundle.PutBoolean(IsCombinedCoverageKey, _fieldState.Val is CombinedCoverageModel);
            EventListener?.OnFieldClicked(_fieldState, bundle);
        }

        public View Foreground
        {
            get
            {
                return _coverageView;
            }
        }

        public bool IsSwipeEnabled 
        { 
            get 
            { 
                return _allowSwipe; 
            }
        }
    }
}
