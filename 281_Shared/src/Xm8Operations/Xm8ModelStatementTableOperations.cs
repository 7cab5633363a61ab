/*
 * Reads, adds, deletes and renames model opening statements in the ModelOpeningStatement table for
 * one profile code. Statements under the user instance 0 are keyed by the current user's Xid, and
 * those under any other instance by SharedXid. Instance, Xid and user code are copied from the
 * state when the object is built; the profile code comes from the state or from the caller. A
 * rename adds a copy under a generated name and then deletes the old entry, with both names held
 * as exclusions on the CompanyHeader table's extensions while this happens.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
	public class Xm8ModelStatementTableOperations : IXm8ModelStatementTableOperations
	{
		private IXm8State _xm8State;
		/// <summary>
		/// Length limit handed to Uniquify.MakeUnique when a rename needs a new name.
		/// </summary>
		const int MaxNameLength = 32;
		/// <summary>
		/// Xid used in keys and filters for any instance other than UserInstanceId.
		/// </summary>
		const int SharedXid = 0;
		public int InstanceId { get; set; }
		public int UserInstanceId { get { return 0; } }
		public long Xid { get; set; }
		public string ProfileCode { get; set; }
		public string UserCode { get; set; }

		public Xm8ModelStatementTableOperations(IXm8State xm8State)
		{
			Initialize(xm8State);
			ProfileCode = _xm8State.ProfileCode;
		}

		public Xm8ModelStatementTableOperations(IXm8State xm8State, string profileCode)
		{
			Initialize(xm8State);
			ProfileCode = profileCode;
		}

		/// <summary>
		/// These values are copied once, so later changes to the state's user or instance are not
		/// seen unless the public setters are used.
		/// </summary>
		private void Initialize(IXm8State xm8State)
		{
			_xm8State = xm8State;
			InstanceId = _xm8State.Instance;
			Xid = _xm8State.UserRecord.Xid;
			UserCode = _xm8State.UserCode;
		}

		public bool ModelStatementExists(int instance, string name)
		{
			// The Xid depends on the instance: ModelStatementExists(0, "A") filters on the user's
			// Xid, while ModelStatementExists(5, "A") filters on Xid 0.
			var filter = new ModelOpeningStatementFilter(instance, 
				instance == UserInstanceId ? Xid : SharedXid,
				false,
				ProfileCode,
                false,
                name);
			return _xm8State.Xm8Tables.ModelOpeningStatement.Count(filter, 1) > 0;
		}

		public bool UserModelStatementExists(string name)
		{
			var filter = new ModelOpeningStatementFilter(UserInstanceId, 
				Xid,
				false,
                ProfileCode,
                false,
                name);
			return _xm8State.Xm8Tables.ModelOpeningStatement.Count(filter, 1) > 0;
		}

		public ModelOpeningStatementData GetModelStatement(int instance, string name)
		{
			var key = (instance == UserInstanceId) ? new ModelOpeningStatementKey(instance, Xid, ProfileCode, name)
				: new ModelOpeningStatementKey(instance, SharedXid, ProfileCode, name);
			ModelOpeningStatementData data;
            // The bool returned by Get is ignored; callers such as RenameUserModelStatement test
            // the returned data for null instead.
            _xm8State.Xm8Tables.ModelOpeningStatement.Get(key, out data);

            return data;
        }

		public ModelOpeningStatementData GetUserModelStatement(string name)
		{
			return GetModelStatement(UserInstanceId, name);
		}

		public bool DeleteUserModelStatement(string name)
		{
			var filter = new ModelOpeningStatementFilter(UserInstanceId, 
				Xid,
				false,
                ProfileCode,
                false,
                name);
			return _xm8State.Xm8Tables.ModelOpeningStatement.Delete(filter);
		}

		/// <summary>
		/// Any exception from Add is reported as false, as is a false return value from Add.
		/// </summary>
		public bool AddUserModelStatement(ModelOpeningStatementData data)
		{
			// this create a new key along with the data
			try
			{
				return _xm8State.Xm8Tables.ModelOpeningStatement.Add(data);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
        /// Rename Custom Statement
        /// </summary>
        /// <returns>name - new unique name for custom statement, null if can't rename</returns>
        public string RenameUserModelStatement(string oldName)
        {
            // get the modelOpeningStatement by its name.
			var modelOpeningStatement = GetUserModelStatement(oldName);

			if (modelOpeningStatement == null)
			{
				return null;
			}

            // If the extensions are null, the ?. calls skip every exclusion step, and the rename
            // still proceeds.
            var extensions = _xm8State.Xm8Tables.CompanyHeader.Extensions;

			try
			{
            	// The fetched record is renamed in place and then added as a new entry, so its
            	// other fields carry over unchanged.
            	modelOpeningStatement.Name = GenerateUniqueName(oldName);
				extensions?.AddExclusion(modelOpeningStatement.Name);
            	extensions?.AddExclusion(oldName);

				if (!AddUserModelStatement(modelOpeningStatement))
				{
					return null;
				}

				// The old entry is deleted only after the add has succeeded, so a failed add
				// leaves the original in place. The result of the delete is ignored.
				DeleteUserModelStatement(oldName);

				return modelOpeningStatement.Name;
			}
			finally
			{
				// Runs on success, on a null return and on an exception, so neither name stays
				// excluded.
				extensions?.RemoveExclusion(modelOpeningStatement.Name);
            	extensions?.RemoveExclusion(oldName);
			}
        }

		public string GenerateUniqueName(string oldName)
        {
            var name = "";

            // MakeUnique is called again until it returns a name that no user statement in this
            // profile holds.
            do
            {
                name = Uniquify.MakeUnique(oldName, MaxNameLength,
                    (statementName) => !UserModelStatementExists(statementName));
            } while (UserModelStatementExists(name));

            return name;
        }
	}
}
