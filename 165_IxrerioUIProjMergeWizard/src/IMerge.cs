/*
 * Declares one Save operation that reports its outcome as a boolean.
 */
namespace Ixrerio.UI.ProjMergeWizard
{
    interface IMerge
    {
        bool Save();
    }
}
