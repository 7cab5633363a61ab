/*
 * Reports the Outlook version string, starting a new COM instance on each read and returning
 * "unknown" when Outlook cannot be created.
 */
using System;

namespace Jalterel.MSOffice
{
    public static class OutlookInfo
    {
        public const Int32 Outlook2013MajorVersion = 15;
        
        public static String Version => OutlookFactory.SafeMakeOutlook().OnSuccess
        (
            outlook => Result<String>.OK(outlook.Version)
        ).InCaseOfFailure(() => "unknown");
    }
}
