/*
 * Abstract base for coverage edit screens, driven by an Arguments bundle that holds the coverage
 * id, whether it is new, and whether deductible credit applies. OnAttach takes the navigator from
 * the host, and OnCreate fetches the loss model and calls the subclass's LoadCoverageModel, so
 * CoverageModel is set before OnCreateView and the menu read it. LoadData copies model values into
 * the controls, and SaveData writes them back and asks the coverage view manager to refresh its
 * field states. The back button discards a new coverage, or saves an existing one and returns.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using Shared.Logging;
using Shared;
using TinyIoC;
using Shared.Project;
using EldeRex.AndroidShared.Project;

namespace EldeRex.ClaimInfo.Coverages
{
	public abstract class CoverageEditFragment : BaseEditProjectFragment, VelroFenSpinnerListener, IBackButtonListener, View.IOnClickListener, VelroFenEditTextFocusListener
	{
		public const string FragmentTag = "CoverageEditDialog";

		/// <summary>
		/// Bundle keys written by the subclasses' Create methods and read back through the
		/// properties below.
		/// </summary>
		protected const string CoverageIdTag = "CoverageId";
		protected const string NewCoverageTag = "NewCoverage";
		protected const string IsDeductibleCreditAvailableTag = "IsDeductibleCreditAvailable";

		protected XactSpinner _name;
		protected XactEditText _newNameEdit;
		protected XactSpinner _type;
		protected XactCurrencyControl _policyDeductible;
		protected XactCurrencyControl _deductibleCredit;
		protected XactCurrencyControl _deductible;
		protected XactCurrencyControl _policyLimit;
        protected XactCurrencyControl _reserveAmountRow;
        protected SublimitsView _sublimits;

		protected CoverageLossModel _coverageLossModel;

		/// <summary>
		/// Copied from Arguments in OnCreateView; it shows the policy deductible and credit rows
		/// and makes UpdateDeductible compute the deductible from them.
		/// </summary>
		private bool _isDeductibleCreditAvailable = false;

		/// <summary>
		/// Set by LoadCoverageModel from the translated name and used as the title of an existing
		/// coverage.
		/// </summary>
		protected string _originalName;

		private CoverageNavigator _coverageNavigator;

		protected abstract BaseCoverageModel CoverageModel { get; }

		public override string Title
		{
			get { return IsNewCoverage ? Shared.Res.RS.COVERAGE : _originalName ; }
		}

		public override int ContentDescriptionResId
		{
			get
			{
				return Resource.String.this_is_the_coverage_edit_screen;
			}
		}
		public override string Tag
		{
			get
			{
				return FragmentTag;
			}
		}

		protected int CoverageId
		{
			get
			{
				// Bundle.GetInt returns 0 when the key was never stored.
				return Arguments.GetInt( CoverageIdTag );
			}
			set
			{
				Arguments.PutInt( CoverageIdTag, value );
			}
		}

		bool IsNewCoverage
		{
			get
			{
				return Arguments.GetBoolean( NewCoverageTag );
			}
		}

        public override void OnAttach( Context context )
		{
			base.OnAttach( context );

			// Throws when the host lacks a navigator, so _coverageNavigator is set for every later
			// call.
			if ( context is ICoverageNavigatorProvider provider )
				_coverageNavigator = provider.CoverageNavigator;
			else
				throw new Exception( "Host activity must implement ICoverageNavigatorProvider" );
		}

		protected abstract void LoadCoverageModel();

		public override void OnCreate( Bundle savedInstanceState )
		{
			base.OnCreate( savedInstanceState );
			HasOptionsMenu = true;

			// LoadCoverageModel must run here, before OnCreateView and OnCreateOptionsMenu,
			// because both read CoverageModel.IsReadOnly.
			_coverageLossModel = ModelManager.CurrentProjectModel.Coverage;
			LoadCoverageModel();
		}

		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			// canEdit is applied to each input control below; the sublimits view is not disabled
			// and stays clickable.
			var canEdit = !CoverageModel.IsReadOnly;
			_isDeductibleCreditAvailable = Arguments.GetBoolean( IsDeductibleCreditAvailableTag );
			var view = inflater.Inflate( Resource.Layout.CoverageAdd, container, false );

			_name = view.FindViewById<XactSpinner>( Resource.Id.name );
			_name.Title = Shared.Res.RS.LBL_COVERAGE_NAME_FULL;
			_name.SetListener( this );
			_name.Enabled = canEdit;

			_newNameEdit = view.FindViewById<XactEditText>( Resource.Id.new_name_edit );
			_newNameEdit.Title = Shared.Res.RS.LBL_COVERAGE_NAME_FULL;
			_newNameEdit.Enabled = canEdit;

			_type = view.FindViewById<XactSpinner>( Resource.Id.type );
			_type.Title = Shared.Res.RS.LBL_COVERAGE_TYPE;
			_type.Enabled = canEdit;

			_policyDeductible = view.FindViewById<XactCurrencyControl>( Resource.Id.policy_deductible );
			_policyDeductible.SetFocusListener( this );
			_policyDeductible.Title = Shared.Res.RS.POLICY_DEDUCTIBLE;
			_policyDeductible.Enabled = canEdit;

			_deductibleCredit = view.FindViewById<XactCurrencyControl>( Resource.Id.deductible_credit );
            _deductibleCredit.SetFocusListener( this );
			_deductibleCredit.Title = Shared.Res.RS.DEDUCTIBLE_CREDIT;
			_deductibleCredit.Enabled = canEdit;

			_policyDeductible.Visibility = _isDeductibleCreditAvailable ? ViewStates.Visible : ViewStates.Gone;
			_deductibleCredit.Visibility = _isDeductibleCreditAvailable ? ViewStates.Visible : ViewStates.Gone;

			_deductible = view.FindViewById<XactCurrencyControl>( Resource.Id.deductible );
			_deductible.Title = Shared.Res.RS.LBL_COVERAGE_DEDUCTIBLE;
			_deductible.Enabled = canEdit;

			_policyLimit = view.FindViewById<XactCurrencyControl>( Resource.Id.policy_limit );
			_policyLimit.Title = Shared.Res.RS.LBL_COVERAGE_POLICY_LIMIT;
			_policyLimit.Enabled = canEdit;

			_reserveAmountRow = view.FindViewById<XactCurrencyControl>( Resource.Id.reserveAmountRow );
			_reserveAmountRow.Title = Shared.Res.RS.LBL_COVERAGE_RESERVE;
			_reserveAmountRow.Enabled = canEdit;

			_sublimits = view.FindViewById<SublimitsView>( Resource.Id.sublimits );
			_sublimits.SetOnClickListener( this );

			return view;
		}

		public override void OnCreateOptionsMenu( IMenu menu, MenuInflater inflater )
		{
			inflater.Inflate( Resource.Menu.menu_coverage_edit, menu );
			// Save shows only for a new, editable coverage; an existing coverage is saved through
			// OnBackButton.
			menu.FindItem( Resource.Id.save ).SetVisible( !CoverageModel.IsReadOnly && IsNewCoverage );
		}

		public override bool OnOptionsItemSelected( IMenuItem item )
		{
			if ( item.ItemId == Resource.Id.save )
			{
				SaveAndReturn();
				return true;
			}

			return base.OnOptionsItemSelected( item );
		}

		protected override void LoadData()
		{
			_type.SetOptions( CoverageModel.GetAvailableCoverageTypes() );
			_deductible.CurrencyAmount = CoverageModel.Deductible;
			// Called after the amount is set so that, with credit available, a non-zero policy
			// deductible minus credit replaces the model value.
			UpdateDeductible( CoverageModel.Deductible );
			// The deductible row is hidden only when the model asks for it and credit is not
			// available.
			_deductible.Visibility = CoverageModel.HideDeductible && !_isDeductibleCreditAvailable ? ViewStates.Gone : ViewStates.Visible;
			_policyLimit.CurrencyAmount = CoverageModel.DisplayedPolicyLimit;
			_reserveAmountRow.CurrencyAmount = CoverageModel.ReserveAmount;
		}

		/// <summary>
		/// With credit available, the deductible is policy deductible minus credit. For example,
		/// 1000 − 250 = 750 is shown and locked. When the difference is within 0.009 of zero (both
		/// 0, or 500 and 500), the field is unlocked and set to the argument, which is 0 when
		/// called from the focus listener. Without credit, nothing changes.
		/// </summary>
		private void UpdateDeductible( double deductible = 0 )
		{
			if ( _isDeductibleCreditAvailable )
			{
				double calculatedValue = _policyDeductible.CurrencyAmount - _deductibleCredit.CurrencyAmount;

				if ( Math.Abs( calculatedValue ) > 0.009 )
				{
					_deductible.CurrencyAmount = calculatedValue;
					_deductible.Enabled = false;
				}
				else
				{
					_deductible.Enabled = true;
					_deductible.CurrencyAmount = deductible;
				}
			}
		}

		public override void SaveData()
		{
			// A read-only model is left untouched, and the view manager is not refreshed.
			if ( CoverageModel.IsReadOnly ) return;

            // A visible free-text field means the name comes from it instead of the spinner.
            CoverageModel.UntranslatedName = _newNameEdit.Visibility == ViewStates.Visible ? _newNameEdit.Text : _name.GetSelectedItem();
			// The saved deductible is whatever the control holds, including a value computed by
			// UpdateDeductible.
			CoverageModel.Deductible = _deductible.CurrencyAmount;
			CoverageModel.PolicyLimit = _policyLimit.CurrencyAmount;
			CoverageModel.ReserveAmount = _reserveAmountRow.CurrencyAmount;

			// The field states are refreshed only when the host provides view managers.
			if ( Context is IStateViewManagerProvider provider )
			{
				var viewMan = provider.GetViewManager( ViewManagerType.Coverage ) as CoverageViewManager;
				viewMan.AddOrUpdateCoverageFieldStates();
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage( NavigationPage.CoverageDetail );
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage( NavigationPage.CoverageDetail );
		}

		void SaveAndReturn()
		{
			SaveData();
			// SaveData has already stored the name even when empty; an empty name keeps the user
			// here with an error on the text field.
			if ( string.IsNullOrEmpty( CoverageModel.UntranslatedName ) )
				_newNameEdit.ShowError( Shared.Res.RS.ENTER_NAME );
			else
				_coverageNavigator.ReturnToCoverages();
		}

		public void OnItemSelected( XactSpinner view, string value, int position )
		{
			if ( view == _name )
			{
				// The free-text name field appears only while the spinner's selection equals the
				// new-coverage label.
				_newNameEdit.Visibility = _name.GetSelectedItem() == Shared.Res.RS.MOBILE_NEW_COVERAGE ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public void OnDeselected( XactSpinner view )
		{
			if ( view == _name )
			{
				_newNameEdit.Visibility = _name.GetSelectedItem() == Shared.Res.RS.MOBILE_NEW_COVERAGE ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public void OnClick( View view )
		{
			if ( view == _sublimits )
			{
				// The id and new flag are passed on so the sublimit screens can be rebuilt for
				// this coverage.
				_coverageNavigator.ShowSublimits( CoverageId, IsNewCoverage );
			}
		}

		public bool OnBackButton()
		{
			// A new coverage is removed from the loss model unsaved. An existing one goes through
			// SaveAndReturn, which stays on screen if the name is empty. Returning true marks the
			// back press as handled.
			if ( IsNewCoverage )
			{
				_coverageLossModel.RemoveCoverageWithId( CoverageId );
				_coverageNavigator.ReturnToCoverages();
			}
			else
				SaveAndReturn();

			return true;
		}

		void VelroFenEditTextFocusListener.OnFocusChange( XactEditText sender, bool hasFocus )
		{
			// The deductible is recomputed whenever either input gains or loses focus.
			if ( sender == _policyDeductible || sender == _deductibleCredit )
			{
				UpdateDeductible(); ///Calculates and sets the deductible if there is a valid deductible credit
			}
		}
	}
}
