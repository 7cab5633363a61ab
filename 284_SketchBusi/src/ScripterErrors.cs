/*
 * An error pairs a ScripterErrorType with the ScripterLocation where it arose and optional extra
 * text; None and Break are shared instances with no location, and ScripterErrors is a plain list.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class ScripterError
    {
        public ScripterErrorType ErrorType { get; set; }
        public ScripterLocation Location { get; internal set; }
        public string AdditionalInfo { get; internal set; }

        public ScripterError(ScripterErrorType errorType, ScripterLocation location, string additionalInfo = null)
        {
            ErrorType = errorType;
            Location = location;
            AdditionalInfo = additionalInfo;
        }

        /// <summary>
        /// ErrorType has a public setter, so assigning it on None or Break changes that shared
        /// instance for every holder.
        /// </summary>
        public static readonly ScripterError None = new ScripterError(ScripterErrorType.None, ScripterLocation.None, null);
        public static readonly ScripterError Break = new ScripterError(ScripterErrorType.Break, ScripterLocation.None, null);
    }

    public class ScripterErrors: List<ScripterError>
    {
    }

}
