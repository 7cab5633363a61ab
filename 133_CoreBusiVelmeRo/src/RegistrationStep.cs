using System;
using Core.Busi.SmartObjects;
using Core.Data;

namespace Core.Busi.VelmeRo
{
    #region Object Declaration

    /// <summary>
    /// An enumeration for the registration steps.
    /// </summary>
    internal enum RegistrationStep
    {
        /// <summary>
        /// Query the style for registration.
        /// </summary>
        QueryStyle,
        /// <summary>
        /// The style is now known.
        /// </summary>
        StyleKnown
    }
    #endregion
}
