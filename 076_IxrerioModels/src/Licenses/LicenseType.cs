/*
 * Enumerates license kinds with fixed numbers from 1 to 6 and a display Description for each.
 */
using System.ComponentModel;

namespace Ixrerio.Models.Licenses
{
    /// <summary>
    /// Exposes the types of licenses available.
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// Numbering starts at 1, so default(LicenseType), which is 0, matches no named member.
        /// </summary>
        [Description("Jalterel")]
        Jalterel = 1,
        [Description("Jalterel Lite")]
        JalterelLite = 2,
        [Description("Xact Contents")]
        XactContents = 3,
        [Description("Xact Contents Lite")]
        XactContentsLite = 4,
        [Description("Jalterel w/ Xact Contents")]
        JalterelWithXactContents = 5,
        [Description("Jalterel Lite w/ Xact Contents")]
        JalterelLiteWithXactContents = 6
    }
}
