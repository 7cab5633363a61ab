using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using FieldAccessEnum = Jalterel.Core.Project.FieldAccessEnum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Sketch.CoreInterface;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// support for EstimateData Objects that do not exist consistently between codes
	/// </summary>
	public class RoofFactorSettings
	{
		private readonly FactorOptionsDoc _defaultOptions;
		private readonly RoofingFactorsDoc _factors;
		private readonly Dictionary<FactorTypeEnum, string> _factorTypeList;
		private readonly List<string> _itemFilters;
		private readonly List<string> _roofTypeNames;

		public RoofFactorSettings([NotNull] IXm8State xm8State)
		{
			// The null check runs before any member of xm8State is read, so a missing state fails
			// here with the parameter name instead of deep inside the option lookups.
			if (xm8State == null)
			{
				throw new ArgumentNullException("xm8State");
			}
			/// the type of the factors, full or partial is determined by a global setting.
			ReplaceOnly = xm8State.IsAvailable(AvailableEnum.RoofFactorPartialGlobalSetting);
			/// get the settings and other data that we need to calc roofing factors.
			_defaultOptions = xm8State.RoofingFactorOptions.FactorOptions;
			// Both documents are read once here; later changes to the state's roofing options are
			// not seen by this instance.
			_factors = xm8State.RoofingFactorOptions.RoofingFactors;
			/// cache the factor types, these are a function of the pricelist code.
			_factorTypeList = _defaultOptions.FactorTypes.GetFactorList(xm8State.CultureCode);
			/// cache the type names
			FactorTypeNames = new
			List<string>(
				_factorTypeList.OrderBy(element => element.Key).Select(val => val.Value));
			/// cache the item filter names.
			_itemFilters = _defaultOptions.FactorItemFilters.ToList();
			/// add the OTHER gruop.
			_itemFilters.Add(Ixrerio.Data.Res.RS.FILTER_OTHER);
			/// cache the roof type names.
			_roofTypeNames = _factors.GetRoofingNames();
		}

		/// <summary>
		/// the type of the factors, full or partial is determined by a global/state setting.
		/// </summary>
		public bool ReplaceOnly { get; private set; }
		/// <summary>
		/// tells the UI to show the options or not.
		/// </summary>
		public bool ShowOptions { get { return _defaultOptions.OptionAccess.CompareTo(FieldAccessEnum.Hidden) > 0; } }
		/// <summary>
		/// tells the UI to enabled the options or now so the user can set them.
		/// </summary>
		public bool OptionsEnabled { get { return _defaultOptions.OptionAccess.CompareTo(FieldAccessEnum.Disabled) > 0; } }
		/// <summary>
		/// tells the UI to show the factor type combo.
		/// </summary>
		public bool ShowType
		{
			// Type visibility needs both the overall option access and the type access above
			// NoAccess; either one at NoAccess hides the combo.
			get
			{
				return ShowOptions == true &&
					   _defaultOptions.TypeAccess.CompareTo(FieldAccessEnum.Hidden) > 0;
			}
		}
		/// <summary>
		/// tells the UI to show/hide the roof type age combo.
		/// </summary>
		public bool ShowRoofTypeAge
		{
			get
			{
				return ShowOptions == true &&
					   _defaultOptions.AgeAccess.CompareTo(FieldAccessEnum.Hidden) > 0;
			}
		}
		/// <summary>
		/// tells the UI to show/hide the filter combo
		/// </summary>
		public bool ShowFilter
		{
			get
			{
				return ShowOptions == true &&
					   _defaultOptions.FilterAccess.CompareTo(FieldAccessEnum.Hidden) > 0;
			}
		}
		public bool TypeEnabled
		{
			// Enabling requires access above ViewOnly, so ViewOnly shows the combo but leaves it
			// disabled.
			get
			{
				return OptionsEnabled == true &&
					   _defaultOptions.TypeAccess.CompareTo(FieldAccessEnum.Disabled) > 0;
			}
		}
		/// <summary>
		/// tells the UI to enable the filter combo
		/// </summary>
		public bool FilterEnabled
		{
			get
			{
				return OptionsEnabled == true &&
					   _defaultOptions.FilterAccess.CompareTo(FieldAccessEnum.Disabled) > 0;
			}
		}
		/// <summary>
		/// name of the option set
		/// </summary>
		public string RoofFactorOptionsLabel { get { return _defaultOptions.Name; } }
		/// <summary>
		/// names of the enabled factor types.
		/// </summary>
		public List<string> FactorTypeNames { get; private set; }
		/// <summary>
		/// the names of the roofing types.
		/// </summary>
		public IEnumerable<string> RoofTypeOptions { get { return _roofTypeNames; } }
		/// <summary>
		/// names of the item filters.
		/// </summary>
		public IEnumerable<string> ItemFilterOptions { get { return _itemFilters; } }
		/// <summary>
		/// the default factor type.
		/// </summary>
		public FactorTypeEnum DefaultFactorType { get { return _defaultOptions.FactorTypes.GetDefault().InCaseOfNull(() => new FactorTypeDoc()).EnumType; } }
		/// <summary>
		/// the default filter
		/// </summary>
		public FactorItemFilterDoc DefaultFilter
		{
			get
			{
				return _defaultOptions.FactorItemFilters.GetDefault().InCaseOfNull(() => new FactorItemFilterDoc());
			}
		}
		/// <summary>
		/// get a filter given the name
		/// </summary>
		public string GetFilterByName(string name)
		{
			return _defaultOptions.FactorItemFilters.GetFilterByName(name);
		}

		/// <summary>
		/// convert the supplied string to a FactorTypeEnum
		/// </summary>
		public FactorTypeEnum GetFactorTypeFromName(string name)
		{
			if (!_factorTypeList.ContainsValue(name))
			{
				throw new ArgumentException("name");
			}
			// The earlier ContainsValue check guarantees First finds a match; if two types share a
			// display name, the first one in dictionary order wins.
			return _factorTypeList.First(element => element.Value == name).Key;
		}
		/// <summary>
		/// convert the FactoryTypeEnum into it's associated name.
		/// </summary>
		public string GetFactorNameFromType(FactorTypeEnum factorType)
		{
			// An unknown type throws rather than returning an empty name, so callers must only
			// pass types taken from this pricelist's factor list.
			if (!_factorTypeList.ContainsKey(factorType))
			{
				throw new ArgumentException("factorType");
			}
			return _factorTypeList.First(element => element.Key == factorType).Value;
		}
		/// <summary>
		/// get the factor percent given the age and type of the roof.
		/// </summary>
		public int GetFactorPercent(int age, string type)
		{
			int percent;
			// The roof type name is resolved to a roofing type before the lookup, so an unknown
			// name and an out-of-range age both end in the 100 fallback below.
			if (!_factors.GetPercentage(age, _factors.GetRoofingType(type), out percent))
			{
				/// if it fails for any reason, we just set it to 100%.
				return 100;
			}
			// The percent is returned as the lookup produced it, with no clamping; a table value
			// of 80 comes back as 80.
			return percent;
		}
	}
}
