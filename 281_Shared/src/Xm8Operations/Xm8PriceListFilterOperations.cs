/*
 * Reads, adds, deletes and renames price list filters in the PriceListFilter table. Every key and
 * filter is built from user instance 0 and the current user's Xid, which is read from the state on
 * each call. Reading a filter also records its type in Type. A rename fetches the filter, adds a
 * copy under a generated code and deletes the old one, with both codes held as exclusions on the
 * table's extensions meanwhile.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
	public class Xm8PriceListFilterOperations : IXm8PriceListFilterOperations
	{
		private IXm8State _xm8State;
		/// <summary>
		/// Length limit handed to Uniquify.MakeUnique for generated codes.
		/// </summary>
		const int MaxCodeLength = 30;
		public int InstanceId { get; set; }
		public int UserInstanceId { get { return 0; } }
		public string UserCode { get { return _xm8State.UserCode; } }
		public string ProfileCode { get; set; }
		/// <summary>
		/// Unlike InstanceId and ProfileCode, which are copied at construction, this is read live
		/// from the state.
		/// </summary>
		public long Xid { get { return _xm8State.UserRecord.Xid; } }
		public int Type { get; set; }
		public bool ByInstance { get; set; }
		
		public Xm8PriceListFilterOperations(IXm8State xm8State)
		{
			Initialize(xm8State);
		}

		private void Initialize(IXm8State xm8State)
		{
			_xm8State = xm8State;
			InstanceId = _xm8State.Instance;
			ProfileCode = _xm8State.ProfileCode;
		}

		public PLFilterDocData GetPriceListFilterDocData(int instance, string code)
		{
			PLFilterDocData plFilterDocData;
			var keyItem = new PriceListFilterKeyItem(UserInstanceId, Xid, code);
			_xm8State.Xm8Tables.PriceListFilter.Get(keyItem, out plFilterDocData);
			if (plFilterDocData != null)
			{
				// Type is set only on a hit, so a miss leaves the value from the previous
				// successful read.
				Type = (int)plFilterDocData.Type;
			}

			return plFilterDocData;
		}

        public bool AddPriceListFilter(PLFilterDocData data)
		{
			// this create a new key along with the data
			try
			{
				// Success here means only that Add did not throw; its return value is not checked.
				_xm8State.Xm8Tables.PriceListFilter.Add(data);
			}
			catch
			{
				return false;
			}
			return true;
		}

        public bool DeletePriceListFilter(string name)
        {
            // The filter has the same shape as the one in PriceListFilterExists, so a delete
            // matches what that check reports.
            var filter = new PLFilterFilter(UserInstanceId, Xid, false, name);
            return _xm8State.Xm8Tables.PriceListFilter.Delete(filter);
        }

         /// <summary>
        /// rename an existing price list filter
        /// </summary>
        /// <param name="oldCode">current code</param>
        /// <returns>name - new name for the price list filter, null if can't rename</returns>
        public string RenamePriceListFilter(string oldCode)
        {
            // get the price list filter by its code.
			var plFilterDocData = GetPriceListFilterDocData(InstanceId, oldCode);

			if (plFilterDocData == null)
			{
				return null;
			}

			// A null extensions object makes every exclusion call below a no-op.
			var extensions = _xm8State.Xm8Tables.PriceListFilter.Extensions;

			try
			{
				// The fetched data is renamed in place and then added as a new entry.
				plFilterDocData.Name = GenerateUniqueCode(oldCode);
				extensions?.AddExclusion(plFilterDocData.Name);
				extensions?.AddExclusion(oldCode);

				if (!AddPriceListFilter(plFilterDocData))
				{
					return null;
				}

				// The delete runs only after the add has succeeded, so a failure keeps the old
				// filter; the delete's own result is ignored.
				DeletePriceListFilter(oldCode);

				return plFilterDocData.Name;
			}
			finally
			{
				// Runs on every exit path, including exceptions, so both codes are released.
				extensions?.RemoveExclusion(plFilterDocData.Name);
				extensions?.RemoveExclusion(oldCode);
			}
        }

        public bool PriceListFilterExists(string name)
        {
            // check to see if name is taken
            var filter = new PLFilterFilter(UserInstanceId, Xid, false, name);
            return _xm8State.Xm8Tables.PriceListFilter.Count(filter, 1) > 0;
        }

         /// <summary>
        /// Generate unique code string for desired prefix.
        /// </summary>
        /// <param name="oldCode">desired code prefix</param>
        /// <returns>unique code</returns>
        public string GenerateUniqueCode(string oldCode)
        {
            var code = "";
            // MakeUnique is repeated until the code it returns is not taken by one of the user's
            // filters.
            do
            { 
                code = Uniquify.MakeUnique(oldCode, MaxCodeLength,
                    filterCode => !PriceListFilterExists(filterCode));
            } while (PriceListFilterExists(code));

            return code;
		}
	}
}
