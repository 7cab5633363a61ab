/*
 * Converts between profile codes and profile names by delegating to ProfileUtils with the state's
 * CoreTables; the only state held is the IXm8State supplied at construction.
 */
using Core.Interface.IDatabase;
using Core.Interface.ITables;

using Ixrerio.Busi;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8ProfileOperations : IXm8ProfileOperations
    {
        private readonly IXm8State _xm8State;

        public Xm8ProfileOperations(IXm8State xm8State) { _xm8State = xm8State; }

        public string GetProfileName(string profileCode)
        {
            return ProfileUtils.GetProfileName(profileCode, _xm8State.CoreTables);
        }
        public string GetProfileCode(string profileName)
        {
            return ProfileUtils.GetProfileCode(profileName, _xm8State.CoreTables);
        }
    }
}
