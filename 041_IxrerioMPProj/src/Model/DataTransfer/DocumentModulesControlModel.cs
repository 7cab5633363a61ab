/*
 * Carries the state and three profile lookups for a document modules control, all passed to the
 * constructor and kept as the same references.
 */
using System.Windows;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables;
using System.Collections.Generic;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class DocumentModulesControlModel : IModel
	{
		[NotNull]
		internal Dictionary<string, string> ProfileFilterAndLookup;

		internal HashSet<string> ProfilesAllowingCompanyHeaderEdit { get; private set; }

		[NotNull]
		internal List<string> ProfilesAllowingMOSEdit;

		public IXm8State Xm8State { get; private set; }

		public DocumentModulesControlModel(IXm8State xm8State, 
			[NotNull] Dictionary<string, string> profileFilterAndLookup,
			[NotNull] HashSet<string> profilesAllowingCHEdit,
			[NotNull] List<string> profilesAllowingMOSEdit)
		{
			Xm8State = xm8State;
			ProfileFilterAndLookup = profileFilterAndLookup;
			ProfilesAllowingMOSEdit = profilesAllowingMOSEdit;
			ProfilesAllowingCompanyHeaderEdit = profilesAllowingCHEdit;
		}

		/// <summary>
		/// Both methods below have empty bodies, so calling them has no effect.
		/// </summary>
		public void RefreshSmartLists() {}

		public void CleanUpMemory()
		{
		}
	}
}
