/*
 * Holds one settable, process-wide XidClient in a static property.
 */
using Fendanex.Services.Xid;

namespace Core.Sys
{
    public static class FendanexServiceLocator
    {
        public static IXidClient XidClient { get; set; }
    }
}
