/*
 * Holds the settings that the Options dialog edits. Initialize must be called to set the defaults,
 * because until then every field holds its type default, including a null SearchCriteria. The
 * default labor efficiency type depends on whether the core state reports labor efficiency tables
 * as available. Dispose releases the SearchCriteria object that this container creates and owns.
 */
#region using
using System;
using Ixrerio.Data;
using Ixrerio.UI.PLControls;

using Ixrerio.Busi.PLData;
using Core.Interface.ITables;
#endregion

namespace Ixrerio.UI.PLWriter2
{
	/// <summary>
	/// Simple data container for the Options form
	/// </summary>
	public class OptData : IDisposable
	{
		#region Private Properties
		private bool						_saveToDisk;
		/// <summary>
		/// Backup interval in minutes. The Options dialog treats 0 as automatic backup turned off.
		/// </summary>
		private int							_backupInterval;
		private KeepUnitPrices				_keepPrices;
		private PasteDuplicates				_duplicates;
		private SearchCriteria				_searchCriteria;
		private LaborEfficienciesType		_labEff;
		#endregion

		#region Public Properties
		public bool SaveToDisk
		{
			get { return _saveToDisk; }
			set {_saveToDisk = value; }
		}

		public int BackupInterval
		{
			get { return _backupInterval; }
			set {_backupInterval = value; }
		}

		public KeepUnitPrices KeepPrices
		{
			get { return _keepPrices; }
			set {_keepPrices = value; }
		}

		public PasteDuplicates Duplicates
		{
			get { return _duplicates; }
			set {_duplicates = value; }
		}

		public SearchCriteria SearchCriteria
		{
			get { return _searchCriteria; }
			set {_searchCriteria = value; }
		}
		
		public LaborEfficienciesType LaborEfficiencies
		{
			get { return _labEff; }
			set
            {
                _labEff = value;
            }
		}

        #endregion

		#region Public methods

		public void Initialize(ICoreState coreState)
		{
			_saveToDisk = false;
			_backupInterval = 10;			// minutes
			_keepPrices = KeepUnitPrices.NotSet;
			_duplicates = PasteDuplicates.Prompt;
			// The default search uses partial word matching, AND combination and empty search
			// text, and SetAll(true) is then applied to it.
			_searchCriteria = new SearchCriteria(WordCriteria.Partial, SearchStringCriteria.And, string.Empty);
			_searchCriteria.SetAll(true);

			_labEff = (coreState.IsAvailable(AvailableEnum.LaborEfficiencyTables)) ? LaborEfficienciesType.RSRWithFactor : LaborEfficienciesType.NewConstruction;
		}

	    #endregion

		#region IDisposable implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// When disposing is false, nothing is released. The null check and reset make a second
		/// Dispose call do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_searchCriteria != null)
				{
					_searchCriteria.Dispose();
					_searchCriteria = null;
				}
			}
		}
		#endregion

	}
}
