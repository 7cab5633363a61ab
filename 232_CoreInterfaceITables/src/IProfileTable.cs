/*
 * Extends IBaseProfileTable with a CopyProfile method that takes source and target instance
 * numbers and profile codes.
 */
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    public interface IProfileTable : IBaseProfileTable
    {
        bool CopyProfile(int fromInstance, int toInstance, string fromProfile, string toProfile);
    }
}
