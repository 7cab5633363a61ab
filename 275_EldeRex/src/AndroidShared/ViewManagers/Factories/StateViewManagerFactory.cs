/*
 * Maps each ViewManagerType to a view manager for one ProjectModel. Each manager is built on first
 * request, from a helper that wraps the relevant parts of the model, and is then cached in its
 * field. Later requests for the same type return the same instance. The Required manager is
 * assembled from the other getters, so it shares those cached instances with direct requests. Any
 * type without a case throws NotImplementedException.
 */
using Shared;
using Shared.Interfaces;
using Shared.Project;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using EldeRex.ClaimInfo.Insured;
using EldeRex.ClaimInfo.Dates;
using EldeRex.ClaimInfo.Personnel;
using EldeRex.ClaimInfo.Loss;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.ClaimInfo.Coverages;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using EldeRex.ClaimInfo.TypeOfEstimate;
using EldeRex.ClaimInfo.Addons;
using EldeRex.ClaimInfo.CDM;
using EldeRex.Required;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace EldeRex.AndroidShared.ViewManagers.Factories
{
	public class StateViewManagerFactory : Java.Lang.Object, IStateViewManagerFactory
	{
		/// <summary>
		/// Cached managers stay null until their type is first requested and are never replaced
		/// afterwards.
		/// </summary>
		InsuredViewManager _insuredViewManager;
		DatesViewManager _datesViewManager;
		PersonnelViewManager _personnelViewManager;
		LossViewManager _lossViewManager;
		PricingViewManager _pricingViewManager;
		CoverageViewManager _coverageViewManager;
		TypeOfEstimateViewManager _typeOfEstimateViewManager;
		AddOnsViewManager _addOnsViewManager;
		CDMViewManager _cdmViewManager;
		RequiredViewManager _requiredViewManager;

		readonly ProjectModel _projectModel;
		readonly IPreferences _preferences;

		public StateViewManagerFactory(ProjectModel projectModel, IPreferences preferences)
		{
			_preferences = preferences;
			_projectModel = projectModel;
		}

		/// <summary>
		/// Types that are never requested are never constructed, so their helpers never touch the
		/// model.
		/// </summary>
		public IStateViewManager CreateViewManager(ViewManagerType viewManagerType)
		{
			switch (viewManagerType)
			{
				case ViewManagerType.Insured:
					return GetInsuredViewManager();

				case ViewManagerType.Dates:
					return GetDatesViewManager();

				case ViewManagerType.Personnel:
					return GetPersonnelViewManager();

				case ViewManagerType.Loss:
					return GetLossViewManager();

				case ViewManagerType.Coverage:
					return GetCoverageViewManager();

				case ViewManagerType.Pricing:
					return GetPricingViewManager();

				case ViewManagerType.AddOns:
					return GetAddOnsViewManager();

				case ViewManagerType.TypeOfEstimate:
					return GetTypeOfEstimateViewManager();

				case ViewManagerType.CDM:
					return GetCDMViewManager();

				case ViewManagerType.Required:
					return GetRequiredViewManager();

				default:
					throw new NotImplementedException();
			}
		}

		InsuredViewManager GetInsuredViewManager()
		{
			if (_insuredViewManager == null)
			{
				// The insured helper gets an estimate-data operations wrapper built over the
				// project's EstimateData, along with the model and preferences.
				IXm8EstDataOperations operations = new Xm8EstDataOperations(_projectModel.EstimateData);
				var helper = new Ixdalor.Helpers.InsuredHelper(_projectModel, _preferences, operations);
				_insuredViewManager = new InsuredViewManager(helper);
			}

			return _insuredViewManager;
		}

		DatesViewManager GetDatesViewManager()
		{
			if (_datesViewManager == null)
			{
				// The read-only flag is passed as a bool when the manager is created. The cached
				// manager keeps that value even if the claim's flag changes later.
				_datesViewManager = new DatesViewManager(_projectModel.Dates, _projectModel.AdminInfo.IsClaimReadOnly);
			}

			return _datesViewManager;
		}

		PersonnelViewManager GetPersonnelViewManager()
		{
			if (_personnelViewManager == null)
			{
				var helper = new PersonnelViewManagerHelper(_projectModel.Personnel, _projectModel.Inspection, _projectModel.EstimateData.Xm8State);
				_personnelViewManager = new PersonnelViewManager(helper);
			}

			return _personnelViewManager;
		}

		LossViewManager GetLossViewManager()
		{
			if (_lossViewManager == null)
			{
				var lossInfo = _projectModel.LossInfo;
				var scopeType = _projectModel.ScopeType;

				var helper = new LossViewManagerHelper(_projectModel, lossInfo, scopeType);
				// The loss manager is the only one given a date-time picker helper, created fresh
				// here.
				_lossViewManager = new LossViewManager(helper, new DateTimePickerHelper());
			}

			return _lossViewManager;
		}

		PricingViewManager GetPricingViewManager()
		{
			if (_pricingViewManager == null)
			{
				var helper = new PricingViewManagerHelper(_projectModel);
				_pricingViewManager = new PricingViewManager(helper);
			}

			return _pricingViewManager;
		}

		CoverageViewManager GetCoverageViewManager()
		{
			if (_coverageViewManager == null)
			{
				// The coverage helper receives only whether the project type is FemaFlood. The
				// cast throws InvalidCastException if EstimateDoc is not a ProjectDoc.
				var helper = new CoverageViewManagerHelper(((ProjectDoc)_projectModel.EstimateData.EstimateDoc).Info.ProjType == Ixrerio.Data.ProjDoc.ProjectType.FemaFlood);
				_coverageViewManager = new CoverageViewManager(helper);
			}

			return _coverageViewManager;
		}

		TypeOfEstimateViewManager GetTypeOfEstimateViewManager()
		{
			if (_typeOfEstimateViewManager == null)
			{
				// Type of estimate and CDM read the Adm section of the same ProjectDoc cast.
				var helper = new TypeOfEstimateViewManagerHelper(_projectModel.LossInfo, ((ProjectDoc)_projectModel.EstimateData.EstimateDoc).Adm);
				_typeOfEstimateViewManager = new TypeOfEstimateViewManager(helper);
			}

			return _typeOfEstimateViewManager;
		}

		AddOnsViewManager GetAddOnsViewManager()
		{
			if (_addOnsViewManager == null)
			{
				var helper = new AddOnsViewManagerHelper(_projectModel.Addons);
				_addOnsViewManager = new AddOnsViewManager(helper);
			}

			return _addOnsViewManager;
		}

		CDMViewManager GetCDMViewManager()
		{
			if (_cdmViewManager == null)
			{
				var helper = new CDMViewManagerHelper(((ProjectDoc)_projectModel.EstimateData.EstimateDoc).Adm);
				_cdmViewManager = new CDMViewManager(helper);
			}

			return _cdmViewManager;
		}

		RequiredViewManager GetRequiredViewManager()
		{
			if (_requiredViewManager == null)
			{
				// The order is insured, dates, personnel, coverage and pricing, then add-ons if
				// shown, then type of estimate for contractor projects or loss otherwise, and
				// finally CDM if shown. For example, a contractor project that shows add-ons but
				// not CDM yields 7 managers.
				var stateViewManagers = new List<IStateViewManager>();
				stateViewManagers.Add(GetInsuredViewManager());
				stateViewManagers.Add(GetDatesViewManager());
				stateViewManagers.Add(GetPersonnelViewManager());
				stateViewManagers.Add(GetCoverageViewManager());
				stateViewManagers.Add(GetPricingViewManager());

				// These flags are read once, when the Required manager is first built. Later
				// changes do not alter its cached list.
				if (_projectModel.ShouldShowAddons)
				{
					stateViewManagers.Add(GetAddOnsViewManager());
				}

				if (_projectModel.IsContractorType)
				{
					stateViewManagers.Add(GetTypeOfEstimateViewManager());
				}
				else
				{
					stateViewManagers.Add(GetLossViewManager());
				}

				if (_projectModel.ShouldShowCDM)
				{
					stateViewManagers.Add(GetCDMViewManager());
				}

				var helper = new RequiredViewManagerHelper(_projectModel);
				_requiredViewManager = new RequiredViewManager(stateViewManagers, helper);
			}

			return _requiredViewManager;
		}
	}
}
