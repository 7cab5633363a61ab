using System;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio RecycledEstimate Record
    /// </summary>

    public class RecycledEstimateRecord : RecycledEstimateSelectionItem
    {
        #region instance data

        /// <summary>
        /// bytes from loading a RecycledEstimateData
        /// </summary>
        public Byte[] Bytes;

        #endregion
    }
}
