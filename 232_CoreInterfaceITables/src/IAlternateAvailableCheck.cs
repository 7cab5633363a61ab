using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    //in an attempt to keep Instance.Data by itself, I've created this interface to do callbacks when the alternate tables are different
    //  this is for querying available columns
    public interface IAlternateAvailableCheck
    {
        /// <summary>
        /// The return value tells whether the check applied. The answer itself comes back through
        /// isAvailable.
        /// </summary>
        bool CheckIsAvailable(ICoreState coreState, AvailableEnum availableEnum, out bool isAvailable);
    }
}
