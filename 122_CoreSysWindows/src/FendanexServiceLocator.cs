/*
 * Holds one shared IXidClient that any code can read or replace.
 */
using Fendanex.Services.Xid;

namespace Core.Sys.Windows
{
    public static class FendanexServiceLocator 
    {
        public static IXidClient XidClient { get; set; }
    }
}
