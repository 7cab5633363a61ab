/*
 * Builds an IFieldStateSaver for a given StateType and id string.
 */
using EldeRex.AndroidShared.ViewHolders.Savers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Factories
{
    public interface IStateSaverFactory
    {
        IFieldStateSaver CreateSaver(StateType stateType, string id);
    }
}
