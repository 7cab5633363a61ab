/*
 * Carries an IXm8State and three profile collections for code in this assembly to read, all passed
 * to the constructor and stored as the same references. RefreshSmartLists and CleanUpMemory have
 * empty bodies, so calling them changes nothing.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class DocumentModulesControlModel : IModel
    {
        [NotNull] internal Dictionary<string, string> ProfileFilterAndLookup;  
        [NotNull] internal List<string> ProfilesAllowingMOSEdit;

        public DocumentModulesControlModel(IXm8State xm8State, [NotNull] Dictionary<string, string> profileFilterAndLookup,
            [NotNull] HashSet<string> profilesAllowingCHEdit,
            [NotNull] List<string> profilesAllowingMOSEdit)
        {
            Xm8State = xm8State;
            ProfileFilterAndLookup = profileFilterAndLookup;
            ProfilesAllowingMOSEdit = profilesAllowingMOSEdit;
            // The set passed as profilesAllowingCHEdit lands in ProfilesAllowingCompanyHeaderEdit.
            // Its private setter and Xm8State's mean only the constructor assigns them.
            ProfilesAllowingCompanyHeaderEdit = profilesAllowingCHEdit;
        }

        public IXm8State Xm8State { get; private set; }
        internal HashSet<string> ProfilesAllowingCompanyHeaderEdit { get; private set; }

        public void RefreshSmartLists()
        {
        }

        public void CleanUpMemory()
        {
        }
    }
}
