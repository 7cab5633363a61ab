/*
 * Declares the callback signature for reporting export progress: steps, status, maximum.
 */
namespace Ixrerio.Busi.ThirdParty
{
    public delegate void ExportProgressEventHandler(int steps, string status, int max);
}
