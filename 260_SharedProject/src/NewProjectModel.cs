using System.Collections.Generic;
using System.Linq;
using Shared.Interfaces;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Data;

namespace Shared.Project
{
	public class NewProjectModel
	{
		IXm8State _xm8State;
		readonly IXm8EstimateOperations _xm8EstimateOperations;
		IPreferences _preferences;

		public NewProjectModel(IXm8EstimateOperations xm8EstimateOperations, IPreferences preferences)
		{
			_xm8EstimateOperations = xm8EstimateOperations;
			_xm8State = _xm8EstimateOperations.Xm8State;
			_preferences = preferences;
		}

		/// <summary>
		/// The project-type choice is shown only where the state reports PROJECT_NEW_NBSDESIGN as
		/// available.
		/// </summary>
		public bool ShouldShowProjectType => _xm8EstimateOperations.IsAvailable(AvailableEnum.PROJECT_NEW_NBSDESIGN);

		public bool ShouldShowNewProjectScreen
		{
			get
			{
				// Without the project-type choice, the screen is still needed when more than one
				// profile is synced or any synced profile passes IsSolveLio. A null profile list
				// gives false.
				if (!ShouldShowProjectType)
				{
					string[] syncedProfiles = _preferences.SyncedProfileCodes;
					return syncedProfiles?.Count() > 1 
					    || syncedProfiles != null && syncedProfiles.Any(IsSolveLio);
				}

				return true;
			}
		}

		/// <summary>
		/// Only the exact codes "2T" and "CP" match. The comparison is case-sensitive and null
		/// gives false.
		/// </summary>
		public bool IsSolveLio(string profileCode)
		{
			return profileCode == "2T" || profileCode == "CP";
		}

		public string GetMaskForProfile(string profileCode)
		{
			return _xm8EstimateOperations.GetMaskForProfile(profileCode);
		}

		// The built TypeOfLossModel (145's) takes the state's translator.
		public List<LossTypeData> GetTypesOfLossForProfile(string profileCode)
		{
			var xm8Profile = _xm8State.GetXm8TablesForProfile(profileCode).ProfileData;
			var model = new TypeOfLossModel(xm8Profile, _xm8State.Translator);
			return model.TypeOfLossList;
		}
	}
}
