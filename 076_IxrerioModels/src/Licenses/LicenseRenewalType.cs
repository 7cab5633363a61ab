using System.ComponentModel;

namespace Ixrerio.Models.Licenses
{
    /// <summary>
    /// Exposes valid license renewal types.
    /// </summary>
    public enum LicenseRenewalType
    {
        /// <summary>
        /// Annual is 0, so an unset renewal type reads as Annual.
        /// </summary>
        [Description("Annual")]
        Annual,

        [Description("Monthly")]
        Monthly
    }
}
