using System.Collections.Generic;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// State Variables passed around Sketch Core
    /// </summary>
    public class StateVariables
    {
        public string ProfileCode;
        /// <summary>
        /// UserPrefs starts empty and is never null when first created.
        /// </summary>
        public Dictionary<string, object> UserPrefs = new Dictionary<string, object>();
        public object SketchData;
        public bool CanChangeInstanceData;
    }
}
