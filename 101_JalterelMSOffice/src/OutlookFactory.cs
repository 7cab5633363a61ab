/*
 * Creates an Outlook application object by COM activation of a fixed class ID. Any exception from
 * the type lookup, the creation or the cast becomes a failed Result with a message instead of
 * being thrown.
 */
using System;
using OutlookInterop = Microsoft.Office.Interop.Outlook;

namespace Jalterel.MSOffice
{
    internal static class OutlookFactory
    {
        internal static Result<OutlookInterop.Application> SafeMakeOutlook()
        {
            try
            {
                Type type = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
                var outlook = (OutlookInterop.Application)Activator.CreateInstance(type);
                return Result<OutlookInterop.Application>.OK(outlook);
            }
            catch
            {
                return Result<OutlookInterop.Application>.Fail("Probably don't have Outlook installed.");
            }
        }
    }
}
