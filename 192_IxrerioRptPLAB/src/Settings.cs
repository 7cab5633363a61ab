/*
 * Holds the filter and layout options for the price-list report. These are lists of categories,
 * activities and coverages, plus flags that exclude kinds of items and market conditions. The copy
 * constructor and Assign duplicate another instance. AllItemActSettingsIncluded reports whether
 * any activity or market-condition filter is set.
 */
using System;
using System.Collections.Generic;

using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data;

namespace Ixrerio.Rpt.PLAB
{
	public class Settings
	{
		List<String> _categories;
		Boolean _excludeTaxes;
		String _jurisdiction;
		Boolean _noDefinitions;
		Boolean _doubleSpaced;
		/// <summary>
		/// A null list counts as no activity filter in AllItemActSettingsIncluded.
		/// </summary>
		List<String> _activities;
		Boolean _excludeOPItems;
		Boolean _excludeNonOPItems;
		Boolean _excludeTaxableItems;
		Boolean _excludeExemptItems;
		List<CovBaseType> _coverages;
		Boolean _excludePosMktCond;
		Boolean _excludeNegMktCond;
		Boolean _excludeZeroMktCond;

		public Settings()
		{
		}

		public Settings(Settings peer)
		{
			Assign(peer);
		}

		/// <summary>
		/// A self-assignment returns at once. Any other peer must be non-null, because its fields
		/// are read directly.
		/// </summary>
		public void Assign(Settings peer)
		{
			if (this == peer)
			{
				return;
			}

			// Every field is copied. The lists are copied into new lists, so later changes to the
			// peer's lists do not show here. A null peer list is copied as null.
			_categories = peer._categories == null ? null : new List<String>(peer._categories);
			_excludeTaxes = peer._excludeTaxes;
			_activities = peer._activities == null ? null : new List<String>(peer._activities);
			_excludeOPItems = peer._excludeOPItems;
			_excludeNonOPItems = peer._excludeNonOPItems;
			_excludeTaxableItems = peer._excludeTaxableItems;
			_excludeExemptItems = peer._excludeExemptItems;
			_coverages = peer._coverages == null ? null : new List<CovBaseType>(peer._coverages);
			_excludePosMktCond = peer._excludePosMktCond;
			_excludeNegMktCond = peer._excludeNegMktCond;
			_excludeZeroMktCond = peer._excludeZeroMktCond;
			// These three are read through properties, which return the same fields.
			_noDefinitions = peer.NoDefinitions;
			_doubleSpaced = peer.DoubleSpaced;
			_jurisdiction = peer.Jurisdiction;
		}

		/// <summary>
		/// True only when the activity list is null and all three market-condition flags are false.
		/// An empty but non-null activity list still counts as a filter and gives false.
		/// </summary>
		public Boolean AllItemActSettingsIncluded()
		{
			return _activities == null && _excludePosMktCond == false && _excludeNegMktCond == false && _excludeZeroMktCond == false;
		}

		/// <summary>
		/// Unlike Assign, the list setters keep the caller's list reference, so later changes the
		/// caller makes to that list show here.
		/// </summary>
		public List<String> Categories
		{
			get { return _categories; }
			set { _categories = value; }
		}

		public Boolean ExcludeTaxes
		{
			get { return _excludeTaxes; }
			set { _excludeTaxes = value; }
		}

		public String Jurisdiction
		{
			get { return _jurisdiction; }
			set { _jurisdiction = value; }
		}

		public Boolean NoDefinitions
		{
			get { return _noDefinitions; }
			set { _noDefinitions = value; }
		}

		public Boolean DoubleSpaced
		{
			get { return _doubleSpaced; }
			set { _doubleSpaced = value; }
		}

		public List<String> Activities
		{
			get { return _activities; }
			set { _activities = value; }
		}

		public Boolean ExcludeOPItems
		{
			get { return _excludeOPItems; }
			set { _excludeOPItems = value; }
		}

		public Boolean ExcludeNonOPItems
		{
			get { return _excludeNonOPItems; }
			set { _excludeNonOPItems = value; }
		}

		public Boolean ExcludeTaxableItems
		{
			get { return _excludeTaxableItems; }
			set { _excludeTaxableItems = value; }
		}

		public Boolean ExcludeExemptItems
		{
			get { return _excludeExemptItems; }
			set { _excludeExemptItems = value; }
		}

		public List<CovBaseType> Coverages
		{
			get { return _coverages; }
			set { _coverages = value; }
		}

		public Boolean ExcludePositiveMktCond
		{
			get { return _excludePosMktCond; }
			set { _excludePosMktCond = value; }
		}

		public Boolean ExcludeNegativeMktCond
		{
			get { return _excludeNegMktCond; }
			set { _excludeNegMktCond = value; }
		}

		public Boolean ExcludeZeroMktCond
		{
			get { return _excludeZeroMktCond; }
			set { _excludeZeroMktCond = value; }
		}
	}
}
